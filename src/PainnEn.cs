/*
 * Runs a computer-controlled fighter. It chooses a target among objects tagged pla, turns toward
 * it after a 0.5 s delay, and from the fourth second lets Movve roll a random action every frame.
 * A linecast from stat to attt triggers Attackk, and hoi speeds cooldowns for a random 1 to 3.5 s.
 * t1–t3 must reach max1–max3 before Movve may start a skill. Hit handling matches Painn but calls
 * HealthEne, and Aniim feeds every flag to the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PainnEn : MonoBehaviour
{
    
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// plaa holds the candidate targets and m the chosen index; Update refreshes both when the
    /// array is empty or the chosen object is destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject cau;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    public bool die,chet;
    /// <summary>
    /// demm counts up to 3 s after start; Movve is held off until it passes 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// hoi lasts hho seconds, a random span set by HoiSkil, with Hoii as the elapsed time.
    /// </summary>
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// sightAtt holds the last linecast result from stat to attt against layers mas.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// tele blocks another dash for b = 1.5 s, timed by a.
    /// </summary>
    public bool tele;
    private float a = 0;
    private int m;
    private float b = 1.5f;
    

    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With more than one target, the int Random.Range(0, Length) picks any index from 0 to
        // Length − 1; with one or none, m is 0.
        if (plaa.Length > 1)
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

    
    void Update()
    {
        // Unity's == reports a destroyed object as null, so losing the target starts a new search.
        // If none exist, plaa stays empty and the Length guards below skip targeting.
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // hoi ends by itself once Hoii reaches hho; while it is active, cooldowns grow at 3x.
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

        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        Aniim();
        

        

        // chet latches when HealthEne.Mau reaches zero or below.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // The AI acts only after the 3 s start delay, and only when it is not hurt, dead, in sk2
        // or resting in hoi.
        if (!hurt  && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }




        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        

        // A new facing coroutine starts every frame, and each one flips 0.5 s later, so facing
        // follows the target with a half-second lag.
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
        // The sight test is skipped while hurt or using any skill, so sightAtt keeps its last
        // value during those times.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        
        // A target in sight triggers an attack every frame and cuts hoi short; losing sight drops
        // att at once.
        if (sightAtt)
        {
            
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        
            
        
        // Counts the dash cooldown that Movve checks through tele.
        if(tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        
        
        // Same skill timing as the player version: movement is frozen, then speed and jumpHigh are
        // set to 10 and 12 after 1 s, 2 s or 1.5 s.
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
            if (demSkil2 > 2)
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

            if (demSkil3 > 1.5)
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
        // HealthEne.TruMau is called every frame of the hurt period. Either period ending clears
        // hurt and die.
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
    /// sk2 and sk3 are checked when the coroutine starts, not after the wait, so a flip can land
    /// during a skill begun in between.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {
            
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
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
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    
    /// <summary>
    /// h is an int from 1 to 149, rolled once per frame, so how often each action fires scales with
    /// frame rate. 1–10 walks forward (10 in 149, about 6.7% per frame), 11–14 stops if grounded,
    /// 50–60 dashes at 5 × speed if tele is clear, 20, 30 and 40 try skills 1–3 once t reaches max,
    /// 80 jumps, and 83 starts hoi unless attacking. Other values leave velocity unchanged, so a
    /// walk keeps going.
    /// </summary>
    void Movve()
    {
        
        int h = Random.Range(1, 150);
        
        if (!hurt)
        {
        
            
            if(h >= 1 && h <= 10)
            {
            
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if(h >= 50 && h <= 60 && tele == false) 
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
            if (h > 10 && h < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if(h == 80)
            {
                Jumpp();
            }
            if(h == 83 && !att)
            {
                HoiSkil();
            }
            if (h == 20 && t1 >= max1)
            {
                // Horizontal motion stops before the attempt, even if Skill1 then refuses, for
                // example when not grounded.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (h == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (h == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }
    
    
    
    
    }
    
    /// <summary>
    /// The float overload of Random.Range gives a duration from 1 to 3.5 s.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// When grounded, both branches run and doubleJump is set; Update clears it only on frames
    /// where ground is still true. When airborne with doubleJump clear, this gives one more jump.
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
    /// Lurches forward at a quarter of speed in the facing direction taken from the sign of x
    /// scale.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Skills exclude each other and need ground contact with no hurt or hoi; starting one resets
    /// the counter that Movve compares with max1–max3.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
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
    /// Waits 0.1 s, then instantiates cau at ban, mirroring its x scale when this object faces
    /// left.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC;
        BanC = Instantiate(cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// For danh, da and cau, Random.Range(1, 9) gives 1 to 8, so there is a 1 in 8 chance of die
    /// with a launch of (±speed, jumpHigh); otherwise the knockback is ±speed / 2 with no vertical
    /// velocity. The sign always points away from the collider. box, bay and kik set die every
    /// time.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int h = Random.Range(1,9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
    /// Runs on every physics step while overlapping: cau rolls again each step, len keeps launching
    /// upward at twice jumpHigh, and giu keeps hurt1 set so the HealthEne drain continues.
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {

            hurt = true;
            hurt2 = true;
            int h = Random.Range(1, 9);
            if (h == 1)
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
