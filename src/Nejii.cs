/*
 * Runs a locally controlled 2D fighter. Public methods set movement, jump, attack, charge and
 * skill flags, and Update turns those flags into velocity, timers and Animator parameters each
 * frame. Health is held in static members of HealthPla, which Update reads to set chet and calls
 * while a hurt state lasts. Each skill freezes speed and jumpHigh for its duration, then restores
 * the values saved in Start; only skill 1 spawns an object. t1, t2 and t3 restart at zero with
 * their skill and grow three times faster while hoi is held.
 */
using UnityEngine;
using System.Collections;

public class Nejii : MonoBehaviour {

    Rigidbody2D mybody;
    Animator myanim;
	public float speed;
    public float jumpHigh;
    /// <summary>
    /// Starting values of speed and jumpHigh, restored when a skill ends.
    /// </summary>
    float baseSpeed;
    float baseJumpHigh;
    /// <summary>
    /// Direction flags kept on from Left or Right until Thooi.
    /// </summary>
    bool R;
    bool L;

    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject daa;
    
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown counters that Control31 compares with max1 to max3 to show the skill indicators.
    /// Each skill resets its own counter to 0.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks walking and skills. hurt1 and hurt2 last hu1 and hu2 seconds, and each calls a
    /// different HealthPla method every frame.
    /// </summary>
    public bool hurt, hurt1, hurt2;

    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    /// <summary>
    /// die blocks walking and is cleared when either hurt state ends. chet is set from
    /// HealthPla.Mau and is not cleared here.
    /// </summary>
    public bool die,chet;

    public bool hoi;

    public bool dinh;

    /// <summary>
    /// Double-tap dash state: c counts qualifying Left and Right presses, and a measures the b =
    /// 0.5 second window after the first press.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start () {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // Captured before any skill can zero them, so restoring always returns the starting
        // values.
        baseSpeed = speed;
        baseJumpHigh = jumpHigh;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Adds 2×deltaTime on top of the normal tick, so a max of 9 is reached in 3 seconds of
        // holding hoi instead of 9.
        if (hoi==true)
        {
            
            t1 += 2*Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        
        // The test is strictly below zero, so health of exactly 0 does not set chet.
        if (HealthPla.Mau<0)
        {
            chet = true;
        }
        // The Animator gets this frame's flags before ground is refreshed below, so its ground
        // value is one frame behind.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

       // Walking is skipped while hurt or down, so knockback velocities from the trigger handlers
       // survive. dinh keeps the fighter from pushing into a wall mid-air.
       if(hurt == false && dinh == false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

       

        // Touching ground restores the single air jump.
        if(ground == true)
        {
            doubleJump = false;
        }

        // att lasts MaxAttTimer seconds after ATTACKK, then clears itself.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        



        // Example: Left at 0 seconds and again at 0.4 seconds brings c to 2, and the next frame
        // sets velocity to −15×speed once. A gap over 0.5 seconds drops c back to 0 first. During
        // a skill, speed is 0, so the dash has no effect.
        if (c == 1)
        {
            a = a + Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        //skill
        if (sk1 == true)
        {
            // Skill 1 holds speed and jumpHigh at 0 for 1 second, then restores the Start values.
            // SKK1 spawns its object at 0.4 seconds, inside that window.
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = baseSpeed;
                jumpHigh = baseJumpHigh;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }

        // Skill 2 freezes movement for 2.5 seconds. Apart from the skil2 Animator parameter, it
        // has no other effect in this class.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2.5f)
            {
                speed = baseSpeed;
                jumpHigh = baseJumpHigh;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        // Skill 3 freezes movement for 3 seconds, the longest of the three.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = baseSpeed;
                jumpHigh = baseJumpHigh;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
		//Hurt
        if (hurt1 == true)
        {
            // hurt1 cancels charging and calls HealthPla.TruMau once per frame for hu1 seconds.
            // When it expires, hurt and die clear even if hurt2 is still running.
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        if (hurt2 == true)
        {
            // hurt2 works the same way, calling HealthPla.TruNhiuMau over hu2 seconds.
            hoi = false;
            HealthPla.TruNhiuMau();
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
    /// Feeds the Animator from local state only; no network call is made.
    /// </summary>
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

    /// <summary>
    /// Blocked during skills 2 and 3 but not skill 1; since speed is 0 then, only facing changes. A
    /// negative x scale marks facing left for ATTACKK and SKK1.
    /// </summary>
    public void Left()
    {
        
        if (sk2 == false && sk3 ==false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }

       
    }
    /// <summary>
    /// Mirror of Left, using a positive scale.
    /// </summary>
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;

            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }

       
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity= new Vector2(0, mybody.velocity.y);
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
    /// During a skill, jumpHigh is 0, so a call sets vertical speed to 0. In the air, that call
    /// still spends the air jump.
    /// </summary>
    public void JuMp()
    {
       
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
           
        }
        if(ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Has no guard on skills or hurt. The lunge is speed/4 in the facing direction, so it is 0
    /// during a skill.
    /// </summary>
    public void ATTACKK()
    {

        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y); 
        }
    }



    //Skill
    public void Skill1()
    {
        
        // All three skills share the same guard: on ground, not hurt, not charging, and no other
        // skill running.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }

       
    }

    
    /// <summary>
    /// After 0.4 seconds, spawns daa at ban, read at spawn time so it follows the fighter. The copy
    /// is mirrored by negating its x scale when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.4f);
       GameObject BanC = (GameObject)Instantiate(daa, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float abc = BanC.transform.localScale.x;
            abc = -abc;        
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1);
        }
       
    }


    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Only danh plays the AudioSource. danh, da and cau each roll 1 to 8; on a 1 they set die and
    /// launch the fighter away with speed and jumpHigh. Other rolls give a half-speed sideways push
    /// that zeroes vertical speed. During a skill, speed and jumpHigh are 0, so the knockback then
    /// only stops the body.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
             
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int Dau = Random.Range(1,9);
            if (Dau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else { mybody.velocity = new Vector2(-speed / 2,0); }
            }
           
          
            
        }

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int Dau = Random.Range(1, 9);
            if (Dau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }

        if(col.tag== "cau" )
        {
            hurt = true;
            hurt2 = true;
            int Dau = Random.Range(1, 9);
            if (Dau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
           
        }

        // box knocks the fighter down without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay and kik always knock down and launch; they differ only in which damage kind they
        // start.
        if(col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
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
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }

    }

    /// <summary>
    /// Runs every physics step while overlapping, so the cau roll repeats each step and drain
    /// continues as long as contact lasts. len sets an upward velocity of twice jumpHigh each step.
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

       
        if (col.tag == "len")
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
            int Dau = Random.Range(1, 9);
            if (Dau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }

            
    }

    /// <summary>
    /// dinh is true only while touching a wall in the air. Any other contact clears it, which lets
    /// walking resume.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground ==false )
        {
            dinh = true;

        }
        else
        {
            dinh = false;
          
        }



    }

    /// <summary>
    /// Leaving a wall clears dinh even if no other contact reports afterward.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
