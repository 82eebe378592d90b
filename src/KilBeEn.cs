/*
 * Drives an enemy that picks a random object tagged "pla" as its target, faces it, and acts at
 * random: it wanders, dashes, jumps, rests and fires skills, and it reacts to tagged trigger hits.
 * Update advances every timer each frame and pushes the state flags to the Animator through Aniim.
 * It calls Movve only after a three-second start delay and while not hurt, down, resting or in
 * skill 2. Movve rolls one random number to choose an action; Skill1–3 set flags and start
 * coroutines that move the body or spawn prefabs after short delays. A long rest switches on SS
 * mode, which changes what each skill does until it times out, and the trigger callbacks set the
 * hurt flags that Update later clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KilBeEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Every object tagged "pla"; the current target is plaa[m], searched again in Update when the
    /// list is empty or that entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump; // nhảy hop
    public Transform ce; //diem kiem tra ground
    public LayerMask las; //bien ktra ground
    public bool att;
    public float attTimer, MaxAttTimer; //thoi gian cho

    /// <summary>
    /// SS mode is entered once a rest lasts past 1.7 seconds; while it is on, jumps are zeroed and
    /// skills 1–3 switch to their alternative effects.
    /// </summary>
    public bool SS;

    public Transform bb, ca, ban;
    public GameObject kiem, bom, bomNho;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed time of each active skill; sk1 and sk2 end after 1.5 seconds, and sk3 after 2
    /// seconds normally or 10 in SS mode.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3; 
    /// <summary>
    /// St measures how long the current rest has run and resets to 0 outside it; HetS measures time
    /// spent in SS mode.
    /// </summary>
    public float St, HetS;
    /// <summary>
    /// Movve starts a skill only once its clock reaches the matching max value, and starting the
    /// skill resets the clock to 0.
    /// </summary>
    public float t1, t2, t3; //thoi gian hoi skill 
    public float max1, max2, max3; //thoi gian cho
    /// <summary>
    /// hurt blocks movement; hurt1 and hurt2 are separate damage states timed by ht1 against hu1
    /// and ht2 against hu2, and hurt is cleared only when neither is active.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die is a temporary knocked-down state cleared together with hurt; chet is set when
    /// HealthEne.Mau drops to 0 or below, and nothing here clears it.
    /// </summary>
    public bool die, chet; // bien chet
    /// <summary>
    /// Start-up clock: Movve stays off until it passes 3 seconds.
    /// </summary>
    public float demm;
    public bool hoi; //hoi phuc 
    public float Hoii;
    /// <summary>
    /// Length of the current rest, rolled between 1 and 3.5 seconds by HoiSkil.
    /// </summary>
    private float hho;
    public Transform stat, attt;
    public bool sightAtt; // de phat hien
    public LayerMask mas; //mask
    public bool tele; //dịch chuyển
    /// <summary>
    /// a counts up while tele is set and clears tele once it passes b, so a dash can repeat at most
    /// about every 1.5 seconds; a starts at the default 0.
    /// </summary>
    private float a, b = 1.5f; //cho dịch chuyển

    private int m;

    // Start is called before the first frame update
    void Start()
    {
        demm = 0f;
        plaa = GameObject.FindGameObjectsWithTag("pla");

            // Random.Range with ints excludes its upper bound, so every index from 0 to Length-1
            // can be chosen; with one or zero targets index 0 is used.
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }

        // Cooldowns start at 0, so no skill fires until its max time has passed.
        t1 = 0f; t2 = 0f; t3 = 0f;
        mybody = this.GetComponent<Rigidbody2D>();
        myanim = this.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed target compares equal to null in Unity, so a new target is chosen when the
        // current one disappears; with no targets at all the search repeats every frame.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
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

        // Cooldowns advance by real time every frame, and during a rest they gain twice that again
        // further down.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // St resets whenever no rest is running, so only a rest rolled above 1.7 seconds can reach
        // this; for example, hho = 2.4 passes 1.7 before the rest ends, unless an attack cancels
        // the rest first.
        if (St > 1.7)
        {
            SS = true;
        }

        if (SS == true)
        {
            // SS mode holds jump height at 0 and counts HetS. It exits after more than 10 seconds,
            // but only at a moment with no rest and no skill active, then restores jump height 12
            // and resets HetS.
            jumpHigh = 0;
            HetS += Time.deltaTime;
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                jumpHigh = 12;
                SS = false;
                HetS = 0;
            }
        }

        if (hoi == true)
        {
            // St and Hoii rise together; Hoii ends the rest at hho seconds, and the extra 2x makes
            // cooldowns refill at three times the normal rate.
            St += Time.deltaTime;
            Hoii += Time.deltaTime;

            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }

            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else
        {
            St = 0;
            Hoii = 0;
        }

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();

        // At 0 or below the enemy is marked chet, which keeps Movve off from then on.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }

        // Grounded when any collider on mask las lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las); //kiem tra

        // A coroutine is started every frame and each flips the scale after 0.5 seconds, so the
        // facing follows the target with a half-second lag.
        if (plaa.Length > 0)
        {
            if(transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }

        // Landing re-arms the second jump.
        if (ground == true)
        {
            doubleJump = false;
        }

        // The sight line is recast only when not hurt and no skill is running; otherwise sightAtt
        // keeps its last value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // While something on mask mas crosses the line, Attackk runs every frame and any rest is
        // cancelled.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if (tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // Each skill flag times itself out; when the flag is off its counter is held at 0, so the
        // next use starts fresh.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // In SS mode sk3 lasts 10 seconds with speed forced to 5 and jumping off. Random.Range(1,
        // 10) gives 1 to 9, so each frame there is a 1-in-9 chance of Attackk when no other skill
        // runs. At the end speed becomes 10 and jump height 12, whatever they were before.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (SS == false)
            {
                if (demSkil3 > 2)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                int rr = Random.Range(1, 10);
                if (rr == 3 && sk1 == false && sk2 == false)
                {
                    Attackk();
                }
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 10)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // While hurt1 lasts, HealthEne.TruMau is called every frame and rests are cancelled. After
        // more than hu1 seconds hurt1 ends, and hurt and die clear only if hurt2 is not also
        // running.
        if (hurt1 == true)
        {
            hoi = false;

            HealthEne.TruMau();

            ht1 += Time.deltaTime;

            if (ht1 > hu1)
            {
                if (hurt2 == false)
                {
                    die = false;
                    hurt = false;
                }
                ht1 = 0f;
                hurt1 = false;
            }
        }

        // Same as hurt1 but with TruNhiuMau and hu2; the cross-check keeps hurt set until both
        // damage states have ended.
        if (hurt2 == true)
        {
            hoi = false;

            HealthEne.TruNhiuMau();

            ht2 += Time.deltaTime;

            if (ht2 > hu2)
            {
                if (hurt1 == false)
                {
                    die = false;
                    hurt = false;
                }
                ht2 = 0f;
                hurt2 = false;
            }
        }
    }

    /// <summary>
    /// sk2 is checked only when the coroutine starts, so a skill 2 begun during the 0.5-second wait
    /// does not stop the flip to face left.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.4f, 3.4f, 1f);
        }
    }

    IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.4f, 3.4f, 1f);
        }
    }

    /// <summary>
    /// Parameter names must match those in the Animator controller; speed is sent as an absolute
    /// value, so the direction is carried only by the scale.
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
    /// The roll gives 1 to 149: 1–10 walks, 11–14 stops when grounded, 20/30/40 try skills 1–3 when
    /// their cooldown is ready, 50–60 dashes, 80 jumps and 83 rests, and all other values do
    /// nothing. Because it runs each frame, walking has a 10-in-149 chance per frame.
    /// </summary>
    void Movve()
    {
        int ran = Random.Range(1, 150);
        if (hurt == false)
        {
            if (ran >= 1 && ran <= 10)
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

            // The dash sets velocity to five times speed in the facing direction, then tele blocks
            // another dash for 1.5 seconds.
            if (ran >= 50 && ran <= 60 && tele == false)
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

            if (ran > 10 && ran < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (ran == 80)
            {
                Jumpp();
            }

            // A rest is not started while attacking.
            if (ran == 83 && att == false)
            {
                HoiSkil();
            }

            // Skills 1 and 3 stop horizontal motion before starting; skill 2 does not.
            if (ran == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (ran == 30 && t2 >= max2)
            {
                Skill2();
            }

            if (ran == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// Update ends the rest when Hoii reaches hho, and an attack or a hurt state ends it early.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches run, so a ground jump also uses up doubleJump; in the air a jump
    /// works only while doubleJump is still false.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att for the Animator and creeps forward at a quarter of speed; for example, speed 10
    /// gives 2.5 in the facing direction.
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
    /// Normal use needs no hurt, no other skill, no rest, and ground contact. Outside SS it starts
    /// the SKK1 lunge, while in SS it only sets sk1. During the SS skill 3 phase the first test
    /// fails because sk3 is set, and the second branch fires bom instead.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;

            

            if (SS == false)
            {
                StartCoroutine(SKK1());
            }
        }

        if (SS == true && sk3 == true)
        {
            t1 = 0;
            sk1 = true;

            
            StartCoroutine(SKK11());
        }
    }

    /// <summary>
    /// After 0.2 seconds, lunges at four times speed in the facing direction.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Spawns bom at ban after 0.2 seconds unless the enemy was hurt or knocked down meanwhile;
    /// when facing left, the copy's x scale is negated to mirror it.
    /// </summary>
    IEnumerator SKK11()
    {
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(bom, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scalex = BanC.transform.localScale.x;
                scalex *= -1;
                BanC.transform.localScale = new Vector3(scalex, BanC.transform.localScale.y, 1f);
            }
        }
    }

    /// <summary>
    /// The normal branch has the same preconditions as Skill1. Outside SS it throws four kiem
    /// copies, and in SS one bomNho. The second branch only sets sk2 during the SS skill 3 phase.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;

            

            if (SS == false)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
            }
        }
        if (SS == true && sk3 == true)
        {
            t2 = 0;
            sk2 = true;

            
        }
    }

    /// <summary>
    /// Spawns kiem at ca at 0.3, 0.5, 0.7 and 0.9 seconds, reading the facing again before each
    /// copy.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);

        GameObject BanC = Instantiate(kiem, ca.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalex = BanC.transform.localScale.x;
            scalex *= -1;
            BanC.transform.localScale = new Vector3(scalex, BanC.transform.localScale.y, 1f);
        }
        yield return new WaitForSeconds(0.2f);

        GameObject BanC1 = Instantiate(kiem, ca.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalex = BanC1.transform.localScale.x;
            scalex *= -1;
            BanC1.transform.localScale = new Vector3(scalex, BanC1.transform.localScale.y, 1f);
        }

        yield return new WaitForSeconds(0.2f);

        GameObject BanC2 = Instantiate(kiem, ca.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalex = BanC2.transform.localScale.x;
            scalex *= -1;
            BanC2.transform.localScale = new Vector3(scalex, BanC2.transform.localScale.y, 1f);
        }
        yield return new WaitForSeconds(0.2f);

        GameObject BanC3 = Instantiate(kiem, ca.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalex = BanC3.transform.localScale.x;
            scalex *= -1;
            BanC3.transform.localScale = new Vector3(scalex, BanC3.transform.localScale.y, 1f);
        }
    }

    /// <summary>
    /// Spawns one bomNho at bb after 0.3 seconds, mirrored when facing left.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.3f);

        GameObject BanC = Instantiate(bomNho, bb.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalex = BanC.transform.localScale.x;
            scalex *= -1;
            BanC.transform.localScale = new Vector3(scalex, BanC.transform.localScale.y, 1f);
        }
    }

    /// <summary>
    /// The two branches exclude each other through SS. Outside SS, skill 3 lunges through SKK3 and
    /// lasts 2 seconds. In SS it needs ground contact and only sets sk3, which Update runs as the
    /// 10-second phase.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false)
        {
            t3 = 0;
            sk3 = true;

            

            StartCoroutine(SKK3());
        }

        if (SS == true && ground == true)
        {
            t3 = 0;
            sk3 = true;

            
        }
    }

    /// <summary>
    /// Lunges after 0.2 seconds; for example, speed 10 gives an x velocity of 40 or -40.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// "danh", "da" and "cau" have a 1-in-8 chance (Random.Range(1, 9) gives 1 to 8) of a knockdown
    /// that launches away at speed and jumpHigh. Otherwise they push away at half speed with
    /// vertical velocity zeroed. "bay" and "kik" always launch, and "box" knocks down without
    /// changing velocity. "cau", "box" and "kik" use hurt2; the rest use hurt1.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only "danh" hits play the attached AudioSource.
            this.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                // Away from the hitter: if the enemy is right of it, x velocity is positive.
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
    /// Runs every physics step while overlapping, so these states are reapplied continuously. "cau"
    /// rerolls its 1-in-8 knockdown on every step, and "len" keeps launching up at twice jumpHigh,
    /// which is 0 while SS mode holds the jump at 0.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "giu" keeps the enemy hurt without knocking it down or moving it.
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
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
