/*
 * Runs a player-controlled fighter. Public methods called from outside set the direction, jump,
 * attack, skill and charge state, and Update applies held movement, times out the attack, skills
 * and hurt windows, and feeds the Animator. Two Left or Right presses within half a second give a
 * one-off push at fifteen times speed. The trigger callbacks handle hits the same way as the AI
 * fighter, setting hurt and knockdown flags and knockback. Collisions with a "wall" while airborne
 * set dinh, which stops held movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Onokii : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared only by Thooi. Both can be true at
    /// once, and then R wins because Update applies it second.
    /// </summary>
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban, an1, an2, an3;
    public GameObject daa, DaM, Xoay;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3, t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// dinh is true while touching a wall-tagged collider in the air.
    /// </summary>
    public bool die, chet, hoi, dinh;
    /// <summary>
    /// c counts direction presses. a times the window b (0.5 s) in which a second press triggers
    /// the push.
    /// </summary>
    int c;
    float a = 0;
    float b = 0.5f;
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Charging triples the rate of the cooldown clocks. There is no charge timer here:
        // charging lasts until ThoiHoi runs or a hurt window clears it.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // The test is strictly below zero, so at exactly zero health chet stays false. Nothing in
        // this class clears it once set.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        #region Move + jump

        // Held direction overwrites horizontal velocity every frame unless blocked. During a skill
        // speed is 0, so holding a direction keeps the body still.
        if (!hurt && !dinh && !die && !chet)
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
        //-----att---------//---------//
        if (ground)
        {
            doubleJump = false;
        }
        // att lasts MaxAttTimer seconds. Calling ATTACKK again during that time doesn't restart
        // attTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        #endregion
        // --------------chay--------//
        if (c == 1)
        {
            // After the first press c is 1 and a starts counting. If no second press arrives
            // within b, c goes back to 0.
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            // Sets the velocity once, at fifteen times speed (150 units per second when speed is
            // 10). On the next frame, held movement replaces it with plain speed. This branch
            // doesn't check hurt or dinh.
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
        #region skil

        //-----------SKill1-------------//
        if (sk1)
        {
            // Same skill timing as the AI fighter: more than 1, 2 and 3 seconds with movement
            // frozen, then speed 10 and jumpHigh 12 regardless of inspector values.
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
        //-----------SKill2-------------//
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
        #endregion
        #region Hurt
        // Ending the light window keeps hurt, and keeps die if it was set, only while hurt2 is
        // still open. For example, a cau hit during a da stun holds the character down until hu2
        // passes.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // The heavy window clears every hurt flag and die when it ends, even if hurt1 is still
        // open.
        if (hurt2)
        {
            HealthPla.TruNhiuMau();
            hoi = false;
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;

            }
        }
        #endregion


    }
    /// <summary>
    /// Update calls this before the skill and hurt updates, so those flags reach the Animator one
    /// frame late.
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
    #region Move
    /// <summary>
    /// Faces left and holds left, but is ignored during skill 2 or 3. It counts toward the
    /// double-tap only when not hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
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
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Skills refuse to start while hoi is set.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    #endregion

    #region Flight

    /// <summary>
    /// A ground jump, or one air jump. The !ground test keeps a single call from using both. Update
    /// resets doubleJump while grounded.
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
    #endregion


    #region ATTACK
    /// <summary>
    /// Sets att and nudges forward at a quarter of speed, for example 2.5 units per second when
    /// speed is 10.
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
    #endregion

    #region skil
    //---------Skil--------------------//
    public void Skill1()
    {
        // Starts only on the ground with no other skill, hurt or charge active, and resets t1.
        // This method doesn't compare t1 with max1.
        if (!hurt && !sk3 && !sk2&& !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns three daa copies at 0.2, 0.3 and 0.4 seconds, at the x of an1, an2 and an3 but the
    /// prefab's own y and z.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(daa, new Vector3(an1.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(daa, new Vector3(an2.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(daa, new Vector3(an3.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);

    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 &&!hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Like SKK1 with DaM, then one Xoay at ban at 0.6 seconds.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(DaM, new Vector3(an1.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, new Vector3(an2.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, new Vector3(an3.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        Instantiate(Xoay, ban.transform.position, Quaternion.identity);

    }
    /// <summary>
    /// Sets only the flag and resets the clock. Update times the three-second freeze.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi&&ground)
        {

            t3 = 0;
            sk3 = true;
        }
    }
    #endregion

    #region Hurt Kill
    /// <summary>
    /// Each tag handled here opens a hurt window. For danh, da and cau, one hit in eight
    /// (Random.Range(1, 9) gives 1 to 8) knocks down and launches away from the collider's x. The
    /// rest push at half speed with no vertical velocity. Only danh plays the AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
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
    /// Runs on every physics step while overlapping, so hurt keeps reopening and cau rolls its
    /// knockdown again each step. len launches straight up at twice jumpHigh.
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
    /// Called for each touching collider on each step. A non-wall contact, or being grounded, sets
    /// dinh false, so the contact handled last decides its value.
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
    /// Leaving a wall clears dinh so held movement resumes.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
#endregion
