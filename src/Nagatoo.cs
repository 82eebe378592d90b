/*
 * Moves the hero through a Rigidbody2D and plays its states through an Animator. Public calls such
 * as Left, Right, Thooi, JuMp, ATTACKK, Skill1-3 and HoiSkil only set flags or velocities. Update
 * turns those flags into movement each frame and runs the attack, dash, skill and hurt timers that
 * later clear them. The skill methods start coroutines that spawn prefabs after fixed delays and
 * mirror them to the side the hero faces. Trigger and collision callbacks set the hurt, die and
 * dinh flags and a knockback velocity, and Update resets them when their timers run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Nagatoo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set by Left and Right and cleared only by Thooi, so steering continues every frame until
    /// Thooi is called. If both are set, the R branch in Update runs second and wins.
    /// </summary>
    bool R, L;
    /// <summary>
    /// Refreshed every Update by a circle overlap at ce. Jumping, skills and the doubleJump reset
    /// all read it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public Transform dat;

    public GameObject khoii;
    public GameObject dau;
    public GameObject boo;
    public GameObject dann;
    /// <summary>
    /// Each skill flag freezes speed and jumpHigh while it is set. Skill1, Skill2 and Skill3 each
    /// refuse to start while another is active, and Left and Right ignore input during sk2 or sk3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Reset to zero when the matching skill starts. Each Update adds deltaTime, or three times
    /// deltaTime while hoi is set.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks steering and skills. hurt1 and hurt2 each run their own timer, hu1 or hu2, and
    /// the first of them to expire clears hurt.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public  bool die;
    /// <summary>
    /// Set once HealthPla.Mau drops below zero, and nothing here clears it. While it is set, Left
    /// and Right stop counting taps toward a dash.
    /// </summary>
    public bool chet;
    public  bool hoi;
    /// <summary>
    /// True while the hero touches a wall in the air. Update skips steering then, so holding a
    /// direction does not press the hero into the wall.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Double-tap dash state: c counts direction presses, a is the time since the first press, and
    /// b is the window in seconds for the second press.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    void Start()
    {
 
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // Both components must be on the same GameObject; every later velocity and animator call
        // goes through these references.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    private void Update()
    {
       

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            // Added on top of the normal increment, so the skill timers run three times as fast
            // while hoi is set.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }



        // Runs before the ground check below, so the Animator gets the ground value from the
        // previous frame.
        Aniim();
        // The implicit bool conversion is true when any collider on layer mask las lies within 0.1
        // units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        // Landing restores the air jump for the next JuMp call.
        if (ground)
        {
            doubleJump = false;
        }

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // One press opens a 0.5 s window. If no second press arrives before a passes b, the count
        // resets.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;

        }

        // Skill1 roots the hero for 0.5 s, Skill2 for 1.5 s and Skill3 for 3 s. When a skill ends,
        // speed and jumpHigh are set to the fixed values 10 and 12 whatever they were before.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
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
            if (demSkil2 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;

            }
        }
        else
        {
            demSkil2= 0;
        }

        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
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



        // TruMau is called on every frame while hurt1 holds, not once per hit. Each hit therefore
        // lasts hu1 seconds of calls, and getting hurt cancels hoi.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending the hurt timer also clears die, which is how a knock-down ends.
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            hoi = false;
            // Works like the hurt1 branch but calls TruNhiuMau and uses the hu2 duration.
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

        // Uses the absolute value so that running left and running right play the same animation.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
       
    }
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            // Faces the sprite left by flipping x scale to -3. The scale sign is the facing
            // direction that ATTACKK and the skill coroutines read.
            transform.localScale = new Vector3(-3, 3, 1f);
            L = true;
            if (!hurt && !die && !chet)
            {
                c += 1;
            }
         
        }

    }
    public void Right()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(3, 3, 1f);
            R = true;
            if (!hurt && !die && !chet)
            {
                c += 1;
            }

        }

    }
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }



    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// A grounded press jumps. An airborne press jumps once more and sets doubleJump, which blocks
    /// further air jumps until ground is true again.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
     
    }
    /// <summary>
    /// Sets att for Animator and Update's attack timer, and nudges the hero forward at a quarter of
    /// speed in the facing direction.
    /// </summary>
    public void ATTACKK()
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
    public void Skill1()
    {
        // Requires ground and no hurt, hoi or other skill, so skills cannot be started mid-air or
        // while hoi is active.
        if (!hurt && ! sk3 && !sk2 && !hoi  && ground)
        {
            t1 = 0;
         sk1 = true;
         StartCoroutine(SKK1());
        }
       
    }
    /// <summary>
    /// Spawns khoii at 0.2 s and boo at 0.5 s, both at the hero's x with the prefab's own y and z.
    /// boo is mirrored when the hero faces left. Both fall within sk1's 0.5 s root.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(khoii, new Vector3(transform.position.x, khoii.transform.position.y, khoii.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(boo, new Vector3(transform.position.x, boo.transform.position.y, boo.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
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
    /// <summary>
    /// Spawns dau at dat's x after 0.2 s. After another second it spawns three dann copies at ban's
    /// position, each mirrored when the hero faces left. The copies share one position and
    /// rotation.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(dau, new Vector3(dat.transform.position.x, dau.transform.position.y, dau.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(1);
        GameObject BanC1 = (GameObject)Instantiate(dann, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC1.transform.localScale.x;
            a = -a;
            BanC1.transform.localScale = new Vector3(a, BanC1.transform.localScale.y, 1);
        }
        GameObject BanC2 = (GameObject)Instantiate(dann, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC2.transform.localScale.x;
            a = -a;
            BanC2.transform.localScale = new Vector3(a, BanC2.transform.localScale.y, 1);
        }
        GameObject BanC3 = (GameObject)Instantiate(dann, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC3.transform.localScale.x;
            a = -a;
            BanC3.transform.localScale = new Vector3(a, BanC3.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// Only starts the 3 s root and the animator flag; no coroutine is started here.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && ! sk1 && !sk2 && !hoi  && ground)
        {
            t3 = 0;
      sk3 = true;
        }
       

    }
    void OnTriggerEnter2D(Collider2D col)
    {
       
        // Random.Range with ints excludes the upper bound, giving 1 to 8, so a hit has a 1-in-8
        // chance of a knock-down. A knock-down launches the hero away at (speed, jumpHigh);
        // otherwise the hero is pushed back at speed/2 with vertical speed zeroed. With speed 10
        // and jumpHigh 12 that is (10, 12) or (5, 0).
        if (col.tag == "danh")
        {
           
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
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
            int a = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }



        // Uses the hurt2 timer instead of hurt1, so the hit calls TruNhiuMau for hu2 seconds.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }


        // Knocks the hero down without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a knock-down with a launch away from the collider; no roll is made.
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
    /// Runs on every physics step while overlapping, so these tags keep re-arming the hurt flags
    /// and timers do not expire until the hero leaves.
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
        // Launches the hero straight up at twice jumpHigh on every step of the overlap.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;



            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
      
        // Rerolls on every physics step of the overlap, so the 1-in-8 knock-down chance is tried
        // again each step.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }


    }
    /// <summary>
    /// Runs once per touching collider, and each call overwrites dinh. With several contacts, the
    /// last callback in a step decides the value.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;

        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Clears dinh when the wall contact ends, since OnCollisionStay2D no longer runs for that
    /// wall.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
