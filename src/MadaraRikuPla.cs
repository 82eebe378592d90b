/*
 * Runs a character whose actions come from random rolls instead of outside calls, with the same
 * skill, hurt and knockback rules as MadaraRiHo. It picks a random "ene"-tagged target and waits 3
 * s after Start. From then on, while idle, it rolls in Movve each frame to walk, dash, stop, jump,
 * charge or use a ready skill. It attacks whenever a linecast hits something on mas and turns to
 * face its target after a delay. Health lives in the static HealthPla: its Mau decides chet, and
 * its methods are called each frame while hurt.
 */
using UnityEngine;
using System.Collections;

public class MadaraRikuPla : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes the chosen one and must stay inside the array for plaa[m].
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
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-delay clock; Movve runs only once it exceeds 3 s.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Time charged so far; hho holds the random length drawn in HoiSkil.
    /// </summary>
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast from stat to attt. It keeps its earlier value while hurt or using a
    /// skill.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Blocks another 5× dash until a passes b (1.5 s).
    /// </summary>
    public bool tele;
    private float a, b = 1.5f;
    private int m;
    // Use this for initialization
    void Start () {
        demm = 0;
        // The int Range excludes its upper bound, so m is always a valid index; one target or none
        // gives 0.
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            m = UnityEngine.Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }
        t1=0;
        t2=0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	void Update () {
        // Scans again when no target was found or the chosen one was destroyed, and picks a fresh
        // index for the new array.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = UnityEngine.Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        // Cooldowns always advance here, with or without a target.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Charging triples the cooldown rate and ends by itself after hho seconds. With hho = 2,
        // each cooldown gains about 4 s on top of the normal 2.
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
        // demm stops growing once it reaches 3; Movve waits until it exceeds 3.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // The animator gets last frame's ground and att, since both are updated further down.
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Movve runs only after the start delay and while hurt, chet, die, sk1–sk3 and hoi are all
        // off.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && sk1 == false && sk3 == false && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);

        // A coroutine starts every frame and each one turns the character 0.5 s later. Facing
        // therefore follows the side the target was on half a second earlier, with many of these
        // coroutines pending at once.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x)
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
        // The linecast is skipped while hurt or in a skill.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }
        // While something is in line, Attackk runs every frame and cancels charging; otherwise att
        // drops at once.
        if (sightAtt && hurt == false)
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
        // Same lockout as the networked character: speed and jumpHigh are held at 0, then set to
        // 10 and 12 after 1 s (2 s for sk3).
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil2 > 1)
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
            if (demSkil3 > 2)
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
        // TruMau is called once per frame while hurt1 holds, until ht1 passes hu1; charging is
        // cancelled meanwhile.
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
        // hurt2 does the same with TruNhiuMau, timed by ht2 against hu2.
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
    /// Faces negative x after a 0.5 s wait; XOOay2 faces positive x the same way.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-2.8f, 2.8f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(2.8f, 2.8f, 1);
    }
    /// <summary>
    /// Writes the same animator parameters as the networked Aniim, but directly from fields with no
    /// RPC.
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
    /// c is 1–149, since the int upper bound is excluded, and is rolled on every allowed frame.
    /// 1–10 walks forward, 11–14 stops when grounded, 20, 30 and 40 try skills 1–3 if their
    /// cooldown is ready, 50–60 dashes at 5× speed unless tele is set, 80 jumps and 83 charges
    /// unless attacking; other values do nothing. At 60 fps, c = 80 comes up about 0.4 times per
    /// second.
    /// </summary>
    void Movve()
    {
        int c = Random.Range(1, 150);

        if (hurt == false)
        {
            if (c >= 1 && c <= 10)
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
            if (c >= 50 && c <= 60 && tele == false)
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
            if ((c > 10 && c < 15) && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (c == 80)
            {
                Jumpp();
            }
            if (c == 83 && att == false)
            {
                HoiSkil();
            }
            // Skill1 and Skill3 zero horizontal velocity before the attempt, even if the skill
            // then refuses to start; Skill2 does not.
            if (c == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (c == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (c == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }

        }

    }
    /// <summary>
    /// Draws a charge length from 1 to 3.5 s for Update to count Hoii against.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;

    }
    /// <summary>
    /// The second check ignores ground, so a grounded jump also sets doubleJump. Update clears it
    /// again while ground still holds, so in the air one extra jump remains.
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
    /// Lunges a quarter of speed in the facing direction; during a skill speed is 0, so there is no
    /// lunge.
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
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            t1 = 0;
            sk1 = true;

        }

    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    /// <summary>
    /// Unlike Skill1 and Skill2, this also requires ground.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Hits follow MadaraRiHo's rules, except that the sound plays directly and "cau" also rolls
    /// the 1-in-8 die chance.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
    /// Runs on every physics step while overlapping, so flags are set again after their timers end.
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
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // "cau" rolls again on each physics step of contact, so die becomes likely over time:
        // after 8 steps the chance is 1 − (7/8)^8 ≈ 66%.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
