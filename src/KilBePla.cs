/*
 * Runs a computer-controlled fighter on a Rigidbody2D and Animator, aimed at a random object
 * tagged "ene". Each Update advances cooldowns t1 to t3, rolls a random action in Movve after a
 * three-second start delay, turns toward the target, attacks when a linecast from stat to attt
 * hits the mas layers, and counts down skill and hurt states. HoiSkil, Skill1 to Skill3 and the
 * trigger callbacks only set flags and velocities; Update clears the flags on timers and Aniim
 * copies them into Animator parameters. Holding hoi past 1.7 seconds enters SS, which changes what
 * each skill does.
 */
using UnityEngine;
using System.Collections;

public class KilBePla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidates tagged "ene"; m indexes the current target and is re-rolled whenever the list is
    /// empty or that target has been destroyed.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool SS;


    public Transform bb;
    public Transform ca;
    public Transform ban;
    public GameObject kiem;
    public GameObject bom;
    public GameObject bomNho;

    /// <summary>
    /// sk1 to sk3 mark a running skill and demSkil1 to demSkil3 time it; t1 to t3 count seconds
    /// since each skill was last started and must reach max1 to max3 before Movve may pick it.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// St counts seconds spent in hoi and HetS seconds spent in SS; St above 1.7 starts SS.
    /// </summary>
    public float St;
    public float HetS;
    public float t1, t2, t3;
    public float max1, max2, max3;






    /// <summary>
    /// hurt blocks movement and skills; hurt1 and hurt2 choose which HealthPla call runs every
    /// frame until ht1 passes hu1 or ht2 passes hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;//thoi gian end anim.
    private float ht1, ht2;
    /// <summary>
    /// die is a knockdown flag cleared when a hurt timer ends; chet is set once HealthPla.Mau falls
    /// to 0 and this class never clears it.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// Seconds since Start, capped just above 3; Movve waits until it exceeds 3.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Random length of the current hoi, 1 to 3.5 seconds, set by HoiSkil.
    /// </summary>
    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks another fast dash until a passes b, so 1.5 seconds.
    /// </summary>
    public bool tele;
    float a;
    int m;
    float b = 1.5f;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            m = UnityEngine.Random.Range(0, plaa.Length);
        }
        else m = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // A destroyed target compares equal to null in Unity, which triggers a fresh scan; with no
        // candidates m stays 0 and the facing step below is skipped.
        if (plaa.Length == 0 ||(plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = UnityEngine.Random.Range(0, plaa.Length);
            }
            else m = 0;
        }
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;
        if (St > 1.7)
        {
            SS = true;
        }
        // SS pins jumpHigh to 0 and ends only after HetS passes 10 seconds with no hoi or skill
        // running, which restores jumpHigh to 12.
        if (SS == true)
        {
            jumpHigh = 0;
            HetS = HetS + Time.deltaTime;
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                jumpHigh = 12;
                SS = false;
                HetS = 0;
            }
        }

        // St is reset whenever hoi is off, so SS needs one unbroken hoi longer than 1.7 s: with
        // hho = 1.2 it never triggers, with hho = 2.5 it does.
        if (hoi == true)
        {
            St = St + Time.deltaTime;
            Hoii = Hoii + Time.deltaTime;
            if (Hoii >= hho)
            {

                hoi = false;
                Hoii = 0;
            }
            // Added to the per-frame step above, cooldowns run three times as fast during hoi, so
            // max1 = 6 is reached after 2 seconds of hoi.
            t1 = t1 + 2 * Time.deltaTime;
            t2 = t2 + 2 * Time.deltaTime;
            t3 = t3 + 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
            Hoii = 0;
        }
        if (demm < 3)
        {
            demm = demm + Time.deltaTime;
        }
     
        // Aniim runs before the rest of this frame, so flags changed further down reach the
        // Animator on the next frame.
        Aniim();
        if (HealthPla.Mau <= 0) chet = true;
        // Random actions only start after the 3 s delay and pause while hurt, knocked down, dead,
        // in skill 2 or in hoi.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false) Movve();


          // Grounded means any collider on las lies within 0.1 units of ce.
          ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

         // A delayed flip toward the target's side starts every frame; the new facing lands 0.5 s
         // later, and sk2 being set when it starts skips it.
         if (plaa.Length > 0)
         {
         if (transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
            StartCoroutine(XOOay2());
         }
        if (ground == true)
        {
            doubleJump = false;
        }
        // While hurt or using a skill the linecast is skipped and sightAtt keeps its last value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // A hit attacks on every frame and cuts any hoi short.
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
        // sk1 and sk2 last 1.5 seconds from the first frame they are seen set; clearing the flag
        // elsewhere also zeroes its timer.
        if (sk1 == true)
        {
            demSkil1 = demSkil1 + Time.deltaTime;
            if (demSkil1 > 1.5)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else demSkil1 = 0;



        if (sk2 == true)
        {
            demSkil2 = demSkil2 + Time.deltaTime;
            if (demSkil2 > 1.5)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else demSkil2 = 0;



        // Outside SS skill 3 ends after 2 s; in SS it runs for 10 s.
        if (sk3 == true)
        {
            demSkil3 = demSkil3 + Time.deltaTime;
            if (SS == false)
            {
                if (demSkil3 > 2)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                // Range(1, 10) yields 1 to 9, so about one frame in nine attacks, while speed is
                // held at 5 and jumping is off until the 10 s end sets speed 10 and jumpHigh 12.
                int kl = UnityEngine.Random.Range(1, 10);
                if (kl == 3 && sk1 == false && sk2 == false)
                {
                    Attackk();
                }
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 10)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else demSkil3 = 0;



        // HealthPla.TruMau is called on every frame of the hurt1 window, not once per hit; a new
        // hit during the window leaves ht1 running.
        if (hurt1 == true)
        {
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
        // Same window for heavier hits, calling HealthPla.TruNhiuMau each frame until ht2 passes
        // hu2.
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
    /// Negative x scale faces left; Movve, Attackk and the spawn code read the sign of localScale.x
    /// as the facing direction.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.4f, 3.4f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.4f, 3.4f, 1f);
        }
    }
    /// <summary>
    /// Mirrors the state flags into Animator parameters of the same meaning; speed is the absolute
    /// horizontal velocity.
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

        myanim.SetBool("SS", SS);
    }
    /// <summary>
    /// Range(1, 150) gives 1 to 149 per frame: walking (1 to 10) has 10 in 149 odds, the 5x dash
    /// (50 to 60) 11 in 149, and each single-value action such as the jump at 80 or a skill at 20,
    /// 30 or 40 about 1 in 149, so action rates scale with frame rate.
    /// </summary>
    void Movve()
    {
        int ky = UnityEngine.Random.Range(1,150);
        if (!hurt)
        {
            if (ky >= 1 && ky <= 10)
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
            if (ky >= 50 && ky <= 60 && tele == false)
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
            // Rolls 11 to 14 stop horizontal motion, only on the ground.
            if (ky > 10 && ky < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (ky == 80) Jumpp();
            if (ky == 83 && att == false) HoiSkil();
            // Cooldown is checked here; the skill methods add their own state checks and may still
            // do nothing.
            if (ky == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();//skill1
            }

            if (ky == 30 && t2 >= max2)
            {
                Skill2();//skill2
            }

            if (ky == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);

                Skill3();//skill3
            }

         
        }
    }
    /// <summary>
    /// Starts hoi for a random 1 to 3.5 s; Update ends it, and an attack or a hit ends it early.
    /// </summary>
    public void HoiSkil()
    {
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// A jump from the ground also sets doubleJump, so a further call adds nothing once the body
    /// has left the ground circle; while SS holds jumpHigh at 0 the vertical speed becomes 0.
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
    /// Sets att and nudges forward at a quarter of speed; Update clears att when the linecast no
    /// longer hits.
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
    /// The two branches exclude each other through sk3: the first dashes via SKK1 outside SS and
    /// only sets sk1 in SS, while the second, during the SS form of skill 3, fires bom from ban via
    /// SKK11.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground)
        {
            t1 = 0;
            sk1 = true;
            if (SS == false)
            {
                StartCoroutine(SKK1());
            }
        }
        if (SS == true && sk3 == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK11());
        }
    }
    /// <summary>
    /// After a 0.2 s wind-up, dashes at four times speed in the facing direction.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Skips the spawn if hit or knocked down during the 0.2 s wind-up; the bom copy is mirrored
    /// when facing left.
    /// </summary>
    IEnumerator SKK11()
    {
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(bom, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float tL = BanC.transform.localScale.x;
                tL = -tL;
                BanC.transform.localScale = new Vector3(tL, BanC.transform.localScale.y, 1);
            }
        }
    }


    /// <summary>
    /// Outside SS the first branch throws kiem copies via SKK2, in SS one bomNho via SKK2K; during
    /// the SS form of skill 3 the second branch only sets sk2 and resets t2, spawning nothing.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground)
        {
            t2 = 0;
            sk2 = true;
            if (SS == false)
            {
                StartCoroutine(SKK2());
            }
            else StartCoroutine(SKK2K());
        }
        if (SS == true && sk3 == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    /// <summary>
    /// Spawns four kiem copies at ca, at 0.3, 0.5, 0.7 and 0.9 seconds, each mirrored by the facing
    /// at its own spawn time.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(kiem, ca.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tL = BanC.transform.localScale.x;
            tL = -tL;
            BanC.transform.localScale = new Vector3(tL, BanC.transform.localScale.y, 1);
        }


        yield return new WaitForSeconds(0.2f);
        GameObject BanC1 = Instantiate(kiem, ca.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tL = BanC1.transform.localScale.x;
            tL = -tL;
            BanC1.transform.localScale = new Vector3(tL, BanC1.transform.localScale.y, 1);
        }


        yield return new WaitForSeconds(0.2f);
        GameObject BanC2 = Instantiate(kiem, ca.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tL = BanC2.transform.localScale.x;
            tL = -tL;
            BanC2.transform.localScale = new Vector3(tL, BanC2.transform.localScale.y, 1);
        }


        yield return new WaitForSeconds(0.2f);
        GameObject BanC3 = Instantiate(kiem, ca.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tL = BanC3.transform.localScale.x;
            tL = -tL;
            BanC3.transform.localScale = new Vector3(tL, BanC3.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Spawns a single bomNho at bb after 0.3 s, mirrored when facing left.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(bomNho, bb.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tL = BanC.transform.localScale.x;
            tL = -tL;
            BanC.transform.localScale = new Vector3(tL, BanC.transform.localScale.y, 1);
        }

    }


    /// <summary>
    /// SS decides the branch: outside SS it dashes via SKK3 and Update ends it after 2 s; in SS and
    /// grounded it only sets sk3, which starts the 10 s slowed phase in Update.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false)
        {
            t3 = 0;
            sk3 = true;
             StartCoroutine(SKK3());
        }
        if (SS == true && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*4, mybody.velocity.y);
        }
    }
    



    /// <summary>
    /// For "danh", "da" and "cau", Range(1, 9) gives 1 to 8, so a 1 in 8 knockdown launches away
    /// from the collider at speed and jumpHigh; otherwise it pushes away at speed/2 with vertical
    /// speed zeroed. "cau" selects hurt2 and the others hurt1.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == ("danh"))
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int kytu = UnityEngine.Random.Range(1, 9);
                if (kytu == 1)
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
        if (col.tag == ("da"))
        {
            hurt = true;
            hurt1 = true;
            int kytu = UnityEngine.Random.Range(1, 9);
                if (kytu == 1)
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
        if (col.tag == ("cau"))
        {
            hurt = true;
            hurt2 = true;
            int kytu = UnityEngine.Random.Range(1, 9);
                if (kytu == 1)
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
        // Knocks down with hurt2 but leaves velocity unchanged.
        if (col.tag == ("box"))
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always knock down and launch away; they differ only in hurt1 versus
        // hurt2.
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
    /// Runs on each physics step while overlapping, so "cau" re-rolls its 1 in 8 knockdown every
    /// step, and "box" and "giu" keep setting the hurt flags again after Update clears them.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == ("box"))
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == ("giu"))
        {
            hurt = true;
            hurt1 = true;
        }
        // Launches straight up at twice jumpHigh, which is 0 while SS holds it.
        if (col.tag == ("len"))
        {
            hurt = true;
            hurt1 = true;

            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == ("cau"))
        {
            hurt = true;
            hurt2 = true;
            int kytu = UnityEngine.Random.Range(1, 9);
                if (kytu == 1)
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
