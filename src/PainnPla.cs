/*
 * Runs a computer-controlled fighter against objects tagged "ene". Update refreshes a randomly
 * chosen target and advances cooldown and state timers. Once a three-second warm-up has passed, it
 * lets Movve roll a random action each frame. It turns the body toward the target after half a
 * second and attacks whenever a linecast from stat to attt hits the mas layers. Boolean flags
 * (hurt, die, chet, hoi, sk1 to sk3, tele) gate one another, and Aniim copies them to the
 * Animator. Trigger contacts set the hurt flags by tag, and while those flags last, Update drains
 * HealthPla each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PainnPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Candidate targets, with m indexing the one this fighter faces. The tag lookup runs at Start
    /// and again whenever the list is empty or the chosen object has been destroyed.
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

    public Transform ban;
    public GameObject cau;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds the current skill has been running; each one resets to zero whenever its skill flag
    /// is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown counters: a skill may start only once its counter reaches the matching max, and
    /// starting it resets the counter to zero.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, skills and sight updates. hurt1 and hurt2 choose which HealthPla drain
    /// runs, for hu1 or hu2 seconds, timed in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;

    /// <summary>
    /// chet is only ever set to true in this class, so once health reaches zero the fighter stops
    /// moving and attacking for good.
    /// </summary>
    public bool chet;
    public float demm;

    public bool hoi;
    public float Hoii;
    float hho;

    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// tele blocks the dash in Movve for teleDuration seconds after the dash fires.
    /// </summary>
    public bool tele;
    float teleTimer;
    float teleDuration = 1.5f;

    int m;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // Random.Range with ints excludes the upper bound, so m lies in 0 to Length - 1. With
            // no targets, m stays 0 and the Length checks below keep plaa[m] from being read.
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m= 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed object compares equal to null in Unity, so a new target is picked as soon as
        // the current one is gone.
        if(plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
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
        // The counters have no cap, so a skill left unused for a long time is ready the moment its
        // roll comes up.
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
            // Added to the lines above, resting advances cooldowns at three times normal speed:
            // one second of hoi adds 3 to each counter.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }

            
            // Warm-up clock: it stops growing once it reaches 3, and movement below waits for it
            // to pass 3.
            if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Random movement needs the warm-up to be over and no hurt, knock-down or death. It is
        // also held while skill 2 or resting runs.
        if (!hurt && demm > 3 &&!chet && !die)
        {

            if (!sk2 && !hoi )
            {
                Movve();
            }
            
        }

        // Ground is sampled after Movve, so any action chosen this frame sees the previous frame's
        // value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame and each applies its flip half a second later, so
        // facing follows the target with a 0.5 s lag.
        if (plaa.Length > 0)
        {
            if (this.transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }

        if (ground)

        {
            doubleJump = false;
        }

        // While the fighter is hurt or using a skill, sightAtt keeps its last value instead of
        // being tested again.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        

        // Seeing a foe cancels resting and pushes the fighter forward through Attackk; att goes
        // back to false as soon as sight is lost.
        if (sightAtt && !hurt && !chet && !die)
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
            teleTimer += Time.deltaTime;
            if(teleTimer > teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }

        // Each skill freezes movement for a fixed time: 1 s, 2 s and 1.5 s for skills 1 to 3.
        // Afterwards it writes speed 10 and jumpHigh 12, replacing any values set in the
        // Inspector.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1)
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
            demSkil2 = 0;
        }

        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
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

        // HealthPla.TruMau is called every frame until ht1 passes hu1. Ending the hurt state also
        // clears die, so the fighter can act again.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // Works the same way for contacts that set hurt2, using TruNhiuMau and hu2.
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

    IEnumerator XOOay1()
    {
        
        // sk2 and sk3 are checked only when the coroutine starts, so a skill begun during the
        // half-second wait does not stop the flip.
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(-3.0f, 3.0f, 1f);
        }
        
    }
    IEnumerator XOOay2()
    {
        
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(3.0f, 3.0f, 1f);
        }
        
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

    void Movve()
    {
        // na runs from 1 to 149. Values 1–10 walk forward and 11–14 stop if grounded. 20, 30 and
        // 40 try skills 1 to 3. 50–60 dash at five times speed unless tele is set. 80 jumps, and
        // 83 starts resting unless the fighter is attacking. At 60 frames per second, the single
        // value 80 gives about 60/149 ≈ 0.4 jump attempts per second.
        int na = Random.Range(1, 150);
        
        if (!hurt)
        {
            if(na >= 1 && na <= 10)
            {
                // Direction comes from localScale.x: a positive scale moves right and a negative
                // one moves left.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if(na >= 50 && na <= 60 && !tele)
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

            if(na > 10 && na < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if(na == 80)
            { 
               Jumpp();
            }
            if(na == 83)
            {

                if(att == false)
                {
                    HoiSkil();
                }
            }

            if (na == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (na == 30 && t2 >= max2)
            {
                Skill2();
            }

            if (na == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    public void HoiSkil()
    {
        // Float Random.Range includes both ends, so resting lasts between 1 and 3.5 seconds.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground, both branches run and the second one marks doubleJump. In the air, one more
    /// jump is allowed until Update clears doubleJump on landing.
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
    /// Lunges toward the facing side at a quarter of speed; with speed 10, that is 2.5 units per
    /// second.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2( speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Skills exclude one another and need ground, no rest and no hurt; starting one resets its
    /// cooldown counter.
    /// </summary>
    public void Skill1()
    {
        
        if (!hurt && !sk3 && !sk2 && hoi == false && ground )
        {
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if(!hurt && !sk3 && !sk1 && hoi == false && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        
        if (!hurt && !sk1 && !sk2 && hoi == false && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
            
        }
    }
    /// <summary>
    /// The projectile spawns at ban 0.1 s into skill 3. Facing is read after that delay, and a
    /// fighter facing left mirrors the projectile's x scale.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC = Instantiate(cau, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tt = BanC.transform.localScale.x;
            tt = -tt;
            BanC.transform.localScale = new Vector3(tt, BanC.transform.localScale.y, 1);
        }
        
    }


    /// <summary>
    /// Kiet runs from 1 to 8, so each "danh", "da" or "cau" hit has a 1-in-8 chance to set die and
    /// launch the fighter away from the collider. Otherwise the hit pushes it away at half speed
    /// with no vertical motion. With speed 10 and jumpHigh 12, that is (10, 12) or (5, 0). During a
    /// skill, both are 0, so the knockback has no force.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int Kiet = Random.Range(1, 9);
            if (Kiet == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int Kiet = Random.Range(1, 9);
            if (Kiet == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int Kiet = Random.Range(1, 9);
            if (Kiet == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // "box" knocks the fighter down and starts the hurt2 drain without changing velocity.
        // "bay" and "kik" always launch it away and differ only in whether hurt1 or hurt2 is set.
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
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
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
    /// Stay callbacks repeat each physics step while the colliders overlap. This keeps renewing the
    /// hurt state for "box", "giu" and "len", and "cau" rolls its 1-in-8 chance again on every
    /// step.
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

        // Throws the fighter straight up at twice jumpHigh.
        if(col.tag == "len")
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
            int Kiet = Random.Range(1, 9);
            if (Kiet == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
