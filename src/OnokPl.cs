/*
 * Runs a computer-controlled fighter that picks a random object tagged "ene" as its target, turns
 * to face it, and acts on a random roll each frame once a three-second start delay has passed.
 * Update is the hub. It advances the skill cooldowns and the timed states (charge, dash lockout,
 * skill durations, hurt windows), copies the flags to the Animator, and chooses between rolling
 * for an action and attacking when the sight line hits the mas layers. The trigger callbacks only
 * set the hurt and knockdown flags and a knockback velocity. Update later times those flags out
 * and takes health through HealthPla.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnokPl : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets. m indexes into this array, so m is picked again each time the array is
    /// rebuilt.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban, an1,an2,an3;
    public GameObject daa,DaM,Xoay;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// t1 to t3 are cooldown clocks that Movve compares with max1 to max3. demSkil1 to demSkil3
    /// time how long each skill flag stays on.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3, t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt is the general stun flag. hurt1 or hurt2 chooses which health call runs each frame and
    /// whether hu1 or hu2 ends the window.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die,chet;
    /// <summary>
    /// Seconds since Start. It stops growing once it reaches 3, and Movve only runs once it is
    /// above 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii is the elapsed charge time and hho is the random charge length that HoiSkil sets.
    /// </summary>
    public float Hoii;
    float hho;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele locks out the dash. a counts the time since the dash and b, 1.5 seconds, is the lockout
    /// length.
    /// </summary>
    public bool tele;
    float a = 0;
    float b = 1.5f;
    int m;
    void Start()
    {
        demm = 0;
        // Random.Range with two ints excludes the maximum, so m stays inside 0..Length-1. With
        // zero or one object found, m is 0.
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if(plaa.Length>1)
        {
           m = Random.Range(0, plaa.Length);
        }else
        {
           m =0;
        }
        
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // Picks a target again when the list is empty or the chosen target has been destroyed,
        // since Unity's == null is true for destroyed objects. If the search still finds nothing,
        // Length is 0 and the facing code below is skipped.
        if(plaa.Length==0||(plaa.Length>0&&plaa[m]==null ))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
             if(plaa.Length>1)
             {
                m = Random.Range(0, plaa.Length);
             }else
             {
                m =0;
             }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While charging, the cooldown clocks run three times as fast (one deltaTime plus two
        // more). For example, with max1 = 6 and a continuous charge, Skill1 becomes available
        // after 2 seconds instead of 6.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if(Hoii>=hho)
            {
                hoi = false;
                Hoii =0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        
        Aniim();
        // Once shared health is at or below zero, chet stays set. Nothing in this class clears it,
        // and it blocks Movve.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt && !chet && !die && !sk1 && !sk2 && !hoi&&!sk3)
        {
            if (demm > 3)
            {
                Movve();
            }
        }
        // Ground check: a circle of radius 0.1 at ce, tested against the las layers. Being
        // grounded also resets the double jump below.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Each frame starts one flip coroutine, so a turn happens half a second after the target
        // crosses sides.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        // The sight line is only cast again when not hurt and not in a skill. Otherwise sightAtt
        // keeps its last value, so an attack that had begun continues through those states.
        if(!hurt && !sk1 && !sk2&&!sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        
        // Seeing a target cancels charging. Losing it is the only place this class clears att.
        if(sightAtt)
        {
            Attackk();
            hoi =false;
        }else
        {
            att =false;
        }
        if(tele)
        {
            a += Time.deltaTime;
            if(a> b)
            {
                tele = false;
                a = 0;
            }
        }
        #region skil
        //-----------SKill1-------------//
        if (sk1)
        {
            // Each skill freezes movement and jumping while its flag is on (more than 1, 2 and 3
            // seconds for skills 1, 2 and 3). It then restores speed to 10 and jumpHigh to 12,
            // whatever the inspector values were. The else branches zero the timers, so each use
            // starts timing from zero.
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
            speed =0;
            jumpHigh =0;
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
            demSkil3 +=Time.deltaTime;
            if (demSkil3 >3)
            {
               speed = 10 ;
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
        // TruMau (hurt1) or TruNhiuMau (hurt2) is called on every frame the window is open, so the
        // number of calls grows with the frame rate and with hu1 or hu2. When either window ends,
        // it clears hurt and die even if the other window is still running.
        if (hurt1)
        {
            hoi =false;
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
            hoi =false;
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
        #endregion
    }

    /// <summary>
    /// Waits half a second, then sets a negative x scale, which Movve and Attackk read as facing
    /// negative x. The skill check happens before the wait, so a skill that starts during the wait
    /// doesn't stop the flip.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2&&!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
        }

    }
    IEnumerator XOOay2()
    {
        if (!sk2&&!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
        }

    }
    /// <summary>
    /// Sends the flags and the horizontal speed to the Animator. Update calls it before the skill
    /// and hurt updates, so those flags show the previous frame's values.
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
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Rolls an integer from 1 to 149 each frame and maps it to an action: 1–10 walk at speed in
    /// the facing direction, 11–14 stop if grounded, 20/30/40 use a skill when its clock t has
    /// reached its max, 50–60 dash at five times speed unless locked out, 80 jump, 83 charge unless
    /// attacking. Other values do nothing. At 60 fps a walk step happens about four times a second.
    /// </summary>
    void Movve()
    {
        int a = Random.Range(1, 150);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }if(a>=50&&a<=60 && !tele)
            {
                if(transform.localScale.x >0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele =true;
            }
            if (a > 10 && a < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }if(a ==80)
            {
                Jumpp();
            }
            if(a==83&&!att)
            {
                HoiSkil();
            }
            // Skills 1 and 3 zero horizontal velocity first. Skill 2 keeps whatever velocity the
            // body already has.
            if (a == 20 &&t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (a == 30 &&t2>=max2)
            {
                Skill2();
            }
            if (a == 40 &&t3>=max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
   /// <summary>
   /// Picks a random charge length between 1 and 3.5 seconds (the float overload includes both
   /// ends). Update ends the charge when Hoii reaches it.
   /// </summary>
   public void HoiSkil()
   {
       hho = Random.Range(1,3.5f);
       hoi = true;
   }
    /// <summary>
    /// On the ground both branches run, setting the same upward velocity and using up the double
    /// jump. Update clears doubleJump again while grounded. In the air, one extra jump is allowed
    /// until landing.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;

        }
    }
    /// <summary>
    /// Called every frame while sightAtt holds. It nudges the body forward at a quarter of speed,
    /// for example 2.5 units per second when speed is 10.
    /// </summary>
    public void Attackk()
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
    /// Starts only on the ground with no other skill, hurt or charge active. Movve checks the
    /// cooldown before calling this, and this method resets t1.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 &&!hoi&& ground)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns three daa copies at 0.2, 0.3 and 0.4 seconds. Each uses the x of an1, an2 or an3 at
    /// spawn time but keeps the prefab's own y and z.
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
    /// Same timing as SKK1 but with DaM, and then one Xoay at ban's full position at 0.6 seconds,
    /// well inside skill 2's two-second window.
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
        Instantiate(Xoay, ban.transform.position,Quaternion.identity);

    }
    /// <summary>
    /// Sets only the flag and resets the cooldown. Update then freezes movement for 3 seconds.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 &&!hoi&& ground)
        {
            t3 = 0;
            sk3 = true;

        }
    }
    /// <summary>
    /// Every tag handled here opens a hurt window. For danh, da and cau, Random.Range(1, 9) gives 1
    /// to 8, so one hit in eight knocks down and launches at (±speed, jumpHigh), and the rest push
    /// at half speed with no vertical velocity. bay and kik always knock down and launch, and box
    /// knocks down without changing velocity. During a skill speed and jumpHigh are 0, so hits then
    /// give no knockback.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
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
                // Pushes away from the collider. When the x positions are equal, the push goes
                // toward negative x.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed ,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed ,jumpHigh);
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
                    mybody.velocity = new Vector2(speed , jumpHigh );
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh );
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
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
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
        if(col.tag=="bay")
        {
            hurt =true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
                }
        }
        if(col.tag=="kik")
        {
            hurt =true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
                }
        }
    }
    /// <summary>
    /// Runs on each physics step while overlapping, so these tags keep reopening the hurt window,
    /// and cau rolls its one-in-eight knockdown again every step. giu only stuns. len knocks down
    /// and launches straight up at twice jumpHigh.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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
                    mybody.velocity = new Vector2(speed , jumpHigh );
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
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
