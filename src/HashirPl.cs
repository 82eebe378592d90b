/*
 * Runs a computer-controlled fighter. Each frame it keeps a target among objects tagged "ene" and
 * turns to face it. A linecast ahead decides whether it attacks; otherwise Movve rolls a random
 * number to walk, dash, jump, rest or start one of three skills. Timer fields advanced in Update
 * gate and end each state, and coroutines spawn the skill prefabs after short delays. Resting long
 * enough switches on the SS mode, which swaps every skill for another variant, while trigger
 * callbacks set hurt flags that stop movement and call HealthPla until their timers run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HashirPl : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Every object tagged "ene" at the last search; plaa[targetIndex] is the one this fighter
    /// faces.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    /// <summary>
    /// Written every frame in Update from a 0.1-radius circle at ce tested against the las layers.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by the air jump in Jumpp and cleared in Update whenever ground is true, so only one
    /// extra jump is allowed per stay in the air.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// SS turns on once St passes 1.7, that is, after resting without a break for over 1.7 seconds.
    /// </summary>
    public bool SS;
    public Transform dat;
    public Transform ban;
    public GameObject Phi;
    public GameObject ConGg;
    public GameObject CayTo;
    public GameObject CayNho;
    public GameObject KhienMat;
    public GameObject Rong;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds since sk1 began; Update clears sk1 after 1.5 seconds and zeroes this counter while
    /// sk1 is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Counts only while hoi is true and goes back to 0 on any frame without hoi.
    /// </summary>
    public float St;
    /// <summary>
    /// Time spent in SS. Resting holds it at 0, and SS ends once it passes 10 while hoi and all
    /// three skills are off.
    /// </summary>
    public float HetS;
    /// <summary>
    /// Time since each skill was last used. Movve only starts skill 1, 2 or 3 once t1, t2 or t3 has
    /// reached max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt blocks movement and skills; hurt1 and hurt2 choose which HealthPla call repeats each
    /// frame and which timeout (hu1 or hu2) ends the hurt state.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die marks a knock-down hit for the animator and blocks Movve; only the hurt timers in Update
    /// clear it. chet is set once HealthPla.Mau drops to 0 or below, and nothing in this class
    /// clears it.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Seconds since Start, capped near 3; Movve is not called until it passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Resting state; hho is its random length, drawn in HoiSkil.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast from stat to attt against the mas layers; while it is true the
    /// fighter attacks each frame.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Set after a dash; blocks another dash until teleTimer passes teleCooldown (1.5 seconds).
    /// </summary>
    public bool tele;
    private float teleTimer;
    private int targetIndex;
    private float teleCooldown = 1.5f;

    /// <summary>
    /// Picks the first target and caches the components the rest of the class uses. With one or no
    /// "ene" object the index stays 0.
    /// </summary>
    private void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // The int overload of Random.Range leaves out its upper bound, so any index from 0 to
            // Length-1 can come out.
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
    private void Update()
    {
        // Searches again when there is no target or the chosen one was destroyed (Unity compares
        // destroyed objects equal to null). With an empty array the index stays 0, and the later
        // uses check Length > 0 first.
        if(plaa.Length == 0 || plaa.Length > 0 && plaa[targetIndex] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                targetIndex = Random.Range(0, plaa.Length);
            }
            else
            {
                targetIndex = 0;
            }
        }
        // Skill cooldowns always advance at 1x; the hoi branch below adds 2x more, so resting
        // recharges them three times as fast.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if(St > 1.7f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS > 10f)
            {
                // SS waits past its ten seconds until no rest and no skill is running, so a skill
                // begun in SS ends in SS.
                if(hoi == false && sk1 == false && sk2 == false && sk3 == false)
                {
                    SS = false;
                    HetS = 0;
                }
            }
        }
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Holding HetS at 0 means that resting during SS puts off the end of SS.
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
            St = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movement AI runs only after the 3-second start delay and while the fighter is not hurt,
        // knocked down, dead, resting or using skill 2.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame. Each one flips the sprite half a second later unless
        // skill 2 is active then, so facing follows the target with a 0.5-second lag.
        if (plaa.Length > 0 && transform.position.x > plaa[targetIndex].transform.position.x)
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
        // During a hurt state or a skill the linecast is skipped and sightAtt keeps its last
        // value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt == true)
        {
            // Attacking breaks off a rest, which also resets St on the next frame.
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        if(tele == true)
        {
            teleTimer += Time.deltaTime;
            if(teleTimer > teleCooldown)
            {
                tele = false;
                teleTimer = 0;
            }
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill 2 normally lasts 1.5 seconds; when it was started as the SS add-on during skill 3
        // it lasts 4 seconds.
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (!sk3)
            {
                if (demSkil2 > 1.5f)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            if (SS && sk3)
            {
                if (demSkil2 > 4f)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            // The plain skill 3 roots the fighter for 2 seconds; then speed and jumpHigh go back
            // to the fixed values 10 and 12, not to any values set in the Inspector.
            if(SS == false)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 2f)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                // Random.Range(1, 10) yields 1 to 9, so in SS skill 3 calls Attackk on about one
                // frame in nine while moving at speed 5 for 8 seconds.
                int i = Random.Range(1, 10);
                if(i == 3 && sk1 == false && sk2 == false)
                {
                    Attackk();
                }
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 8f)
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
        // HealthPla.TruMau is called on every frame until ht1 passes hu1, so the total effect
        // depends on the frame rate and on hu1. The hurt2 block below does the same with
        // TruNhiuMau and hu2.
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
    /// XOOay1 faces left (negative x scale) and XOOay2 faces right. Both keep a scale size of 3,
    /// and both skip the flip when skill 2 is active at the moment they are called.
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
    /// Copies the state flags and the absolute horizontal speed to the Animator every frame, before
    /// the rest of Update changes them.
    /// </summary>
    private void Aniim()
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
    private void Movve()
    {
        // Int Random.Range gives 1 to 149 with each value equally likely. 1–10 walk forward, 11–14
        // stop on the ground, 50–60 dash, 80 jump, 83 rest, and 20, 30 and 40 try skills 1, 2 and
        // 3; any other roll leaves the velocity as it is.
        int hehe = Random.Range(1, 150);
        if (hurt == false)
        {
            if (hehe >= 1 && hehe <= 10)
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
            if (hehe >= 50 && hehe <= 60)
            {
                if(tele == false)
                {
                    if (transform.localScale.x > 0)
                    {
                        // A dash sets five times the walking speed for one frame and then leaves
                        // the physics to carry it; tele stops the next dash for 1.5 seconds.
                        mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                    }
                    tele = true;
                }
            }
            if (hehe > 10 && hehe < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (hehe == 80)
            {
                Jumpp();
            }
            if (hehe == 83 && att == false)
            {
                HoiSkil();
            }
            if (hehe == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (hehe == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (hehe == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // The float Random.Range includes both ends, so a rest lasts 1 to 3.5 seconds. Any rest
        // longer than 1.7 seconds lets St reach the SS threshold.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        // On the ground both branches can run in the same call; in the air only the second one
        // does, and only once until the fighter lands again.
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
    public void Attackk()
    {
        att = true;
        // Facing comes from the sign of localScale.x, which XOOay1 and XOOay2 set.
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
    /// The first branch is the normal cast and needs ground and no other active state; SS picks
    /// CayNho over the five-shot burst. The second branch is the SS add-on while skill 3 runs, and
    /// it spawns Rong even in the air.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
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
        if (SS && sk3)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1KK());

        }
    }
    /// <summary>
    /// Fires five Phi projectiles from ban 0.2 seconds apart. Each shot is skipped if the fighter
    /// is knocked down or hurt when its delay ends, but later shots still fire.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            // Spawned prefabs face right by default; facing left mirrors them by negating their x
            // scale. The same step appears in every spawn coroutine.
            if (transform.localScale.x < 0)
            {
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
            }
        }
    }
    IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CayNho, ce.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }
    IEnumerator SKK1KK()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Rong, ce.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Like Skill1: a grounded cast picks SKK2 or, in SS, SKK2K. During skill 3 in SS, it just sets
    /// sk2 and plays the sound on ban, which extends skill 3's attack phase.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            if (ground == true)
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
        if (SS && sk3)
        {
            t2 = 0;
            sk2 = true;
            ban.GetComponent<AudioSource>().Play();
        }
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        // Drops three ConGg 3 units apart around dat, moving forward in the facing direction: for
        // dat.x = 10 facing right they land at x = 7, 10 and 13. Their y and z come from the
        // prefab's own position, not from dat.
        if (transform.localScale.x > 0)
        {
            Instantiate(ConGg, new Vector3(dat.transform.position.x - 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x + 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
        }
        else
        {
            Instantiate(ConGg, new Vector3(dat.transform.position.x + 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x - 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
        }
    }
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(KhienMat, dat.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// The plain cast needs no other active state and no SS and spawns CayTo. In SS it only needs
    /// ground, plays the sound on ce and starts the 8-second moving attack run in Update.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false)
        {
            if (ground == true)
            {
                t3 = 0;
                sk3 = true;
                StartCoroutine(SKK3());
            }
        }
        if (SS)
        {
            if (ground == true)
            {
                t3 = 0;
                sk3 = true;
                ce.GetComponent<AudioSource>().Play();
            }
        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CayTo, ce.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Every hit sets hurt and picks hurt1 or hurt2 by tag; the hurt timers in Update end these
    /// states later.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1 to 8, so one hit in eight knocks the fighter down and
            // launches it up and away from the collider. Other hits push it away at half speed
            // with no vertical velocity.
            int i = Random.Range(1, 9);
            if (i == 1)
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
        // "box" knocks the fighter down on contact but leaves its velocity unchanged.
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
    /// These run on every physics step of contact, so they keep renewing the hurt flags; "cau"
    /// rolls its one-in-eight knock-down again on each step.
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
        // Each step spent inside a "len" trigger sets the upward velocity to twice jumpHigh and
        // zeroes the horizontal one.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0f, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
}
