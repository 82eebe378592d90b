/*
 * Runs a computer-controlled 2D fighter from per-frame state. Update re-picks a random object
 * tagged "ene" as its target when needed and advances the cooldowns t1–t3 and the timers that end
 * the hoi, SS, tele, skill and hurt states. It then calls Movve for a random action, turns toward
 * the target, and attacks while a linecast from stat to attt hits layer mas. Skill methods,
 * HoiSkil, Jumpp and the trigger handlers only set flags and velocities, which Update clears later
 * and Aniim copies to the Animator. Start must run first, since it caches the Rigidbody2D and
 * Animator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JirayaPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Candidate targets, filled from objects tagged "ene"; the field m indexes the one currently
    /// followed.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;

    /// <summary>
    /// Recomputed every Update from a 0.1-radius circle at ce on layer las. Movve runs before that
    /// check, so it reads the previous frame's value.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// SS is set once St passes 1.7. While it holds, jumpHigh is forced to 0, and Skill1, Skill2
    /// and Skill3 take their alternate paths.
    /// </summary>
    public bool SS;

    public Transform ban;
    public GameObject khoiT;
    public GameObject dan;

    /// <summary>
    /// Skill flags. Update clears sk1 and sk2 after just over 1.5 s and sk3 after just over 3.5 s,
    /// and any of them blocks the other skills from starting.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public float St;
    public float HetS;

    /// <summary>
    /// Cooldown counters: a skill may start once its t reaches its max, and starting it resets t to
    /// 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt1 and hurt2 choose which HealthPla method Update calls each frame, and they last hu1 and
    /// hu2 seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;

    private float ht1;
    private float ht2;

    /// <summary>
    /// Nothing in this class clears chet once HealthPla.Mau has dropped to zero or below. die is
    /// cleared when a hurt window ends.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Startup delay: Movve stays off until this exceeds 3 s.
    /// </summary>
    public float demm;

    /// <summary>
    /// hoi lasts hho seconds, a random value HoiSkil draws between 1 and 3.5.
    /// </summary>
    public bool hoi;
    public float Hoii;

    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// After a dash, tele blocks another one until a exceeds b, which is 1.5 s.
    /// </summary>
    public bool tele;
    private float a;
    private float b=1.5f;

    int m;

    // Use this for initialization
    void Start()
    {
        // Restarting the counter gives a fresh 3-second pause before Movve can run.
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length>1)
        {
            // The integer Range excludes its upper bound, so with 3 targets m is 0, 1 or 2.
            m = Random.Range(0,plaa.Length);
        }
        else
        {
            m = 0;
        }

        // Cooldowns start empty, so each skill waits a full max interval after spawning.
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // The Length > 0 test runs before indexing, so an empty array never reaches plaa[m].
        // Unity's equality makes a destroyed target compare as null, which triggers a rescan.
        if (plaa.Length==0 || plaa.Length>0 && plaa[m]==null)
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

        // St only grows while hoi is true and is zeroed otherwise, so SS needs one hoi lasting
        // over 1.7 s. With hho = 1.2, hoi ends first and SS is never reached.
        if (St>1.7f)
        {
            SS = true;
        }
        // SS ends only after more than 10 s with no hoi or skill active. Until then jumpHigh is
        // zeroed every frame, which also flattens jumps and knockbacks.
        if (SS)
        {
            jumpHigh = 0;
            HetS += Time.deltaTime;
            if (HetS>10 && !hoi && !sk1 && !sk2 && !sk3)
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
            if (Hoii>=hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // These add to the normal rate, so cooldowns fill three times as fast. A max1 of 6 is
            // reached in 2 s of hoi.
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else
        {
            St = 0;
            Hoii = 0;
        }

        // Increments stop once demm reaches 3, so it ends just past 3 and the test below stays
        // true.
        if (demm<3)
        {
            demm += Time.deltaTime;
        }

        // Aniim runs before the rest of this frame's state changes, so the Animator sees them one
        // frame later.
        Aniim();

        if (HealthPla.Mau<=0)
        {
            chet = true;
        }

        // Random actions are suppressed while hurt, dead, in skill 2, or in hoi, and during the
        // first 3 s.
        if (!hurt && demm>3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

        // A coroutine starts every frame. Each one waits 0.5 s and then sets x scale to -3 when
        // this object is right of the target, or +3 otherwise, so turning lags 0.5 s behind the
        // target. The sk2/sk3 check happens when each coroutine starts, not after its wait.
        if (plaa.Length > 0 && transform.position.x>plaa[m].transform.position.x)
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

        // While hurt or in any skill, sightAtt keeps its last value instead of being re-cast.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Spotting a target cancels hoi and drives Attackk every frame it stays in line.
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
            if (a>b)
            {
                tele = false;
                a = 0f;
            }
        }

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1>1.5f)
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
            demSkil2 += Time.deltaTime;
            if (demSkil2>1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // During sk3, gravity is off and y is clamped to the range -4 to 1. At the end,
        // gravityScale, speed and jumpHigh are set to the fixed 3, 10 and 12, not to their earlier
        // values.
        if (sk3)
        {
            mybody.gravityScale = 0;
            transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, -4, 1),transform.position.z);
            demSkil3 += Time.deltaTime;
            speed = 0;
            jumpHigh = 0;
            if (demSkil3>3.5f)
            {
                mybody.gravityScale = 3;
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

        // TruMau is called once per frame for the whole window. New hits while hurt1 is set do not
        // reset ht1, so they do not lengthen the window.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1>hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // If both windows are active, the first to expire clears hurt and die for both.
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
    /// The two coroutines differ only in the sign of the x scale they apply.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3f, 3f, 1f);
        }
    }

    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3f, 3f, 1f);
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
        // Absolute horizontal speed, so motion in either facing direction drives the same
        // parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
    }

    void Movve()
    {
        // This local m hides the target index and rolls 1–149. For example, rolls 1–10 walk
        // forward at speed and rolls 11–14 stop when grounded. Rolls 20, 30 and 40 try a skill, 80
        // jumps, 83 starts hoi, and other values change nothing.
        int m = Random.Range(1, 150);
        if (!hurt)
        {
            if (m>=1 && m<=10)
            {
                // Direction follows facing: a positive x scale moves right.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Eleven rolls out of 149 dash. With speed 10 and a negative x scale, x velocity
            // becomes -50, and tele then blocks the next dash for 1.5 s.
            if (m >= 50 && m <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5f * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (m>10 && m<15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (m == 80)
            {
                Jumpp();
            }
            if (m == 83 && !att)
            {
                HoiSkil();
            }
            // Skills 1 and 3 zero horizontal velocity first. The skill methods still apply their
            // own grounding and state checks.
            if (m == 20 && t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (m == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (m == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    public void HoiSkil()
    {
        // The float Range includes both ends, so hoi lasts between 1 and 3.5 s.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// A grounded call also sets doubleJump, so it leaves no extra air jump. An airborne call jumps
    /// once only if doubleJump is still false, such as after walking off a ledge. Update clears the
    /// flag on landing.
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
    /// Besides raising att, this pushes forward at a quarter of speed, so the fighter creeps toward
    /// the target while attacking.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
        // The second path allows skill 1 during skill 3 while SS is set. It skips the hurt, hoi
        // and ground checks.
        if (SS && sk3)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            if (SS)
            {
                // Under SS, skill 2 also fires the timed volley below. Without SS, only the flag
                // and animation change.
                StartCoroutine(SKK2());
            }
        }
    }

    /// <summary>
    /// Fires five waves 0.2 s apart, each spawning six dan copies at ban, for up to 30 over 1 s.
    /// The whole volley fits inside sk2's 1.5 s. Each wave is skipped if hurt, die or chet is true
    /// at that moment.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            // Mirrors the copy's x scale when this fighter faces negative x, so the copy points
            // the same way.
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }

            GameObject BanC1 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC1.transform.localScale.x;
                f = -f;
                BanC1.transform.localScale = new Vector3(f, BanC1.transform.localScale.y, 1f);
            }
            GameObject BanC2 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC2.transform.localScale.x;
                f = -f;
                BanC2.transform.localScale = new Vector3(f, BanC2.transform.localScale.y, 1f);
            }
            GameObject BanC3 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC3.transform.localScale.x;
                f = -f;
                BanC3.transform.localScale = new Vector3(f, BanC3.transform.localScale.y, 1f);
            }
            GameObject BanC4 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC4.transform.localScale.x;
                f = -f;
                BanC4.transform.localScale = new Vector3(f, BanC4.transform.localScale.y, 1f);
            }
            GameObject BanC5 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC5.transform.localScale.x;
                f = -f;
                BanC5.transform.localScale = new Vector3(f, BanC5.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }

            GameObject BanC1 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC1.transform.localScale.x;
                f = -f;
                BanC1.transform.localScale = new Vector3(f, BanC1.transform.localScale.y, 1f);
            }
            GameObject BanC2 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC2.transform.localScale.x;
                f = -f;
                BanC2.transform.localScale = new Vector3(f, BanC2.transform.localScale.y, 1f);
            }
            GameObject BanC3 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC3.transform.localScale.x;
                f = -f;
                BanC3.transform.localScale = new Vector3(f, BanC3.transform.localScale.y, 1f);
            }
            GameObject BanC4 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC4.transform.localScale.x;
                f = -f;
                BanC4.transform.localScale = new Vector3(f, BanC4.transform.localScale.y, 1f);
            }
            GameObject BanC5 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC5.transform.localScale.x;
                f = -f;
                BanC5.transform.localScale = new Vector3(f, BanC5.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }

            GameObject BanC1 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC1.transform.localScale.x;
                f = -f;
                BanC1.transform.localScale = new Vector3(f, BanC1.transform.localScale.y, 1f);
            }
            GameObject BanC2 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC2.transform.localScale.x;
                f = -f;
                BanC2.transform.localScale = new Vector3(f, BanC2.transform.localScale.y, 1f);
            }
            GameObject BanC3 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC3.transform.localScale.x;
                f = -f;
                BanC3.transform.localScale = new Vector3(f, BanC3.transform.localScale.y, 1f);
            }
            GameObject BanC4 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC4.transform.localScale.x;
                f = -f;
                BanC4.transform.localScale = new Vector3(f, BanC4.transform.localScale.y, 1f);
            }
            GameObject BanC5 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC5.transform.localScale.x;
                f = -f;
                BanC5.transform.localScale = new Vector3(f, BanC5.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }

            GameObject BanC1 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC1.transform.localScale.x;
                f = -f;
                BanC1.transform.localScale = new Vector3(f, BanC1.transform.localScale.y, 1f);
            }
            GameObject BanC2 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC2.transform.localScale.x;
                f = -f;
                BanC2.transform.localScale = new Vector3(f, BanC2.transform.localScale.y, 1f);
            }
            GameObject BanC3 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC3.transform.localScale.x;
                f = -f;
                BanC3.transform.localScale = new Vector3(f, BanC3.transform.localScale.y, 1f);
            }
            GameObject BanC4 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC4.transform.localScale.x;
                f = -f;
                BanC4.transform.localScale = new Vector3(f, BanC4.transform.localScale.y, 1f);
            }
            GameObject BanC5 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC5.transform.localScale.x;
                f = -f;
                BanC5.transform.localScale = new Vector3(f, BanC5.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }

            GameObject BanC1 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC1.transform.localScale.x;
                f = -f;
                BanC1.transform.localScale = new Vector3(f, BanC1.transform.localScale.y, 1f);
            }
            GameObject BanC2 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC2.transform.localScale.x;
                f = -f;
                BanC2.transform.localScale = new Vector3(f, BanC2.transform.localScale.y, 1f);
            }
            GameObject BanC3 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC3.transform.localScale.x;
                f = -f;
                BanC3.transform.localScale = new Vector3(f, BanC3.transform.localScale.y, 1f);
            }
            GameObject BanC4 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC4.transform.localScale.x;
                f = -f;
                BanC4.transform.localScale = new Vector3(f, BanC4.transform.localScale.y, 1f);
            }
            GameObject BanC5 = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC5.transform.localScale.x;
                f = -f;
                BanC5.transform.localScale = new Vector3(f, BanC5.transform.localScale.y, 1f);
            }
        }
    }

    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
            // Without SS, this spawns khoiT at the fighter's position. With SS, it launches upward
            // at 12, and the sk3 handling in Update removes gravity and caps y at 1.
            if (!SS)
            {
                Instantiate(khoiT, transform.position, Quaternion.identity);
            }
            else
            {
                mybody.velocity = new Vector2(0, 12f);
            }
        }
    }

    /// <summary>
    /// Reacts once per new contact, by tag. "danh", "da" and "cau" roll 1–8. A roll of 1 sets die
    /// and knocks back by (speed, jumpHigh) away from the collider; other rolls push (speed/2, 0)
    /// away. With speed 10, this at x=3 and the collider at x=1, the push is (5, 0).
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

         if( col.tag == "danh")
        {
             // Only the "danh" contact plays the AudioSource.
             GetComponent<AudioSource>().Play();
             hurt = true;
            hurt1 = true;
            int m = Random.Range(1, 9);
            if (m==1)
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
        // Same reaction as "danh" but silent. "cau" below differs only in using hurt2.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int m = Random.Range(1, 9);
            if (m == 1)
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
            int m = Random.Range(1, 9);
            if (m == 1)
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
        // Sets die without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always set die with full knockback; they differ only in using hurt1 or
        // hurt2.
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
    /// Repeats every physics step while overlapping. "cau" re-rolls its 1-in-8 chance each step, so
    /// staying in contact keeps reapplying the push.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Keeps the hurt1 window active without setting die or changing velocity.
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
            // Launches straight up at twice jumpHigh. While SS holds jumpHigh at 0, this launch is
            // zero.
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int m = Random.Range(1, 9);
            if (m == 1)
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
