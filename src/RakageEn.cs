/*
 * Runs an AI opponent with the same skill, hurt and trigger handling as Rakage, but it picks its
 * own actions. Start gathers all objects tagged "pla" and picks one at random as target m, and
 * Update picks again when none are found or the target is destroyed. Each frame Update turns
 * toward the target after a 0.5 s delay and, after a 3-second warm-up, lets Movve roll a random
 * action. It attacks whenever a linecast from stat to attt hits layer mas. Health is read from
 * HealthEne.Mau, hurt states call HealthEne.TruMau or TruNhiuMau, and hoi ends by itself after a
 * random time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RakageEn : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;

   /// <summary>
   /// All objects tagged "pla" when last searched, and m indexes the current target.
   /// </summary>
   public GameObject[] plaa;

   public float speed;
   public float jumpHigh;
    /// <summary>
    /// These direction flags are never set in this class.
    /// </summary>
    bool R, L;

   public bool ground;
   public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    // da danh
   public bool att;
   /// <summary>
   /// attTimer and MaxAttTimer are not read here, because att follows the linecast each frame
   /// instead.
   /// </summary>
   public float attTimer;
   public float MaxAttTimer;

    //Skill
   public GameObject set;
   public bool sk1, sk2, sk3;
   public float demSkil1, demSkil2, demSkil3;
   public float t1, t2, t3;
    public float max1, max2, max3;
    //bi danh
   public bool hurt;
   public bool hurt1,hurt2;
   public float hu1,hu2;
   float ht1,ht2;

    //chet
   public bool die;
    // het mau
   public bool chet;

    /// <summary>
    /// Warm-up timer that counts up to at least 3 and then stops, and Movve runs only once it
    /// exceeds 3.
    /// </summary>
    public float demm;

    public bool hoi;
    /// <summary>
    /// Hoii is the time spent in hoi and hho is the random length that HoiSkil set.
    /// </summary>
    public float Hoii;
    float hho;
    /// <summary>
    /// stat and attt are the ends of the attack sight line, and mas holds the layers that count as
    /// a hit.
    /// </summary>
    public Transform stat,attt;
    public bool sightAtt;
    public LayerMask mas;
    // tele
    public bool tele;
    /// <summary>
    /// a times the dash cooldown, and b is its length of 1.5 s.
    /// </summary>
    float a;
    int m;
    float b = 1.5f;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");

        if (plaa.Length>1)
        {
            // The int Range has an exclusive upper bound, so m is always a valid index. With one
            // object or none, m is 0.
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

    void Update()
    {
     

        // A destroyed target compares equal to null in Unity, which triggers a new search. With no
        // objects found, m stays 0 and the Length checks below skip the target.
        if ((plaa.Length==0)||(plaa.Length>0&&plaa[m]==null))
        {
         
            plaa = GameObject.FindGameObjectsWithTag("pla");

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

        if (hoi)
        {
            // hoi ends by itself once Hoii reaches hho, and while it lasts the skill timers run
            // three times as fast.
            Hoii += Time.deltaTime;
            if (Hoii>=hho)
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
        if (demm<3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // Unlike the player, zero health counts, because the test is <= 0.
        if (HealthEne.Mau<=0)
        {
            chet = true;
           
        }
        // Random actions need the warm-up to have passed and no hurt, knockdown, chet, skill 2 or
        // hoi.
        if (!hurt &&demm>3 && !chet &&!die && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // Being right of the target faces left. A coroutine starts every frame and each flips the
        // scale 0.5 s later.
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



      
        // The linecast refreshes only when not hurt and no skill is active, so otherwise sightAtt
        // keeps its last value.
        if (!hurt && !sk1 && !sk2 && !sk3  )
        {
           

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt)
        {
            // Seeing a target attacks every frame and cancels hoi, and losing sight clears att at
            // once.
            Attackk();
            hoi = false;
           
           
        }
        else
        {
            att = false;
        }
        // A dash sets tele, which blocks another dash in Movve until b seconds pass.
        if (tele)
        {
            a += Time.deltaTime;

            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        //## SkII1
        if (sk1)
        {
            if (ground)
            {
                // Grounded frames during skill 1 each start a Giat, so one set object spawns per
                // frame.
                StartCoroutine(Giat());
            }

            demSkil1 += Time.deltaTime;

            if (demSkil1 > 1.5f)
            {
                mybody.gravityScale = 3;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2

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

        // Bien hinh

        if (sk3)
        {
            // Skill 3 freezes movement for 3 s, then writes fixed values 10 and 12.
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

        // Bi Danh_______________________
        if (hurt1)
        {
            hoi = false;

            // Called every frame while hurt1 is up. hurt2 does the same with TruNhiuMau below.
            HealthEne.TruMau();

            ht1 += Time.deltaTime;

            if (ht1 > hu1)
            {
                // Ending the hurt timer also ends the knockdown.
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
    IEnumerator XOOay1()
    {
        // sk2 and sk3 are checked before the wait, so a flip can still land 0.5 s later if a skill
        // started meanwhile.
        if ((!sk2) && !sk3)
        {
            yield return new WaitForSeconds(0.5f);


            transform.localScale = new Vector3(-3, 3, 1);

        }
    }
    IEnumerator XOOay2()
    {
        if ((!sk2) && (!sk3))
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
    void Movve()
    {
        // Range(1, 150) gives 1 to 149 each frame. 1–10 walks, 11–14 stops on ground, 50–60
        // dashes, 80 jumps and 83 starts hoi. 20, 30 and 40 try skills 1–3 once t1–t3 reach
        // max1–max3.
        int i = UnityEngine.Random.Range(1, 150);
        if (!hurt)
        {
            if (i >= 1 && i <= 10)
            {

                if (transform.localScale.x > 0)
                {
                    // Walks in the facing direction, so XOOay1 and XOOay2 steer it toward the
                    // target.
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
              
            }
            if (i >= 50 && i <= 60)
            {
                if (!tele)
                {
                    if (transform.localScale.x > 0)
                    {
                        // A dash at 5 × speed, for example 50 when speed is 10, followed by the
                        // tele cooldown.
                        mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                    }

                    tele = true;
                }
            }
            if (i>10 && i<15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (i == 80)
            {
                Jumpp();
            }

            //Att
           


            if (i == 83)
            {
                // hoi is never started while attacking.
                if (!att)
                HoiSkil();

            }
            if (i == 20)
            {
                if (t1 >= max1)
                {
                    // Horizontal motion is zeroed before skills 1 and 3, so the AI starts them
                    // standing still.
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
                if (i == 30)
                {
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
                }
                if (i == 40)
                {
                    if (t3 >= max3)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill3();
                    }

                }
        }

        
    }
    public void HoiSkil()
    {
        // Picks a random hoi length between 1 and 3.5 s, which Update compares against Hoii.
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        if (ground)
        {


            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // Unlike the ground check above, this test ignores ground. On the ground both branches run
        // and doubleJump is set, so no air jump follows. In the air with doubleJump clear it jumps
        // once.
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
  public void  Attackk()
    {


        // att is cleared in Update as soon as the linecast misses. The lunge is speed / 4 in the
        // facing direction.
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


    // Skill 1
    public void Skill1()
    {
        // Needs ground and no hurt, sk2, sk3 or hoi. Movve also checks the t1 cooldown before
        // calling this.
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            if (ground)
            {
                t1 = 0;
                StartCoroutine(SKK1());

            }
        }
    }
   IEnumerator SKK1()
    {
        // Launches at 1.5 × jumpHigh and sets sk1 0.2 s later.
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh * 1.5f);
        yield return new WaitForSeconds(0.2f);
        sk1 = true;

    }
    IEnumerator Giat()
    {
        yield return new WaitForSeconds(.2f);
        // Spawns set at ce's x and keeps the prefab's y and z.
        Instantiate(set, new Vector3(ce.transform.position.x,set.transform.position.y ,set.transform.position.z), Quaternion.identity);
    }
    // skill 2
    public void Skill2()
    {
        // sk2 is set at once, which blocks Movve and turning, and the dash at 4 × speed follows
        // 0.2 s later.
        if (!hurt && !sk3 && !sk1 && !hoi)
            if (ground)
            {
                t2 = 0;
                sk2 = true;
                StartCoroutine(SKK2());
            }
    }
   IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed *4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*4, mybody.velocity.y);
        }
    }
    //skill 3
    public void Skill3()
    {
        // Only sets the flag, and Update does the 3-second freeze.
        if (!hurt && !sk1 && !sk2 && !hoi)
            if (ground)
            {
                t3 = 0;
                sk3 = true;


            }
    }




    // enemy bi danh
    void OnTriggerEnter2D(Collider2D col)
    {
        // Tag handling matches the player: danh, da and cau roll a 1 in 8 knockdown that throws
        // the body up and away, and otherwise push it away at half speed. box, bay and kik always
        // knock down, and only danh plays the AudioSource.
        if (col.tag == "danh")
        {

            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;
            int i = UnityEngine.Random.Range(1, 9);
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
            int i = UnityEngine.Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int i = UnityEngine.Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        //  Tuong
        if (col.tag == "box")
        {

            hurt = true;
            hurt2 = true;
            die = true;

        }
        // Hoss
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            // Being right of the collider throws the body in +x, away from it.
            if (transform.position.x > col.transform.position.x)

            {
                mybody.velocity = new Vector2(speed, jumpHigh);

            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // Kiek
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
    /// Runs every physics step while overlapping. box, giu and len keep their states up, len
    /// relaunches at 2 × jumpHigh, and cau rerolls its 1 in 8 knockdown each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {

            hurt = true;
            hurt2 = true;
            die = true;

        }


        // gia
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

            int i = UnityEngine.Random.Range(1, 9);
            if (i == 1)
            {

                die = true;

                if(transform.position.x > col.transform.position.x)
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
