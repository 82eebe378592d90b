/*
 * Moves a 2D character from flags that its public methods set. Left, Right, Thooi, JuMp, ATTACKK,
 * Skill1–Skill3, HoiSkil and ThoiHoi, all called from outside this class, only set flags, facing
 * or velocity. Update turns those flags into movement and runs every timed state. While a hurt
 * flag is up it calls HealthPla.TruMau or TruNhiuMau and reads HealthPla.Mau, and Aniim copies the
 * flags to the Animator. Trigger and collision callbacks raise hurt, hurt1, hurt2, die or dinh
 * from the other collider's tag and set knockback, while the sign of transform.localScale.x stores
 * facing for the attack and skill 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Rakage : MonoBehaviour {
    Rigidbody2D mybody;
     Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Right and Left set these, and only Thooi clears them, so a direction keeps driving Update
    /// until Thooi is called.
    /// </summary>
    bool R, L;

    /// <summary>
    /// Update refreshes this each frame from a circle of radius 0.1 at ce that tests only layers in
    /// las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set once the air jump is used, cleared on any grounded frame.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    // da danh
    public bool att;
    /// <summary>
    /// attTimer counts up while att is set, and once it passes MaxAttTimer both reset.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    //Skill
    public GameObject set;
    /// <summary>
    /// demSkil1–demSkil3 time each active skill and drop to 0 whenever their flag is off, so every
    /// use starts from zero.
    /// </summary>
    public bool sk1, sk2, sk3;
     public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1–t3 count seconds since each skill was last started and are reset in Skill1–Skill3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    //bi danh
    public bool hurt;
    public bool hurt1,hurt2;
    /// <summary>
    /// hu1 and hu2 are how long the hurt1 and hurt2 states last, and ht1 and ht2 are their elapsed
    /// times.
    /// </summary>
    public float hu1,hu2;
    float ht1,ht2;

    //chet
    public bool die;
    // het mau
    public bool chet;
    // hồi phục
    public bool hoi;

    // tuong
    public bool dinh;
	void Start () {
        t1 = 0;
        t2 = 0;
        t3 = 0;


        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
    /// <summary>
    /// c counts direction presses toward a dash, a is the time since the first press, and b is the
    /// 0.5 s window for the second press.
    /// </summary>
    int c;
    float a;
    float b=0.5f;

	void Update () {


        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            // Added on top of the normal increment, so while hoi is set the timers run at three
            // times real time.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // Strictly below zero, so a Mau of exactly 0 does not set chet, and nothing here clears
        // it.
        if (HealthPla.Mau<0)
        {
            chet = true;
        }
        // Runs before ground is refreshed, so the Animator sees the previous frame's ground value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
      
        // Horizontal control stops while hurt, pinned to a wall (dinh) or knocked down. If both
        // directions are held, R is applied last and wins.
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

        // Chay nhanh
     
        if (c == 1)
        {
            // A single press stays armed for b seconds, then the count resets and the next press
            // starts over.
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;

            }
        }
        else if (c >= 2)
        {
            // A second press inside the window sets 15 × speed for one frame, for example 150 when
            // speed is 10. Next frame the normal movement above rewrites it to ±speed while the
            // key is held.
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


        //## SkII1
        if (sk1)
        {
            // Each grounded frame during skill 1 starts another Giat, so one set object spawns 0.2
            // s later for every such frame.
            if (ground)
            {
                StartCoroutine(Giat());
            }

            demSkil1 += Time.deltaTime;

            if (demSkil1 > 1.5f)
            {
                // Skill 1 ends after 1.5 s and sets gravityScale to 3.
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
            // Skill 3 freezes the character for 3 s, then writes fixed values 10 and 12, replacing
            // whatever speed and jumpHigh held before.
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
            // Called every frame while hurt1 is up, not once per hit, so the number of calls grows
            // with hu1 and the frame rate.
            HealthPla.TruMau();

            ht1 += Time.deltaTime;

            if (ht1>hu1)
            {
                // die is cleared here, so a knockdown lasts only as long as the hurt state. With
                // both hurt1 and hurt2 up, whichever ends first clears hurt.
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;

            }
        }
        if (hurt2)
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


    }
    void Aniim()
    {
        // Parameter names must match the Animator controller. The speed parameter is the absolute
        // horizontal velocity.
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
    
    public void Left()
    {
        // Ignored during skills 2 and 3. A localScale.x of −3 marks facing left, and c counts
        // toward a dash only when not hurt, knocked down or chet.
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;

            if (!hurt && !die && !chet)
            {
                c++;
            }
          

        }
    }
    public void Right()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }


        }
    }
    public void Thooi()
    {
        // Clears both directions and zeroes horizontal velocity, keeping the vertical part.
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void HoiSkil()
    {
        // Sets hoi so the skill timers speed up, and any hurt state in Update clears it again.
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    public void JuMp()
    {
        // A ground jump leaves doubleJump false, so one more jump is allowed in the air. ground
        // gates both branches, so only one runs per call.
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
    //attt
    public void ATTACKK()
    {
       

        // Sets att for the timer in Update and gives a small lunge of speed / 4 in the facing
        // direction, for example 2.5 when speed is 10.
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
        // Needs ground and no hurt, sk2, sk3 or hoi. It resets t1 and starts SKK1.
        if (!hurt && !sk3 && !sk2 && !hoi)
            if (ground)
            {
                t1 = 0;
                StartCoroutine(SKK1());


            }
    }
    IEnumerator SKK1()
    {
        // Launches upward at 1.5 × jumpHigh, for example 18 when jumpHigh is 12. sk1 is set 0.2 s
        // later, after the body has usually left the ground.
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh * 1.5f);
        yield return new WaitForSeconds(0.2f);
        sk1 = true;

    }
    IEnumerator Giat()
    {
        yield return new WaitForSeconds(.2f);
        // Spawns a copy of set at ce's x and keeps the prefab's own y and z.
        Instantiate(set, new Vector3(ce.transform.position.x, set.transform.position.y, set.transform.position.z), Quaternion.identity);
    }
    // skill 2
    public void Skill2()
    {
        // sk2 is set at once, so Left and Right are ignored for the skill's 1 s. The dash itself
        // starts in SKK2.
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
        // After 0.2 s the body dashes at 4 × speed in the facing direction.
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }
    }
    //skill 3
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
            if (ground)
            {
                // Only sets the flag, and Update does the 3-second freeze.
                t3 = 0;
                sk3 = true;


            }
    }


    // bi danh
    void OnTriggerEnter2D(Collider2D col)
    {
        // Tags danh, da and cau give a 1 in 8 knockdown, since Range(1, 9) returns an int from 1
        // to 8. A knockdown sets die and throws the body up and away at (±speed, jumpHigh).
        // Otherwise the body is pushed away at half speed and its vertical velocity is zeroed.
        // danh and da use hurt1 and cau uses hurt2.
        if (col.tag == "danh")
        {

            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;
            int i = UnityEngine.Random.Range(1, 9);
            if (i == 1)
            {
                die = true;

                // Being right of the collider pushes in +x, away from it.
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
        if (col.tag == "cau")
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

            // box always knocks down, with hurt2 and no velocity change.
            hurt = true;
            hurt2 = true;
            die = true;

        }
        // Hoss
        if (col.tag == "bay")
        {
            // bay and kik always knock the body up and away, bay with hurt1 and kik with hurt2.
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
    void OnTriggerStay2D(Collider2D col)
    {
        // Runs every physics step while overlapping, so these states are kept up as long as
        // contact lasts.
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
            // len launches straight up at 2 × jumpHigh on every step of overlap.
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0,jumpHigh*2);
        }

        if (col.tag == "cau")

        {
            hurt = true;
            hurt2 = true;

            // The 1 in 8 roll repeats every step of overlap, so a longer stay makes a knockdown
            // more likely.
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


    }

    //// Dinh
    void OnCollisionStay2D(Collision2D col)
    {

        // dinh is set only while touching a wall in the air. Each contact's callback overwrites
        // it, so the last one to run decides.
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
      

     

    }
    void OnCollisionExit2D(Collision2D col)
    {

        // Leaving a wall always releases the pin.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }



    }
}
