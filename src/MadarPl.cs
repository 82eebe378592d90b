/*
 * Drives a computer-controlled 2D fighter. Each frame it picks a random target among objects
 * tagged "ene" and turns to face it half a second later. It then rolls random walks, dashes,
 * jumps, pauses and three timed skills, and trigger contacts with tagged colliders put it into
 * hurt states with knockback. Update is the hub: it advances cooldowns t1–t3, counts down the
 * sk1–sk3, hoi, tele and hurt flags, and calls Movve only after the 3-second demm warm-up and
 * outside hurt, sk2 and hoi. Aniim copies these flags into the Animator every frame. Skill1 and
 * Skill2 spawn projectiles only while sk3 is active, while Skill3 always spawns Da.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MadarPl : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets found by tag; m indexes the current one.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform doi;
    public Transform ban;
    public GameObject CaLu;
    public GameObject ChemM;
    public GameObject Da;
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
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public float demm;
    /// <summary>
    /// While hoi is true Movve is skipped and the skill cooldowns run three times as fast; hho is
    /// how long that lasts.
    /// </summary>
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
    /// Cooldown in seconds between dashes, measured by a while tele is set.
    /// </summary>
    float b = 1.5f;

    // Use this for initialization
    void Start () {
        
		demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");

        // Random.Range with int bounds excludes the maximum, so with 3 targets m is 0, 1 or 2.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        } else
        {
            m = 0;
        }

        t1 = 0;
        t2 = 0;
        t3 = 0;
		
		mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	
    // Update is called once per frame
    void Update () {

        // Re-searches when there are no targets or the chosen one has been destroyed. Unity's
        // overloaded == reports destroyed objects as null. With no targets the search repeats
        // every frame.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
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

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // hoi lasts hho seconds. The extra 2 * deltaTime makes t1–t3 grow at triple speed: at 0.02
        // s per frame each gains 0.06.
        if (hoi)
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

        // demm stops growing once it reaches 3, so it works only as a start-up delay before Movve
        // may run.
        if (demm < 3) {
			demm += Time.deltaTime;    
        }

        Aniim();

        // chet is set here after Aniim has already run, so the Animator sees it one frame later.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }

        // Ground test: any collider on layers las within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame and each applies its facing 0.5 s later, so turning
        // lags the target by half a second. Scale x of -3 faces left and 3 faces right; Movve,
        // Attackk and the projectiles read that sign as the forward direction.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        } else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }

        // Clearing here makes the next airborne Jumpp call usable again after any landing.
        if (ground)
        {
            doubleJump = false;
        }

        // The sight line is only refreshed when not hurt and not using a skill; otherwise the last
        // result is kept.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Seeing something on layers mas between stat and attt forces an attack and cancels hoi.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        } else
        {
            att = false;
        }

        // tele is set by a dash in Movve and cleared after b seconds, which limits dashes to one
        // per 1.5 s.
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // sk1 is held for 1.5 s so its animation can play; Skill1 and Skill2 refuse to start while
        // the other is held.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        } else
        {
            demSkil1 = 0;
        }

        // sk2 freezes speed and jumpHigh for 2 s, then restores them. The restored values are 10
        // and 12, or 5 and 0 if sk3 is running, overwriting any value set in the inspector.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                if (!sk3)
                {
                    speed = 10;
                    jumpHigh = 12;
                } else
                {
                    speed = 5;
                    jumpHigh = 0;
                }
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // sk3 holds speed 5 and no jumping for 10 s. Random.Range(1, 10) yields 1–9, so each frame
        // has a 1-in-9 chance of an extra attack when no other skill is active.
        if (sk3)
        {
            speed = 5;
            jumpHigh = 0;
            int r = Random.Range(1, 10);
            if (r == 3 && !sk1 && !sk2)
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
        } else
        {
            demSkil3 = 0;
        }

        // While hurt1 holds, HealthPla.TruMau is called every frame. After hu1 seconds hurt, hurt1
        // and die are cleared, letting Movve run again.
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

        // Same as hurt1 but with HealthPla.TruNhiuMau and duration hu2.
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
    /// sk2 is checked only when the coroutine starts, not after the wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }

    IEnumerator XOOay2()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }   
    }

    /// <summary>
    /// Parameter names must match those defined in the Animator controller. Speed uses absolute
    /// horizontal velocity, so both directions drive the same parameter.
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
    /// n is 1–149. Each band gives a per-frame chance: 1–10 walk (10/149), 11–14 stop if grounded,
    /// 50–60 dash, 80 jump, 83 start hoi, and 20/30/40 the three skills once their cooldowns have
    /// passed.
    /// </summary>
    void Movve()
    {
        int n = Random.Range(1, 150);
        if (!hurt)
        {
            if (n >= 1 && n <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                } else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // A dash sets five times walking speed in the facing direction and starts the tele
            // cooldown.
            if (n >= 50 && n <= 60)
            {
                if (!tele)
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
            }
            if (n > 10 && n < 15)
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
            if (n==83)
            {
                // hoi cannot start while attacking.
                if (!att)
                {
                    HoiSkil();
                }             
            }
            // Horizontal motion is stopped before Skill1 and Skill3 so the skill plays in place.
            if (n == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if(n == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (n == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
           
        }
    }

    public void HoiSkil()
    {
        // The float overload of Random.Range includes both ends, so hoi lasts 1 to 3.5 s.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches set the same upward velocity and mark doubleJump. In the air
    /// only the first call with doubleJump false jumps.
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
    /// Besides setting att, it nudges the body forward at a quarter of speed.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y );
        }
    }

    /// <summary>
    /// Requires not hurt, no sk2, no hoi and being grounded. It restarts the t1 cooldown and sets
    /// sk1; the ChemM projectile spawns only when sk3 is also active.
    /// </summary>
    public void Skill1()
    {
        if (!hurt)
        {
            if (!sk2)
            {
                if (!hoi)
                {
                    if (ground)
                    {
                        t1 = 0;
                        sk1 = true;
                        if (sk3)
                        {
                            StartCoroutine(SKK1());
                        }
                        
                    }
                }
            }
        }
    }

    IEnumerator SKK1()
    {
        Attackk();

        yield return new WaitForSeconds(0.3f);

        // The projectile is spawned unmirrored and flipped by negating its x scale when this
        // object faces left.
        GameObject BanC = Instantiate(ChemM, transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float h = BanC.transform.localScale.x;
            h = -h;
            BanC.transform.localScale = new Vector3(h, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Same gating as Skill1 with sk1 in place of sk2. A CaLu burst follows only when sk3 is
    /// active.
    /// </summary>
    public void Skill2()
    {
        if (!hurt)
        {
            if (!sk1)
            {
                if (!hoi)
                {
                    if (ground)
                    {
                        t2 = 0;
                        sk2 = true;
                        if (sk3)
                        {
                            StartCoroutine(SKK2());
                        }
                    }
                }               
            }
        }
    }

    /// <summary>
    /// Fires four CaLu at ban: the first after 0.2 s, then one every 0.1 s. Facing is read at each
    /// spawn, so a turn mid-burst flips the later shots.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);

        GameObject BanC = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float h = BanC.transform.localScale.x;
            h = -h;
            BanC.transform.localScale = new Vector3(h, BanC.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.1f);

        GameObject BanC1 = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float h = BanC1.transform.localScale.x;
            h = -h;
            BanC1.transform.localScale = new Vector3(h, BanC1.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.1f);

        GameObject BanC2 = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float h = BanC2.transform.localScale.x;
            h = -h;
            BanC2.transform.localScale = new Vector3(h, BanC2.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.1f);

        GameObject BanC3 = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float h = BanC3.transform.localScale.x;
            h = -h;
            BanC3.transform.localScale = new Vector3(h, BanC3.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// Needs neither sk1 nor sk2 active, plus the same hurt, hoi and ground checks. Unlike the
    /// other skills it always spawns its object.
    /// </summary>
    public void Skill3()
    {
        if(!hurt)
        {
            if (!sk1)
            {
                if (!sk2)
                {
                    if (!hoi)
                    {
                        if (ground)
                        {
                            t3 = 0;
                            sk3 = true;
                            StartCoroutine(SKK3());
                        }
                    }
                }
            }
        }
    }

    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);

        Instantiate(Da, doi.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Each tag picks a hurt flag: hurt1 for short damage, hurt2 for the TruNhiuMau branch.
    /// Knockback always points away from the collider's x position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            // Random.Range(1, 9) yields 1–8, so there is a 1-in-8 chance of die plus a launch up
            // and away. Otherwise the push is half speed horizontally with vertical velocity
            // zeroed. During sk2 speed is 0, so the push has no horizontal part.
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else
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

            int r = Random.Range(1, 9);
            if (r == 1)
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

            int r = Random.Range(1, 9);
            if (r == 1)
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

        // "box" sets die without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay" and "kik" always launch; they differ only in which hurt timer they start.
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
    /// Runs on every physics step while overlapping, so these flags are reasserted continuously and
    /// the hurt timers keep running.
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

        // Launches straight up at twice jumpHigh on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }

        // Unlike the enter handler, the 1-in-8 launch chance is rolled again on each step of
        // contact.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int r = Random.Range(1, 9);
            if (r == 1)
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
