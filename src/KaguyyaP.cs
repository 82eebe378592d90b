/*
 * Runs a computer-controlled fighter that picks a random object tagged "ene" to face and chase.
 * Each Update refreshes the target, ticks the cooldowns, and lets Movve roll a random action only
 * while no hurt, skill, rest or death state blocks it. It faces the target, attacks while a line
 * cast hits the mas layers, and times out each state. The trigger callbacks set the hurt flags and
 * knockback, and Update then makes HealthPla calls every frame until the hurt timers expire.
 */
using UnityEngine;
using System.Collections;

public class KaguyyaP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// These are the targets found by tag; m selects the one being faced.
    /// </summary>
    public GameObject[] plaa;
    public float speed, jumpHigh;

    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// The demSkil fields time the skill in progress. Each t counts up as a cooldown, and its skill
    /// is ready once t reaches the matching max.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// hu1 and hu2 set how long each hurt state lasts; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Movve stays off until demm passes 3 seconds after Start.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    float a;
    int m;
    /// <summary>
    /// This is the dash lockout length in seconds, timed by a while tele is set.
    /// </summary>
    private float b =1.5f;

    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // m is drawn only when more than one target exists. Random.Range leaves out its upper
        // bound, so the index stays inside the array.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }

        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // Searches again when no targets are known or the chosen one has been destroyed, since a
        // destroyed Unity object compares equal to null.
        if (plaa.Length == 0)
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        else if (plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }


        // Cooldowns tick every frame and tick twice more during rest. For example, 0.5 seconds of
        // rest advances each t by 1.5.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += (2 * Time.deltaTime);
            t2 += (2 * Time.deltaTime);
            t3 += (2 * Time.deltaTime);
        }
        else
        {
            Hoii = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();
        // Nothing in this class resets chet, so once HealthPla.Mau drops to zero or below, Movve
        // no longer runs.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only after the 3-second start delay and while no hurt, death, skill or rest
        // flag is set.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !sk1 && !sk3 && !hoi)
        {
            Movve();
        }


            // ground is updated after Movve has run, so this frame's movement used last frame's
            // reading.
            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

            // A facing coroutine is started every frame, and each one applies its flip half a
            // second later. The sign of scale x also picks the direction for walking, dashing and
            // attacking.
            if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else if (plaa.Length > 0)
            {
                StartCoroutine(XOOay2());
            }

            if (ground)
            {
                doubleJump = false;
            }
        
        // The sight check is refreshed only outside hurt and skill states. Otherwise the last
        // result stands, and while it is true the attack continues and rest is cancelled.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        // tele clears once a exceeds b (1.5 s), which allows another dash.
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // While a skill runs, speed and jumpHigh are held at 0 for 1, 1.5 or 2 seconds. Afterwards
        // they become 10 and 12, whatever they were before.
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
            if (demSkil2 > 1.5f)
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

        // hurt1 calls HealthPla.TruMau on every frame until ht1 exceeds hu1, then clears hurt and
        // die.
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
        // hurt2 does the same with HealthPla.TruNhiuMau, ht2 and hu2. Either expiry clears the
        // shared hurt flag.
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
    /// Used when the target has a lower x. After 0.5 seconds it sets scale x to -3.3.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.3f, 3.3f, 1);
    }

    /// <summary>
    /// Feeds the flags and the absolute horizontal velocity to the Animator each frame.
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
    void Movve()
    {
        // A ranges from 1 to 149 because the upper bound is exclusive. 1–10 walks, 11–14 halts on
        // ground, 50–60 dashes at 5x speed, 80 jumps, and 83 rests when not attacking. 20, 30 and
        // 40 start skills whose cooldowns are done. For example, a dash has about an 11-in-149
        // chance per call.
        int A = Random.Range(1, 150);
        if (!hurt)
        {
            if (A >= 1 && A <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Setting tele here blocks further dashes until Update's lockout ends.
            if (A >= 50 && A <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (A > 10 && A < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (A == 80)
            {
                Jumpp();
            }
            if (A == 83 && !att)
            {
                HoiSkil();
            }

            if (A == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (A == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (A == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
    }

    public void HoiSkil()
    {
        // Picks a rest length from 1 to 3.5 seconds, measured by Hoii in Update.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    public void Jumpp()
    {
        // A grounded call lifts the body and marks doubleJump. An airborne call lifts it only
        // while doubleJump is false, and Update resets doubleJump on grounded frames.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void Attackk()
    {
        // While attacking, the body drifts forward at speed / 4 in the facing direction, for
        // example 2.5 at speed 10.
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        // No skill starts during another skill, a hurt state or rest. Starting one zeroes its
        // cooldown.
        if (!hurt && !sk3 && !sk2  && !hoi)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1  && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        // This skill additionally requires ground.
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Each tag sets hurt and either hurt1 or hurt2, which decides the HealthPla call made per
        // frame. Random.Range(1, 9) returns 1 to 8, so one hit in eight sets die and throws the
        // body away from the collider at (speed, jumpHigh). Other hits push it away at half speed
        // with its vertical speed zeroed.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int A = Random.Range(1, 9);
            if (A == 1)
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
            int B = Random.Range(1, 9);
            if (B == 1)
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
            int C = Random.Range(1, 9);
            if (C == 1)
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

        // box sets die but leaves velocity unchanged. bay and kik always set die and throw the
        // body away.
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
    /// This is called on every physics step during contact. It keeps setting these flags, so the
    /// hurt states restart as soon as they expire.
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
            // Contact with len keeps pushing the body upward at twice jumpHigh.
            mybody.velocity = new Vector2(0, (jumpHigh * 2));
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            // The one-in-eight knockdown is rolled again on every step of contact.
            int A = Random.Range(1, 9);
            if (A == 1)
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
}
