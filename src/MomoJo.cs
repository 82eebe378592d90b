/*
 * Runs the fighter that DK33_33 drives: movement, double jump, attack, three skills that freeze
 * the fighter while active, hazard damage and its health bar. Button handlers only set flags or
 * velocity; Update advances every timer, expires flags and applies running or dash velocity.
 * Trigger and collision callbacks raise hurt flags that Update turns into health loss. Each frame
 * Mauu redraws the bar on every peer, and the owner sends its state to Aniim so all copies animate
 * alike.
 */
using UnityEngine;
using UnityEngine.UI;

public class MomoJo : MonoBehaviour {

    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L are set by Right and Left and cleared together by Thooi.
    /// </summary>
    bool R, L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ce is the centre of the 0.1-radius ground circle, which tests only the layers in las.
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
    /// Seconds since each skill last started; DK33_33 shows a skill button once its value reaches
    /// the matching max.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks running, skill starts and dash counting; hurt1 and hurt2 drain health until ht1
    /// or ht2 exceeds hu1 or hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;

    public float hu2;

    float ht1, ht2;

    /// <summary>
    /// chet latches true once mau reaches 0 and is not cleared here; die is cleared when a hurt
    /// timer ends.
    /// </summary>
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;
    public bool hoi;

    /// <summary>
    /// dinh is set while touching a "wall" body in the air and stops running velocity.
    /// </summary>
    public bool dinh;


    GameObject plaa;

    //hien Mau
    public GameObject MMa;

    /// <summary>
    /// c counts direction presses, a times the gap since the first, and b is the 0.5 s dash window.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    // Use this for initialization
    void Start () {
        // The bar found by tag "Mau1" starts full, and every skill timer starts at 0.
        mau = MauMax;
        t1 = t2 = t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        MMa = GameObject.FindGameObjectWithTag("Mau1");

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps x within [-8.4, 8.4]; for example x = -10 becomes -8.4.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        // Unlike MomoHo, these timers always advance, whether or not an opponent exists.
        t1 += Time.deltaTime;

        t2 += Time.deltaTime;

        t3 += Time.deltaTime;


        if (hoi)
        {
            // With hoi held, the timers gain 3 × deltaTime in total; for example, over 2 s t2
            // rises by 6.
            t1 += 2 * Time.deltaTime;

            t2 += 2 * Time.deltaTime;

            t3 += 2 * Time.deltaTime;
        }


        if (mau <= 0)
        {
            chet = true;
        }

        // Every peer runs Mauu each frame using its own copy's mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);

        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner broadcasts, and ground here is last frame's value because it is
            // refreshed afterwards.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        // xử lý ground
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // xử lý chay
        if (!hurt && !dinh && !die)
        {
            // When both directions are held, R is applied last and wins.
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
            // Touching ground re-arms the double jump.
            doubleJump = false;
        }

        //Att
        if (att)
        {
            // att clears after MaxAttTimer seconds.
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
            // One press starts the window; if more than 0.5 s pass, c and a reset.
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            // A second press inside the window dashes at 15 × speed for one frame; for example,
            // speed 10 gives 150.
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
            // Each skill zeroes speed and jumpHigh while active and restores 10 and 12 when it
            // ends: sk1 after 1 s, sk2 after 2.5 s and sk3 after 3 s.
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
            if (demSkil2 > 2.5f)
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


        // Hurt

        if (hurt1)
        {
            // hurt1 cancels hoi and drains 1.5 health per second until ht1 exceeds hu1.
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
            // hurt2 drains 2.5 per second; either timer ending clears hurt and die for both.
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
    /// Sets the bar's x scale to mau / MauMax; for example, 45 of 90 gives 0.5, and health at or
    /// below 0 gives 0.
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
    /// Ignored during sk2; faces left with x scale -3 and counts a dash press unless hurt, die or
    /// chet is set.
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
    /// Zeroes horizontal velocity at once and clears both directions.
    /// </summary>
    public void Thooi()
    {
        R = false;

        L = false;

        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }

    /// <summary>
    /// While hoi is set, skill timers run faster and no skill can start; any hurt clears it.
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
    /// Grounded: jump at jumpHigh. Airborne with the double jump unused: jump again and spend it.
    /// ground changes only in Update, so one call never does both.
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
    /// att starts the attack timer, and the lunge of speed / 4 follows the facing taken from the x
    /// scale's sign.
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
    /// Starts only when grounded and not hurt, in sk2 or in hoi; t1 restarts at 0.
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
    /// sk3 needs both sk1 and sk2 idle.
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
    /// The "danh" hit sends this to all peers unbuffered, so only peers already connected play it.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();

    }

    // xử lý đau

    void OnTriggerEnter2D(Collider2D col)
    {



        // Random.Range(1, 9) gives 1..8: a 1-in-8 chance of die with a launch away at (speed,
        // jumpHigh); otherwise a push away at speed / 2 with vertical velocity zeroed.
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


        // Same odds and knockback as "danh", without the sound.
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

        // Pushes the fighter away with the hurt2 drain; never sets die.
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
            // die with the hurt2 drain and no velocity change.
            hurt = true;
            hurt2 = true;

            die = true;

        }

        // Always sets die and launches the fighter away; uses the hurt1 drain.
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

        // Same launch as "bay" but with the hurt2 drain.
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
    /// Runs every physics step during overlap, raising the flags again after their timers clear
    /// them, so damage continues while contact lasts.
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
            // Launches the fighter straight up at twice jumpHigh on each step inside "len".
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
    /// Called per touching collider; any contact that is not an airborne wall touch writes false.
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
