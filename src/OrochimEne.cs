/*
 * Drives a 2D enemy that picks one object tagged "pla" as its target, turns to face it, wanders at
 * random and uses three timed skills. Each Update refreshes a lost target, advances the skill
 * cooldowns, pushes its state flags to the Animator, lets Movve roll a random action, and runs the
 * timers that end skills and hurt states. A skill sets its sk flag, which holds speed and jumpHigh
 * at zero until its timer expires; the prefabs are spawned by coroutines or by Attack3. Trigger
 * contacts set hurt flags, and while they are set Update calls HealthEne every frame;
 * HealthEne.Mau at or below zero sets chet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrochimEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Every object tagged "pla"; m indexes the current target, and both are rebuilt together
    /// whenever the list is empty or the target has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Set every Update by a 0.1-radius circle overlap at ce against las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared whenever ground is true, so one extra jump is allowed per airborne stretch.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform dat;
    /// <summary>
    /// bb through bb6 are the seven spawn points used by Attack3.
    /// </summary>
    public Transform bb;
    public Transform bb1;
    public Transform bb2;
    public Transform bb3;
    public Transform bb4;
    public Transform bb5;
    public Transform bb6;
    public Transform ban;
    public GameObject cong;
    public GameObject ran;
    public GameObject rannL;
    public GameObject bom;
    /// <summary>
    /// sk1 to sk3 mark an active skill; demSkil1 to demSkil3 count its seconds and are reset to 0
    /// on every frame the flag is off.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown counters that Movve compares with max1 to max3 before it allows the matching skill.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1, max2, max3;
    public bool hurt;
    /// <summary>
    /// hurt1 and hurt2 choose which HealthEne method runs each frame; hu1 and hu2 are their
    /// durations, and ht1 and ht2 hold the elapsed time.
    /// </summary>
    public bool hurt1, hurt2;

    public float hu1, hu2;

    float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Seconds since Start, stopped once it reaches 3; Movve is only called after it passes 3.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current hoi state, rolled by HoiSkil.
    /// </summary>
    float hho;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast from stat to attt against mas; while true the enemy attacks.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Set by a dash in Movve and blocks the next dash until a exceeds b, which is 1.5 seconds.
    /// </summary>
    public bool tele;
    float a;
     float b=1.5f;
      int m;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Random.Range with ints excludes the maximum, so m falls in 0 to Length-1; with zero or
        // one object m is 0.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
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
        // The || short-circuits, so plaa[m] is only read when the array is non-empty, and m is
        // always recomputed for the new array.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");

            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is set the cooldowns advance three times as fast in total, so with max1 = 6,
        // t1 is ready after 2 seconds instead of 6.
        if (hoi==true)
        {
            Hoii += Time.deltaTime;
            // hoi ends after hho seconds; outside hoi the counter is held at 0.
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
        // Nothing in this class ever clears chet again, so it stops Movve and attacks for good.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random movement is suspended while hurt, in the first 3 seconds, after chet or die,
        // during skill 2 and during hoi.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2==false&&hoi==false)
        {
             Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // A new facing coroutine starts every frame, so the turn takes effect half a second late
        // and many coroutines are waiting at once; the sign of localScale.x is then read as the
        // facing direction everywhere else.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // The sight check is only refreshed while not hurt and not in a skill; otherwise the last
        // result stays in effect.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }
        // Runs every frame while the line hits, which also cancels any hoi state.
        if (sightAtt == true && chet == false)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        if (tele==true)
        {
            a += Time.deltaTime;
            if (a>b)
            {
                tele = false;
                a = 0;
            }
        }
        // Skill 1 lasts 1.5 seconds and then restores speed to 10 and jumpHigh to 12, whatever
        // values were set in the Inspector.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Each frame of skill 3 rolls 1 to 9, so Attack3 fires with a chance of 1 in 9; over its 3
        // seconds at 60 fps that is about 180 rolls and around 20 volleys of seven bombs.
        if (sk3 == true)
        {
            int x = Random.Range(1, 10);
            if (x==1)
            {
                Attack3();
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // TruMau runs on every frame of the hurt state, not once per hit; when ht1 passes hu1 the
        // hurt and die flags are cleared.
        if (hurt1 == true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as above with TruNhiuMau and hu2; if both hurt states are active, whichever ends
        // first clears hurt.
        if (hurt2 == true)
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
    /// <summary>
    /// Turns to face negative x after 0.5 seconds; skills 2 and 3 are only checked when the
    /// coroutine starts, not after the wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3f, 3f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3f, 3f, 1f);
        }
    }
    /// <summary>
    /// Pushes the state flags and the absolute horizontal speed to the Animator parameters every
    /// frame.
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
    /// Rolls 1 to 149 each frame, and the ranges never overlap, so at most one action fires: 1–10
    /// walk, 11–14 stop when grounded, 20/30/40 skills once their cooldowns are ready, 50–60 dash,
    /// 80 jump, 83 hoi.
    /// </summary>
    void Movve()
    {
        int x = Random.Range(1, 150);
        if (hurt == false)
        {
            
            if (x >= 1 && x <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // A dash sets five times the walking speed, e.g. 50 with speed 10, and cannot repeat
            // until tele clears.
            if (x >= 50 && x <= 60&&tele==false)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            } 
            if (x>10&&x<15&&ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (x == 80)
            {
                Jumpp();
            } 
            if (x == 83 &&att==false)
            {
                HoiSkil();
            } 
            if (x == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            } 
            if (x == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (x == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // The float overload of Random.Range includes both ends, so hoi lasts 1 to 3.5 seconds.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches can run with the same result; in the air only the doubleJump
    /// branch applies, once, until ground clears the flag again.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
        
    }
    /// <summary>
    /// Keeps the enemy creeping forward at a quarter of its speed while the attack animation runs.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed /4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starts only when grounded, not hurt, not in hoi and with no other skill active, and then
    /// resets the cooldown.
    /// </summary>
    public void Skill1()
    {
        if ( hurt == false && sk3 == false && sk2 == false && hoi == false&&ground ==true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        // cong is placed at dat's x but keeps the prefab's own y and z; each spawn is mirrored
        // when the enemy faces left.
        GameObject BanC = (GameObject)Instantiate(cong, new Vector3(dat.transform.position.x, cong.transform.position.y, cong.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1f);
        }
        yield return new WaitForSeconds(0.3f);
        // 0.3 seconds later ran appears at the ground-check point ce.
        GameObject BanC1 = (GameObject)Instantiate(ran, new Vector3(ce.transform.position.x, ce.transform.position.y, ran.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = BanC1.transform.localScale.x;
            x = -x;
            BanC1.transform.localScale = new Vector3(x, BanC1.transform.localScale.y, 1f);
        }
    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.4 seconds rannL appears at ban, mirrored to the facing.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        GameObject BanC = (GameObject)Instantiate(rannL, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1f);
        }
    }

    /// <summary>
    /// Only raises the flag; the bombs are spawned from Update while sk3 lasts.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Spawns seven bom prefabs, one at each of bb to bb6, each mirrored when the enemy faces left.
    /// </summary>
    public void Attack3()
    {
        GameObject C1 = (GameObject)Instantiate(bom, bb.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C1.transform.localScale.x;
            x = -x;
            C1.transform.localScale = new Vector3(x, C1.transform.localScale.y, 1f);
        }
        GameObject C2 = (GameObject)Instantiate(bom, bb1.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C2.transform.localScale.x;
            x = -x;
            C2.transform.localScale = new Vector3(x, C2.transform.localScale.y, 1f);
        }
        GameObject C3 = (GameObject)Instantiate(bom, bb2.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C3.transform.localScale.x;
            x = -x;
            C3.transform.localScale = new Vector3(x, C3.transform.localScale.y, 1f);
        }
        GameObject C4 = (GameObject)Instantiate(bom, bb3.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C4.transform.localScale.x;
            x = -x;
            C4.transform.localScale = new Vector3(x, C4.transform.localScale.y, 1f);
        }
        GameObject C5 = (GameObject)Instantiate(bom, bb4.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C5.transform.localScale.x;
            x = -x;
            C5.transform.localScale = new Vector3(x, C5.transform.localScale.y, 1f);
        }

        GameObject C6 = (GameObject)Instantiate(bom, bb5.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C6.transform.localScale.x;
            x = -x;
            C6.transform.localScale = new Vector3(x, C6.transform.localScale.y, 1f);
        }
        GameObject C7 = (GameObject)Instantiate(bom, bb6.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var x = C7.transform.localScale.x;
            x = -x;
            C7.transform.localScale = new Vector3(x, C7.transform.localScale.y, 1f);
        }
    }

    
    /// <summary>
    /// Any hit in skills 1 to 3 lands while speed is 0, so knockback from this method then has no
    /// horizontal part.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1 to 8, so a 1 in 8 chance sets die and throws the enemy
            // away from the collider with speed and jumpHigh; otherwise it slides away at half
            // speed.
            int x = Random.Range(1, 9);
            if (x == 1)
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
            if (transform.position.x > col.transform.position.x)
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
            int x = Random.Range(1, 9);
            if (x == 1)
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
            if (transform.position.x > col.transform.position.x)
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
            int x = Random.Range(1, 9);
            if (x == 1)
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
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Sets die without any knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay" and "kik" always set die and launch the enemy away, differing only in which hurt
        // flag they set.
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
    /// Runs on every physics step of contact, so "cau" rolls its 1 in 8 die chance again on each
    /// step and soon succeeds.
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
            // Launches straight up at twice jumpHigh, with the horizontal velocity set to zero.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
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
            } else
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
