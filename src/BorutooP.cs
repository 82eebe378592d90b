/*
 * Runs a self-driven 2D fighter. Each frame Update picks a target among objects tagged "ene",
 * advances cooldown and state timers, and, once the start delay has passed and no blocking state
 * is set, calls Movve. Movve rolls a random number and, depending on the roll, walks, dashes,
 * stops, jumps, starts hoi or starts a skill. Skill methods and trigger callbacks set the shared
 * flags (sk1..sk3, hurt, die, hoi, att); Update counts them down and clears them, and Aniim copies
 * them into Animator parameters. The sign of localScale.x is the facing, which Movve and Attackk
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BorutooP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidates found by the "ene" tag; m is the index of the current target and must stay inside
    /// this array whenever it is read.
    /// </summary>
    public GameObject[] plaa;

    /// <summary>
    /// Each skill block in Update sets speed to 0 and jumpHigh to 0 while it runs, then sets them
    /// to 10 and 12 when it ends, replacing whatever values were set in the Inspector.
    /// </summary>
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

    /// <summary>
    /// sk1..sk3 are active-skill flags, demSkil1..3 measure how long each has run, and t1..t3 are
    /// cooldown timers that must reach max1..max3 before the skill can be picked again.
    /// </summary>
    public bool sk1; public bool sk2; public bool sk3;
    public float demSkil1; public float demSkil2; public float demSkil3;
    public float t1; public float t2; public float t3;
    public float max1; public float max2; public float max3;

    /// <summary>
    /// hurt1 and hurt2 pick which timer (ht1 against hu1, ht2 against hu2) and which HealthPla call
    /// is used while hurt is set.
    /// </summary>
    public bool hurt; public bool hurt1; public bool hurt2;
    public float hu1; public float hu2;
    private float ht1; private float ht2;

    public bool die;
    public bool chet;
    /// <summary>
    /// Start-up delay in seconds; Movve is blocked until it passes 3.
    /// </summary>
    public float demm;

    public bool hoi;
    /// <summary>
    /// Hoii is the time spent in hoi so far, and hho is the random length of that hoi.
    /// </summary>
    public float Hoii;
    private float hho;

    public Transform stat; public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// After a dash, tele blocks another dash until a exceeds b, which is 1.5 seconds.
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;
    private int m;
    // Start is called before the first frame update
    void Start()
    {

        demm = 0f;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // Random.Range with int bounds excludes the maximum, so m is always a valid index; with
        // zero or one candidate m is 0.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }

        // Cooldowns start at zero, so each skill is unavailable until its t reaches its max.
        t1 = 0f; t2 = 0f; t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The length check comes first, so an empty array is never indexed. Only the current
        // target is checked: a destroyed object compares equal to null in Unity, which triggers a
        // new search.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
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
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;

        // During hoi the cooldowns get an extra 2 x deltaTime, so they run at three times the
        // normal rate; for example, a max1 of 6 s is reached after 2 s of hoi.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0f;
            }
            t1 += 2f * Time.deltaTime; t2 += 2f * Time.deltaTime; t3 += 2f * Time.deltaTime;
        }
        else
        {
            Hoii = 0f;
        }

        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }



        // Aniim runs before this frame's flag changes, so the Animator sees the flags as they
        // stood at this point.
        Aniim();

        // Nothing in this class clears chet, so once it is set Movve stays blocked.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        

            if (!hurt && demm > 3f && !chet && !die && !sk2 && !sk1 && !sk3 && !hoi)
        {
            Movve();

        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame, and each one flips the facing 0.5 s later, so
        // turning toward the target lags by half a second.
        if (plaa.Length > 0)
        {
            if (this.transform.position.x > plaa[m].transform.position.x)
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

        // While the character is hurt or using a skill, sightAtt keeps its last value instead of
        // being recomputed.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // An attack ends hoi at once.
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
                a = 0f;
            }
        }


        // sk1 lasts just over 0.1 s, sk2 just over 1 s and sk3 just over 3 s. The matching counter
        // resets whenever its skill is off.
        if (sk1)
        {
            speed = 0f; jumpHigh = 0f;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.1f)
            {
                speed = 10f; jumpHigh = 12f;
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        if (sk2)
        {
            speed = 0f; jumpHigh = 0f;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                speed = 10f; jumpHigh = 12f;
                demSkil2 = 0f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0f;
        }

        if (sk3)
        {
            speed = 0f; jumpHigh = 0f;
            demSkil3 += Time.deltaTime;
            
            if (demSkil3 > 3f)
            {
                speed = 10f; jumpHigh = 12f;
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }

        // TruMau is called on every frame while hurt1 stays set, until ht1 passes hu1; then hurt
        // and die are cleared together.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0f;
                hurt = false;
                hurt1 = false;
            }
        }

        // Works like the hurt1 block, but calls TruNhiuMau and times against hu2.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            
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
    /// sk1 is read only when the coroutine starts, so a skill that begins during the 0.5 s wait
    /// does not stop the flip to negative x scale.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk1)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }

    IEnumerator XOOay2()
    {
        if (!sk1)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }

    private void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        
        // The run animation uses the horizontal speed without its sign, so it plays the same in
        // both directions.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// The roll mi is an integer from 1 to 149 and is drawn each frame. Most values do nothing:
    /// 1–10 walk forward, 11–14 stop when grounded, 50–60 dash when tele is clear, 80 jumps, 83
    /// starts hoi, and 20, 30 and 40 try skills 1, 2 and 3. At 60 frames per second, the walk roll
    /// alone comes up about four times a second (60 × 10 / 149).
    /// </summary>
    private void Movve()
    {
        int mi = Random.Range(1, 150);
        if (!hurt)
        {

                if (mi >= 1 && mi <= 10)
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
                if (mi >= 50 && mi <= 60 && !tele)
                {
                    if (transform.localScale.x > 0f)
                    {
                        // The dash is five times the walk speed; for example, a speed of 10 gives
                        // an x velocity of ±50. Setting tele then blocks further dashes for 1.5 s.
                        mybody.velocity = new Vector2(5f * speed, mybody.velocity.y);


                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5f * speed, mybody.velocity.y);

                    }
                    tele = true;

                }
                if (mi > 10 && mi < 15 && ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }

                if (mi == 80)
                {
                    Jumpp();
                }

                if (mi == 83 && !att)
                {
                    HoiSkil();

                }

                if (mi == 20)
                {

                    if (t1 >= max1)
                    {
                        mybody.velocity = new Vector2(0f, mybody.velocity.y);
                        Skill1();
                        
                    }
                    
                }

                if (mi == 30)
                {
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
                }

                if (mi == 40)
                {

                    if (t3 >= max3)
                    {
                        mybody.velocity = new Vector2(0f, mybody.velocity.y);
                        Skill3();
                        
                    }
                }
            
           
            
        }
    }

    public void HoiSkil()
    {
        // The float version of Random.Range can return any value from 1 to 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    public void Jumpp()
    {


        // On the ground, doubleJump has just been cleared by Update, so both branches run and set
        // the same velocity, which uses up the double jump. In the air, one more jump is allowed
        // until the character lands.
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
        att = true;
        

        // The character creeps forward at a quarter of its speed while attacking; for example, a
        // speed of 10 gives 2.5.
        if (transform.localScale.x > 0f)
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

        // The three skills exclude one another, and each starts only on the ground when not hurt
        // and not in hoi; starting one resets its cooldown.
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0f;
            sk1 = true;
        }


    }
    public void Skill2()
    {

        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0f;
            sk2 = true;
        }


    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0f;
            sk3 = true;
        }

    }

    /// <summary>
    /// Knockback pushes away from the collider: if this object is to the right, x is positive.
    /// Random.Range(1, 9) gives 1 to 8, so a roll of 1 (a 1 in 8 chance) sets die and launches the
    /// character with (speed, jumpHigh); other rolls slide it at half speed with no vertical
    /// velocity. During a skill, speed and jumpHigh are 0, so the knockback is zero.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            this.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;


            int uu = Random.Range(1, 9);
            if (uu == 1)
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
                    mybody.velocity = new Vector2(speed / 2f,0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);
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
                    mybody.velocity = new Vector2(speed / 2f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);
                }
            }
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int u = Random.Range(1, 9);
            if (u == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);
                }
            }
        }

        // "box" sets die but leaves the velocity unchanged.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay" and "kik" always set die and launch the character; they differ only in which hurt
        // timer runs.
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
    /// This runs on every physics step while the colliders overlap, so the flags are set again
    /// after their timers clear.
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
        // Launches straight up at twice jumpHigh on each step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0f, jumpHigh * 2f);
        }
        // The 1-in-8 roll repeats on each step, so the chance of die grows the longer the contact
        // lasts.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int u = Random.Range(1, 9);
            if (u == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);
                }
            }
        }

    }

}
