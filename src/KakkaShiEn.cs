/*
 * Drives a computer-controlled fighter in Unity. It picks a "pla"-tagged target, faces it, and
 * each frame rolls a random number to walk, dash, stop, jump, rest or start one of three skills.
 * Update is the hub: it runs the cooldown and state timers, reads the ground and line-of-sight
 * checks, and passes the boolean state to the Animator through Aniim. Skills and facing flips run
 * as coroutines that act after short delays. Trigger callbacks set the hurt and knock-down flags
 * and apply knockback; Update clears those flags after hu1 or hu2 seconds, calling HealthEne
 * methods every frame until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakkaShiEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Every object tagged "pla"; m indexes the one currently chased.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;


    private bool R;
    private bool L;

    /// <summary>
    /// ground is refreshed every frame by a circle of radius 0.1 at ce, tested against las. While
    /// it is true, doubleJump is cleared, which allows one extra jump in the air.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ba;
    public Transform dat;
    public Transform bb;
    public GameObject daCho;
    public GameObject Rong;
    public GameObject Xoay;
    public GameObject Set;
    /// <summary>
    /// While a skill flag is set, Update holds speed and jumpHigh at zero and demSkil times the
    /// skill. t1..t3 count the time since each skill was last used, and Movve only tries a skill
    /// once its t reaches max1, max2 or max3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks movement, the sight check and all skills; hurt1 and hurt2 keep it set for hu1 or
    /// hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;

    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1, ht2;

    /// <summary>
    /// die is a temporary knock-down that is cleared together with hurt. chet latches once
    /// HealthEne.Mau reaches zero, and nothing here clears it. demm counts up to 3 seconds after
    /// Start before any movement is allowed.
    /// </summary>
    public bool die;
    public bool chet;
    public float demm;

    /// <summary>
    /// hoi is a rest state that lasts hho seconds, chosen in HoiSkil, and Hoii times it.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    /// <summary>
    /// A line from stat to attt, tested against mas, decides sightAtt.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// After a dash, tele stays true until a exceeds b, so dashes are at least 1.5 seconds apart.
    /// </summary>
    public bool tele;
    float a;
    float b = 1.5f;
    int m;
    /// <summary>
    /// Random.Range with ints excludes its upper bound, so m lands in 0..Length-1. With no targets
    /// m is 0, and later code guards every plaa[m] read with Length &gt; 0.
    /// </summary>
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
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
    void Update()
    {
        // && binds tighter than ||, so this re-picks a target when there are none or when the
        // chosen one has been destroyed. Unity's overloaded == reports destroyed objects as null.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {

            plaa = GameObject.FindGameObjectsWithTag("pla");
            if(plaa.Length > 1)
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

        // While resting, cooldowns run at triple rate (1x above plus 2x here), so a max1 of 6
        // seconds is reached after 2 seconds of rest.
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

        // Start-up delay: the Movve call below requires demm > 3.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();

        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Movve is the only source of random actions. Hurt, knock-down, death, skill 2 and rest
        // all freeze it, while physics keeps the current velocity.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }
        // ground is computed after Movve runs, so Movve and Jumpp see the previous frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // A new coroutine starts every frame, and each one flips the scale half a second later, so
        // turning toward the target lags by 0.5 s. The skill checks inside each coroutine run at
        // the moment it starts.
        if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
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

        // While hurt or using a skill, the linecast is skipped and sightAtt keeps its last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attacking cuts a rest short.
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

        // When a skill ends, speed and jumpHigh are set to the fixed values 10 and 12, replacing
        // any values set in the Inspector. Skills 1 and 2 lock for just over 1 second, skill 3 for
        // just over 3.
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
            if (demSkil3 > 3)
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

        // TruMau is called once per frame for the whole hurt window, not once per hit. Finishing
        // either window clears hurt and die, even if the other window is still running.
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
        if (hurt2)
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
    /// A negative x scale faces left. Movve and Attackk use the sign of localScale.x as the facing
    /// direction.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.7f, 3.7f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.7f, 3.7f, 1);
        }
    }

    /// <summary>
    /// Copies the state flags into Animator parameters of the same names; "speed" receives the size
    /// of the horizontal velocity.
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
    /// Random.Range(1,150) gives 1..149. Rolls 1–10 walk forward, 11–14 stop if grounded, 20/30/40
    /// try skills 1/2/3, 50–60 dash at five times speed if tele is clear, 80 jumps, and 83 rests
    /// unless attacking. Any other roll leaves velocity unchanged. With speed 10, a dash sets 50
    /// units/s.
    /// </summary>
    void Movve()
    {
        int a = UnityEngine.Random.Range(1, 150);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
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

            if (a >= 50 && a <= 60 && !tele)
            {
                if (transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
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
                // The horizontal stop happens even when Skill1's own checks then refuse to start
                // the skill.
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
    /// Float Random.Range includes both ends, so a rest lasts 1 to 3.5 seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = UnityEngine.Random.Range(1f,3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches fire and doubleJump becomes true, but Update clears it again
    /// while grounded. In the air, a call only lifts if the extra jump is still unused.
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
    /// With speed 10, the fighter creeps forward at 2.5 units/s while attacking.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }

    }
    /// <summary>
    /// The skills exclude one another and need ground; t1 resets only when the skill actually
    /// starts.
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
    /// The spawn point uses dat's x and y but the prefab's own z. The spawned object's x scale is
    /// negated when facing left, so it points the same way as the fighter.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC = (GameObject)UnityEngine.Object.Instantiate(daCho, new Vector3(dat.transform.position.x, dat.transform.position.y,daCho.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float xScale = BanC.transform.localScale.x;
            xScale = -xScale;
            BanC.transform.localScale = new Vector3(xScale, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }   
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)UnityEngine.Object.Instantiate(Rong, new Vector3(bb.transform.position.x, bb.transform.position.y, Rong.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float xScale = BanC.transform.localScale.x;
            xScale = -xScale;
            BanC.transform.localScale = new Vector3(xScale, BanC.transform.localScale.y, 1);
        }
    }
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
    /// MoveTowards with a 100-unit step moves the fighter straight to (0,4) unless it is more than
    /// 100 units away. Set then appears at x 0 with its prefab's y and z. The three 0.2 s waits
    /// finish well inside the 3-second sk3 window.
    /// </summary>
    IEnumerator SKK3()
    {       
        yield return new WaitForSeconds(0.2f);
        UnityEngine.Object.Instantiate(Xoay, ba.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 4, transform.position.z), 100);
        yield return new WaitForSeconds(0.2f);
        UnityEngine.Object.Instantiate(Set, new Vector3(0, Set.transform.position.y, Set.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Random.Range(1,9) yields 1..8, so a "danh", "da" or "cau" hit knocks down one time in eight,
    /// launching the fighter away from the collider at (±speed, jumpHigh). Otherwise it slides away
    /// at half speed. During a skill, speed and jumpHigh are 0, so knockback adds no motion.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only "danh" plays the sound.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = UnityEngine.Random.Range(1, 9);
            if(a == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0f);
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
        // "box" knocks down without setting velocity; "bay" and "kik" always knock down with the
        // full launch.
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
    /// Runs every physics step while the overlap lasts, so these flags are set again and again and
    /// the hurt timers keep calling HealthEne for as long as contact continues. "cau" rerolls its
    /// one-in-eight knock-down on each step.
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
        // With jumpHigh 12, this launches the fighter straight up at 24.
        if (col.tag == "len")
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
