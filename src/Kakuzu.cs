/*
 * Runs a player-controlled fighter from button calls and per-frame state. Left, Right, Thooi,
 * JuMp, ATTACKK, HoiSkil, ThoiHoi and the Skill methods only set flags or velocities. Update then
 * advances every timer and applies held movement, the double-tap dash, the skill lockouts and
 * per-frame damage through HealthPla, and Aniim copies the flags into the Animator. Physics
 * trigger and collision callbacks set hurt, die and dinh, which Update reads to block input and to
 * count down recovery. The Inspector fields ce, las, ban and lua are read without null checks, so
 * they need values before play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kakuzu : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. Left and Right set them and Thooi clears both; Update turns them into
    /// horizontal velocity on every frame.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    /// <summary>
    /// Allows one extra jump in the air. JuMp sets it after the air jump, and Update clears it
    /// whenever the ground probe hits.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Centre of the ground probe: Update tests a circle of radius 0.1 around it against the layers
    /// in las.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    /// <summary>
    /// Counts up while att is set; once it passes MaxAttTimer, att drops back to false.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject lua;

    //skill
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Time the current skill has been running, reset to 0 whenever that skill's flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Time since each skill was last cast. Skill1/2/3 reset it and Update advances it.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    //an dau
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Seconds that the hurt1 and hurt2 damage windows stay open.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    //die
    public bool die;
    public bool chet;

    //hoi skill
    public bool hoi;

    //dinh tuong
    public bool dinh;

    //button chamm.
    int c;
    float a;
    float b = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Normally each cooldown advances at 1x; the hoi block adds 2x more, so they grow 3x as
        // fast. At 60 fps one frame adds about 0.0167 s, or about 0.05 s while hoi is set.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if(hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // The test is strictly below zero, so a health of exactly 0 does not set chet.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        // Recomputed every frame before the double-jump reset below reads it.
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // Held movement is suppressed while hurt, pressed against a wall in the air (dinh) or
        // knocked up (die), so knockback velocities from the trigger handlers are not overwritten.
        if (hurt==false && dinh==false && die==false)
        {
            if(L==true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if(R==true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if(ground==true)
        {
            doubleJump = false;
        }

        if(att == true)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // One tap opens a 0.5 s window, and the count resets if the window expires. A second tap
        // inside it makes c reach 2, which applies one burst of 15 times speed in the held
        // direction and clears the count. With speed 10 the burst is 150 units/s.
        if(c == 1)
        {
            a += Time.deltaTime;
            if(a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if(c >= 2)
        {
            if(L==true)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if(R==true)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        //skill 1
        if(sk1 == true)
        {
            // While a skill runs, speed and jumpHigh are zeroed, so movement and jumps do nothing.
            // When the skill ends they are set to 10 and 12, not back to the Inspector values.
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            // Skill 1 lasts 0.8 s, skill 2 lasts 1.5 s and skill 3 lasts 3.2 s.
            if(demSkil1 > 0.8f)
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
    
        //skilll 2
        if(sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 1.5f)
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

         //skilll 3
        if(sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 3.2f)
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
        // HealthPla.TruMau is called on every frame of the window, not once per hit. hurt2 calls
        // HealthPla.TruNhiuMau instead. Closing either window clears both hurt and die.
        if(hurt1 == true)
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
        if(hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;            
            }
        }
    }
    /// <summary>
    /// Parameter names must match the Animator's exactly. speed is sent as the absolute horizontal
    /// velocity, so moving either way drives the same value.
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
    }

    /// <summary>
    /// Turning is refused during skills 2 and 3 but allowed during skill 1. The sign of
    /// localScale.x records facing, which ATTACKK and SKK1 read.
    /// </summary>
    public void Left()
    {
        if(!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3,3,1);
            L = true;
            // Taps made while hurt or dead still turn the body and set L, but they do not count
            // toward a dash.
            if(hurt == false && die == false && chet == false)
            {
                c+=1;
            }
        }
    }
    public void Right()
    {
        if(!sk2 && !sk3)
        {
            transform.localScale = new Vector3(3,3,1);
            R = true;
            if(hurt == false && die == false && chet == false)
            {
                c+=1;
            }
        }
    }
    /// <summary>
    /// Clears both directions and the horizontal speed together, which also stops a dash in
    /// progress.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0,mybody.velocity.y);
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
    /// On the ground this only sets upward velocity. In the air it grants one more jump, until the
    /// next ground contact.
    /// </summary>
    public void JuMp()
    {
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //attac ===============================

    public void ATTACKK()
    {
        // Pushes the body forward at a quarter of speed in the facing direction; with speed 10
        // that is 2.5. Update ends the attack after MaxAttTimer.
        att = true;
        if(transform.localScale.x  > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    //Skill ======================
    public void Skill1()
    {
        // Skills exclude each other and need ground contact, no hurt state and no hoi. No cooldown
        // is compared here; t1 is only reset so that it counts again from this cast.
        if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Waits 0.2 + 0.3 = 0.5 s, then spawns lua at ban. Facing is read at spawn time, so a turn
    /// during the wait changes the direction, and mirroring negates the prefab's own x scale.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(lua, ban.transform.position, Quaternion.identity);
        if(transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill2()
    {
        if(hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;            
        }
    }
    public void Skill3()
    {
        if(hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    //chain====
    void OnTriggerEnter2D(Collider2D col)
    {
        // Each tag opens a damage window: hurt1 for danh, da and bay, hurt2 for cau and kik.
        // Random.Range(1, 9) returns 1 to 8, so one hit in 8 sets die and sends the body up and
        // away at (speed, jumpHigh). Other hits push away at speed/2 with vertical speed set to
        // zero. Only danh plays the AudioSource.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    // "Away" is chosen by comparing x positions. During a skill, speed and
                    // jumpHigh are 0, so the knockback is zero.
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (this.transform.position.x > col.transform.position.x)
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // box sets die without any knockback. bay and kik always knock the body up and away from
        // the collider.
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
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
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
    /// Runs on every physics step while overlapping. cau re-rolls its 1 in 8 chance each step, and
    /// len keeps resetting upward velocity to twice jumpHigh. giu sets hurt1 again after its window
    /// closes, so damage continues for as long as the overlap lasts.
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
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
    /// dinh is true only while touching a wall with no ground contact. When there are several
    /// contacts, the last callback of the step decides the value.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving a wall clears dinh, so horizontal input applies again.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
