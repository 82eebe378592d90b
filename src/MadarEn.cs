/*
 * Drives a computer-controlled 2D fighter that picks a random object tagged "pla" as its target.
 * It keeps that target, or finds a new one once the chosen one is gone. Each frame Update advances
 * cooldown and state timers and lets Movve roll a random action. It also turns the body toward the
 * target after a delay, attacks while a linecast finds something, and ends skills and hurt states
 * when their timers run out. The trigger callbacks only set the hurt, die and knockback state by
 * collider tag, and Update later consumes it through HealthEne. Aniim copies the shared bool flags
 * into Animator parameters so the animations follow the same state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MadarEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets found by tag; m is the index of the one currently followed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Centre of the ground check, tested with a 0.1 radius circle against the las layers.
    /// </summary>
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
    /// <summary>
    /// Skill flags; each stays set until its own demSkil timer in Update passes its limit (1.5, 2
    /// and 10 seconds).
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last used; Movve allows a skill only once its t value reaches
    /// the matching max value.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Length in seconds of the two hurt states; ht1 and ht2 count time spent in them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-up delay counter; Movve is not called until it has passed 3 seconds.
    /// </summary>
    public float demm;
    /// <summary>
    /// While hoi is set, Hoii counts up to the random length hho chosen in HoiSkil.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;
    /// <summary>
    /// End points of the attack sight line, tested against the mas layers.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Dash lock: after a fast dash, tele stays set until a exceeds b, which is 1.5 seconds.
    /// </summary>
    public bool tele;
    private float a;
    private int m;
    private float b = 1.5f;
	// Use this for initialization
	void Start ()
    {
        // Resetting demm keeps the enemy from moving for its first 3 seconds.
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // The int overload of Random.Range excludes its upper bound, so m lies in 0 to Length-1.
        // With zero or one target m is 0, and Update checks Length before it ever reads plaa[m].
        if(plaa.Length>1)
        {
            m = UnityEngine.Random.Range(0, plaa.Length);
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
	void Update ()
    {
        // Finds targets again when there are none or the chosen one has been destroyed; Unity's ==
        // reports destroyed objects as null. Length is tested first, so an empty array is never
        // indexed.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = UnityEngine.Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Together with the 1x step above, this 2x step makes cooldowns run three times as fast
        // during hoi; a max1 of 6 is reached after 2 seconds.
        if(hoi)
        {
            Hoii += Time.deltaTime;
            if(Hoii>=hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        // Grows until it passes 3 and then stops, which opens the demm>3 gate below.
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        // The animator receives the flags as they stand here, before this frame's skill and hurt
        // updates below.
        Aniim();
        // Once health reaches zero, chet is set; this class never clears it, so Movve stays
        // blocked from then on.
        if(HealthEne.Mau<=0)
        {
            chet = true;
        }
        if (!hurt && demm>3 && chet==false && die==false && sk2==false && hoi==false)
        {
           Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // The enemy faces left when it is right of its target and right otherwise. A coroutine
        // starts every frame, so turning lags the target by 0.5 seconds.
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
        // The sight test is only redone when the enemy is not hurt and no skill is running;
        // otherwise the last result is kept.
        if(hurt==false && sk1==false && sk2==false && sk3==false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While something is in sight, the enemy attacks every frame and hoi is cancelled.
        if(sightAtt==true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        if(tele==true)
        {
            a += Time.deltaTime;
            if(a>b)
            {
                tele = false;
                a = 0;
            }
        }
        if(sk1==true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1>1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill 2 holds the enemy in place for 2 seconds. Afterwards it gets back speed 10 and
        // jump 12, or skill 3's slowed values (5 and 0) if skill 3 is still running.
        if(sk2==true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2>2)
            {
                if(sk3==false)
                {
                    speed = 10;
                    jumpHigh = 12;
                }
                else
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
        // Random.Range(1, 10) yields 1 to 9, so on roughly one frame in nine skill 3 adds an
        // attack, unless skill 1 or 2 is running.
        if(sk3 == true)
        {
            speed = 5;
            jumpHigh = 0;
            int a = UnityEngine.Random.Range(1, 10);
            if(a==3 && sk1==false && sk2==false)
            {
                Attackk();
            }
            demSkil3 += Time.deltaTime;
            // After 10 seconds skill 3 ends and speed and jump height go back to 10 and 12.
            if(demSkil3>10)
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
        // HealthEne.TruMau is called on every frame of the hurt1 state. When hu1 seconds have
        // passed, hurt1, hurt and die are cleared together.
        if (hurt1==true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if(ht1>hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as hurt1, but it calls HealthEne.TruNhiuMau and lasts hu2 seconds.
        if (hurt2==true)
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
    /// sk2 is checked only when the coroutine starts, so a turn begun before skill 2 still
    /// completes after 0.5 seconds.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }
    /// <summary>
    /// The speed parameter is the absolute horizontal velocity, so moving left or right drives the
    /// same blend.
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
    }
    /// <summary>
    /// One roll of 1 to 149 per frame picks the action: 1-10 walk, 11-14 stop when grounded,
    /// 20/30/40 skills 1/2/3, 50-60 dash, 80 jump, 83 hoi. Any other value keeps the current
    /// velocity.
    /// </summary>
    private void Movve()
    {
        
        int a = UnityEngine.Random.Range(1, 150);
        if (hurt==false)
        {
            if (a >= 1 && a <= 10)
            {
                // The direction of travel comes from the sign of localScale.x, which XOOay1 and
                // XOOay2 set.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // A dash moves at five times speed; with speed 10 that is 50 units/s, and tele then
            // blocks another dash for 1.5 seconds.
            if (a >= 50 && a <= 60 && tele==false)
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
            if(a>10 && a<15 && ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 83 && att==false)
            {
                HoiSkil();
            }
            if (a==20 && t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if(a==30 && t2>=max2)
            {
                Skill2();
            }
            if(a==40 && t3>=max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// The float overload of Random.Range includes both ends, so hoi lasts between 1 and 3.5
    /// seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// Both branches replace only the vertical velocity. doubleJump is cleared again in Update
    /// whenever the ground check succeeds.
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
    /// Sets att for the animator and moves forward at a quarter of speed; with speed 10 that is
    /// 2.5.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
        
    }
    /// <summary>
    /// Works only on the ground and when not hurt, not in skill 2 and not in hoi. It restarts the
    /// cooldown, and the ChemM projectile appears only if skill 3 is already running.
    /// </summary>
    public void Skill1()
    {
        if (hurt==false && sk2==false && hoi==false && ground ==true)
        {
            t1 = 0;
            sk1 = true;
            if(sk3 == true)
            {
                StartCoroutine(SKK1());
            }
        }
    }
    /// <summary>
    /// Attacks at once, then after 0.3 seconds spawns ChemM at the body. The clone's x scale is
    /// mirrored when the enemy faces left, so it points the same way.
    /// </summary>
    IEnumerator SKK1()
    {
        Attackk();
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(ChemM, transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Uses the same gate as Skill1 but excludes skill 1 instead of skill 2. The CaLu volley fires
    /// only while skill 3 is running.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            if (sk3 == true)
            {
                StartCoroutine(SKK2());
            }
        }
    }
    /// <summary>
    /// Spawns four CaLu clones at ban, at 0.2, 0.3, 0.4 and 0.5 seconds after the start. Each is
    /// mirrored according to the facing at the moment it spawns.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC1 = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float a = BanC1.transform.localScale.x;
            a = -a;
            BanC1.transform.localScale = new Vector3(a, BanC1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC2 = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float a = BanC2.transform.localScale.x;
            a = -a;
            BanC2.transform.localScale = new Vector3(a, BanC2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC3 = Instantiate(CaLu, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float a = BanC3.transform.localScale.x;
            a = -a;
            BanC3.transform.localScale = new Vector3(a, BanC3.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Starts only when no other skill is running, and always spawns Da at doi 0.2 seconds later.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi==false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(Da, doi.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Reacts by collider tag. hurt1 or hurt2 selects which HealthEne call Update repeats. For
    /// "danh", "da" and "cau", a roll of 1 in 8 sets die and throws the enemy away from the
    /// collider at (speed, jumpHigh). Any other roll gives a flat push of half speed that also
    /// zeroes vertical velocity. "bay" and "kik" always set die and knock back; "box" sets die
    /// without changing velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag =="danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = UnityEngine.Random.Range(1, 9);
            if(a==1)
            {
                die = true;
                // The enemy is pushed away from the collider: if it is to the right of it, x
                // velocity is positive.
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int a = UnityEngine.Random.Range(1, 9);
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
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = UnityEngine.Random.Range(1, 9);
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
    /// Runs on every physics step while the overlap lasts, so these states are renewed for as long
    /// as contact continues. "len" launches the enemy straight up at twice jumpHigh, and "giu"
    /// keeps it hurt without setting die.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag =="giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if(col.tag=="len")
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
            int a = UnityEngine.Random.Range(1, 9);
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
