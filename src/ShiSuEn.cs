/*
 * Drives a 2D enemy that picks a random target among objects tagged "pla" and, once a three-second
 * start delay has passed, rolls a random number each frame to walk, dash, stop, jump, rest or
 * start one of three skills. Update is the hub: it ticks cooldowns and state timers, turns the
 * enemy toward the target, attacks when a linecast hits the mas layers, and ends skill and hurt
 * states when their timers run out. The sign of localScale.x is the shared facing value; it sets
 * the direction of movement and whether spawned objects are mirrored. Trigger callbacks set the
 * hurt flags and knockback by the collider's tag, and Aniim copies every flag to the Animator each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShiSuEn : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Every object tagged "pla" found at start or at the last search; m is the index of the
    /// current target in this array.
    /// </summary>
    public GameObject[] plaa;
    public float speed, jumpHigh;
    private bool R, L;
    //kiem tra mat dat
    public bool ground;
    /// <summary>
    /// Set true by any jump and reset to false on every frame the ground check succeeds, which
    /// allows one extra jump in the air.
    /// </summary>
    public bool doubleJump;
    //xac định vị trí ground
    public Transform ce;
    //xac dinh kich hoat la ground
    public LayerMask las;
    //đánh
    public bool att;
    public float attTimer, MaxAttTimer;
    //bắn
    public Transform ban;
    public GameObject lua;
    //Obj Hút máu
    public GameObject TryLu;
    public GameObject Phon;

    /// <summary>
    /// sk1..sk3 mark an active skill, demSkil1..3 count how long it has run, and t1..t3 are
    /// cooldown clocks that Movve compares with max1..max3.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3, max1, max2, max3;

    //thuong
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// How long the hurt1 and hurt2 states last; ht1 and ht2 hold the time spent in each so far.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;

    //loi
    public bool die;
    //chet
    public bool chet;
    /// <summary>
    /// Counts up from zero after Start; Movve only runs once it passes 3, so the enemy does not
    /// wander for roughly its first three seconds.
    /// </summary>
    public float demm = 0;

    //Hoi
    public bool hoi;
    /// <summary>
    /// Time spent resting so far; hho is the rest length chosen at random in HoiSkil.
    /// </summary>
    public float Hoii;
    private float hho;

    //Sight attack
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    //Tele
    public bool tele;
    /// <summary>
    /// a counts time since the last dash and b is the 1.5 second wait before another dash is
    /// allowed; a starts at 0.
    /// </summary>
    private float a, b = 1.5f;
    int m = 0;

    void Start () {
        demm = 0;

        //khởi tạo Player cho enemy
        plaa = GameObject.FindGameObjectsWithTag("pla");
        //ngẫu nhiên p
        if (plaa.Length > 1) {
            // The integer overload of Random.Range excludes its upper bound, so m falls in
            // 0..Length-1.
            m = Random.Range(0, plaa.Length);
        } else m = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        //Tìm player còn sống++++++++++++++
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else m = 0;
        }
        // Cooldowns tick every frame; while resting they gain two more seconds per second, so rest
        // recharges skills three times as fast.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        // Stops adding once it reaches 3, so the value cannot grow without bound.
        if(demm<3)
            demm += Time.deltaTime;
        Aniim();
        // Once health reaches zero or below, chet is latched true; nothing in this class sets it
        // back.
        if(HealthEne.Mau<= 0)
        {
            chet = true;
        }
        //di chuyen
        if (hurt == false && demm > 3 && chet == false &&die == false && sk2 == false && hoi == false)
            Movve();
        //acti
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new facing coroutine starts on every frame, and each one applies its flip 0.5 seconds
        // later, so turning toward the target lags by half a second.
        if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if(ground == true)
        {
            doubleJump = false;
        }
        // The sight linecast is only refreshed outside hurt and skills; during them sightAtt keeps
        // its last value and can keep triggering Attackk.
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Seeing a target interrupts a rest.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else att = false;
        // Dash cooldown: Movve sets tele after a dash and it clears after b seconds.
        if(tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        //skill1
        if(sk1 == true)
        {
            // Skill 1 lasts 1.5 seconds.
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else demSkil1 = 0;
        //skill2
        if(sk2 == true)
        {
            // Skill 2 freezes movement and jumping for one second, then writes fixed values back:
            // 10 and 12, or 5 and 0 while skill 3 is running.
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 1f)
            {
                if (sk3 == false)
                {
                    speed = 10;
                    jumpHigh = 12;
                }
                else
                {
                    speed = 5;
                    jumpHigh = 0;
                }
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else demSkil2 = 0;
        //skill3
        if (sk3 == true)
        {
            // Skill 3 sets speed 5 with no jumping for 10 seconds; Random.Range(1, 10) gives 1..9,
            // so each frame has a 1 in 9 chance of an attack.
            speed = 5;
            jumpHigh = 0;
            int test = Random.Range(1, 10);
            if(test == 3 && sk1 == false && sk2 == false)
            {
                Attackk();
            }
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else demSkil3 = 0;
        // While hurt1 is set, HealthEne.TruMau is called once per frame until ht1 passes hu1, then
        // the hurt and knockback flags clear together.
        if (hurt1 == true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as hurt1 but calls HealthEne.TruNhiuMau and uses hu2; whichever timer ends first
        // clears the shared hurt flag.
        if (hurt2 == true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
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
    /// The sk2 check happens when the coroutine starts, not after the wait, so a flip started
    /// before skill 2 can still land during it.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }
    /// <summary>
    /// Parameter names must match the Animator controller; speed is the absolute horizontal
    /// velocity, so direction does not affect it.
    /// </summary>
    void Aniim()
    {
        
        myanim.SetBool("ground", ground);
        //danh
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        //bi thuong
        myanim.SetBool("hurt", hurt);
        //chet
        myanim.SetBool("die", die);
        //hoi
        myanim.SetBool("hoi", hoi);
        //chet
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        
    }
    /// <summary>
    /// One roll in 1..149 per call: 1-10 walk, 11-14 stop when grounded, 20/30/40 try a skill whose
    /// cooldown is done, 50-60 dash when allowed, 80 jump, 83 rest; every other value leaves the
    /// velocity as it is.
    /// </summary>
    void Movve()
    {
        int test = Random.Range(1, 150);
        if (hurt == false)
        {
            //di chuyen
            if (test >= 1 && test <= 10)
            {
                // Positive localScale.x means facing right, so the walk velocity follows the
                // current facing.
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            //Di chuyen nhanh
            if (test >= 50 && test <= 60 && tele == false)
            {
                if (transform.localScale.x > 0)
                {
                    // A dash moves at five times speed, e.g. speed 10 gives 50 units per second,
                    // and then blocks further dashes until tele clears in Update.
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele=true;
            }
            //dung yen
            if (test > 10 && test < 15 && ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            //nhay
            if (test == 80)
            {
                Jumpp();
            }
            if (test == 83 && att == false)
            {
                HoiSkil();
            }
            //skill 1
            if (test == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            //skill2
            if (test == 30 && t2 >= max2)
            {
                Skill2();
            }
            //skill3
            if (test == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    //Hoi
    public void HoiSkil()
    {
        // The float overload of Random.Range includes both ends, so a rest lasts 1 to 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    //nhay
    public void Jumpp()
    {
        // On the ground both branches run and doubleJump becomes true; in the air only the
        // doubleJump branch can fire, once until the next landing.
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //attacjk
    public void Attackk()
    {
        // Attacking keeps the enemy sliding forward at a quarter of speed in the facing direction.
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2((speed / 4), mybody.velocity.y);
        }
        else mybody.velocity = new Vector2(-(speed / 4), mybody.velocity.y);
    }
    //skill1
    public void Skill1()
    {
        // Skill 1 starts only when grounded and not hurt, resting or in skill 2, and resets its
        // cooldown; the TryLu object is spawned only if skill 3 is also active.
        if(hurt == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            if(sk3 == true)
            {
                StartCoroutine(SKK1());
            }
        }
    }
    IEnumerator SKK1()
    {
        // Spawns TryLu at the ban point 0.3 seconds later and mirrors it when the enemy faces
        // left.
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(TryLu, ban.transform.position, Quaternion.identity);
        if(transform.localScale.x < 0)
        {
            float localScaleHi = BanC.transform.localScale.x;
            localScaleHi = -localScaleHi;
            BanC.transform.localScale = new Vector3(localScaleHi, BanC.transform.localScale.y, 1);
        }
    }
    //skill2
    public void Skill2()
    {
        // Skill 2 uses SKK2 normally and the Phon variant while skill 3 is active.
        if (hurt == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            if (sk3 == false)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
            }
        }
    }
    IEnumerator SKK2()
    {
        // Launches upward at 1.5 times jumpHigh, then 0.2 seconds later spawns three lua objects
        // in the same frame, each only if not hurt or knocked back at that moment; facing left,
        // each gets a 25 degree z rotation and a mirrored x scale.
        mybody.velocity = new Vector2(mybody.velocity.x, 1.5f * jumpHigh);
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));
                float localScaleHi = BanC.transform.localScale.x;
                localScaleHi = -localScaleHi;
                BanC.transform.localScale = new Vector3(localScaleHi, BanC.transform.localScale.y, 1);
            }
        }
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));
                float localScaleHi = BanC.transform.localScale.x;
                localScaleHi = -localScaleHi;
                BanC.transform.localScale = new Vector3(localScaleHi, BanC.transform.localScale.y, 1);
            }
        }
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));
                float localScaleHi = BanC.transform.localScale.x;
                localScaleHi = -localScaleHi;
                BanC.transform.localScale = new Vector3(localScaleHi, BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Spawns Phon at the ban point 0.3 seconds after skill 2 begins, mirrored when facing left.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(Phon, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float localScaleHi = BanC.transform.localScale.x;
            localScaleHi = -localScaleHi;
            BanC.transform.localScale = new Vector3(localScaleHi, BanC.transform.localScale.y, 1);
        }
    }
    //skill3
    public void Skill3()
    {
        // Skill 3 only starts when no other skill runs and the enemy is grounded, not hurt and not
        // resting.
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Hits by "danh" or "da" start hurt1 and "cau" starts hurt2; Random.Range(1, 9) gives 1..8, so
    /// one hit in eight sets die and throws the enemy up and away, the rest push it away at half
    /// speed with no vertical motion.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        //bi thuong
        if (col.tag == "danh")
        {
            // Only the "danh" hit plays the AudioSource, so this object needs one.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int test = Random.Range(1, 9);
            if (test == 1)
            {
                die = true;
                // The enemy is pushed away from the collider: positive x when it stands to the
                // collider's right.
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }

        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int test = Random.Range(1, 9);
            if (test == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }

        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int test = Random.Range(1, 9);
            if (test == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }

        }
        // "box" sets the hurt2 and knockback flags without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always knock the enemy up and away; "bay" uses hurt1 and "kik" hurt2.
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
    /// Runs on every physics step while overlapping, so these states are renewed as long as contact
    /// lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "giu" holds the enemy in hurt1 without moving it; once the hurt1 timer ends, the next
        // step starts it again.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // "len" keeps launching the enemy straight up at twice jumpHigh while it stays in the
        // trigger.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        // Unlike the enter handler, the one-in-eight knock-up roll is repeated on every step of
        // contact with "cau".
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int test = Random.Range(1, 9);
            if (test == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }

        }

    }
}
