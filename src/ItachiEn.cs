/*
 * Drives a 2D rigidbody enemy each frame. It picks a random object tagged "pla" as its target and
 * turns toward it. After a start delay, Movve rolls a random number to walk, dash, stop, jump,
 * start hoi or start one of three skills, each gated by a cooldown in t1–t3. Update owns the
 * timers: the action methods set the flags sk1, sk2, sk3, hoi and tele, and Update clears them
 * when their counters run out. The trigger callbacks set the hurt flags and knockback, Update
 * calls HealthEne while a hurt window lasts, and Aniim copies the flags into the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItachiEn : MonoBehaviour {
   private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Start fills this from the "pla" tag, so any array set in the Inspector is replaced; Update
    /// refills it when it is empty or the chosen entry has been destroyed.
    /// </summary>
    public GameObject[] plaa; 
    // Use this for initialization
    void Start () {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With two or more targets a random index in [0, Length) is chosen, because the int
        // overload of Random.Range excludes the upper bound. With one or none, m stays 0, and the
        // facing code in Update checks Length before indexing.
        if(plaa.Length>1)
        {
            m = Random.Range(0, plaa.Length);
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
    public float speed = 0f;
    public float jumpHigh = 0f;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban;
    public GameObject kunai, Mane, Cau;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Each of t1..t3 counts the time since its skill was last started. Movve only tries skill n
    /// once tn has reached maxn, and the Skill methods reset tn to 0.
    /// </summary>
    public float t1 = 0f, t2 = 0f, t3 = 0f, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    /// <summary>
    /// ht1 and ht2 measure how long hurt1 and hurt2 have been set. They reset only after passing
    /// hu1 or hu2, so a repeated hit inside the window does not lengthen it.
    /// </summary>
    private float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Counts up from 0 after Start and stops once it reaches 3; Movve is held back until it is
    /// above 3, which gives roughly a three-second delay before the enemy acts.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length in seconds of the current hoi, drawn by HoiSkil from 1 to 3.5.
    /// </summary>
    private float hho;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    /// <summary>
    /// While tele is set, a accumulates and clears tele once it passes b, so Movve dashes at most
    /// once per 1.5 s.
    /// </summary>
    private float b = 1.5f, a;
    /// <summary>
    /// Index into plaa of the current target.
    /// </summary>
    private int m;
    void Update()
    {
        // A destroyed Unity object compares equal to null, so this catches a target that was
        // removed and picks again. With an empty array, the tag search repeats every frame until a
        // "pla" object exists.
        if (plaa.Length == 0||plaa.Length>0&&plaa[m]==null)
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

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is set, the cooldowns run three times as fast: 1 s of hoi adds 3 s to each of
        // t1, t2 and t3. The hoi ends once Hoii reaches hho.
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
            if (demm < 3)
        {
            demm += Time.deltaTime;
        }
       
        // Aniim runs before this frame's state changes, so the Animator sees the flags left by the
        // previous frame and by triggers since then.
        Aniim();
       
        // Nothing in this class clears chet, so once health reaches zero Movve is no longer
        // called.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve is skipped while hurt, during the start delay, after chet or die, during sk2 so
        // its dash is not overwritten, and during hoi.
        if (!hurt && demm > 3 && !chet && !die&&!sk2&&!hoi)
        {
            Movve();
        }

        // ground is sampled after Movve, so Movve sees the previous frame's value. The probe is a
        // 0.1-unit circle at ce against the las layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // This starts a new coroutine every frame while a target exists. Each one flips the facing 0.5 s later, so
        // turning lags the target by half a second. The sk2 check happens when the coroutine
        // starts, not when it flips.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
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

        // While hurt or any skill is active the linecast is not repeated, so sightAtt keeps its
        // last value and Attackk keeps running if it was true.
        if (!hurt&&!sk1&&!sk2&&!sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // A hit on the mas layers between stat and attt calls Attackk every frame and cancels hoi.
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
            if(a>b)
            {
                tele = false;
                a = 0;
            }
        }
        // sk1 lasts just over 1.5 s and sk2 just over 1 s. Their counters are zeroed whenever the
        // flag is off, so each activation times from 0.
        if (sk1)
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
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // During sk3, speed and jumpHigh are forced to 5 and 0 every frame, which also shrinks
        // knockback and attack slides. After 10 s they are set to 10 and 12, not to their earlier
        // values. Random.Range(1, 10) yields 1–9, so an extra Attackk fires on about one frame in
        // nine.
        if(sk3)
        {
            speed = 5;
            jumpHigh = 0;
            int ra = Random.Range(1, 10);
            if(ra==3&&!sk1&&!sk2)
            {
                Attackk();
            }
            demSkil3 += Time.deltaTime;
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
        // HealthEne.TruMau is called once per frame while hurt1 holds, so the number of calls
        // depends on frame rate and hu1. When the window ends it clears die and hurt even if hurt2
        // is still running.
        if(hurt1)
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
        // Same as the hurt1 window, but calling TruNhiuMau and timed by hu2.
        if(hurt2)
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
    IEnumerator XOOay1 ()
    {
       
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            // A negative x scale is what Movve, Attackk and the spawn code read as facing -x.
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
        // Absolute horizontal velocity, so both directions give the Animator the same value.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {
        
        // Random.Range(1, 150) gives 1–149, and the branches use disjoint values, so at most one
        // action happens per call. Ten values walk, four stop when grounded, eleven dash, and 20,
        // 30, 40, 80 and 83 each have a 1-in-149 chance per frame.
        int ra = Random.Range(1, 150);
        
        if (!hurt)
        {
            if (ra >= 1 && ra <= 10)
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
            // A dash moves at five times speed (50 with speed 10) and sets tele, blocking further
            // dashes until Update clears it.
            if(ra>=50&&ra<=60&&!tele)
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
            if (ra > 10 && ra < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (ra == 80)
            {
                Jumpp();
            }
            if(ra==83&&!att)
            {
                HoiSkil();
            }


            // A matching roll only tries the skill; the Skill method applies its own checks, so it
            // can still do nothing.
            if (ra == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ra == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (ra == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }
       
    }
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        // On the ground both branches run, setting the same upward velocity twice and marking
        // doubleJump. In the air a jump is allowed only while doubleJump is still false.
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
        // Slides forward at a quarter of speed (2.5 with speed 10) in the facing direction.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // sk1 and sk3 are not checked here. While sk3 is active, the coroutine spawns Cau instead
        // of kunai.
        if (!hurt && !sk2 && !hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
            if (!sk3)
            {
              
                StartCoroutine(SKK1());



            }
            else
            {
                StartCoroutine(SKK1K());
            }
        }
    }
    /// <summary>
    /// After 0.3 s, five kunai spawn at the same point ban. Facing is read after the wait, and each
    /// copy's x scale is negated when facing -x so it points the same way.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC.transform.localScale.x;
            scalerX = -scalerX;
            BanC.transform.localScale = new Vector3(scalerX, BanC.transform.localScale.y, 1);

        }
        GameObject BanC1 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC1.transform.localScale.x;
            scalerX = -scalerX;
            BanC1.transform.localScale = new Vector3(scalerX, BanC1.transform.localScale.y, 1);

        }
        GameObject BanC2 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC2.transform.localScale.x;
            scalerX = -scalerX;
            BanC2.transform.localScale = new Vector3(scalerX, BanC2.transform.localScale.y, 1);

        }
        GameObject BanC3 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC3.transform.localScale.x;
            scalerX = -scalerX;
            BanC3.transform.localScale = new Vector3(scalerX, BanC3.transform.localScale.y, 1);

        }
        GameObject BanC4 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC4.transform.localScale.x;
            scalerX = -scalerX;
            BanC4.transform.localScale = new Vector3(scalerX, BanC4.transform.localScale.y, 1);

        }
    }
    /// <summary>
    /// Spawns a single Cau after 0.3 s, mirrored the same way as the kunai.
    /// </summary>
    IEnumerator SKK1K()
    { 
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(Cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC.transform.localScale.x;
            scalerX = -scalerX;
            BanC.transform.localScale = new Vector3(scalerX, BanC.transform.localScale.y, 1);

        }
    }

    public void Skill2()
    {
        if (!hurt && !sk1 && !hoi&&ground)
        {
            t2 = 0;
            sk2 = true;
            if (!sk3)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
            }
        }
    }
    IEnumerator SKK2()
    {
        // The sound on ce's AudioSource plays at once; after 0.3 s the body launches at four times
        // speed in the facing direction. Movve is suspended while sk2 holds, so it does not
        // replace this velocity.
        ce.gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }
    }
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.3f);
        // Mane spawns at the enemy's own position rather than at ban.
        GameObject BanC = Instantiate(Mane, gameObject.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scalerX = BanC.transform.localScale.x;
            scalerX = -scalerX;
            BanC.transform.localScale = new Vector3(scalerX, BanC.transform.localScale.y, 1);

        }
    }
    public void Skill3()
    {
        // Skill3 only sets the flag; Update applies its speed changes and ends it after 10 s.
        if (!hurt && !sk1 && !sk2&&!hoi&&ground)
        {
            t3 = 0;
            sk3 = true;
          
            }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // "danh", "da" and "cau" follow one pattern: set hurt plus hurt1 (hurt2 for "cau"), then
        // roll Random.Range(1, 9), giving 1–8. One roll in eight sets die and knocks the body up
        // and away with (±speed, jumpHigh); otherwise it is pushed away at half speed with
        // vertical velocity zeroed.
        if (col.tag == "danh")
        {
           // Only the "danh" branch plays this object's own AudioSource.
           GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
          
            int ra = Random.Range(1, 9);
            if (ra == 1)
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
            int ra = Random.Range(1, 9);
            if (ra == 1)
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
            int ra = Random.Range(1, 9);
            if (ra == 1)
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
        // "box" sets die without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always set die and knock the body away from col; they differ only in
        // which hurt window they open.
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
    /// Runs every physics step during contact, so these flags stay set for as long as the overlap
    /// lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "giu" only re-sets hurt1, so the hurt1 window restarts after it ends while contact
        // continues.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // Zeroes horizontal speed and launches upward at twice jumpHigh (24 with jumpHigh 12), on
        // every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // Here the 1-in-8 die roll repeats every physics step, so a long overlap makes die very
        // likely.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ra = Random.Range(1, 9);
            if (ra == 1)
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
