/*
 * Runs one networked fighter. Each frame Update keeps it inside x -8.4 to 8.4, advances the skill
 * cooldown timers and reads ground contact. It then applies running, the double-tap dash, the
 * attack, skill and hurt timers. The public methods, called by a touch controller, only set flags
 * and velocities that Update acts on. Trigger and collision callbacks turn tagged hits and hazards
 * into hurt flags and knockback. Every frame all peers rescale the health bar by RPC, and the
 * owning peer broadcasts its animation state so remote copies play the same animation.
 */
using UnityEngine;

public class BorutoJo : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Right and Left and cleared only by Thooi. While one is set,
    /// Update reapplies the run velocity every frame.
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
    /// Cooldown timers. Each restarts at 0 when its skill fires, and the controller scripts show a
    /// skill as ready once tN reaches maxN.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
   //skill
   //hart
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Seconds a hurt1 or hurt2 episode lasts; ht1 and ht2 count up toward them.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    //hart
    //die
    public bool die;
    public bool chet;
    //die
    //mau
    public float MauMax;
    public float mau;
    //mau
    //hoi
    public bool hoi;
    public bool dinh;
    //hoi
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction taps, a counts seconds since the first tap, and b is the 0.5 s window in
    /// which a second tap makes a dash.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start () {
        mau =MauMax;
    t1 = 0;
    t2 = 0;
    t3 = 0;
	mybody = GetComponent<Rigidbody2D>();
	myanim = GetComponent<Animator>();
		// The health bar is looked up by tag here, so any value set in the inspector is replaced.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
		}
	
	// Update is called once per frame
	void Update () {
        
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime;
    t2 += Time.deltaTime;
    t3 += Time.deltaTime;
    // Holding recharge adds 2*deltaTime on top of the normal tick, so timers run three times as
    // fast: a 6 s cooldown is ready after 2 s.
    if (hoi)
        {
            t1 +=2* Time.deltaTime;
            t2 +=2* Time.deltaTime;
            t3 +=2* Time.deltaTime;
        }
    if (mau <= 0)
    {
        chet = true;
    }
    // Every peer sends this every frame, and each receiver scales the bar from its own copy of
    // mau.
    GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);

    if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner broadcasts, so remote copies mirror its state. This runs before the
            // ground check below, so the ground value sent is from the previous frame.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att,  sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
	ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
 	// Running is blocked while hurt, while dinh is set, or while die is set. Otherwise the x
 	// velocity is reassigned every frame, replacing whatever physics left.
 	if (!hurt && !dinh && !die)
			{
				if(L)
				{
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
				if(R)
				{
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				}
			
			}
 	// Landing re-arms the air jump used by JuMp.
 	if (ground)
    		{
        		doubleJump = false;
    		}
	//danh
		if(att)
		{
			// The attack lasts MaxAttTimer seconds after ATTACKK, and the timer restarts from 0
			// next time.
			attTimer += Time.deltaTime;	
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		// One tap opens a 0.5 s window, after which c and a reset. A second tap inside the window
		// makes c 2, and the run velocity is multiplied by 15 for this frame (speed 10 gives 150).
		// While the button is held, the run code sets it back to plus or minus speed on the next
		// frame.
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
	//skilll1
		if(sk1)
		{
			// During a skill the character can't run or jump. After 0.1 s both are restored to the
			// fixed values 10 and 12, not to what they held before. Skills 2 and 3 do the same
			// after 1 s and 3 s.
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 >0.1f)
			{
				speed = 10;
		    jumpHigh = 12;
        demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0;
		}
		//skill2
		if(sk2)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2 >1)
			{
				speed = 10;
		    jumpHigh = 12;
        demSkil2 = 0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0;
		}
		//skill3
		if(sk3)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 >3)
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
		//hurt
		if(hurt1)
		{
			// hurt1 drains 1.5 health per second for hu1 seconds, so an hu1 of 2 costs 3 health,
			// and it cancels recharge every frame. When it ends it clears die and hurt.
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2)
		{
			hoi = false;
			// hurt2 drains 2.5 per second for hu2 seconds; an hu2 of 2 costs 5 health.
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2)
			{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}

            }
    /// <summary>
    /// Sets the bar's x scale to health as a fraction of MauMax: 30 of 100 gives 0.3. At or below 0
    /// the scale is pinned to 0 instead of going negative.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);

        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    /// <summary>
    /// Writes the owner's flags and absolute horizontal speed into this copy's Animator under fixed
    /// parameter names.
    /// </summary>
    [RPC]
	void Aniim(bool gr, bool at,  bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
	{
		 myanim.SetBool("ground", gr);
		myanim.SetBool("att", at);
 		 myanim.SetBool("skil1", s1s);
 		myanim.SetBool("skil2", s2s);
		myanim.SetBool("skil3", s3s);
		myanim.SetBool("hurt", hurtt);
		myanim.SetBool("die", diee);
		myanim.SetBool("hoi", hhoh);
		myanim.SetBool("chet", chett);
		myanim.SetFloat("speed", sp);
	

	}
	/// <summary>
	/// Faces left by flipping the x scale to -3 and starts running. Each press also counts toward
	/// the dash unless hurt, die or chet is set.
	/// </summary>
	public void Left()
	{  
       
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        if (!hurt && !die&&!chet)
        {
            c++;
        }
        
    }
        public void Right()
    {
        
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (!hurt && !die&&!chet)
        {
            c++;
        }
        
    }
    /// <summary>
    /// Clears both direction flags and zeroes horizontal velocity, which also ends a dash.
    /// </summary>
    public void Thooi()
	{
		 R = false;
  		 L = false;
			mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
    /// <summary>
    /// Recharge lasts until ThoiHoi is called or a hurt timer clears it.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
	/// <summary>
	/// Jumps from the ground, or once in the air. doubleJump stays set until Update sees ground
	/// again. The two branches can't both run because ground doesn't change between them.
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
		/// Sets att and nudges the character forward at a quarter of speed. Facing comes from the
		/// sign of the x scale set by Left and Right.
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
	/// A skill needs ground, no hurt, no other active skill and no recharge. It doesn't compare t1
	/// with max1; only the controller's b1 to b3 reflect readiness. Firing restarts the cooldown.
	/// </summary>
	public void Skill1()
	{
        if (!hurt && !sk3 && !sk2 && !hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
	}
	public void Skill2()
	{
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
	public void Skill3()
	{
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
	void OnTriggerEnter2D(Collider2D col)
	{
		// Knockback points away from the other collider: if this character is to its right, it is
		// pushed right. This hit also plays the hit sound on every peer.
		if(col.tag =="danh")
		{
			GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.All);
			hurt = true;
			hurt1=true;
			// Random.Range(1,9) on ints yields 1 to 8, so there is a 1 in 8 chance to set die and
			// launch at (speed, jumpHigh). Otherwise the push is half speed with no lift. While a
			// skill holds speed and jumpHigh at 0, a hit moves nothing.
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
		
		// cau gives the stronger hurt2 drain with a half-speed push. box, bay and kik also set
		// die, and bay and kik launch at full speed.
		if(col.tag=="cau")
		{
			hurt =true;
			hurt2 = true;
		
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2 , 0 );
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0 );
			}
		}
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
	/// This runs every physics step during an overlap. These tags keep re-arming the hurt flags, so
	/// the drain lasts as long as the overlap does.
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
    /// <summary>
    /// dinh is set while touching a wall in the air, which suspends run input in Update. It clears
    /// on landing, and when any other contact reports.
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
    /// <summary>
    /// Leaving a wall always clears dinh, even while airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
