/*
 * Runs one networked fighter: movement, jumps, attack, three timed skills, hazard damage and its
 * health bar. Button handlers such as Left, Right, JuMp and Skill1..3 only set flags or velocity.
 * Update then advances every timer, clears flags when they expire and applies running or dash
 * velocity. Trigger and collision callbacks raise the hurt flags that Update turns into health
 * loss. Each frame the Mauu RPC redraws the bar on all peers, and the owner alone sends its state
 * to the Aniim RPC so every copy plays the same animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class MomoHo : MonoBehaviour {

    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L record a held direction; Left and Right set them, and only Thooi clears both.
    /// </summary>
    bool R, L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ce is the centre of the 0.1-radius ground check, which tests only the layers in las.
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
    /// Seconds since each skill was last started; Update counts them up and Skill1..3 reset them to
    /// 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks running, skills and dash counting; hurt1 and hurt2 each drain health at their
    /// own rate until ht1 or ht2 passes hu1 or hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;

    public float hu2;

    float ht1, ht2;

    /// <summary>
    /// die blocks running like hurt and is cleared when either hurt timer ends; chet latches true
    /// once mau reaches 0 and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;
    public bool hoi;

    /// <summary>
    /// dinh is true while touching a "wall" body in the air, and it stops Update from applying
    /// running velocity.
    /// </summary>
    public bool dinh;


    /// <summary>
    /// plaa holds the first object tagged "ene"; until one exists the skill timers get no base
    /// increase.
    /// </summary>
    GameObject plaa;

    //hien Mau
    public GameObject MMa;

    /// <summary>
    /// c counts Left/Right presses, a measures seconds since the first, and b is the 0.5 s window
    /// in which a second press triggers the dash.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    // Use this for initialization
    void Start () {
        // Health starts full and all skill timers start at 0.
        mau = MauMax;
        t1 = t2 = t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        // The bar object is found by the tag "Mau"; Mauu scales it.
        MMa = GameObject.FindGameObjectWithTag("Mau");

    }

    // Update is called once per frame
    void Update()
    {
        // Clamps x to [-8.4, 8.4]; for example x = 9 becomes 8.4, and y and z are kept.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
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


        if (hoi)
        {
            // Holding hoi adds 2 × deltaTime on top of the base increase, so the timers run three
            // times as fast; for example, over 1 s with plaa found, t1 rises by 3.
            t1 += 2 * Time.deltaTime;

            t2 += 2 * Time.deltaTime;

            t3 += 2 * Time.deltaTime;
        }


        if (mau <= 0)
        {
            chet = true;
        }

        // Runs Mauu on every peer each frame; each peer scales the bar from its own copy's mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);

        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner sends, so every copy's Animator follows the owner's flags; ground is
            // sent before it is refreshed below, so it carries last frame's value.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        // xử lý ground
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // xử lý chay
        if (!hurt && !dinh && !die)
        {
            // If both directions are set, R wins because its velocity is written second.
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);

            }

            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        //default doubleJum
        if (ground)
        {
            // Landing re-arms the second jump.
            doubleJump = false;
        }

        //Att
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        //roi
        ////Xy ly quay 2 cai lien tuc
        if (c == 1)
        {
            // After one press, a counts up; if 0.5 s pass before another press, the count resets
            // and no dash happens.
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            // A second press within the window sets horizontal velocity to 15 × speed in the held
            // direction for one frame, then restarts the count; for example, speed 10 gives 150.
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


        ///SKil
        if (sk1)
        {

            // sk1 ends after 1.5 s and does not change speed or jumpHigh in this class.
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

        if (sk2)
        {
            // sk2 zeroes speed and jump for 2 s and then restores 10 and 12; if sk3 is also active
            // it lasts 3 s and restores sk3's values instead. The sk3 block below runs later in
            // the same frame and sets speed back to 5, so while both are active the fighter keeps
            // speed 5.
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

        if (sk3)
        {
            // sk3 holds speed at 5 with no jump for 10 s, then restores 10 and 12, replacing
            // whatever values were set in the Inspector.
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


        // Hurt

        if (hurt1)
        {
            // hurt1 drains 1.5 health per second and cancels hoi; for example, with hu1 = 2 it
            // costs about 3 health.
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

        //hurt2 

        if (hurt2)
        {
            hoi = false;
            // hurt2 drains 2.5 per second; whichever hurt timer ends first clears hurt and die,
            // even if the other is still running.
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
    /// Scales the bar's x to mau / MauMax; for example, 30 of 100 gives 0.3, and zero or negative
    /// health gives 0, so the scale never goes negative.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);

        }
    }

    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
    /// Ignored while sk2 runs; otherwise faces left by setting x scale to -3 and counts a dash
    /// press unless hurt, die or chet is set.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);

            L = true;
            if (!hurt && !die && !chet)
            {
                c += 1;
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
                c += 1;
            }
        }

    }

    /// <summary>
    /// Clears both directions and zeroes horizontal velocity at once, keeping vertical motion.
    /// </summary>
    public void Thooi()
    {
        R = false;

        L = false;

        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }

    /// <summary>
    /// While hoi is set, skill timers run faster and Skill1..3 refuse to start; hurt1 and hurt2
    /// clear it each frame.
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
    /// ground changes only in Update, so after a ground jump the second block is skipped in the
    /// same call; in the air with the double jump unused, the fighter jumps again and the double
    /// jump is spent.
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
    /// Sets att and lunges at speed / 4 in the facing direction, taken from the sign of the x
    /// scale.
    /// </summary>
    public void ATTACKK()
    {
        att = true;

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Needs no hurt, no sk2, no hoi and a grounded fighter; on success t1 restarts at 0.
    /// </summary>
    public void Skill1()
    {

        if (!hurt && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }

    }

    public void Skill2()
    {
        if (!hurt && !sk1 && !hoi && ground)
        {
            t2 = 0;

            sk2 = true;
        }
    }



    /// <summary>
    /// sk3 requires that neither sk1 nor sk2 is running.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;

            sk3 = true;

        }
    }

    /// <summary>
    /// Plays the hit sound on every peer; the "danh" hit sends it unbuffered, so peers that join
    /// later do not replay it.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();

    }

    // xử lý đau

    void OnTriggerEnter2D(Collider2D col)
    {



        // Random.Range(1, 9) with ints returns 1..8, so there is a 1-in-8 chance of die with a
        // launch away at (speed, jumpHigh); otherwise the fighter is pushed away at speed / 2 with
        // vertical velocity zeroed. The direction is chosen by comparing x with the collider.
        if (col.tag == "danh")
        {

            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);

            hurt = true;
            hurt1 = true;


            int phan;
            phan = Random.Range(1, 9);
            if (phan == 1)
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


        // "da" applies the same hurt1 damage and random knockback as "danh" but plays no sound.
        if (col.tag == "da")
        {

            hurt = true;
            hurt1 = true;

            int phan;
            phan = Random.Range(1, 9);
            if (phan == 1)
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

        // "cau" drains at the hurt2 rate and pushes the fighter away, without die.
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


        //co the chit
        if (col.tag == "box")
        {
            // "box" sets die with the hurt2 drain and applies no knockback.
            hurt = true;
            hurt2 = true;

            die = true;

        }

        // "bay" always sets die and launches the fighter away, with the hurt1 drain.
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

        // "kik" behaves like "bay" but uses the hurt2 drain.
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
    /// These flags are set again every physics step during overlap, so a hurt flag cleared by its
    /// timer is raised once more and the drain lasts as long as contact does.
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
            // Launches the fighter straight up at twice jumpHigh on every step of the overlap.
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
    /// Called for each touching collider, so a non-wall contact in the same step also writes false.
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
        // Leaving a wall always clears dinh.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;

        }
    }
}
