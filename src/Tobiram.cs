/*
 * Runs the player's fighter, driven entirely by the UI handlers. Left and Right set sticky
 * direction flags that Update turns into velocity every frame until Thooi clears them; a second
 * press within dashWindow adds a burst. Skill methods reset the cooldown timers, freeze movement
 * for the skill's length, and spawn effects after a short delay. Tagged trigger contacts set the
 * hurt flags, and Update then calls the HealthPla deduction every frame until the stun time runs
 * out. Aniim copies the state flags to the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tobiram : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// These flags stay set after a Left or Right press until Thooi clears both. While either is
    /// set, Update rewrites the horizontal velocity every frame.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject Rong;
    public GameObject nuoc;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1; 
    public float demSkil2; 
    public float demSkil3; 
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    /// <summary>
    /// These count elapsed stun time for hurt1 and hurt2, and are compared against hu1 and hu2.
    /// </summary>
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    /// <summary>
    /// This is set while the fighter touches a wall in the air. It blocks the L/R velocity writes
    /// in Update.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// This counts direction presses. A value of 1 opens a dashWindow-second window; a second press
    /// inside that window makes it 2, which Update turns into a dash.
    /// </summary>
    int dashTap;
    float dashTimer;
    float dashWindow = 0.5f;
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
        // Every timer grows by deltaTime each frame, and by three times that while hoi is set. For
        // example, with max1 = 6 the skill is ready after 6 s, or after 2 s while hoi is held.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // The check is strictly below zero, so a value of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is recomputed, so the Animator receives the ground value from
        // the previous frame.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // If both L and R are set, the R branch runs last, so rightward velocity wins.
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
        // After a first tap, the window expires after 0.5 s and the count drops back to 0.
        if (dashTap == 1)
        {
            dashTimer += Time.deltaTime;
            if (dashTimer > dashWindow)
            {
                dashTap = 0;
                dashTimer = 0;
            }
        }
        else if (dashTap >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            dashTimer = 0;
            dashTap = 0;
        }
        //skill1
        if (sk1)
        {
            // Movement and jumping are zeroed for more than 1 s, then set to the fixed values 10
            // and 12 rather than the values they held before the skill.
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
            demSkil1 = 0;
        }
        //skill2
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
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
        //skill3
        if (sk3)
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
        //die
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // A new hit while hurt1 is already set does not reset ht1, so the stun is not
            // extended. Finishing either stun clears hurt and die, even if the other stun is still
            // running.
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
    //UI
    //chay trai
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                dashTap++;
            }
        }
    }
    //chay phai
    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                dashTap++;
            }
        }
    }
    //thooi chay
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    //hoi skil
    public void HoiSkil()
    {
        hoi = true;
    }
    //thooi hoi
    public void ThoiHoi()
    {
        hoi = false;
    }
    //nhay
    public void JuMp()
    {
        // The first branch leaves ground unchanged, so the second branch cannot also fire on the
        // same call. In the air, one extra jump is allowed until the ground check succeeds again.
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
    //attack
    public void ATTACKK()
    {
        // Attacking gives a small push of speed/4 in the facing direction. att stays set until
        // attTimer passes MaxAttTimer.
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
    //skill1
    public void Skill1()
    {
        // The cooldown is not checked here; the Control22 button is shown only when t1 >= max1.
        // The guards keep the three skills mutually exclusive and allow them only on the ground.
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    //skill2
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
    /// After 0.2 s this spawns Rong at ce's x position but at the prefab's own y and z. It flips
    /// the copy's x scale to match the facing direction; facing cannot change meanwhile because
    /// Left and Right ignore input while sk2 is set.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Rong, new Vector3(ce.transform.position.x, Rong.transform.position.y, Rong.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    //skill3
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        // The copy is placed at the prefab's own stored position, not relative to the fighter.
        Instantiate(nuoc, nuoc.transform.position, Quaternion.identity);
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if ((col.tag == "danh"))
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with int arguments excludes the upper bound, so c is 1 to 8 and a
            // knockdown happens 1 time in 8.
            int c = Random.Range(1, 9);
            if (c == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    // The fighter is pushed away from the collider's x position. During a skill,
                    // speed and jumpHigh are 0, so the hit gives no knockback.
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
        if ((col.tag == "da"))
        {
            hurt = true;
            hurt1 = true;
            int c = Random.Range(1, 9);
            if (c == 1)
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
        if ((col.tag == "cau"))
        {
            hurt = true;
            hurt2 = true;
            int c = Random.Range(1, 9);
            if (c == 1)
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
        // This sets the stun and knockdown flags but does not change velocity.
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
        if(col.tag == "kik")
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
    /// These run on every physics step while the overlap lasts, so the flags are reapplied
    /// continually.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // While inside, hurt1 is set again each step, so a finished stun restarts straight away.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 =true;
        }
        // The fighter is launched straight up at twice jumpHigh on every step of the overlap.
        if(col.tag == "len")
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
            // The roll is repeated each step, so a long overlap has a 1-in-8 knockdown chance per
            // step.
            int c = Random.Range(1, 9);
            if (c == 1)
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
    /// Each staying contact rewrites dinh. A non-wall contact processed in the same step clears it,
    /// as does touching the wall while grounded.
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
    /// Leaving the wall releases horizontal control immediately.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
