/*
 * Moves and animates a 2D player. The button methods set flags (L, R, att, hoi, sk1 to sk3), and
 * Update turns those flags each frame into velocity, timers and Animator parameters. t1, t2 and t3
 * always count up and go back to 0 when their skill fires, and Control30 compares them with max1
 * to max3. Holding hoi makes the timers grow three times as fast and builds St; once St passes 2,
 * SS turns on and each skill behaves differently. Trigger contacts, chosen by tag, set the hurt
 * flags and knockback, and drain HealthPla every frame until hu1 or hu2 has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gaii : MonoBehaviour
{

    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left sets L and Right sets R, and only Thooi clears them. If both are set, the R branch in
    /// Update runs second, so rightward speed wins.
    /// </summary>
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool SS;

    public Transform ban, baan;
    public GameObject ruaa;
    public GameObject khoi;
    public GameObject satX, satD;
    public GameObject Cop;
    
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3, St,HetS;
    public float t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die,chet;

    public bool hoi;

    /// <summary>
    /// Set while the player touches a "wall" collider in the air. It stops Left/Right input from
    /// writing horizontal velocity, so the player can't push into the wall.
    /// </summary>
    public bool dinh;




    /// <summary>
    /// c counts Left/Right presses, a times the gap after the first press, and b is the double-tap
    /// window in seconds.
    /// </summary>
    int c=0;
    float a=0, b = 0.5f;
    /// <summary>
    /// Values saved at Start so that sk3 can zero speed and jumpHigh and later put them back.
    /// </summary>
    float speedGoc, jumpHighGoc;
    void Start()
    {
        t1 = 0;
        t2= 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
    }

    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // St only grows while hoi is held and goes back to 0 as soon as it is released, so SS
        // needs more than 2 s of unbroken holding.
        if (St > (2))
        {
            SS = true;
        }
        // SS ends only after 10 s with no charge and no skill running. Charging keeps setting HetS
        // to 0, so holding hoi keeps SS on.
        if (SS == true)
        {
            HetS += Time.deltaTime;
            if(HetS>10 && hoi==false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }
        

        if(hoi == true)
        {
            HetS = 0;
            St += Time.deltaTime;
            // Together with the line-142 increments, the timers grow at three times real time, so
            // max1 is reached in a third of the time.
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else
        {
            St = 0;
        }

        // chet is never cleared in this class, so once it is set it stays set.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is refreshed, so the Animator gets the previous frame's ground
        // value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las) ;
        // When neither L nor R is set, the velocity is left alone, so momentum from knockback or a
        // dash carries on.
        if (hurt == false && dinh ==false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
   

        if (ground == true)
        {
            doubleJump = false;
        }

        


        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Double-tap dash. The first press sets c to 1, and if a second press comes within b (0.5
        // s), c reaches 2. That frame the velocity becomes 15 times speed in the held direction:
        // with a speed of 4, the dash is 60 units/s for one frame before the normal movement code
        // takes over.
        if (c == 1)
        {
            a += Time.deltaTime;
            if(a> b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if(R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }


        // Random.Range(1, 6) returns 1 to 5, so each frame has a 1-in-5 chance to spawn a
        // projectile. Over the 1.5 s skill, that is about 18 spawns at 60 fps, so the count
        // depends on frame rate.
        if (sk2 == true)
        {
            
            if (SS == false)
            {
                int d = Random.Range(1, 6);
                if (d == 3)
                {
                    SK22();
                }
            }
            else
            {
                int d = Random.Range(1, 6);
                if (d == 3)
                {
                    SKK2();
                }
            }
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Without SS the player is rooted for 1 s, then speed and jumpHigh are restored to the
        // values they had at Start. With SS the skill lasts 2 s and does not root.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (SS == false)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 1)
                {
                    speed = speedGoc;
                    jumpHigh = jumpHighGoc;
                    demSkil3 = 0;
                    sk3 = false;
                }

            }
            else
            {
                if (demSkil3 > 2)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }

            }
            
        }
        else
        {
            demSkil3 = 0;
        }

        // TruMau runs every frame while hurt1 is set, so total damage grows with the frame count
        // until ht1 passes hu1. Being hit also cancels charging.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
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
    }



    /// <summary>
    /// Copies the state flags into the Animator each frame. The "speed" parameter uses the absolute
    /// horizontal velocity, so it stays non-negative whichever way the player faces.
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
    /// Ignored during sk3. The sign of localScale.x is the facing that ATTACKK and the spawn
    /// coroutines read. Presses made while hurt or dead move the player but don't count toward a
    /// dash.
    /// </summary>
    public void Left()
    {
        if(sk3 == false) { 
        transform.localScale = new Vector3(-3.2f, 3, 1);
        L = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    public void Right()
    {
        if (sk3 == false) { 
        transform.localScale = new Vector3(3.2f, 3, 1);
        R = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Clears both direction flags and stops horizontal motion, keeping vertical velocity.
    /// </summary>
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
    /// On the ground only the first branch runs, because ground stays true for the whole call. A
    /// later press in the air uses the single double jump, and doubleJump resets on landing.
    /// </summary>
    public void JuMp()
    {
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }    
    }

    /// <summary>
    /// Gives a forward nudge at a quarter of speed in the facing direction. att then lasts
    /// MaxAttTimer seconds.
    /// </summary>
    public void ATTACKK()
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
    /// Works only on the ground, with no other skill, hurt state or charge active. In SS no
    /// projectile spawns, and the skill shows only through the sk1/SS animation flags.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) { 
        t1 = 0;
        sk1 = true;
            if (SS == false)
            {
                StartCoroutine(SKK1());
            }
        }
    }
    /// <summary>
    /// The projectile is mirrored when the player faces left, so it points the same way as the
    /// player.
    /// </summary>
    IEnumerator SKK1()
    {
        Instantiate(khoi, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(ruaa, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);

        }
    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) { 
        t2 = 0;
        sk2 = true;
        
        }
    }
    public void SK22()
    {
        GameObject BanC = Instantiate(satX, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
       }
    }

    /// <summary>
    /// Same as SK22, but spawns satD at baan. Update calls it instead of SK22 while SS is on.
    /// </summary>
    public void SKK2()
    {
        GameObject BanC = Instantiate(satD, baan.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// The two ifs are exclusive on SS. The SS branch skips the hurt, other-skill and charge checks
    /// and needs only ground.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
        if (SS == true && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3K());
        }
    }
    IEnumerator SKK3()
    {
        
        yield return new WaitForSeconds(0.5f);
        // Uses ce's x but the prefab's own y and z.
        GameObject BanC = Instantiate(Cop, new Vector3(ce.transform.position.x,Cop.transform.position.y, Cop.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Lunges at three times speed after 0.6 s. In SS, sk3 doesn't zero speed, so speed still has
    /// its usual value here.
    /// </summary>
    IEnumerator SKK3K()
    {
        yield return new WaitForSeconds(0.6f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);
        }
    }




    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) returns 1 to 8. On a 1 (1 in 8), the player is knocked down and
            // launched up and away from the collider; otherwise the player is pushed away at half
            // speed with vertical velocity set to 0.
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        if (col.tag == "da")
        {
            
            hurt = true;
            hurt1 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // Always a knockdown with heavy drain, but the velocity is not changed.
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
    /// Runs every physics step while the player overlaps the collider, so "cau" draws a fresh
    /// 1-in-8 knockdown roll each step. "giu" keeps setting hurt1 again, so the drain comes back
    /// right after ht1 passes hu1.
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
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

    /// <summary>
    /// dinh follows each contact callback, so with several contacts the last one to run decides its
    /// value.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag =="wall" && ground == false)
        {
            dinh = true;
        }
        else dinh = false;
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
