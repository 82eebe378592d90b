/*
 * Drives a local fighter with the same movement, double jump, dash, attack and cooldown rules as
 * the networked one, but without a NetworkView. Update writes the animator directly through Aniim,
 * and health is read from the static HealthPla.Mau instead of a field. Input methods set flags and
 * velocities, Update turns them into motion, skill timers and hurt timers, and trigger callbacks
 * start hurt states. Skills need ground contact, and only Skill2 spawns an object. Control24 reads
 * t1 to t3 and max1 to max3 to decide which skill buttons to show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Minatoo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ba;
    public GameObject coc;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown counters: Control24 shows a skill's button once its counter reaches the matching
    /// max, and starting the skill resets the counter to zero.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the shared stun flag. hurt1 and hurt2 select which HealthPla call Update makes each
    /// frame, lasting hu1 or hu2 seconds as timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die marks a knockdown and is cleared when a hurt timer ends; nothing in this class clears
    /// chet.
    /// </summary>
    public bool die;
    public bool chet;

    public bool hoi;
    public bool dinh;
  
    /// <summary>
    /// Dash state: c counts presses, a times the gap after the first press, and b is the allowed
    /// gap in seconds.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While recharge is held, counters grow at 3 × deltaTime, so a max of 6 is reached in 2
        // seconds.
        if(hoi)
        {
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        // The test is strictly below zero, so a health of exactly 0 doesn't set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }

        // The animator is updated before this frame's ground check, so its ground parameter lags
        // one frame behind.
        Aniim();
       
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if(!hurt && !dinh && die == false)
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
        // A double tap within b (0.5 s) makes c equal 2, which sets velocity to ±15 × speed for
        // one frame. Left and Right decide what counts as a press.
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
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // Skill 1 lasts 1.7 s and, unlike skills 2 and 3, doesn't zero speed or jumpHigh, so the
        // fighter can still move and jump during it.
        if (sk1 == true)
        {
            
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.7f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skills 2 and 3 root the fighter for 1 and 3 seconds. They then restore the fixed speed
        // 10 and jumpHigh 12, replacing any inspector values.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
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
        if(sk3 == true)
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
        // HealthPla.TruMau is called once per frame, not once per hit, for as long as hurt1 lasts,
        // and recharge is cancelled during that time.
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
        // Same as above for hurt2, using TruNhiuMau and hu2. Ending either timer clears the shared
        // hurt and die flags.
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
    /// Blocked during skills 2 and 3. The facing flip to scale ±3 is what ATTACKK and SKK2 read for
    /// direction.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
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
    /// Allows one jump from the ground and one more in the air. doubleJump is re-armed only when
    /// Update sees ground.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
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
    /// <summary>
    /// Allowed only on the ground and when no other skill, stun or recharge is active. It spawns
    /// nothing and only drives the skil1 animator flag.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Uses the same gate as Skill1. SKK2 spawns coc at ba 0.2 s later, facing left if localScale.x
    /// is negative at spawn time.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(coc, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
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
    /// Same tag reactions as the networked fighter, except that 'danh' plays its sound locally and
    /// 'cau' also rolls a knockdown. Knockback uses the current speed and jumpHigh, so hits during
    /// skills 2 or 3, when both are 0, don't move the fighter.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) returns 1 to 8, so a knockdown happens on 1 hit in 8. It launches
            // the fighter at (±speed, jumpHigh) away from the collider; otherwise the fighter
            // slides away at speed/2.
            int random = Random.Range(1, 9);
            if (random == 1)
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
        if(col.tag == "da")
        {
          
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
            int random = Random.Range(1, 9);
            if (random == 1)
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
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "bay")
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
    /// Called every physics step while overlapping, so 'cau' rolls its 1-in-8 knockdown again each
    /// step and 'len' keeps resetting upward velocity to 2 × jumpHigh.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box")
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
            int random = Random.Range(1, 9);
            if (random == 1)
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
    /// dinh, which blocks steering, is true only while touching a wall in the air.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        
        if(col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
