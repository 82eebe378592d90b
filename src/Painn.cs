/*
 * Drives a 2D fighter from public entry points (Left, Right, Thooi, JuMp, ATTACKK, HoiSkil,
 * Skill1–3), which only set flags or velocities. Update turns those flags into movement, the
 * double-tap dash, skill and attack timers, and per-frame calls into HealthPla. Trigger and
 * collision callbacks raise the hurt, die and dinh flags that block input-driven movement. Aniim
 * copies every flag into Animator parameters each frame, so animation follows state rather than
 * being started directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Painn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set by Left or Right and cleared only by Thooi, so the character keeps moving each frame
    /// while a direction stays set.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// ground is refreshed each frame from an overlap test at ce; doubleJump records that the air
    /// jump was spent and is cleared on landing.
    /// </summary>
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// att is raised by ATTACKK and lowered by Update once attTimer passes MaxAttTimer.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject cau;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// demSkil counters time the active skill; t1–t3 count time since each skill was last started
    /// and are reset by Skill1–3.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks movement; hurt1 and hurt2 choose which HealthPla call runs, for hu1 or hu2
    /// seconds counted in ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    /// <summary>
    /// dinh is set while touching a wall in the air and, like hurt and die, stops L and R from
    /// driving velocity.
    /// </summary>
    public bool die, chet, hoi, dinh;
    /// <summary>
    /// c counts direction presses for the double-tap dash, a is the time since the first press, and
    /// b is the 0.5 s window.
    /// </summary>
    private int c = 0;
    private float a=0;
    private float b = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        t1 = 0;  
        t2 = 0; 
        t3 = 0; 
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        
    }

    
    void Update()
    {
        // Cooldown counters grow at 1x normally and at 3x while hoi is set, through the extra 2x
        // added below.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }

        // chet latches once HealthPla.Mau drops below zero; nothing in this class clears it.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is refreshed, so the Animator sees the previous frame's
        // grounded state.
        Aniim();
        // OverlapCircle returns a collider or null, which converts to true only when something on
        // layers las lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        
        // Horizontal velocity is rewritten every frame while a direction is set; if both L and R
        // are set, R wins because it is applied second.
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
        // A single press opens the 0.5 s window, and the count resets if no second press arrives.
        // Example: Right at 0 s gives c = 1, Right again at 0.3 s gives c = 2, and the next frame
        // sets x velocity to 15 × speed, which is 150 with speed 10.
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
        // While a skill runs, speed and jumpHigh are zeroed so input cannot move or jump. After 1
        // s, 2 s or 1.5 s for sk1–sk3, they are set to the fixed values 10 and 12, not to their
        // values before the skill.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            // Resetting while inactive makes each new activation time from zero.
            demSkil1 = 0;
        }
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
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
        if (sk3)
        {
            
            speed = 0;
            jumpHigh = 0;
            
            demSkil3 += Time.deltaTime;
            
            if (demSkil3 > 1.5)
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
       


        // HealthPla.TruMau is called on every frame of the hurt period, so the total effect
        // depends on the frame count as well as on hu1. Finishing also clears die and the shared
        // hurt flag, even if hurt2 is still counting.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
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

    /// <summary>
    /// Parameter names must match those in the Animator controller; speed is sent as an absolute
    /// value, so facing does not affect it.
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
    /// Ignored during sk2 and sk3. Faces left by setting x scale to −3, and counts toward the dash
    /// unless hurt, die or chet is set.
    /// </summary>
    public void Left()
    {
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
    /// <summary>
    /// Clears both directions and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// While hoi is set, Skill1–3 refuse to start and cooldowns run faster; any hurt period clears
    /// it.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// A grounded press sets vertical velocity to jumpHigh. An airborne press does so once more and
    /// spends doubleJump, which Update clears on landing.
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
    /// Lurches forward at a quarter of speed; facing comes from the sign of x scale.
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
    /// <summary>
    /// Skills exclude each other and need ground contact with no hurt or hoi; starting one resets
    /// its cooldown counter.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
        
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
            // Only this skill spawns a projectile, through SKK3.
            StartCoroutine(SKK3());
        }
        
        
    }


    /// <summary>
    /// Waits 0.1 s, then instantiates cau at ban and negates its x scale when this object faces
    /// left, so it points the same way.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC;
        BanC = Instantiate(cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// For danh, da and cau, the int Random.Range(1, 9) returns 1 to 8, giving a 1 in 8 chance of
    /// die with a launch of (±speed, jumpHigh). Otherwise the knockback is ±speed / 2 with vertical
    /// velocity zeroed. The sign pushes away from the collider: if this object is to its right, x
    /// is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
        // box, bay and kik always set die; box applies no velocity.
        if (col.tag == "box")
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
    /// Runs on every physics step while overlapping, so cau rolls its 1 in 8 chance again each step
    /// and len keeps pushing upward at twice jumpHigh.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
    /// Each reported contact overwrites dinh, so a non-wall contact, or any contact once grounded,
    /// clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
