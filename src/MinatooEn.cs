/*
 * Runs a computer-controlled fighter on a Rigidbody2D that fights objects tagged "pla", one of
 * them picked at random as the target. Each frame Update fills cooldown counters, runs the hoi
 * state and waits out a start delay of about 3 s. After that, Movve rolls a random action while
 * delayed coroutines turn the body toward the target. A linecast decides when to attack, and skill
 * flags expire on their own timers. Hurt flags set by the trigger callbacks drive calls on
 * HealthEne until their windows end, and Aniim copies the flags into Animator parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinatooEn : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Target candidates gathered by tag; m indexes the tracked one and is picked again whenever
    /// the list is refreshed.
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
    public Transform ba;
    public GameObject coc;

    /// <summary>
    /// sk1–sk3 mark a running skill; demSkil1–demSkil3 time it and end it after 1.7 s, 1 s and 3 s
    /// respectively.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Cooldown counters: a skill may start only once t1–t3 reach max1–max3, and starting it sets
    /// the counter back to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, skills and the sight check; hurt1 or hurt2 selects which HealthEne
    /// call repeats each frame and whether hu1 or hu2 bounds that window.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// die is cleared when a hurt window ends, while chet, once set from health, is never cleared
    /// here; demm counts the start delay.
    /// </summary>
    public bool die;
    public bool chet;
    public float demm;

    /// <summary>
    /// While hoi holds, Hoii runs up to a random hho and the cooldowns fill three times as fast.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks a second dash until a passes b, 1.5 s.
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;
    private int m;

    // Use this for initialization
    void Start ()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // The int overload of Random.Range excludes its upper bound, so m is a valid index
        // whenever plaa is not empty.
        if(plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }

        t1 = 0; t2 = 0;t3 = 0;
        mybody = GetComponent<Rigidbody2D>();// lấy component của cái thằng này
        myanim = GetComponent<Animator>();// lấy component của cái animation này
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Refresh when there are no targets or the tracked one was destroyed, since Unity's ==
        // null reports destroyed objects as null; an empty result leaves m at 0 and skips the
        // facing step below.
        if ( plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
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

        if (hoi == true)
        {
            
            // Example: with hho = 2 the state lasts about 2 s, during which each counter gains
            // about 6 s (1 from the base rate plus 2 extra per second).
            Hoii += Time.deltaTime;
            if(Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2f*Time.deltaTime;
            t2 += 2f*Time.deltaTime;
            t3 += 2f*Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }

        // demm stops growing at 3 or more; movement waits until it exceeds 3.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Animator parameters are set before this frame's attack, skill and hurt updates, so those
        // changes reach the Animator on the next frame.
        Aniim();
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movement stays off while hurt, during the start delay, after chet or die, during skill 2
        // and while hoi runs; skills 1 and 3 do not block it.
        if ((hurt == false) && (demm > 3) && (chet == false) &&(die == false) && (sk2 == false) &&(hoi == false))
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las); // tư duy phép check cơ thể có chạm đất hay không
        // A target to the left gives an x scale of -3 (facing left), to the right +3; each
        // coroutine applies its choice 0.5 s after it starts.
        if (plaa.Length > 0)
        {
            if( transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // While hurt or in a skill, sightAtt keeps its last value instead of being recomputed.
        if( (hurt == false) && (sk1 == false) && (sk2 == false) && (sk3 == false))
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // A hit on layer mas along the sight line starts an attack and cancels hoi.
        if( sightAtt == true)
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
            if(a > b)
            {
                tele = false;
                a = 0;
            }
        }

        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 >1.7f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2 roots the fighter by zeroing speed and jumpHigh, then sets them to the fixed
        // values 10 and 12 rather than to their earlier values.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 =0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if (sk3 == true)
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

        // HealthEne.TruMau runs on every frame of the hurt1 window, not once per hit: with hu1 =
        // 0.5 at 60 frames per second it is called roughly 30 times before the flags clear.
        if (hurt1 == true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if( ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Ending either window clears hurt and die even if the other window is still open.
        if (hurt2 == true)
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
    /// The skill check happens only when the coroutine starts; a skill begun during the 0.5 s wait
    /// does not stop the turn.
    /// </summary>
    IEnumerator XOOay1()
    {
        if(sk2 == false && sk3 == false)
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
    void Aniim()
    {
        myanim.SetBool("ground", ground); // animation dở đất lên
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
    /// Rolls 1–149 once per call and acts on at most one band: 1–10 walk in the facing direction,
    /// 11–14 stop if grounded, 50–60 dash at five times speed unless tele is set, 80 jump, 83 start
    /// hoi unless attacking, 20, 30 and 40 start skills 1–3 when ready. Other rolls leave velocity
    /// alone; e.g. roll 55 facing right with speed 10 gives x velocity 50.
    /// </summary>
    void Movve()
    {
        int nhanvat = Random.Range(1, 150);
        if (hurt == false)
        {
            if(nhanvat >= 1 && nhanvat <= 10)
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
            if (nhanvat >= 50 && nhanvat <= 60 && tele == false)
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
            if (nhanvat > 10 && nhanvat < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (nhanvat == 80)
            {
                Jumpp();
            }
            if (nhanvat == 83 && att == false)
            {
                HoiSkil();
            }
            if(nhanvat == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (nhanvat == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (nhanvat == 40&& t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }    
        }
    }
    /// <summary>
    /// The float overload of Random.Range can return either bound, so hoi lasts between 1 and 3.5
    /// s.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches apply jumpHigh and use up doubleJump; in the air one more jump
    /// is allowed until Update resets doubleJump on landing.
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
    /// Moves forward at a quarter of speed, e.g. 2.5 for speed 10, keeping vertical velocity.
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
    /// Each skill requires being grounded, unhurt, out of hoi and not in another skill; a refused
    /// request leaves the cooldown untouched.
    /// </summary>
    public void Skill1()
    {
        if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }
        
    }
    public void Skill2()
    {
        if(hurt==false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.2 s spawns coc at ba and mirrors its x scale if the fighter faces left at that
    /// moment; it still spawns if the fighter is hurt during the wait.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanC = Instantiate(coc, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float daylad = BanC.transform.localScale.x;
            daylad = -daylad;
            BanC.transform.localScale = new Vector3(daylad, BanC.transform.localScale.y, 1);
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
    /// Each tag sets hurt plus hurt1 or hurt2, and "danh" also plays the AudioSource. "danh", "da"
    /// and "cau" knock down on a roll of 1 out of 1–8 and launch away from the collider at speed
    /// and jumpHigh; otherwise they push away at half speed with zero vertical velocity. "box"
    /// knocks down without moving; "bay" and "kik" always knock down and launch. During skills 2
    /// and 3, speed and jumpHigh are 0, so no push occurs.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) // nó là va chạm của 2 thg cơ thể
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2,0 );
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true; // chết          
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
            die = true; // chết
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
    /// Runs on each physics step while overlapping, so "cau" rolls its 1-in-8 knock-down again
    /// every step and "box", "giu" and "len" keep their flags set; "len" lifts straight up at twice
    /// jumpHigh.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) // nó là va chạm của 2 thg cơ thể
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true; // chết          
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
            die = true; // chết
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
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
