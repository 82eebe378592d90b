/*
 * Drives a 2D fighter with no player input. Each frame it picks a target among "ene"-tagged
 * objects and turns to face it half a second later. It advances three skill timers and, once a
 * three-second startup delay has passed and no hurt, skill2, heal or death state blocks it, picks
 * a random action in Movve. It attacks whenever a linecast from stat to attt hits the mas layer.
 * Timed states (sk1, sk2, sk3, tele, hoi, hurt1, hurt2) are counted and cleared in Update. The
 * trigger callbacks set hurt flags and knockback by collider tag, and Aniim copies the flags into
 * Animator parameters.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShiSuPl : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start; Update, Movve and the coroutines all use these two components.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets found by the "ene" tag; m indexes the one currently chosen.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;

    /// <summary>
    /// Recomputed every frame as an overlap circle of radius 0.1 at ce against the las layers.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;

    //Skill;
    public GameObject lua;
    public GameObject TryLu;
    public GameObject Phon;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last started; Movve only starts a skill once its timer has
    /// reached the matching max value.
    /// </summary>
    public float t1 = 0;
    public float t2 = 0;
    public float t3 = 0;
    public float max1;
    public float max2;
    public float max3;
    //Skill

    //Mau;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// How long a hurt1 or hurt2 state lasts before Update clears it.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1 = 0;
    private float ht2 = 0;

    /// <summary>
    /// die is a knockdown cleared when a hurt state ends, while chet is set once shared health
    /// drops to zero and is never cleared in this class.
    /// </summary>
    public bool die;
    public bool chet;

    //Mau;
    public float demm;

    //Hoi;
    public bool hoi;
    /// <summary>
    /// Length of the current hoi state, drawn by HoiSkil between 1 and 3.5 seconds.
    /// </summary>
    private float hho;
    public float Hoii;
    //Hoi;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the sight linecast; it keeps its last value while a hurt or skill state pauses the
    /// linecast.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Dash lockout: set by the dash in Movve and cleared once a passes b, 1.5 seconds later.
    /// </summary>
    public bool tele;
    private float b = 1.5f;
    private float a;
    private int m;



    // Use this for initialization
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // Random.Range with ints excludes the upper bound, so m always lands between 0 and Length
        // - 1; with no targets m is 0 and Update checks Length before indexing.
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
        // Rescans when there are no targets or the chosen one has been destroyed. For example,
        // with two targets and the chosen one destroyed, a new pick is made among those still
        // tagged.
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;


        // While hoi runs, each skill timer gains three times real time in total, so one second of
        // hoi adds 3 to t1, t2 and t3.
        if (hoi == true)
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }




        Aniim();
        // HealthPla.Mau is read through the class rather than an instance, so every object using
        // it sees the same value.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // All six conditions must hold for a random action to be chosen this frame.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame, and each one applies its facing after 0.5 seconds,
        // so turning lags the target's side by half a second.
        if (plaa.Length > 0 && plaa[m] != null)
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


        // Touching ground restores the air jump that Jumpp uses.
        if (ground == true)
        {
            doubleJump = false;
        }

        //important
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {

            // The sight line is only recast while no hurt or skill state is active.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Seeing something on the mas layer cancels hoi and pushes forward with an attack every
        // frame it stays in sight.
        if (sightAtt)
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

        // Skill1's state lasts 1.5 seconds, then clears itself.
        if (sk1 == true)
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

        // Skill2 freezes movement and jumping for one second, then restores speed 10 and jump 12,
        // or speed 5 and jump 0 when sk3 is still running, to match sk3's values. Inspector values
        // for speed and jumpHigh are overwritten here.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                if (sk3 == false)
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

        // Skill3 lasts 10 seconds at reduced speed with no jumping. Range(1, 10) gives 1 to 9, so
        // about one frame in nine adds an extra attack while no other skill is active.
        if (sk3 == true)
        {
            speed = 5;
            jumpHigh = 0;
            int ra2 = UnityEngine.Random.Range(1, 10);
            if (ra2 == 3 && sk1 == false && sk2 == false)
            {
                Attackk();
            }
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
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

        // Health is reduced once per frame for the whole hurt1 span, not once per hit; hurt2 does
        // the same with TruNhiuMau. Both clear hurt and die when their timer passes hu1 or hu2.
        if (hurt1 == true)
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
        if (hurt2 == true)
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


        //important

    }

    /// <summary>
    /// A negative x scale faces left; Movve, Attackk and the spawning coroutines read the sign of
    /// localScale.x as the facing direction. sk2 is only checked at the start, before the wait.
    /// </summary>
    private IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }

    }
    private IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }

    }

    /// <summary>
    /// Animator parameter names must match these strings exactly; speed is the absolute horizontal
    /// velocity.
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


    void Movve()
    {

        // ran is 1 to 149. 1–10 walks forward, 11–14 stops if grounded, 20, 30 and 40 try skills 1
        // to 3, 50–60 dashes, 80 jumps and 83 starts hoi. Any other value leaves velocity alone,
        // so each action has roughly a 1-in-149 chance per value per frame.
        int ran = UnityEngine.Random.Range(1, 150);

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

            if (ran >= 50 && ran <= 60 && tele == false)
            {
                if (transform.localScale.x > 0)
                {
                    // With speed 10 the dash sets horizontal velocity to 50, and tele blocks
                    // another dash for 1.5 seconds.
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }

            if (ran > 10 && ran < 15)
            {
                if (ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }

            if (ran == 80)
            {
                Jumpp();
            }

            if (ran == 83 && att == false)
            {
                HoiSkil();
            }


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
    /// Calling this again while hoi is running draws a new length; Update resets Hoii only when hoi
    /// ends.
    /// </summary>
    public void HoiSkil()
    {
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// When grounded, both branches run: they set the same upward velocity and use up doubleJump,
    /// which grounding restores next frame. In the air only one extra jump is allowed.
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
    /// Nudges forward at a quarter of speed, for example 2.5 when speed is 10.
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
    /// The TryLu projectile is only spawned while sk3 is active; otherwise skill1 only sets its
    /// animation state.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            if (sk3 == true)
            {
                StartCoroutine(SKK1());
            }

        }
    }

    private IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        // Spawned at ban 0.3 seconds later and mirrored when facing left, so the projectile points
        // the same way as the fighter.
        GameObject BanC = (GameObject)Instantiate(TryLu, ban.transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// The lua volley is used normally; Phon replaces it while sk3 is active.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            if (sk3 == false)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
            }
        }
    }
    private IEnumerator SKK2()
    {
        // StartCoroutine runs this part at once, so when Movve calls Skill2 the launch uses
        // jumpHigh before the sk2 block later in the same Update sets it to 0.
        mybody.velocity = new Vector2(mybody.velocity.x, 1.5f * jumpHigh);
        yield return new WaitForSeconds(0.2f);

        if (die == false && hurt == false)
        {
            // Three lua copies spawn in the same frame at ban, each only if no hurt or knockdown
            // began during the 0.2-second wait; when facing left each is rotated to 25 degrees and
            // mirrored.
            GameObject BanC = (GameObject)Instantiate(lua, ban.transform.position, lua.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }

        if (die == false && hurt == false)
        {
            GameObject BanC = (GameObject)Instantiate(lua, ban.transform.position, lua.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        if (die == false && hurt == false)
        {
            GameObject BanC = (GameObject)Instantiate(lua, ban.transform.position, lua.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        
    }
    private IEnumerator SKK2K()
    {
        // Spawned 0.3 seconds after the call at ban and mirrored when facing left.
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(Phon, ban.transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each tag sets a hurt state and, for most tags, pushes away from the collider: positive x
    /// when this object is to its right.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {

            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) gives 1 to 8, so one hit in eight becomes a knockdown that launches at
            // (±speed, jumpHigh). Other hits push at half speed with vertical velocity set to
            // zero.
            int ranc = UnityEngine.Random.Range(1, 9);
            if (ranc == 1)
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
            int hung = UnityEngine.Random.Range(1, 9);
            if (hung == 1)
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
            int tham = UnityEngine.Random.Range(1, 9);
            if (tham == 1)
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
        // A "box" hit knocks down with the heavier hurt2 damage but changes no velocity.
        if (col.tag == "box")
        {

            hurt = true;
            hurt2 = true;
            die = true;


        }

        // "bay" and "kik" always knock down and launch away; "bay" uses hurt1 damage and "kik"
        // uses hurt2.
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
    /// These run on every physics step while the overlap lasts, so the states are set again as soon
    /// as Update clears them.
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

        // Launches straight up at twice jumpHigh; this is zero while sk2 or sk3 holds jumpHigh at
        // 0.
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
            // Rolled on every step of contact, so a long overlap with "cau" makes a knockdown more
            // and more likely over time.
            int lung = UnityEngine.Random.Range(1, 9);
            if (lung == 1)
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
