/*
 * Runs a computer-controlled fighter with the player's state machine but its own decisions. Start
 * picks a random target among objects tagged pla, and Update re-picks when the target is gone,
 * waits 3 s, then rolls Movve each frame for walking, dashes, jumps, hoi and skills. A linecast
 * from stat to attt decides when to attack, and facing follows the target with a half-second delay
 * through coroutines. The same timers, hurt handling and tagged trigger hits as the player end
 * skills, flinches and knockdowns, with health routed to HealthEne.
 */
using System.Collections;
using UnityEngine;

public class MadaraRikuEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Targets and the chosen index m; Update searches again when the array is empty or plaa[m] has
    /// been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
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
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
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
    float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Counts up after Start; Movve is not called until it passes 3 seconds.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// a times the dash lockout against b (1.5 s) while tele is set.
    /// </summary>
    float a;
    int m;
    float b = 1.5f;
    /// <summary>
    /// Hoii times the current hoi against hho, a random length chosen in HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Holds the last linecast result; it is refreshed only when not hurt and no skill runs.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Set by a Movve dash; blocks another dash until a exceeds b.
    /// </summary>
    public bool tele;

    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Integer Random.Range excludes the maximum, so m is 0 to Length - 1; with one or no
        // targets m is 0.
        if(plaa.Length > 1)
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
        // && binds tighter than ||, so plaa[m] is read only when the array is non-empty; a
        // destroyed target compares equal to null in Unity and triggers a new search.
        if(plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // hoi ends by itself after hho seconds (1–3.5) and triples cooldown growth while active;
        // outside hoi the timer is zeroed, so the next one starts fresh.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if(Hoii >= hho)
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
        // demm stops growing once it reaches 3, so it settles just at or above 3.
        if (demm < 3)
         {
             demm += Time.deltaTime;
         }
        Aniim();

        // Unlike the player, a health of exactly 0 already counts as dead.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only when not hurt, past the start delay, not dead or knocked down, and with
        // no skill or hoi active.
        if (!hurt)
        {
            if (demm > 3)
            {
                if (chet) { }
                else
                {
                    if (die) { }
                    else
                    {
                        if (sk2 || sk1 || sk3 || hoi) { }
                        else
                        {
                            Movve();
                        }
                    }
                }
            }
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Each frame starts a coroutine that sets facing toward the target half a second later, so
        // turning lags the target by 0.5 s.
        if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if(plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
           doubleJump = false;
        }
        if (!hurt)
        {
            // The sight line is cast only outside skills; a hit on layer mask mas triggers the
            // attack below.
            if (!sk1 && !sk2 && !sk3)
            {
                Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
            }
            
        }
        // While something is in sight, Attackk runs every frame and reapplies its lunge, and any
        // hoi is cancelled; att clears as soon as the line is empty.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
               tele = false;
                a = 0;
            }
        }

        // Skill lockouts work as for the player: speed and jumpHigh are zero, then fixed 10 and 12
        // after 1 s (2 s for sk3).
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

        // Hurt timing mirrors the player's, but the health routines called once per frame are
        // HealthEne's.
        if (hurt1)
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

        if (hurt2)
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
    /// Delayed facing change: XOOay1 sets a negative x scale, XOOay2 a positive one.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.8f, 2.8f, 1f);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.8f, 2.8f, 1f);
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

    /// <summary>
    /// n is 1–149, because integer Random.Range excludes 150. Per frame, 1–10 walks forward
    /// (10/149) and 50–60 dashes (11/149) when tele is off. 11–14 stops on ground, 80 jumps, 83
    /// starts hoi unless attacking, and 20, 30 and 40 try Skill1–3 only when that cooldown is
    /// ready.
    /// </summary>
    void Movve()
    {
        int n = Random.Range(1, 150);
        if (!hurt)
        {
            if(n >= 1 && n <= 10)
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
            // The dash is 5 times speed in the facing direction (50 with speed 10); tele then
            // starts the 1.5 s lockout in Update.
            if((n >= 50 && n <= 60) && !tele)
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
            if(n > 10 && n < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (n == 80)
            {
                Jumpp();
            }
            if (n == 83)
            {
                if (!att)
                {
                    HoiSkil();
                }
            }
            // Skill1 and Skill3 zero horizontal velocity before starting, so the fighter stops;
            // Skill2 keeps its current velocity.
            if(n == 20)
            {
                if(t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (n == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (n == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
        
    }

    /// <summary>
    /// hho is a random float in [1, 3.5] seconds that Update uses to end hoi.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    

    /// <summary>
    /// The second test is not limited to the air, so a grounded jump also sets doubleJump; Update
    /// clears it again while ground stays true.
    /// </summary>
    public void Jumpp()
    {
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

    /// <summary>
    /// att set here is cleared by Update once sightAtt is false.
    /// </summary>
    public void Attackk()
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
    /// Same exclusivity rules as the player's skills; Movve checks the cooldown before calling.
    /// </summary>
    public void Skill1()
    {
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
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Hits work as for the player: a 1-in-8 knockdown roll for danh, da and cau, guaranteed
    /// knockdowns for box, bay and kik, and knockback scaled by the current speed and jumpHigh.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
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

        if (col.tag == "da")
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
    /// Repeats every physics step while overlapping: len keeps pushing up at 2 * jumpHigh and cau
    /// rerolls each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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
            mybody.velocity = new Vector2(0, jumpHigh * 2);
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
}
