/*
 * Drives one player fighter from external calls plus per-frame state. Left, Right, Thooi, JuMp,
 * ATTACKK and the skill methods set flags or velocity, and Update advances the timers that end
 * attacks, skill lockouts and hurt states, then mirrors every flag into the Animator. Trigger and
 * collision callbacks turn tagged hits into hurt1 or hurt2, each with its own duration and health
 * call, plus optional die knockdowns and knockback away from the hitter. Cooldown counters t1–t3
 * are public and grow every frame; a skill call resets its own counter.
 */
using UnityEngine;

public class MadaraRiku : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left and Right set these and only Thooi clears both, so Update keeps applying velocity in
    /// the held direction until release.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// att stays true from ATTACKK until attTimer passes MaxAttTimer; the timer then restarts at 0.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// These time the active skill; each is zeroed every frame its skill is off, so a new skill
    /// always counts from 0.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last started; Skill1–3 reset them, and otherwise they grow
    /// without limit.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    /// <summary>
    /// Elapsed time of hurt1 and hurt2, compared with hu1 and hu2.
    /// </summary>
    float ht1, ht2;
    public bool die;
    /// <summary>
    /// chet is set once health drops below zero; nothing in this class clears it, and it blocks
    /// held movement, jumping and attacking.
    /// </summary>
    public bool chet;
    public bool hoi;
    /// <summary>
    /// dinh is true while touching a wall in the air and suppresses held-direction velocity in
    /// Update.
    /// </summary>
    public bool dinh;

    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }


    void Update()
    {
        // While hoi is on, each counter gets an extra 2x on top of the normal growth, so it runs
        // three times as fast: one second of hoi adds three seconds.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // Strictly below zero; a health of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }

        // Aniim runs before the ground probe below, so the Animator sees the previous frame's
        // ground value.
        Aniim();
        // Grounded when any collider on las overlaps a circle of radius 0.1 at ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // Held movement is skipped while hurt, against a wall in the air, knocked down or dead,
        // which lets knockback velocity play out.
        if(!hurt && !dinh && !die && !chet)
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
        // Touching ground re-arms the single air jump allowed by JuMp.
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // c counts Left/Right presses. After one press, a tracks elapsed time, and the count drops
        // back to 0 once a exceeds b (0.5 s), so only a second press inside that window reaches
        // the branch below.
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

        // While a skill runs, speed and jumpHigh are zero, freezing movement and jumps. After 1 s
        // they are set to fixed 10 and 12, not to whatever they held before.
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
            // Skill3 keeps its lockout for 2 s instead of 1.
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

        // hurt1 cancels hoi and calls HealthPla.TruMau once per frame for hu1 seconds; ending it
        // also clears die and hurt.
        if (hurt1)
        {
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

        // Same pattern for hurt2, using HealthPla.TruNhiuMau and duration hu2.
        if (hurt2)
        {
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
    /// Parameter names must match the Animator controller; speed is sent as an absolute value so
    /// both facings share one parameter.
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

    public void Left()
    {
        // Facing is the sign of localScale.x (±2.8); ATTACKK reads this sign to choose its lunge
        // direction.
        transform.localScale = new Vector3(-2.8f, 2.8f, 1f);
        L = true;
        // Presses while hurt, knocked down or dead do not count toward the double-tap dash.
        if(!hurt && !die && !chet)
        {
            c++;
        }
    }

    public void Right()
    {
        transform.localScale = new Vector3(2.8f, 2.8f, 1f);
        R = true;
        if(!hurt && !die && !chet)
        {
            c++;
        }
    }

    /// <summary>
    /// Button release: clears both directions and, unless the fighter is being knocked back, stops
    /// horizontal motion at once, while keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        if (!hurt && !die)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
    }

    public void HoiSkil()
    {
        hoi = true;
    }

    public void ThoiHoi()
    {
        hoi = false;
    }

    public void JuMp()
    {
        if (chet)
        {
            return;
        }
        // The two tests are exclusive on the same ground value, so one call applies at most one
        // jump: one on the ground and one more in the air until ground is touched again.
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

    public void ATTACKK()
    {
        if (chet)
        {
            return;
        }
        // The lunge is a quarter of speed in the facing direction, for example 2.5 with speed 10.
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Double-tap dash state read by Update: a is elapsed time, b the window in seconds, and c the
    /// press count.
    /// </summary>
    float a;
    float b = 0.5f;
    int c;
    public void Skill1()
    {
        // Only one skill may run at a time, and none starts while hurt or during hoi; a refused
        // call leaves t1 running.
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        // Skill3 additionally requires standing on ground.
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// danh, da and cau roll Random.Range(1, 9), which returns 1–8, so ran == 1 is a 1-in-8
    /// knockdown with launch (±speed, jumpHigh) away from the hitter; otherwise a flat (±speed/2,
    /// 0). With speed 10 and jumpHigh 12 that is (±10, 12) or (±5, 0); during a skill both are 0,
    /// so the knockback is zero.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            // Only this tag plays the hit sound, which needs an AudioSource on the same object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);

            }
        }

        if(col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);

            }
        }

        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);

            }
        }

        // box knocks down without touching velocity; bay and kik always knock down and launch away
        // from the hitter.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "bay")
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
    /// Runs every physics step while overlapping, so these effects repeat. cau rerolls its 1-in-8
    /// knockdown each step, and len keeps setting upward velocity 2 * jumpHigh (24 with jumpHigh
    /// 12).
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu only keeps hurt1 on, with no velocity change, holding the fighter in the hurt state
        // while overlapping.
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
            mybody.velocity = new Vector2(0, jumpHigh *2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            else if (transform.position.x > col.transform.position.x)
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
    /// Any contact in a step rewrites dinh, so touching a non-wall collider, or touching the wall
    /// while grounded, clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
