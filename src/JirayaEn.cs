/*
 * Runs a computer-controlled 2D fighter that picks a target among objects tagged "pla" and acts on
 * its own. Each Update it advances cooldown and state timers, mirrors its flags into the Animator,
 * reads the ground and a sight line, and calls Movve only when it is not hurt, resting or busy.
 * Movve rolls a random number each call to choose walking, dashing, stopping, jumping, resting or
 * one of three skills. The trigger callbacks set hurt flags and knockback velocities by the tag of
 * the collider, and Update later counts those states down and clears them. The sign of the x scale
 * (±3) is the facing direction, which the movement, attack and projectile code all read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JirayaEn : MonoBehaviour
{
    //Component
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Holds every object found with tag "pla". It is refilled in Update when it is empty or when
    /// the chosen entry m has been destroyed.
    /// </summary>
    public GameObject[] plaa;

    //move
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    /// <summary>
    /// Written every Update from a 0.1-radius overlap circle at ce against las, so the inspector
    /// value is overwritten.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Update clears it while grounded, and Jumpp sets it after a jump. This limits the enemy to
    /// one extra jump in the air.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    //attack
    public bool att;
    public float attTimer;   
    public float MaxAttTimer;

    //skill
    public bool SS;
    public Transform ban;
    public GameObject khoiT;
    public GameObject dan;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Time spent in the active skill. sk1 and sk2 end after 1.5 s, sk3 after 3.5 s, and the
    /// counter resets to 0 whenever its skill is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float St;
    public float HetS;
    /// <summary>
    /// Time since each skill was last used. Movve starts a skill only once its timer reaches max1,
    /// max2 or max3, and starting a skill sets its timer back to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    //hurt
    public bool hurt;
    /// <summary>
    /// hurt1 and hurt2 choose which HealthEne method Update calls each frame and which duration,
    /// hu1 or hu2, ends the hurt state.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die marks a knocked-down hurt and is cleared when the hurt timer ends. chet is set once
    /// HealthEne.Mau drops to 0 or below, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Delay after spawning. Movve is blocked until this passes 3 s, and it stops growing once it
    /// reaches 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Rest state. It lasts hho seconds (1 to 3.5, set by HoiSkil), counted in Hoii, and St counts
    /// the same time toward SS.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    //raycast
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Set from the linecast between stat and attt against mas. When true, Update calls Attackk
    /// every frame.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    //tele
    public bool tele;
    /// <summary>
    /// a counts how long tele has been set, and the dash can run again once a passes b (1.5 s).
    /// </summary>
    private float a;
    private float b = 1.5f;
    /// <summary>
    /// Index of the current target in plaa. Random.Range with int bounds excludes the upper bound,
    /// so m stays within 0..Length-1.
    /// </summary>
    private int m;


    // Start is called before the first frame update
    void Start()
    {
        demm = 0f;

        // With no "pla" objects, plaa is empty and m is 0. Update then searches again every frame,
        // and code that reads plaa[m] checks Length first.
        plaa = GameObject.FindGameObjectsWithTag("pla");

        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }

        //skill
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;

        // Both components must be on the same GameObject, because Update, Aniim and Movve use them
        // without null checks.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's == on a destroyed GameObject compares equal to null. So when the chosen target
        // is destroyed, a new target is chosen from a fresh search.
        if (plaa.Length == 0 || ((plaa.Length > 0 && plaa[m] == null)))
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

        #region
        // The cooldowns grow by frame time. While resting they get 2× extra (see below), so 1 s of
        // rest adds 3 s to each cooldown.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        //Sieu Say
        if (St > 1.7f)
        {
            // St is reset to 0 whenever hoi is off. It only exceeds 1.7 here when the rest that
            // just ended lasted longer than that, since this check runs before the reset below.
            SS = true;
        }
        if (SS)
        {
            // jumpHigh returns to 12 only once HetS passes 10 s and no rest or skill is active. If
            // one is active, HetS keeps counting until they clear.
            jumpHigh = 0f;
            HetS += Time.deltaTime;
            if (HetS > 10f && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                jumpHigh = 12f;
                SS = false;
                HetS = 0f;
            }
        }

        // While resting, Update skips Movve, so the enemy holds still and its cooldowns recover
        // faster.
        if (hoi == true)
        {
            St += Time.deltaTime;
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0f;
            }
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else
        {
            // Resetting St outside the rest means rests never add up. Two 1 s rests never reach
            // the 1.7 s needed for SS.
            St = 0f;
            Hoii = 0f;
        }

        // demm stops at the first frame that takes it past 3, for example 2.99 + 0.02 = 3.01,
        // which satisfies the demm > 3 gate below.
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }

        // The Animator gets the flags as they stand here, before this frame's attack, skill and
        // hurt updates further down.
        Aniim();
        #endregion

        //Chet
        if (HealthEne.Mau <= 0)
        {
            // Once chet is set, Movve is never called again, but trigger hits and the hurt timers
            // still run.
            chet = true;
        }

        // Movve is called only when all of these hold: not hurt, spawn delay over, not dead, not
        // knocked down, not in Skill2, not resting.
        if (hurt == false && demm > 3f && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        // ce must sit at the feet. The radius of 0.1 means only contact right under it counts as
        // ground.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A coroutine is started every frame. Each waits 0.5 s and then sets the facing, so the
        // facing lags half a second behind the target crossing sides.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }

        // Landing clears doubleJump, which lets Jumpp jump again in the air after the next
        // takeoff.
        if (ground == true)
        {
            doubleJump = false;
        }

        //raycast
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            // The line is refreshed only outside hurt and skill states. Otherwise sightAtt keeps
            // its last value, and Attackk may keep running during them.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);  
        }

        // Seeing a target in the attack line cancels any rest, so an attack interrupts HoiSkil.
        if(sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        //tele
        if (tele == true)
        {
            // tele is set by the dash in Movve and cleared 1.5 s later. This spaces dashes at
            // least b seconds apart.
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0f;
            }
        }

        //skill
        if (sk1 == true)
        {
            // Skills 1 and 2 only set animation flags here and end after 1.5 s. Skill2 also blocks
            // Movve while it runs.
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0f;
        }

        // During Skill3 the body floats. Gravity is 0, y is clamped to [-4, 1] (for example 2.5
        // becomes 1), and speed and jumpHigh are 0 so Movve cannot move it.
        if (sk3 == true)
        {
            mybody.gravityScale = 0f;
            transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, -4f, 1f), transform.position.z);
            demSkil3 += Time.deltaTime;
            speed = 0f;
            jumpHigh = 0f;
            if (demSkil3 > 3.5f)
            {
                // The end of Skill3 restores fixed values (gravity 3, speed 10, jump 12), not the
                // values set in the inspector.
                mybody.gravityScale = 3f;
                speed = 10f;
                jumpHigh = 12f;
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }

        //hurt
        if (hurt1 == true)
        {
            // While hurt, the rest state is cancelled. HealthEne.TruMau is called every frame
            // until ht1 passes hu1, so the number of calls depends on frame rate.
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0f;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same sequence as hurt1, but HealthEne.TruNhiuMau is called every frame for hu2 seconds.
        if (hurt2 == true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();           
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0f;
                hurt = false;
                hurt2 = false;
            }
        }
    }

    /// <summary>
    /// Faces toward negative x when the target is to the left. The Skill2/Skill3 check happens only
    /// at start, before the 0.5 s wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }    
    }
    /// <summary>
    /// Faces toward positive x when the target is to the right or level with it, under the same
    /// start-time check as XOOay1.
    /// </summary>
    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }    
    }

    #region
    /// <summary>
    /// The parameter names must match the Animator controller. "speed" gets the absolute horizontal
    /// velocity, so direction does not matter to it.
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
    #endregion

    #region //Movve
    /// <summary>
    /// Runs every allowed frame, so each band below is a chance per frame rather than per decision.
    /// Values outside the bands change nothing and leave the current velocity.
    /// </summary>
    void Movve()
    {
        // The int Random.Range excludes 150, so moo is 1..149. The walk band 1–10 then fires about
        // 10 times in 149.
        int moo = Random.Range(1, 150);
        if (hurt == false)
        {
            // Walks forward in the facing direction. The sign of localScale.x picks +speed or
            // -speed.
            if (moo >= 1 && moo <= 10)
            {
                if (transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }

            // Dash at five times speed, for example 50 with speed 10. It is skipped while tele is
            // still counting down from the last dash.
            if(moo >= 50 && moo <= 60)
            {
                if (tele == false)
                {
                    if (transform.localScale.x > 0f)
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

            // Stops only on the ground, so a jump already in the air keeps its horizontal drift.
            if (moo > 10 && moo < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            // A single value each, so jumping, resting, and each skill (20, 30, 40) each have a 1
            // in 149 chance per frame.
            if (moo == 80)
            {
                Jumpp();
            }

            if(moo == 83 && att == false)
            {
                HoiSkil();
            }

            //skill
            if(moo == 20 && t1 >= max1)
            {
                // Skills 1 and 3 stop horizontal motion before starting. Skill2 leaves the
                // velocity as it is.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (moo == 30  && t2 >= max2)
            {
                Skill2();
            }
            if(moo == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// Picks a rest length between 1 and 3.5 s. Update counts it down in Hoii and clears hoi when
    /// it is reached.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches run and set the same upward velocity, leaving doubleJump set. In
    /// the air, a jump happens only if doubleJump is still clear, for example after walking off a
    /// ledge.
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
    #endregion

    #region
    /// <summary>
    /// Creeps toward the facing side at a quarter of speed, for example 2.5 with speed 10, while
    /// att drives the attack animation.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);           
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }      
    }
    #endregion

    #region //Skill
    /// <summary>
    /// Normally needs ground and no other skill, rest or hurt. During SS with Skill3 active, the
    /// second check starts it anyway, even in the air mid-hover.
    /// </summary>
    public void Skill1()
    {
        if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0f;
            sk1 = true;
        }

        if(SS == true && sk3 == true)
        {
            t1 = 0f;
            sk1 = true;
        }
    }
    /// <summary>
    /// Starts only on the ground. With SS on it also fires the SKK2 volleys, and without SS it only
    /// sets the animation flag for 1.5 s.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0f;
            sk2 = true;
            if (SS == true)
            {
                StartCoroutine(SKK2());
            }
        }
    }
    /// <summary>
    /// Fires five waves 0.2 s apart, the last at 1.0 s, which is inside the 1.5 s that sk2 lasts.
    /// Each wave spawns six copies of dan at ban.
    /// </summary>
    IEnumerator SKK2()
    {
        // A wave is skipped if the enemy is hurt, knocked down or dead at that moment. Later waves
        // check again, so a volley can resume after a hit ends.
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            // Each copy starts with the prefab's own scale. When facing left its x scale is
            // negated and z forced to 1, mirroring it, for example x 2 becomes -2.
            GameObject BanC = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC.transform.localScale.x;
                Hiu = -Hiu;
                BanC.transform.localScale = new Vector3(Hiu, BanC.transform.localScale.y, 1);
            }
            GameObject BanC1 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC1.transform.localScale.x;
                Hiu = -Hiu;
                BanC1.transform.localScale = new Vector3(Hiu, BanC1.transform.localScale.y, 1);
            }
            GameObject BanC2 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC2.transform.localScale.x;
                Hiu = -Hiu;
                BanC2.transform.localScale = new Vector3(Hiu, BanC2.transform.localScale.y, 1);
            }
            GameObject BanC3 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC3.transform.localScale.x;
                Hiu = -Hiu;
                BanC3.transform.localScale = new Vector3(Hiu, BanC3.transform.localScale.y, 1);
            }
            GameObject BanC4 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC4.transform.localScale.x;
                Hiu = -Hiu;
                BanC4.transform.localScale = new Vector3(Hiu, BanC4.transform.localScale.y, 1);
            }
            GameObject BanC5 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC5.transform.localScale.x;
                Hiu = -Hiu;
                BanC5.transform.localScale = new Vector3(Hiu, BanC5.transform.localScale.y, 1);
            }
        }
        // Second wave, the same six spawns with the same mirroring, 0.2 s after the first.
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanC = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC.transform.localScale.x;
                Hiu = -Hiu;
                BanC.transform.localScale = new Vector3(Hiu, BanC.transform.localScale.y, 1);
            }
            GameObject BanC1 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC1.transform.localScale.x;
                Hiu = -Hiu;
                BanC1.transform.localScale = new Vector3(Hiu, BanC1.transform.localScale.y, 1);
            }
            GameObject BanC2 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC2.transform.localScale.x;
                Hiu = -Hiu;
                BanC2.transform.localScale = new Vector3(Hiu, BanC2.transform.localScale.y, 1);
            }
            GameObject BanC3 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC3.transform.localScale.x;
                Hiu = -Hiu;
                BanC3.transform.localScale = new Vector3(Hiu, BanC3.transform.localScale.y, 1);
            }
            GameObject BanC4 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC4.transform.localScale.x;
                Hiu = -Hiu;
                BanC4.transform.localScale = new Vector3(Hiu, BanC4.transform.localScale.y, 1);
            }
            GameObject BanC5 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC5.transform.localScale.x;
                Hiu = -Hiu;
                BanC5.transform.localScale = new Vector3(Hiu, BanC5.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanC = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC.transform.localScale.x;
                Hiu = -Hiu;
                BanC.transform.localScale = new Vector3(Hiu, BanC.transform.localScale.y, 1);
            }
            GameObject BanC1 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC1.transform.localScale.x;
                Hiu = -Hiu;
                BanC1.transform.localScale = new Vector3(Hiu, BanC1.transform.localScale.y, 1);
            }
            GameObject BanC2 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC2.transform.localScale.x;
                Hiu = -Hiu;
                BanC2.transform.localScale = new Vector3(Hiu, BanC2.transform.localScale.y, 1);
            }
            GameObject BanC3 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC3.transform.localScale.x;
                Hiu = -Hiu;
                BanC3.transform.localScale = new Vector3(Hiu, BanC3.transform.localScale.y, 1);
            }
            GameObject BanC4 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC4.transform.localScale.x;
                Hiu = -Hiu;
                BanC4.transform.localScale = new Vector3(Hiu, BanC4.transform.localScale.y, 1);
            }
            GameObject BanC5 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC5.transform.localScale.x;
                Hiu = -Hiu;
                BanC5.transform.localScale = new Vector3(Hiu, BanC5.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanC = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC.transform.localScale.x;
                Hiu = -Hiu;
                BanC.transform.localScale = new Vector3(Hiu, BanC.transform.localScale.y, 1);
            }
            GameObject BanC1 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC1.transform.localScale.x;
                Hiu = -Hiu;
                BanC1.transform.localScale = new Vector3(Hiu, BanC1.transform.localScale.y, 1);
            }
            GameObject BanC2 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC2.transform.localScale.x;
                Hiu = -Hiu;
                BanC2.transform.localScale = new Vector3(Hiu, BanC2.transform.localScale.y, 1);
            }
            GameObject BanC3 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC3.transform.localScale.x;
                Hiu = -Hiu;
                BanC3.transform.localScale = new Vector3(Hiu, BanC3.transform.localScale.y, 1);
            }
            GameObject BanC4 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC4.transform.localScale.x;
                Hiu = -Hiu;
                BanC4.transform.localScale = new Vector3(Hiu, BanC4.transform.localScale.y, 1);
            }
            GameObject BanC5 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC5.transform.localScale.x;
                Hiu = -Hiu;
                BanC5.transform.localScale = new Vector3(Hiu, BanC5.transform.localScale.y, 1);
            }
        }
        // Last wave. After it the coroutine ends, with no further timing tied to sk2.
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanC = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC.transform.localScale.x;
                Hiu = -Hiu;
                BanC.transform.localScale = new Vector3(Hiu, BanC.transform.localScale.y, 1);
            }
            GameObject BanC1 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC1.transform.localScale.x;
                Hiu = -Hiu;
                BanC1.transform.localScale = new Vector3(Hiu, BanC1.transform.localScale.y, 1);
            }
            GameObject BanC2 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC2.transform.localScale.x;
                Hiu = -Hiu;
                BanC2.transform.localScale = new Vector3(Hiu, BanC2.transform.localScale.y, 1);
            }
            GameObject BanC3 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC3.transform.localScale.x;
                Hiu = -Hiu;
                BanC3.transform.localScale = new Vector3(Hiu, BanC3.transform.localScale.y, 1);
            }
            GameObject BanC4 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC4.transform.localScale.x;
                Hiu = -Hiu;
                BanC4.transform.localScale = new Vector3(Hiu, BanC4.transform.localScale.y, 1);
            }
            GameObject BanC5 = Instantiate(dan, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0f)
            {
                float Hiu = BanC5.transform.localScale.x;
                Hiu = -Hiu;
                BanC5.transform.localScale = new Vector3(Hiu, BanC5.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Needs ground and no other skill, rest or hurt. It sets sk3, which makes Update hold the body
    /// still in the air for 3.5 s.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0f;
            sk3 = true;
            // Without SS it spawns khoiT at the enemy's position. With SS it launches straight up
            // at 12, and Update's clamp stops the rise at y = 1.
            if (SS == false)
            {
                Instantiate(khoiT, transform.position, Quaternion.identity);
            }
            else
            {
                mybody.velocity = new Vector2(0, 12f);
            }           
        }
    }
    #endregion

    #region
    /// <summary>
    /// Reacts by tag on the first contact. Knockback always points away from the collider: it is
    /// positive when the enemy is to the collider's right.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The int range 1..8 gives a 1 in 8 knockdown. A knockdown launches at (speed,
            // jumpHigh); otherwise the push is speed/2 with y velocity 0, for example 5 with speed
            // 10.
            int ab = Random.Range(1, 9);
            if (ab == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }                       
        }

        // Same as "danh" but with no sound. It also sets hurt1, so HealthEne.TruMau runs each
        // frame for hu1 seconds.
        if(col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ab = Random.Range(1, 9);
            if (ab == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }

        // Like "da", but it sets hurt2, so HealthEne.TruNhiuMau runs for hu2 seconds instead.
        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ab = Random.Range(1, 9);
            if (ab == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
       
        // Knocks down with hurt2 but changes no velocity, so the enemy keeps its current motion.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;           
        }

        // Knocks down every time, with no roll, and launches away using hurt1 timing.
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
        
        // Like "bay", but with hurt2, so the stronger damage call and hu2 apply.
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
    /// Runs each physics step while overlapping, so these flags are set again right after Update's
    /// timers clear them. The hurt state lasts as long as the contact does.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Holds the enemy in hurt1 with no knockback, which also keeps Movve blocked during
        // contact.
        if(col.tag == "giu")
        {                 
            hurt = true;
            hurt1 = true;
        }

        // Launches straight up at twice jumpHigh. While SS holds jumpHigh at 0, this gives no
        // lift.
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }

        // The 1 in 8 knockdown is rolled again on every physics step of contact, so staying inside
        // "cau" makes a knockdown ever more likely.
        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ab = Random.Range(1, 9);
            if (ab == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
    }
    #endregion
}
