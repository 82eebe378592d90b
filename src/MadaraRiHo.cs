/*
 * Drives a networked character. Public methods set flags for movement, jumping, attacking,
 * charging (hoi) and skills, and Update turns those flags into Rigidbody2D velocity and timers.
 * Trigger callbacks set hurt states that drain mau over time. Update also broadcasts the
 * health-bar refresh through an RPC, and on the owning peer only it broadcasts the animator flags,
 * so every peer shows that peer's state. The skill timers t1–t3 advance only once an "ene"-tagged
 * object exists, or while charging.
 */
using UnityEngine;

public class MadaraRiHo : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags: Left and Right set them and only Thooi clears them. While they are
    /// set, Update reapplies horizontal velocity every frame.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Time the active skill has run; it is reset to 0 whenever that skill's flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown clocks compared against max1–max3; Skill1–Skill3 reset them to 0 when a skill
    /// starts.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2 ;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// How long, in seconds, each hurt state lasts; ht1 and ht2 measure it.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    public bool hoi;
    /// <summary>
    /// True while touching a "wall" in the air; it blocks held-direction steering.
    /// </summary>
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction presses and a times the gap after the first press. b is the 0.5 s window
    /// in which a second press triggers a dash.
    /// </summary>
    private int c;
    private float a, b = .5f;
	// Use this for initialization
    void Start()
    {
		mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
	
    void Update()
    {
		// Keeps x within [-8.4, 8.4] before anything else runs: x = 9 becomes 8.4.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        // Cooldowns stay frozen until an "ene" object is found; after that t1–t3 grow by deltaTime
        // each frame.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            
        t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
        
        // Charging adds twice deltaTime on top. With an "ene" object present, a 5 s cooldown fills
        // in about 1.7 s, and without one charging still advances them.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // chet is set only here; nothing in this class sets it back to false.
        if (mau <= 0)
        {
            chet = true;
        }
        // All also runs the call on this instance, so the local bar refreshes every frame.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owner sends its animation state; every peer, the owner included, applies it in
        // Aniim. The arguments are ordered to match Aniim's parameters.
        if (GetComponent<NetworkView>().isMine == true)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att,sk1,sk2,sk3,hurt,die,hoi,chet, Mathf.Abs(mybody.velocity.x));
        }
        // ground is recomputed after the Aniim RPC was sent, so that RPC carries the previous
        // frame's value; JuMp also reads this cached value.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // Steering is skipped while hurt, dinh or die is set. If both L and R are held, R is
        // assigned second and wins.
        if (hurt == false && dinh == false && die == false)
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
        if (ground)
        {
            doubleJump = false;

        }

        // att ends once attTimer passes MaxAttTimer. Calling ATTACKK during a swing does not
        // restart the timer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;

            }
        }
        // Double-tap dash. After one press, a grows until it passes b and c resets to 0. A second
        // press within 0.5 s makes c = 2, and the next Update sets 15 times speed in the held
        // direction: speed 10 gives 150. The steering block overwrites it on the following Update.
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


        // While a skill runs, speed and jumpHigh are held at 0, which freezes steering, jumps and
        // the attack lunge. After 1 s (2 s for sk3) they are set to the fixed values 10 and 12,
        // not back to whatever they held before.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil3 > 2)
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

        // hurt1 drains 1.5 mau per second and cancels charging until ht1 passes hu1, so hu1 = 2
        // costs about 3 mau. Ending it clears the shared hurt and die flags too, whatever hurt2 is
        // doing.
        if (hurt1)
        {
			hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // hurt2 works the same way at 2.5 mau per second, timed by ht2 against hu2.
        if (hurt2)
        {
			hoi = false;
            mau -= 2.5f * Time.deltaTime;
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
	/// Scales the bar's x to the health fraction: mau 30 of MauMax 100 gives 0.3. At 0 or below the
	/// scale is pinned to 0 rather than going negative. MMa must have been found in Start.
	/// </summary>
	[RPC]
	void Mauu()
    {
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else
        {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
        }
	}
	/// <summary>
	/// Applies the owner's state on each peer. The values are passed by position, so their order
	/// must match the call in Update.
	/// </summary>
	[RPC]
    void Aniim(bool gr, bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett, float sp)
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
    /// Faces left by negating the x scale and starts holding left without clearing R. Each press
    /// made while hurt, die and chet are all off feeds the dash counter c.
    /// </summary>
    public void Left()
    {
		transform.localScale = new Vector3(-2.8f , 2.8f, 1);
		L = true;
		if (hurt == false && die == false && chet == false)
		{
			c++;
		}
        
    }
    public void Right()
    {
		transform.localScale = new Vector3(2.8f , 2.8f, 1);
		R = true;
		if (hurt == false && die == false && chet == false)
		{
			c++;
		}
    }
    /// <summary>
    /// Releases both held directions and stops horizontal motion at once, keeping vertical
    /// velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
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
    /// Reads ground as of the last Update. A grounded jump leaves doubleJump false, so one more
    /// jump is allowed in the air before landing resets it.
    /// </summary>
    public void JuMp()
    {

        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Lunges a quarter of speed in the facing direction given by the x scale; during a skill speed
    /// is 0, so there is no lunge.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }
	/// <summary>
	/// Starts skill 1 and restarts its cooldown, but does not check t1 &gt;= max1 itself; DK36
	/// shows b1 only once that holds. Skill1 and Skill2 do not check sk3, while Skill3 requires
	/// both other skills to be off.
	/// </summary>
	public void Skill1()
    {
		if (hurt == false && sk2 == false  && hoi == false)
        {
			t1 = 0;
			sk1 = true;

		}
		
	}
	public void Skill2()
    {
		if (hurt == false  && sk1 == false && hoi == false)
        {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
    {
		if (hurt == false  && sk1 == false && sk2 == false && hoi == false)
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
    /// <summary>
    /// Each tag picks a drain rate (hurt1 slow, hurt2 fast) and whether to set die. Every push
    /// points away from col, because its sign follows which side col is on.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // The hit sound plays on each peer where the hit lands.
        if (col.tag == "danh")
        {
            AudiDau();
            hurt = true;
            hurt1 = true;
            // The int Range excludes 9, giving 1–8. That is a 1-in-8 chance of die with an
            // up-and-away launch; otherwise there is a flat push at half speed.
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
        // "cau" never sets die here; it only uses the fast drain and a flat push.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

          
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            

        }
        // "box" sets die and the fast drain with no push.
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
        if (col.tag == "kik")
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
    /// Runs on every physics step while overlapping, so these flags are set again after their
    /// timers end and the drain lasts as long as contact does.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // "len" throws the character straight up at twice jumpHigh on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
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
    /// <summary>
    /// dinh is set only for contact with a wall while airborne. Any other stay report, or touching
    /// a wall while grounded, clears it and lets steering resume.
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
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }

    }

}
