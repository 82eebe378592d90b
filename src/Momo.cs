/*
 * Runs a single-player fighter with the same input flags, timers and hit handling as the networked
 * one. Health lives in the static HealthPla, and the Animator is fed directly each frame.
 * Control33's buttons call the public methods, which only set flags and velocities; Update turns
 * them into movement, dash, attack, skill and hurt timing. Trigger and collision callbacks map
 * tags to hurt flags and knockback, and the hurt timers call HealthPla every frame they run.
 */
using UnityEngine;

public class Momo : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. The run velocity is reapplied each frame while one is set, and Thooi
    /// clears both.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    //attack
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    //attack
   //skill
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown timers, restarted at 0 when the skill fires. Control33 compares them with max1 to
    /// max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
   //skill
   //hart
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Seconds a hurt1 or hurt2 episode lasts, counted by ht1 and ht2.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    //hart
    //die
    public bool die;
    public bool chet;
    //die
    //hoi
    public bool hoi;
    public bool dinh;
    //hoi
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start () {
       
    t1 = 0;
    t2 = 0;
    t3 = 0;
	mybody = GetComponent<Rigidbody2D>();
	myanim = GetComponent<Animator>();
		
		}
    
    void Update()
    {

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Recharge adds 2*deltaTime on top of the normal tick, so a 9 s cooldown takes 3 s.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // The test is strictly below zero, so a HealthPla.Mau of exactly 0 doesn't set chet. chet
        // is never cleared in this class.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        #region
        // The Animator gets this frame's flags before the ground check, so ground is the previous
        // frame's value.
        Aniim();
        #endregion
        #region
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Running is blocked while hurt, dinh or die is set; otherwise x velocity is reassigned
        // every frame.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }

        }
        #endregion
        #region
        if (ground)
        {
            doubleJump = false;
        }
        #endregion
        #region
        //danh
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A second tap within 0.5 s sets c to 2 and the run velocity becomes 15 times speed for
        // this frame. On the next frame the run code resets it while the button is held.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        #endregion
        #region
        #region
        //skilll1
        if (sk1)
        {
          
          // Skill 1 leaves running and jumping alone and only keeps sk1 set for 1.5 s.
          demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
               
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        #endregion
        #region
        //skill2
        if (sk2)
        {
            // Skill 2 freezes movement. Alone it lasts 2 s and restores the fixed values 10 and
            // 12. If skill 3 is running it lasts 3 s and restores skill 3's speed 5 with no jump.
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (!sk3)
            {
                if (demSkil2 > 2)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                if (demSkil2 > 3)
                {
                    speed = 5;
                    jumpHigh = 0;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 = 0;
        }
        #endregion
        #region
        //skill3
        if (sk3)
        {
            // This block runs after skill 2's, so with both active, speed ends each frame at 5,
            // not 0. After 10 s it restores 10 and 12.
            speed = 5;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        #endregion
        #region
        //hurt
        if (hurt1)
        {
			hoi = false;
            // HealthPla.TruMau is called every frame for hu1 seconds, and recharge is cancelled
            // each time.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                ht1 = 0;
                hurt1 = false;
                if (!hurt2)
                {
                    die = false;
                    hurt = false;
                }
            }
        }
        if (hurt2)
        {
			hoi = false;
            // hurt2 calls HealthPla.TruNhiuMau every frame for hu2 seconds instead.
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                ht2 = 0;
                hurt2 = false;
                if (!hurt1)
                {
                    die = false;
                    hurt = false;
                }
            }
        }
        #endregion
        #endregion
    }
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
	public void Left()
	{  
      
		// Direction input is ignored during skill 2, so neither facing, the run flag nor the dash
		// counter change.
		if (!sk2)
			{
				transform.localScale = new Vector3(-3, 3, 1);
			        L = true;
			        if (!hurt && !die&&!chet)
			        {
			            c++;
			        }
			}
        
    }
        public void Right()
    {
        
      if (!sk2)
			{
				transform.localScale = new Vector3(3, 3, 1);
			        R = true;
			        if (!hurt && !die && !chet)
			        {
			            c++;
			        }
			}
    }
    /// <summary>
    /// Clears both direction flags and stops horizontal motion, ending any dash.
    /// </summary>
    public void Thooi()
	{
		 R = false;
  		 L = false;
			mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
    public void HoiSkil()
    {
		hoi = true;
    }
		public void ThoiHoi()
		{
			hoi = false;
		}
		/// <summary>
		/// Jumps from the ground, or once more in the air until Update sees ground again.
		/// </summary>
		public void JuMp()
		{

		// jump
				if(ground)
				{
					mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
				}
			
			if(!ground&& !doubleJump)
			{
				mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
					doubleJump = true;
			}	
		}
		/// <summary>
		/// Sets att for MaxAttTimer seconds with a quarter-speed lunge the way the x scale faces.
		/// </summary>
		public void ATTACKK()
		{
			att = true;
  
			if(transform.localScale.x > 0)
			{
				mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
			}
		}
	
	/// <summary>
	/// Skill 1 excludes only skill 2, so it can start during skill 3.
	/// </summary>
	public void Skill1()
	{
        if (!hurt && !sk2 && !hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
	}
	/// <summary>
	/// Skill 2 excludes only skill 1, so it can overlap skill 3 and take the 3 s branch in Update.
	/// </summary>
	public void Skill2()
	{
        if (!hurt && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
	/// <summary>
	/// Skill 3 needs no other skill active, plus ground, no hurt and no recharge. Cooldown
	/// readiness isn't checked here.
	/// </summary>
	public void Skill3()
	{
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag =="danh")
		{
			// The hit sound plays only on this device.
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1=true;
			// Random.Range(1,9) gives 1 to 8, so a launch at (speed, jumpHigh) away from the
			// hitter has a 1 in 8 chance. Otherwise the push is half speed. During a skill that
			// zeroes speed and jumpHigh, there is no knockback.
			int HP = Random.Range(1,9);
			if(HP == 1)
			{
				die = true;
			
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed , jumpHigh );
				}
				else
				{
					mybody.velocity = new Vector2(-speed , jumpHigh );
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2 , 0 );
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0 );
				}
			}
		}
		if(col.tag=="da")
		{
			hurt = true;
			hurt1=true;
			int K = Random.Range(1,9);
			if(K == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed , jumpHigh );
				}
				else
				{
					mybody.velocity = new Vector2(-speed , jumpHigh );
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2 , 0 );
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0 );
				}
			}
		}
		
		if(col.tag=="cau")
		{
			hurt =true;
			hurt2 = true;
			// Here cau also rolls the 1 in 8 launch and sets the stronger hurt2.
			int C = Random.Range(1,9);

			if(C == 1)
			{
				die = true;
				
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed , jumpHigh );
				}
				else
				{
					mybody.velocity = new Vector2(-speed , jumpHigh );
				}
			}
			else
			{		
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2 , 0 );
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0 );
			}
			}
		}
		// box, bay and kik always set die; bay and kik also launch at full speed.
		if(col.tag=="box")
		{
			hurt =true;
			hurt2 = true;
			die= true;
		
			
		}
		if(col.tag == "bay")
		{
			hurt =true;
			hurt1=true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed , jumpHigh );
			}
			else
			{
				mybody.velocity = new Vector2(-speed , jumpHigh );
			}
		}
		if(col.tag == "kik")
		{
			hurt =true;
			hurt2=true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed , jumpHigh );
			}
			else
			{
				mybody.velocity = new Vector2(-speed , jumpHigh );
			}
		}
	}
	/// <summary>
	/// This runs every physics step during an overlap and keeps re-arming the hurt flags, so the
	/// HealthPla calls continue for as long as the overlap lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag=="giu")
		{
			hurt =true;
			hurt1=true;
			
		}
		if(col.tag == "len")
		{
			hurt =true;
			hurt1=true;
			die = true;
			// len relaunches straight up at twice jumpHigh on every step of the overlap.
			mybody.velocity = new Vector2(0, jumpHigh*2);
		}
		if(col.tag=="cau")
		{
			hurt =true;
			hurt2 = true;
			// The roll is repeated every step, so the chance of at least one launch grows with the
			// time spent inside.
			int C = Random.Range(1,9);

			if(C == 1)
			{
				die = true;
				
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed , jumpHigh );
				}
				else
				{
					mybody.velocity = new Vector2(-speed , jumpHigh );
				}
			}
			else
			{		
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2 , 0 );
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0 );
			}
			}
		}
	}
    /// <summary>
    /// dinh is set while touching a wall in the air, suspending run input. Any other contact
    /// report, or landing, clears it.
    /// </summary>
    void OnCollisionStay2D( Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }

    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
   
}
