/*
 * Drives an AI-controlled 2D Unity enemy. Each frame, Update picks a target among objects tagged
 * "pla" and turns to face it after a half-second delay. It also advances the cooldown and state
 * timers. When the enemy is not stunned or busy, Movve rolls a random number to walk, dash, stop,
 * jump, pause or cast one of three skills. State lives in public bool flags that Update advances
 * with timers and Aniim copies to Animator parameters. Skills set a flag and start a coroutine
 * that spawns prefabs, trigger callbacks set hurt flags and knockback by collider tag, and Update
 * clears each flag when its time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a Rigidbody2D and an Animator on the same object, fetched in Start. It also needs an
/// AudioSource, fetched on each "danh" hit.
/// </summary>
public class KonannEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets, indexed by targetIndex. Update refills this array when it is empty or the
    /// chosen target has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;

    /// <summary>
    /// Recomputed every Update as a circle overlap of radius 0.1 at ce against layers las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by Jumpp and cleared whenever ground is true, so one extra jump is allowed per airborne
    /// stretch.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public Transform dat;
    public Transform c0;
    public Transform c1;
    public Transform c2;
    public Transform c3;
    public GameObject dan;
    public GameObject cuon;
    public GameObject lox;
    /// <summary>
    /// Skill-in-progress flags. Skill1, Skill2 and Skill3 each refuse to start while another is
    /// set, so at most one is active.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds spent in the current sk1/sk2/sk3. Update resets each to 0 whenever its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Time since each skill was last cast. Movve only casts skill n when tn has reached maxn.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt is the overall stun flag. hurt1 and hurt2 are two damage windows, timed by ht1 and ht2
    /// against hu1 and hu2; when one window ends, hurt takes the value of the other, so it stays
    /// true while either runs.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is set by a knockdown hit and cleared when a hurt window ends. chet is set once
    /// HealthEne.Mau is at or below zero, and this class never clears it.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-up delay. Movve is blocked until this has counted past 3 seconds.
    /// </summary>
    public float demm;
    /// <summary>
    /// Pause state lasting a random hho seconds (1 to 3.5), timed by Hoii. While it runs, movement
    /// stops and the skill cooldowns tick faster.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast from stat to attt against layers mas. When true, Update calls Attackk
    /// every frame.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Dash lockout. Set when Movve dashes and cleared after teleDuration (1.5 s), so dashes are at
    /// least 1.5 s apart.
    /// </summary>
    public bool tele;
    float teleTimer;
    float teleDuration = 1.5f;
    int targetIndex;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        // Random.Range(int, int) excludes its maximum, so with 3 targets the index is 0, 1 or 2.
        // With 0 or 1 targets it stays 0, and Update guards the empty case by checking Length.
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if(plaa.Length > 1)
        {
            targetIndex = Random.Range(0, plaa.Length);
        }
        else
        {
            targetIndex = 0;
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
        // && binds tighter than ||, so this reads as "empty, or non-empty with the chosen target
        // gone". A destroyed GameObject compares equal to null in Unity, which triggers a re-pick.
        if(plaa.Length == 0 || plaa.Length > 0 && plaa[targetIndex] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if(plaa.Length > 1)
            {
                targetIndex = Random.Range(0, plaa.Length);
            }
            else
            {
                targetIndex = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // During a pause the cooldowns gain 2 * deltaTime on top of the base tick, so a 1 s pause
        // adds 3 s to each of t1, t2 and t3.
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
            // Keeps the pause timer at zero while not paused, so the next HoiSkil counts from 0
            // toward its new hho.
            Hoii = 0;
        }
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Runs before ground and att are refreshed below, so the Animator sees their values from
        // the previous frame.
        Aniim();
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movement AI only runs when not stunned, past the start-up delay, alive, not casting
        // skill 2 and not paused. Skills 1 and 3 do not block it, but they zero speed.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame and each one waits 0.5 s, so many are in flight at
        // once. The facing shown therefore follows the target's side with a half-second lag. The
        // sign of localScale.x is the facing that Movve, Attackk and the skill spawns read.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[targetIndex].transform.position.x)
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
        // While stunned or casting, the linecast is skipped and sightAtt keeps its last value, so
        // an attack already in sight carries on through a cast.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        
        // Attacking cancels a pause, so a target in sight ends hoi at once.
        if (sightAtt && !hurt && !chet)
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
            if (teleTimer > teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }
        //skil
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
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
        // Skill 2 locks for only 0.7 s. Movve and the facing coroutines also skip it, because both
        // check sk2.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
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
        // Skill 3 ends after 1.5 s by launching the body straight up at 30 units/s and dropping
        // any horizontal speed.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12;
                mybody.velocity = new Vector2(0, 30);
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        //hu1
        if (hurt1)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                // hurt stays true if the hurt2 window is still running.
                hurt = hurt2;
                hurt1 = false;
            }
        }
        //hu2
        if (hurt2)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }


    }
    /// <summary>
    /// The sk2/sk3 check happens only before the wait. A skill that starts during the 0.5 s does
    /// not stop the scale change to -3 (facing left).
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.0f, 3.0f, 1.0f);
        }
    }
    /// <summary>
    /// Mirror of XOOay1: sets scale x to +3 (facing right) after 0.5 s.
    /// </summary>
    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
        }
    }
    /// <summary>
    /// The string keys must match the Animator controller's parameter names. "speed" gets the
    /// absolute horizontal velocity, so it is direction-free.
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
    /// Random.Range(1, 150) yields 1 to 149 uniformly, re-rolled every frame. 1–10 walk, 11–14 stop
    /// if grounded, 20/30/40 try skills 1/2/3, 50–60 dash unless locked, 80 jump and 83 pause; all
    /// other values leave velocity unchanged. Because it rolls per frame, action rates scale with
    /// frame rate.
    /// </summary>
    void Movve()
    {
        int aaa = Random.Range(1, 150);
        if (!hurt)
        {
            if (aaa >= 1 && aaa <= 10)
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
            // The dash uses five times speed in the facing direction (50 with speed 10) and then
            // starts the tele lockout.
            if (aaa >= 50 && aaa <= 60 && !tele)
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
            if (aaa > 10 && aaa < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (aaa == 80)
            {
                Jumpp();
            }
            if (aaa == 83 && !att)
            {
                HoiSkil();
            }
            // Horizontal velocity is zeroed before Skill1, which can still refuse the cast, for
            // example when airborne. In that case the stop happens anyway and t1 is not reset.
            if (aaa == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (aaa == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (aaa == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// Float Random.Range includes both ends, so the pause lasts between 1 and 3.5 seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches apply the same jump and doubleJump becomes true; ground clears
    /// it again next frame. In the air, only the first call since leaving the ground jumps.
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
    /// Called every frame while the target is in sight. It sets the attack animation and creeps
    /// forward at a quarter of speed (2.5 with speed 10).
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starts only when grounded, not hurt or paused and with no other skill active. The cooldown
    /// resets only when the cast actually starts.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.3 s, fires five volleys 0.2 s apart (at 0.3, 0.5, 0.7, 0.9 and 1.1 s), each with one
    /// dan at c0, c1, c2 and c3. That is 20 projectiles if uninterrupted. Each spawn checks
    /// hurt/die/chet on its own, so a hit skips spawns only while those flags hold, and the
    /// coroutine keeps running.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c0.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                // When facing left, the projectile's own x scale is negated and its y is kept,
                // mirroring it to match the caster.
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }

        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c1.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c2.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c3.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c0.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }

        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c1.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c2.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c3.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c0.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }

        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c1.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c2.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c3.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c0.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }

        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c1.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c2.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c3.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        // The last volley comes at 1.1 s, inside sk1's 1.5 s window, so the caster stays frozen
        // until after the final shots.
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c0.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }

        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c1.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c2.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
        if (!hurt && !die && !chet)
        {
            GameObject BanC = (GameObject)Instantiate(dan, c3.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float f = BanC.transform.localScale.x;
                f = -f;
                BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
            }
        }
    }
    /// <summary>
    /// Same preconditions as Skill1, checked against skills 1 and 3. It resets t2 only on a
    /// successful start.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns one cuon at dat 0.3 s into the 0.7 s sk2 window. It does not check hurt/die/chet, so
    /// it spawns even if the caster was hit after casting.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(cuon, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float f = BanC.transform.localScale.x;
            f = -f;
            BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// Same preconditions as the other skills, checked against skills 1 and 2.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Spawns one lox at ban 0.3 s in. The upward launch follows at the end of the 1.5 s sk3 window
    /// in Update.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(lox, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float f = BanC.transform.localScale.x;
            f = -f;
            BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// Each tag is tested separately. Random.Range(1, 9) gives 1 to 8, so a hit has a 1-in-8 chance
    /// of a knockdown (die plus a launch of (±speed, jumpHigh) away from the collider). Otherwise
    /// it is a flat push of speed/2. During skill 1 or 3, speed and jumpHigh are 0, so the
    /// knockback velocity is zero.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int aa = Random.Range(1, 9);
            if (aa == 1)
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

        // Same roll and knockback as "danh", without the sound, on the hurt1 window.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int bb = Random.Range(1, 9);
            if (bb == 1)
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

        // Uses the hurt2 window, so Update calls HealthEne.TruNhiuMau instead of TruMau.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int cc = Random.Range(1, 9);
            if (cc == 1)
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

        // Always a knockdown on the hurt2 window, with no change to velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Always a knockdown on the hurt1 window, launched away from the collider.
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
        // Always a knockdown like "bay", but on the hurt2 window.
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
    /// Runs on every physics step while overlapping, so flags are re-armed continuously. A hurt
    /// window that ends is started again on the next step, keeping the enemy stunned for as long as
    /// it stays inside.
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
            // Launches straight up at twice jumpHigh on every step of the overlap. With the freeze
            // values during skill 1 or 3, this is 0.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // The 1-in-8 knockdown roll repeats every physics step. At the default 0.02 s fixed step,
        // the chance of avoiding it for one second is (7/8)^50, about 0.13%.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int bb = Random.Range(1, 9);
            if (bb == 1)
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
