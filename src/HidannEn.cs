/*
 * Runs a computer-controlled fighter aimed at objects tagged "pla". Start picks a target at
 * random, and each Update re-picks it if it is gone, advances three skill cooldowns and counts
 * down the timed states (hoi, tele, sk1 to sk3, hurt1, hurt2). Once three seconds have passed and
 * no blocking state is set, Movve rolls one random action. Facing is the sign of localScale.x, set
 * by delayed coroutines and read by the movement, attack and projectile code. Trigger callbacks
 * raise hurt flags and knockback, which Update winds down while calling HealthEne damage methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class HidannEn : MonoBehaviour{
    private Rigidbody2D mybody;
    private Animator myanim;//check thanh huong ngay
    /// <summary>
    /// Targets found by the "pla" tag; m is the index of the one being tracked and faced.
    /// </summary>
    public GameObject[] plaa;
    //khai bao thuoc tinh nhan vat
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;

    //khai bao nhung thu de tan cong
    public Transform ce;//vi tri chan
    public LayerMask las;//layer mask list
    public bool att;//attack
    public float attTimer;
    public float MaxAttTimer;//reset combo delat

    //khai bao skill1
    public Transform ban;
    public GameObject chemm;//skill1
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown timers for the three skills: Movve only tries a skill when its timer has reached
    /// the matching max, and starting the skill resets that timer to zero.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    //khai bao hurt
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 are how long the hurt1 and hurt2 states last; ht1 and ht2 hold the time spent in
    /// each so far.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    //khai bao di chuyen
    public bool die;
    public bool chet;
    /// <summary>
    /// Grows toward 3 seconds after Start; Movve stays blocked until it passes 3.
    /// </summary>
    public float demm;

    //khai bao skill3
    public bool hoi;
    /// <summary>
    /// Seconds spent in the hoi state; it ends when this reaches hho, which HoiSkil picks at
    /// random.
    /// </summary>
    public float Hoii;

    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    //tele
    public bool tele;
    /// <summary>
    /// a counts time since a dash set tele; once it passes b (1.5 s), tele clears and another dash
    /// is allowed.
    /// </summary>
    private float a = 0f;
    private int m;
    private float b = 1.5f;
    void Start(){
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // The integer Random.Range excludes its upper bound, so m lies between 0 and Length − 1;
        // with a single target m is 0.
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
    //lien tuc cap nhat game
    void Update()
    {
        // Rescans when there are no targets or the tracked one has been destroyed; if the scan is
        // still empty, m is 0 and the target checks below are skipped.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else { m = 0; }
        }
        {
            t1 = t1 + Time.deltaTime;
        }
        {
            t2 = t2 + Time.deltaTime;
        }
        {
            t3 = t3 + Time.deltaTime;
        }
        // While hoi lasts, each cooldown gains three times the frame time in total; at deltaTime
        // 0.02 a timer moves 0.06 per frame.
        if (hoi == true)
        {
            Hoii = Hoii + Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 = t1 +2 *Time.deltaTime;
            t2 = t2 +2* Time.deltaTime;
            t3 = t3 +2* Time.deltaTime;
        }
        else Hoii = 0;
        if (demm < 3) demm = demm + Time.deltaTime;
        Aniim(); //chay animation
        // chet latches true once HealthEne.Mau drops to zero or below; nothing in this class sets
        // it back.
        if (HealthEne.Mau <= 0) chet = true;
        // Movve runs only after the start delay and only when the fighter is not hurt, not knocked
        // back (die), not dead, not in skill 2 and not in hoi.
        if (hurt == false && demm>3 && chet==false && die==false && sk2==false && hoi==false) Movve();
        // Grounded means some collider on layers las overlaps a circle of radius 0.1 at ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if (plaa.Length > 0)
        {
            // A new coroutine starts every frame, and each applies its facing half a second later,
            // so turning toward the target lags by 0.5 s.
            if (transform.position.x > plaa[m].transform.position.x) StartCoroutine(XOOay1());
            else StartCoroutine(XOOay2());
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // The sight line is re-cast only when free of hurt and skills; otherwise sightAtt keeps
        // its last value, so an attack in progress continues.
        if(hurt==false && sk1==false && sk2==false && sk3==false) 
        {
            Debug.DrawLine(stat.position, attt.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.position, attt.position, mas);
        }
        // When the line from stat to attt hits a collider on mas, an attack starts and hoi is
        // cancelled; once chet is set, no attack starts.
        if (sightAtt==true && chet==false){
            Attackk();
            hoi = false;
        }
        else att = false;
        if (tele==true)
        {
            a = a + Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        //Skill
        if (sk1 == true)
        {
            // During skill 1, speed and jumpHigh are held at 0; after more than 0.5 s they are set
            // to 10 and 12, replacing whatever values they had before. Skill 2 below works the
            // same way.
            speed = 0;
            jumpHigh = 0;
            demSkil1 = demSkil1 + Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0.0f;
                sk1 = false;

            }
        }
        else demSkil1 = 0.0f;
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 = demSkil2 + Time.deltaTime;
            if (demSkil2 > 0.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0.0f;
                sk2 = false;

            }
        }
        else demSkil2 = 0.0f;
        // Skill 3 uses the same freeze and restore, but holds it for more than 2 s.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 = demSkil3 + Time.deltaTime;
            if (demSkil3 > 2f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0.0f;
                sk3 = false;
            }
        }
        else demSkil3 = 0.0f;
        ///Hurt
        if (hurt1 == true)
        {
            // While hurt1 is set, HealthEne.TruMau is called once per frame until ht1 exceeds hu1;
            // then hurt, hurt1 and die clear together.
            hoi = false;
            HealthEne.TruMau();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }

        }
        // The hurt2 path works the same way, using HealthEne.TruNhiuMau and the hu2 duration.
        if(hurt2==true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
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
    /// Turns to face left (x scale −3) after 0.5 s; sk2 and sk3 are checked only when the coroutine
    /// starts, not after the wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);

            transform.localScale = new Vector3(-3, 3, 1);

        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);


            transform.localScale = new Vector3(3, 3, 1);

        }
    }
    /// <summary>
    /// The parameter names must match those defined in the Animator controller; speed is the
    /// absolute horizontal velocity.
    /// </summary>
    void Aniim() //bool la kieu kiem tra 1 dieu kien xay ra 
    {  //- animation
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
    /// h is 1 to 149. Rolls 1–10 walk in the facing direction at speed, 50–60 dash at five times
    /// speed unless tele is set, 11–14 stop on ground, 80 jumps, 83 starts hoi when not attacking,
    /// and 20, 30 and 40 try skills 1 to 3 when ready. Other rolls leave the velocity as it was,
    /// and each single value has a 1 in 149 chance per call.
    /// </summary>
    void Movve()
    {
        int h = Random.Range(1, 150);
        if (hurt == false)
        {
            if (h >= 1 && h <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (h >= 50 && h <= 60)
            {
                if (tele == false)
                {
                    if (transform.localScale.x > 0)
                    {
                        mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                    }
                    else mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                    tele = true;
                }
            }
            if (h > 10 && h < 15 && ground==true)
            {
                 mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (h == 80) Jumpp();
            if (h == 83)
            {
                if (att == false)
                    HoiSkil();
            }
            if (h == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (h == 30 && t2 >= max2) Skill2();
            if (h == 40 && t3 >= max3)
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
    /// <summary>
    /// On ground with doubleJump false, both branches set the same upward velocity and doubleJump
    /// becomes true, so no air jump follows until Update sees ground and clears it. An airborne
    /// call with doubleJump false still jumps once.
    /// </summary>
    public void Jumpp()
    {
        //nhay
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
    /// Sets att and creeps forward at a quarter of speed, e.g. 2.5 when speed is 10.
    /// </summary>
    public void Attackk()
    {
            att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    /// <summary>
    /// Needs ground and no hurt, hoi, skill 2 or skill 3; only then is t1 reset and the skill
    /// started.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3==false && sk2==false && hoi==false)
        {
            if (ground == true)
            {
                t1 = 0;
                sk1 = true;
            }
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1==false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.3 s, spawns chemm at ban; when facing left, the copy's x scale is negated so it
    /// points the same way as the fighter.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(chemm, ban.transform.position, chemm.transform.rotation);
        if (transform.localScale.x < 0) 
        {
            float xx;
            xx = BanC.transform.localScale.x;
            xx = -xx ;
            BanC.transform.localScale = new Vector3(xx, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t3 = 0;
                sk3 = true;
            }
        }
    }
    /// <summary>
    /// Random.Range(1, 9) gives 1 to 8, so hits from "danh", "da" and "cau" launch the fighter one
    /// time in eight (die set, velocity ±speed, jumpHigh). Otherwise they push it at half speed
    /// with vertical velocity 0. The push goes away from the collider: x is positive when the
    /// fighter is to its right. "danh", "da" and "bay" use hurt1, the others use hurt2, and only
    /// "danh" plays the AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int n;
            n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else mybody.velocity = new Vector2(-speed / 2, 0);
            }

        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int n;
            n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int n;
            n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // These two tags always launch the fighter; while a skill holds speed at 0, the launch is
        // straight up.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else mybody.velocity = new Vector2(-speed, jumpHigh);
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
            else mybody.velocity = new Vector2(-speed, jumpHigh);
        }
    
    }
    
    /// <summary>
    /// Runs on every physics step while overlapping, so these contacts keep re-arming the hurt
    /// state. "len" launches straight up at twice jumpHigh, e.g. 24 for 12, and "cau" rolls its
    /// 1-in-8 launch again on each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh *2);
        }
        if(col.tag == "cau"){
            hurt = true;
            hurt2 = true;
            int n;
            n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

    }
}
