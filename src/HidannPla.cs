/*
 * Controls a self-driven fighter that targets objects tagged "ene", with the same timers, random
 * actions and hit reactions as HidannEn, but damage goes through HealthPla. Each Update
 * re-acquires a lost target, ticks the skill cooldowns and ends timed states. Movve then rolls an
 * action once the three-second start delay is over and the fighter is free. Facing is stored as
 * the sign of localScale.x, which delayed coroutines turn toward the target, while trigger
 * callbacks start hurt states that Update winds down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class HidannPla : MonoBehaviour{
    private Rigidbody2D mybody;
    private Animator myanim;//check thanh huong ngay
    /// <summary>
    /// Objects tagged "ene" this fighter can chase; m picks which one is followed.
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
    /// t1 to t3 count up from zero; a skill becomes eligible in Movve when its count reaches max1,
    /// max2 or max3.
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
    /// Durations of the two hurt states, with ht1 and ht2 as their running clocks.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    //khai bao di chuyen
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-delay clock; it stops increasing once it reaches 3, and Movve needs it above 3.
    /// </summary>
    public float demm;

    //khai bao skill3
    public bool hoi;
    public float Hoii;

    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    //Tele
    public bool tele;
    /// <summary>
    /// Dash cooldown: a accumulates while tele is true, and tele resets when a exceeds b, 1.5
    /// seconds.
    /// </summary>
    private float a = 0f;
    private int m;
    private float b = 1.5f;
    void Start(){
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // With several targets, one is chosen uniformly with index 0 to Length − 1; otherwise the
        // index is 0.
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
        // The || short-circuits, so plaa[m] is only read when the array is not empty; a destroyed
        // target compares equal to null and forces a new pick.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else{ m = 0; }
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
        // hoi adds two extra frame times to each cooldown, tripling their rate, and lasts until
        // Hoii reaches the random hho.
        if (hoi == true)
        {
            Hoii = Hoii + Time.deltaTime;
            if(Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 = t1 + 2* Time.deltaTime;
            t2 = t2 + 2 * Time.deltaTime;
            t3 = t3 + 2 * Time.deltaTime;
        }
        else Hoii = 0;
        if (demm < 3) demm = demm + Time.deltaTime;
        Aniim(); //chay animation
        // Once HealthPla.Mau is zero or below, chet stays set and blocks Movve.
        if (HealthPla.Mau <= 0) chet = true;
        if (hurt == false && demm > 3 && chet == false && die == false && sk2==false && hoi==false) Movve();
        // Foot check: a circle of radius 0.1 at ce, tested against layers las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if (plaa.Length > 0)
        {
            // Facing changes half a second after each frame's comparison, through one new
            // coroutine per frame.
            if (transform.position.x > plaa[m].transform.position.x) StartCoroutine(XOOay1());
            else StartCoroutine(XOOay2());
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // sightAtt is refreshed only outside hurt and skill states; otherwise it holds its
        // previous result.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.position, attt.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.position, attt.position, mas);
        }
        // An attack starts whenever the line hits a collider on mas, with no chet check here, and
        // it also ends hoi.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else att = false;
        if (tele == true)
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
            // Skill 1 freezes movement by zeroing speed and jumpHigh, then after more than 0.5 s
            // sets them to 10 and 12 and clears sk1; skill 2 below does the same.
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
        // Skill 3 holds the freeze for more than 2 s before restoring.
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
            // HealthPla.TruMau runs on every frame of hurt1; when ht1 passes hu1, the hurt, hurt1
            // and die flags clear.
            hoi = false;
            HealthPla.TruMau();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }

        }
        // hurt2 uses HealthPla.TruNhiuMau and hu2 but otherwise matches hurt1.
        if (hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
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
    /// Delayed left turn (x scale −3); sk2 and sk3 are checked only before the 0.5 s wait.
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
    /// Animator parameters are set by string names that the controller must define.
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
    /// One roll of 1 to 149 per call: 1–10 walk in the facing direction, 11–14 halt when grounded,
    /// 50–60 dash at 5 × speed when tele is clear, 80 jump, and 83 hoi if not attacking. 20, 30 and
    /// 40 try skills 1 to 3 once their cooldowns are ready. With speed 10, a dash sets horizontal
    /// velocity to ±50.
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
            if(h==40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// hho is drawn from 1 to 3.5 seconds each time hoi starts.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// A grounded jump also sets doubleJump, so a later airborne call does nothing until Update
    /// sees ground and clears it; an airborne call with doubleJump false jumps once.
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
    /// att stays true while sightAtt holds; the fighter edges forward at speed / 4.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
    }
    /// <summary>
    /// Skill 1 starts only on ground, outside hurt and hoi, and when skills 2 and 3 are idle;
    /// starting it zeroes t1.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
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
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The projectile spawn is delayed 0.3 s; a left-facing fighter flips the spawned object's x
    /// scale.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(chemm, ban.transform.position, chemm.transform.rotation);
        if (transform.localScale.x < 0)
        {
            float xx;
            xx = BanC.transform.localScale.x;
            xx = -xx;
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
    /// Hit tags choose the reaction. "danh", "da" and "cau" roll 1 to 8: on 1 the fighter is
    /// launched at (±speed, jumpHigh) with die set; otherwise it is shoved at ±speed / 2 with y
    /// velocity 0, which is 5 when speed is 10. The direction points away from the collider's x
    /// position, and "danh" also plays the AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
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
        // "box" marks hurt2 and die but leaves velocity unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always launch the fighter, with hurt1 and hurt2 respectively.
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
    /// Called on each physics step during contact, so "box", "giu", "len" and "cau" keep their hurt
    /// flags set while overlapping; "len" sets vertical velocity to 2 × jumpHigh and horizontal
    /// velocity to 0.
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

    }
}
