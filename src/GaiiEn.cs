/*
 * Drives a Unity enemy that picks a random object tagged "pla" as its target, turns to face it,
 * and each frame rolls random numbers to walk, dash, jump, rest or fire one of three skills.
 * Update is the hub. It advances cooldown timers, runs the rest state hoi and the SS mode that a
 * long rest switches on, ends skills and hurt states when their counters expire, and sends the
 * flags to the Animator through Aniim. Trigger callbacks set hurt, hurt1, hurt2 and die by
 * collider tag and apply knockback, and Update clears these once hu1 or hu2 seconds have passed.
 * Skills spawn prefabs from coroutines, mirrored to match the facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaiiEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets. Only plaa[m] is followed, and it is re-picked whenever the array is empty
    /// or that entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;

    public bool SS;
    public Transform ban, baan;
    public GameObject ruaa, khoi, satX, satD, Cop;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1, t2 and t3 are cooldown clocks for the three skills, compared against max1, max2 and max3
    /// in Movve. St measures how long the current rest has lasted, and HetS measures time spent in
    /// SS mode.
    /// </summary>
    public float St, HetS, t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    /// <summary>
    /// Elapsed time of the current hurt1 and hurt2 states, compared against hu1 and hu2.
    /// </summary>
    private float ht1, ht2;

    public bool die;
    public bool chet;
    public float demm;

    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current rest, drawn in HoiSkil.
    /// </summary>
    private float hho;

    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    /// <summary>
    /// a counts up while tele is set, and the dash in Movve stays locked until a exceeds b, which
    /// is 1.5 seconds.
    /// </summary>
    private float a, b = 1.50f;

    /// <summary>
    /// Index of the chosen target in plaa.
    /// </summary>
    int m;

    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Random.Range with int arguments excludes the upper bound, so m falls in 0..Length-1.
        // With 0 or 1 objects found, m stays 0.
        if (plaa.Length > 1)
            m = Random.Range(0, plaa.Length);
        else
            m = 0;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // Re-acquires a target when none exist or the tracked one was destroyed. If the search
        // still finds nothing, m is 0, and the plaa.Length > 0 guards further down skip facing.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
                m = Random.Range(0, plaa.Length);
            else
                m = 0;
        }
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        // SS starts only after one unbroken rest longer than 1.7 s, because St resets to 0
        // whenever hoi is false. In SS mode jumping is disabled. SS ends after 10 s, and only once
        // the enemy is not resting and no skill is active, at which point jumpHigh returns to 12.
        if (St > 1.7f) SS = true;
        if (SS)
        {
            jumpHigh = 0;
            HetS += Time.deltaTime;
            if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3)
            {
                jumpHigh = 12;
                SS = false;
                HetS = 0;
            }
        }
        if (hoi)
        {
            St += Time.deltaTime;
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Added on top of the increments above, so while resting the cooldowns run at three
            // times real speed.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
            Hoii = 0;
        }
        // demm holds the enemy idle for its first 3 seconds, because Movve requires demm > 3.
        if (demm < 3) demm += Time.deltaTime;
        Aniim();
        if (HealthEne.Mau <= 0) chet = true;
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi) Movve();
        // Ground check: a 0.1 radius circle at ce against the las layers. It runs after Movve, so
        // Movve sees the previous frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, so the facing flip always lags the target's side by
        // 0.5 s. The sk3 check inside is made when the coroutine starts, not after the wait.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if (ground) doubleJump = false;
        // While hurt or using a skill, sightAtt keeps its last value, so an attack in progress
        // carries on through those states.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // A target on the line from stat to attt forces an attack and cancels any rest.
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
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Each frame of sk2, Random.Range(1, 6) yields 1..5, so a projectile spawns with a
        // one-in-five chance per frame. It is satD in SS mode and satX otherwise. The skill lasts
        // 1.5 s with speed held at 0.
        if (sk2)
        {
            speed = 0;
            if (!SS)
            {
                int x = Random.Range(1, 6);
                if (x == 3) SK22();
            }
            else
            {
                int x = Random.Range(1, 6);
                if (x == 3) SKK2();
            }
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                speed = 10;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Outside SS, sk3 freezes movement and jumping for 1 s. In SS it lasts 2 s and leaves
        // speed alone, so the SKK3K dash can move the body.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (!SS)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 1)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                if (demSkil3 > 2)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }

        }
        else
        {
            demSkil3 = 0;
        }
        // HealthEne.TruMau is called on every frame of the hurt1 state, not once per hit. The
        // state ends, clearing die and hurt as well, after more than hu1 seconds.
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
    /// Turns to face the negative x direction, which the target-side check in Update uses when the
    /// target is to the left. The x magnitude of 3.2 matches XOOay2.
    /// </summary>
    IEnumerator XOOay1()
    {
        if(!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.2f, 3, 1);
        }    
    }

    IEnumerator XOOay2()
    {
        if(!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.2f, 3, 1);
        }    
    }
    /// <summary>
    /// Copies the state flags into Animator parameters every frame. The speed parameter uses the
    /// absolute horizontal velocity, so it ignores direction.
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
    /// di is 1..149. The ranges tested below do not overlap, so at most one action fires per frame.
    /// For example, a walk step has a 10/149 chance and a dash 11/149, while each skill or jump
    /// needs one exact value and its cooldown.
    /// </summary>
    void Movve()
    {
        int di = Random.Range(1, 150);
        if(!hurt)
        {
            if (di >= 1 && di <= 10)
            {
                if (transform.localScale.x > 0) mybody.velocity = new Vector2(speed, mybody.velocity.y);
                else mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (di >= 50 && di <= 60 && !tele)
            {
                // A dash is five times walking speed, for example 50 when speed is 10. It sets
                // tele, which blocks the next dash for 1.5 s.
                if (transform.localScale.x > 0) mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                else mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                tele = true;
            }
            if (di > 10 && di < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (di == 80)
            {
                Jumpp();
            }
            if(di == 83 && !att)
            {
                HoiSkil();
            }
            if (di == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (di == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (di == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
        
    }
    /// <summary>
    /// The rest lasts a random float from 1 up to 3.5 s. Only rests longer than 1.7 s can trigger
    /// SS.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// When grounded, both branches can run and doubleJump becomes true. Update clears it again
    /// while ground is true, so one extra jump in the air stays available after leaving the ground.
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

    public void Attackk()
    {
        // The enemy keeps creeping toward its facing at a quarter of speed while attacking, for
        // example 2.5 when speed is 10.
        att = true;
        if(transform.localScale.x > 0) mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        else mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
    }
    public void Skill1()
    {
        if(!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            
            // In SS mode sk1 still starts and animates, but no projectile is spawned.
            if(!SS)
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        Instantiate(khoi, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        // The khoi object appears at once and ruaa follows 0.3 s later. Both spawn at the enemy's
        // position, and ruaa is mirrored when facing left.
        GameObject BanC = (GameObject)Instantiate(ruaa, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }

    public void Skill2()
    {
        if(!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    /// <summary>
    /// Spawns satX at ban and mirrors it when the enemy faces left. Update calls this repeatedly
    /// during sk2.
    /// </summary>
    public void SK22()
    {
        GameObject BanC = (GameObject)Instantiate(satX, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// The SS counterpart of SK22: spawns satD at baan.
    /// </summary>
    public void SKK2()
    {
        GameObject BanC = (GameObject)Instantiate(satD, baan.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        // The normal branch needs no other skill, hurt state or rest. The SS branch checks only
        // ground, so in SS mode skill 3 can overlap other states.
        if(!hurt && !sk1 && !sk2 && !hoi && !SS && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }   
        if(SS && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3K());
        }
    }

    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.5f);
        // Uses ce's x but keeps the prefab's own y and z, so the object lands at a height set on
        // the Cop prefab.
        GameObject BanC = (GameObject)Instantiate(Cop, new Vector3(ce.transform.position.x, Cop.transform.position.y, Cop.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }

    IEnumerator SKK3K()
    {
        yield return new WaitForSeconds(0.6f);
        // The SS version of skill 3 lunges at three times speed after 0.6 s.
        if (transform.localScale.x > 0) mybody.velocity = new Vector2(speed * 3, mybody.velocity.y);
        else mybody.velocity = new Vector2(-speed * 3, mybody.velocity.y);
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) yields 1..8, a one-in-eight chance of the die knockback. With
            // speed 10 and jumpHigh 12, the die case gives (10, 12) away from the collider.
            // Otherwise the enemy is pushed (5, 0) away with its vertical velocity zeroed.
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, jumpHigh);
                else
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, jumpHigh);
                else
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, jumpHigh);
                else
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        // box always sets die and changes no velocity. bay and kik always set die and launch the
        // enemy away at (speed, jumpHigh).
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
                mybody.velocity = new Vector2(speed, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }

    }
    /// <summary>
    /// Runs on every physics step while the overlap lasts, so these states keep being renewed as
    /// long as contact continues.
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
        // Throws the enemy straight up at twice jumpHigh on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // cau is handled both here and on enter, so the first frame of contact runs both handlers
        // and makes two knockback rolls.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, jumpHigh);
                else
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
    }
}
