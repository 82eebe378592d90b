/*
 * Drives a 2D enemy that picks a random target among objects tagged "pla" and acts on it each
 * frame. Update advances cooldown, rest, skill and hurt timers, and only then lets Movve roll a
 * random action. Facing turns toward the target half a second late, and a forward linecast
 * triggers a melee lunge. The three skills spawn prefabs through coroutines and switch to other
 * variants while SS is set, which happens after resting long enough. Tagged triggers set hurt
 * flags that Update turns into HealthEne damage, and Aniim copies the state flags into the
 * Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KisameEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Every object tagged "pla"; m picks the one this enemy follows.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Recomputed every frame from a 0.1-radius circle at ce against layers las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared on every grounded frame and set by Jumpp, so it limits Jumpp to one extra airborne
    /// jump.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Ground-probe centre, also the spawn point for NucLen in SKK1.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// True only while the sightAtt linecast hits something; feeds the "att" animator bool and
    /// blocks HoiSkil.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Entered once St passes 1.7. While set, jumpHigh is held at 0 and each skill uses its
    /// alternate coroutine. It clears after HetS passes 10 seconds with no rest or skill running.
    /// </summary>
    public bool SS;
    /// <summary>
    /// Spawn point for NucAp and CaDap.
    /// </summary>
    public Transform dat;
    public Transform ban;
    public GameObject Nuocc;
    public GameObject CaNho;
    public GameObject NucAp;
    public GameObject CaDap;
    public GameObject NucLen;
    public GameObject CaTo;
    /// <summary>
    /// Skill-active flags; each is cleared by its own timer in Update (1.5 s for sk1, 1 s for the
    /// others).
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Grows only while hoi is true and drops to 0 on any frame without rest, so it measures one
    /// unbroken rest.
    /// </summary>
    public float St;
    public float HetS;
    /// <summary>
    /// Seconds since each skill last fired; Movve compares them with max1..max3 to decide whether a
    /// skill is ready.
    /// </summary>
    public float t1;

    public float t2;

    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt blocks movement and the sight linecast; hurt1 and hurt2 choose between HealthEne.TruMau
    /// and TruNhiuMau.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// How long hurt1 and hurt2 last; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is a knockdown that ends with the hurt timer; chet is set once HealthEne.Mau reaches 0
    /// and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Startup delay: Movve is held off until this passes 3 seconds.
    /// </summary>
    public float demm;
    /// <summary>
    /// Rest state: hoi runs until Hoii reaches hho, a random 1 to 3.5 s drawn in HoiSkil.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;
    /// <summary>
    /// Endpoints of the attack linecast, tested against layers mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Dash lockout: once tele is set, a counts up to b (1.5 s) before another dash is allowed.
    /// </summary>
    float b = 1.5f;
    public bool tele;
    float a;
    int m;

    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        // Random.Range with ints excludes the upper bound, so m is always a valid index when there
        // are two or more targets.
        plaa = GameObject.FindGameObjectsWithTag("pla");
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

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so this reads "no targets, or the chosen one is gone". Unity's
        // == null is also true for a destroyed object, so a killed target triggers a fresh search.
        if(plaa.Length == 0 || plaa.Length >0 && plaa[m] ==null)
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
        // Cooldowns tick every frame whatever the state.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if(St > 1.7f)
        {
            SS = true;
        }
        // While SS is set, the enemy cannot jump. It leaves SS only when idle, and jumpHigh is
        // restored to the fixed 12, not to its inspector value.
        if (SS)
        {
            jumpHigh = 0;
            HetS += Time.deltaTime;
            if(HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                jumpHigh = 12;
                SS = false;
                HetS = 0;
            }
        }
        // Resting adds 2·dt on top of the normal dt, so cooldowns run three times as fast. For
        // example, with hho = 2.4, St passes 1.7 after about 1.7 s and SS turns on the next frame.
        // A draw of hho at or below 1.7 never reaches SS.
        if (hoi)
        {
            St += Time.deltaTime;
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
            // Any frame without rest zeroes St, so SS needs one continuous rest; the attack branch
            // below also cuts a rest short.
            St = 0;
            Hoii = 0;
        }
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Runs before the state changes later in this frame, so the Animator shows last frame's
        // values for those flags.
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random actions run only when the enemy is free: not hurt, past startup, alive, not
        // knocked down, not in skill 2 and not resting.
        if(!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame. Each applies its flip 0.5 s later, so facing follows
        // the side the target was on half a second earlier.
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
        // While hurt or using a skill the linecast is skipped, and sightAtt keeps its last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk runs every frame the line hits, so the lunge keeps going, and it ends any rest.
        if(sightAtt)
        {
            Attackk();
            hoi = false;

        }
        else
        {
            att = false;
        }
        #region teleport
        if (tele)
        {
            a += Time.deltaTime;
            if(a > b)
            {
                tele = false;
                a = 0;
            }
        }
        
        #endregion

        #region skill1
        // Outside SS, skill 1 freezes the enemy for 1.5 s, then sets speed and jumpHigh back to
        // the fixed 10 and 12.
        if (sk1)
        {
            if (!SS)
            {
                speed = 0;
                jumpHigh = 0;
            }
            demSkil1 += Time.deltaTime;

            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                speed = 10;
                jumpHigh = 12;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        #endregion
        #region skill2
        // Skill 2 only times itself; its lock comes from Movve and the facing coroutines checking
        // sk2.
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 =0;
        }
        #endregion
        #region skill3
        // Skill 3 freezes speed and jump even during SS, and sets them back to 10 and 12 after 1
        // s.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            speed = 0;
            jumpHigh = 0;
            if(demSkil3 >1)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 =0;
        }
        #endregion
        // TruMau is called on every frame that hurt1 stays set, not once per hit. ht1 is not reset
        // by a new hit, so repeated hits do not make the hurt last longer.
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
        // Same timing as hurt1, but it calls TruNhiuMau and counts toward hu2.
        if(hurt2)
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
    /// Target is to the left: after 0.5 s the x scale turns negative. The sk2 check happens only at
    /// the start, so a skill 2 that begins during the wait does not stop the flip.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3f, 3f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3f, 3f, 1f);
        }
    }
    /// <summary>
    /// Parameter names must match the Animator controller; speed is the absolute horizontal
    /// velocity.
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
        myanim.SetBool("SS", SS);
    }
    /// <summary>
    /// One roll per frame from 1..149. 1-10 walk forward; 50-60 dash at five times speed if tele is
    /// clear (speed 10 gives 50); 11-14 stop when grounded; 80 jumps; 83 rests unless attacking;
    /// 20, 30 and 40 try skills 1-3 if their cooldowns have run.
    /// </summary>
    void Movve()
    {
        // This local a hides the dash-timer field a.
        int a = Random.Range(1, 150);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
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
            if(a>=50 && a <=60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (a > 10 && a < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 83 && !att)
            {
                HoiSkil();
            }

            if (a == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();

            }
            if (a == 30 && t2 >= max2)
            {


                Skill2();


            }
            if (a == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();

            }
        }

    }
    /// <summary>
    /// The float overload of Random.Range includes both ends, so a rest lasts between 1 and 3.5
    /// seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// From the ground both branches set the same upward speed and mark doubleJump. In the air,
    /// only a call with doubleJump still false adds a jump.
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
    /// Pushes forward at a quarter of speed in the facing direction, for example 2.5 with speed 10.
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
    /// Runs only when grounded and free of the other skills, hurt and rest; t1 restarts the
    /// cooldown. SS chooses the burst variant.
    /// </summary>
    public void Skill1()
    {

        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            if (!SS)
            {
                StartCoroutine(SKK1());
            }
            else
            {
                StartCoroutine(SKK1K());
            }

        }
    }
    /// <summary>
    /// Fires five CaNho from the body 0.2 s apart, 1.0 s in all, inside the 1.5 s of sk1. A shot is
    /// skipped if die or hurt is set at that moment. A shot fired while facing left has its x scale
    /// mirrored.
    /// </summary>
    IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float g;
                g = BanC.transform.localScale.x;
                g = -g;
                BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float g;
                g = BanC.transform.localScale.x;
                g = -g;
                BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float g;
                g = BanC.transform.localScale.x;
                g = -g;
                BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float g;
                g = BanC.transform.localScale.x;
                g = -g;
                BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float g;
                g = BanC.transform.localScale.x;
                g = -g;
                BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
            }
        }
    }
    /// <summary>
    /// Outside SS, a single NucLen appears at the ground probe after 0.3 s, with no hurt check.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(NucLen, ce.transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float g;
            g = BanC.transform.localScale.x;
            g = -g;
            BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// Same guard and cooldown reset as Skill1, applied to t2 and sk2.
    /// </summary>
    public void Skill2()
    {

        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            if (!SS)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
                

            }

        }
    }
    /// <summary>
    /// Nuocc is placed at the prefab's own stored position, not near the enemy. NucAp follows 0.2 s
    /// later at dat.
    /// </summary>
    IEnumerator SKK2()
    {
        
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(NucAp, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g;
            g = BanC.transform.localScale.x;
            g = -g;
            BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// During SS skill 2 is a dash: after 0.2 s the horizontal speed becomes three times speed (30
    /// at speed 10) in the facing direction.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Same guard and cooldown reset, applied to t3 and sk3.
    /// </summary>
    public void Skill3()
    {

        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
            if (!SS)
            {
                StartCoroutine(SKK3());
            }
            else
            {
                StartCoroutine(SKK3K());
            }
        }
    }
    /// <summary>
    /// CaDap takes x and y from dat but keeps the prefab's own z.
    /// </summary>
    IEnumerator SKK3()
    {
        
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaDap, new Vector3(dat.transform.position.x, dat.transform.position.y, CaDap.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g;
            g = BanC.transform.localScale.x;
            g = -g;
            BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// CaTo appears at the enemy's x but keeps the prefab's y and z, so its height does not depend
    /// on where the enemy stands.
    /// </summary>
    IEnumerator SKK3K()
    {
        
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaTo, new Vector3(transform.position.x, CaTo.transform.position.y, CaTo.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g;
            g = BanC.transform.localScale.x;
            g = -g;
            BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// Each tag sets its own hurt flags. Int Random.Range(1, 9) gives 1..8, so knockdown tags like
    /// "danh" have a 1-in-8 chance. A knockdown throws the enemy away from the collider at (speed,
    /// jumpHigh); otherwise it slides back at half speed and loses vertical speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only this tag plays the AudioSource, and it needs one on the same object.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            int a = Random.Range(1, 9);
            if (a == 1)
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
        // Same as "danh" but silent.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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
        // Like the tags above, but it sets hurt2, so damage goes through TruNhiuMau.
        if (col.tag == "cau")
        {
            
            hurt = true;
            hurt2 = true;
            
            int a = Random.Range(1, 9);
            if (a == 1)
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
        // Always a knockdown, with no velocity change.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

            die = true;
        }
        // Always a knockdown, with the full knockback and hurt1.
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
        // Like "bay" but sets hurt2.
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
    /// Runs on every physics step while the overlap lasts, so these flags keep being set again even
    /// after the hurt timers clear them.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

            die = true;
        }
        // Keeps the enemy hurt and taking TruMau damage while touching, without pushing it.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;

            
        }
        // Throws the enemy straight up at twice jumpHigh, for example 24 at 12. During SS jumpHigh
        // is 0, so there is no lift.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;

            
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // The 1-in-8 knockdown is rolled again on every step of contact, so a long overlap almost
        // always knocks the enemy down.
        if (col.tag == "cau")
        {
            
            hurt = true;
            hurt2 = true;
            
            int a = Random.Range(1, 9);
            if (a == 1)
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
