/*
 * Drives a player-controlled 2D character. The public methods Left, Right, Thooi, JuMp, ATTACKK
 * and Skill1 to Skill3 only set flags, scale or velocity. Update turns those flags into movement,
 * dashes, skill lockouts and damage every frame. Trigger and collision callbacks set the hurt, die
 * and dinh flags, which Update reads to block input and to drain health through the static
 * HealthPla members. Aniim copies the flags into Animator parameters every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class Borutoo : MonoBehaviour
{
    Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared together by Thooi; Update reapplies
    /// their velocity every frame.
    /// </summary>
    bool R , L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Its position is the centre of the 0.1-radius ground check against the layers in las.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
	public bool sk1;
	public bool sk2;
	public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Time since each skill last started; the Skill methods reset them and Update advances them,
    /// three times as fast while hoi is set.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt blocks movement and skill starts; hurt1 and hurt2 choose which health routine Update
    /// calls each frame until hu1 or hu2 seconds pass.
    /// </summary>
    public bool hurt, hurt1 , hurt2;
    public float hu1,hu2;
	private float ht1, ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    /// <summary>
    /// True while touching a wall in the air; Update then ignores the held direction.
    /// </summary>
    public bool dinh;

    /// <summary>
    /// Counts Left/Right presses inside tapWindow seconds; a second press triggers a dash in
    /// Update.
    /// </summary>
    private int tapCount;
    private float tapTimer;
    private float tapWindow = 0.5f;

	// Use this for initialization
	void Start ()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is set each counter gets two extra deltas, so at 60 fps it gains about 0.05 s
        // per frame instead of 0.0167.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }


        // Strictly below zero, so a health value of exactly 0 does not set chet.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }

        // Runs before the ground test below, so the animator sees the previous frame's ground
        // value.
        Aniim();

        ground = Physics2D.OverlapCircle(ce.transform.position , 0.1f , las);

        // If both L and R are set, R wins because its velocity is written last.
        if(!hurt && !dinh && !die)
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
            // Landing restores the air jump that JuMp uses up.
            if(ground)
        {
            doubleJump = false;
        }

        // att stays on for MaxAttTimer seconds after ATTACKK, then the timer restarts at 0.
        if(att)
        {
            attTimer += Time.deltaTime;

            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // A single press opens a 0.5 s window; if no second press arrives, the count is dropped.
        if(tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if(tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }else if(tapCount >= 2)
        {
            // Two presses inside the window set one velocity of 15 times speed in the held
            // direction, for example 150 with speed 10. The count then resets, so the dash fires
            // once.
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            tapTimer = 0;
            tapCount = 0;
        }

		// Each active skill zeroes speed and jumpHigh, freezing movement and jumps for 0.1 s, 1 s
		// or 3 s. It then restores the fixed values 10 and 12, not whatever was set before.
		if (sk1)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.1f)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			// Clearing the counter while the skill is inactive makes each start run the full
			// duration.
			demSkil1 = 0;
		}

		if (sk2)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1)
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

		if (sk3)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3)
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
        // Health is reduced once per frame for as long as the hurt lasts, so the total loss
        // depends on hu1 and the frame rate.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
			ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                // Ending either hurt state clears hurt and die, even if the other hurt state is
                // still running.
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as hurt1 but uses TruNhiuMau and hu2; both can run in the same frame.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
	}
    /// <summary>
    /// Animator parameters are looked up by these names on the attached Animator.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Faces left by setting the x scale to -3; ATTACKK reads the sign of localScale.x as facing. A
    /// press counts toward a dash only when not hurt, dying or dead.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            tapCount++;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            tapCount++;
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping the vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }
    /// <summary>
    /// hoi speeds up the skill counters in Update and blocks skill starts; any hurt clears it.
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
    /// A ground jump sets upward velocity to jumpHigh, and one more jump is allowed in the air
    /// until landing clears doubleJump. During a skill jumpHigh is 0, so a jump then only zeroes
    /// vertical velocity.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Starts the attack window and lunges at a quarter of speed toward the side given by the sign
    /// of localScale.x.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0){
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
	/// <summary>
	/// Starts only when grounded, not hurt, not in hoi and with no other skill running; t1 restarts
	/// so elapsed time counts from here.
	/// </summary>
	public void Skill1()
	{
		if (!hurt && !sk3 && !sk2 && !hoi && ground)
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
	/// <summary>
	/// The tag picks the reaction: hurt1 tags drain with TruMau, hurt2 tags with TruNhiuMau.
	/// Knockback always points away from the collider's x position.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
			// Random.Range with int bounds excludes the upper bound, so it returns 1 to 8 and each
			// hit has a 1 in 8 chance of the die reaction.
			int random = Random.Range(1, 9);
			if (random == 1)
			{
				die = true;
				// The die reaction knocks the character away at full speed and upward by jumpHigh;
				// both are 0 while a skill is active.
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				// A normal hit pushes away at half speed and zeroes vertical velocity.
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
			int random = Random.Range(1, 9);
			if (random == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
			int random = Random.Range(1, 9);
			if (random == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
            }
        }
        // box, bay and kik always set die; box gives no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }

        if(col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while overlapping. For 'cau' this means a new roll each step, so
    /// the die chance builds the longer contact lasts. 'len' keeps launching upward at twice
    /// jumpHigh.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu keeps setting hurt1 again, so health drains for as long as the overlap lasts.
        if(col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
			int random = Random.Range(1, 9);
			if (random == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
            }
        }
    }
	

    /// <summary>
    /// Contact with a wall while airborne sets dinh, which blocks held movement in Update. A stay
    /// callback for any other collider, or for the wall while grounded, clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
    /// Leaving the wall clears dinh, because the stay callback no longer runs for it.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
