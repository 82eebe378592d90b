/*
 * Runs an enemy that picks a random object tagged "pla" as its target, turns to face it, roams at
 * random, and attacks when a linecast finds something on the mas layers. Update is the hub: it
 * advances every timer, ends timed states, chooses actions and feeds all state flags to the
 * Animator through Aniim. Three skills are gated by cooldown timers t1 to t3 against max1 to max3.
 * A charge state, hoi, builds up St; once St passes 1.7 the enemy enters a powered state, SS, in
 * which the skills behave differently. Trigger contacts set hurt flags and knockback, and Update
 * then calls HealthEne damage methods every frame until each hurt timer runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class NarutoEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Targets found by tag; m indexes the one currently chased.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;

    bool R;
    bool L;
    /// <summary>
    /// Set every frame by a circle of radius 0.1 at ce against the las layers.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Marks the air jump as used; cleared on every grounded frame.
    /// </summary>
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Powered state, entered when St passes 1.7. It ends only after HetS exceeds 10 while no
    /// charge or skill is running.
    /// </summary>
    public bool SS;

    public Transform soc;
    public Transform an;
    public Transform an1;
    public Transform ban;

    public GameObject Coc;
    public GameObject Rase;
    public GameObject Rase1;
    public GameObject Rase2;
    public GameObject bom;
    public GameObject khoiB;
    public GameObject khoiT;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds of the current unbroken charge; reset to 0 on any frame without hoi.
    /// </summary>
    public float St;
    public float HetS;
    /// <summary>
    /// Cooldown timers that count up. A skill may start once its timer is at least its max, and
    /// starting it resets the timer to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the general stun flag. hurt1 and hurt2 pick which HealthEne damage call Update
    /// repeats, for hu1 or hu2 seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    /// <summary>
    /// die is the knocked-down pose. chet is set once HealthEne.Mau drops to 0 or below and is
    /// never cleared in this class.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Start-up delay: Movve is not called until this passes 3 seconds.
    /// </summary>
    public float demm;

    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current charge, rolled in HoiSkil.
    /// </summary>
    float hho;

    public Transform stat;
    public Transform attt;

    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Blocks a new dash for b = 1.5 seconds, timed by a.
    /// </summary>
    public bool tele;
    float a ;
    float b =1.5f;
    int m;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;

        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Random.Range with ints excludes the upper bound, so m runs from 0 to Length - 1. With
        // zero or one target, m is 0.
        if (plaa.Length > 1)
        {
            m = UnityEngine.Random.Range(0, plaa.Length);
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

    // Update is called once per frame
    void Update()
    {
        // Picks a new target when none exist or the chosen one was destroyed, since a destroyed
        // Unity object compares equal to null. While no targets exist, the search repeats every
        // frame.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = UnityEngine.Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // For example, a charge rolled at 2.5 seconds passes St = 1.7 and enters SS. A charge of
        // 1.2 seconds never does, because St resets when hoi ends.
        if (St > 1.7f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // HetS keeps counting past 10 while a skill runs. SS then ends on the first frame
            // after the skill's flag clears.
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)

            {
                SS = false;
                HetS = 0;
            }
        }
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Charging holds the SS timer at 0 and adds 2 × deltaTime to each cooldown. With the
            // base tick above, cooldowns recover three times as fast.
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
                    t2 += 2 * Time.deltaTime;
                    t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
            St = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random roaming runs only after start-up, and only while not stunned, dead, knocked down,
        // charging or in skill 2.
        if (!hurt && demm > 3 && !chet && !die && !sk2&&!hoi)
        {
           
            Movve();
            
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // The flip coroutines start on every frame and each flips only after 0.5 seconds, so
        // facing trails the target's side by half a second. A negative x scale means facing left,
        // and the dash, lunge and projectile code all read direction from that sign.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }
        // While stunned or using a skill, sightAtt keeps its last value instead of being
        // recomputed.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }
        // Seeing a target starts an attack and cancels any charge in progress.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        if (tele)
        {
            
            a += Time.deltaTime;
            if (a>b)
            {
                tele = false;
                a = 0;
            }
        }
       
        // Skills 1 and 2 each last 1.5 seconds; their counters stay at 0 while the skill is off.
        if(sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1>1.5f)
            {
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
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;

            }

        }
        else
        {
            demSkil2 = 0;
        }
        // Outside SS, skill 3 roots the enemy (speed and jumpHigh are 0) for 2 seconds. Inside SS
        // it moves at speed 5 for 8 seconds. Both end by setting speed to 10 and jumpHigh to 12,
        // whatever they were before.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (!SS)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 2f)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;

                }

            }
            else
            {
                // The int range gives 1 to 9, so each frame has a 1-in-9 chance of an attack
                // lunge.
                int a = UnityEngine.Random.Range(1, 10);
                if (a == 3 && !sk1 && !sk2 )
                {
                    Attackk();
                }
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 8f)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;

                }
            }


        }
        else
        {
            demSkil3 = 0;
        }
        // TruMau is called once per frame, not once per hit, until ht1 exceeds hu1.
        if (hurt1)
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
        if (hurt2)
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
    /// Both flip coroutines skip the flip while skill 2 is active, as checked when the coroutine
    /// starts.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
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
        myanim.SetBool("SS", SS);

    }
    /// <summary>
    /// Rolls 1 to 149 every frame. The results map as follows: 1 to 10 walks forward; 11 to 14
    /// stops if grounded; 20, 30 and 40 try skills 1, 2 and 3; 50 to 60 dashes at 5 × speed unless
    /// tele is set; 80 jumps; 83 charges unless attacking. Any other roll changes nothing.
    /// </summary>
    void Movve()
    {
        int a = UnityEngine.Random.Range(1, 150);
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

            }
            if (a >= 50 && a <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (a> 10 && a < 15  && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 83 && !att)
            {
                
                HoiSkil();
            }
            if (a == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (a == 30 && t2 >=max2 )
            {

                Skill2();
            }
            if (a == 40 && t3 >=max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }
        
    }
    public void HoiSkil()
    {
        // The float overload includes both ends, so a charge lasts 1 to 3.5 seconds.
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        // On the ground both branches set the same upward velocity. In the air, only the first
        // call after leaving the ground lifts the enemy.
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
    /// Sets the attack flag and lunges forward at a quarter of speed.
    /// </summary>
    public void Attackk()
    {
        att=true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // The normal cast needs the enemy grounded, unhurt, not charging, and not using skill 2 or
        // 3; outside SS it also spawns khoiB. The second branch runs only during SS with skill 3
        // active, and it does not need ground.
        if (!hurt && !sk3&&!sk2&&!hoi && ground)
        {
            t1 = 0;
                sk1 = true;
            if (!SS)
            {
                Instantiate(khoiB, transform.position, Quaternion.identity);
            }
        }
        if (SS &&sk3)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Checks die and hurt again after the delay, so a hit during the 0.2 seconds cancels the bom.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt )

        {
            GameObject BanC = (GameObject)Instantiate(bom, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x,BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// During SS with skill 3 active, skill 2 only sets its flag and resets its timer; no
    /// projectile coroutine starts.
    /// </summary>
    public void Skill2()
    {
        if ( !hurt && !sk3 &&!sk1&&!hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            if (!SS)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());

            }
        }
        if (SS && sk3)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    /// <summary>
    /// Unlike SKK1, nothing is checked again after the delay, so Coc spawns even if the enemy was
    /// hit.
    /// </summary>
    IEnumerator SKK2()
    {
        Instantiate(khoiT, transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.2f);
     
            GameObject BanC = (GameObject)Instantiate(Coc, transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
            
                float x = BanC.transform.localScale.x;
                x = -x;
                BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
            }
        
    }
    /// <summary>
    /// Spawns Rase1 at an and Rase2 at an1, 0.1 seconds apart. Each keeps its prefab's z and is
    /// mirrored when the enemy faces left.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.1f);

        GameObject BanC = (GameObject)Instantiate(Rase1, new Vector3(an.transform.position.x, an.transform.position.y, Rase1.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {

            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC1 = (GameObject)Instantiate(Rase2, new Vector3(an1.transform.position.x, an1.transform.position.y, Rase2.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {

            float x = BanC1.transform.localScale.x;
            x = -x;
            BanC1.transform.localScale = new Vector3(x, BanC1.transform.localScale.y, 1);
        }

    }
    /// <summary>
    /// Outside SS, skill 3 needs the usual free state and spawns Rase. In SS it needs only ground
    /// and spawns nothing, starting the 8-second moving phase instead.
    /// </summary>
    public void Skill3()
    {
        if (!hurt &&!sk1 && !sk2 &&!hoi && !SS &&ground)
        {
            t3 = 0;
            sk3 = true;
            
            StartCoroutine(SKK3());
        }
        if (SS && ground)

        {
            t3 = 0;
            sk3 = true;
        }
       

    }
    IEnumerator SKK3()
    {
        Instantiate(khoiB, transform.position, Quaternion.identity);
        Instantiate(khoiB, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Rase, soc.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {

            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }


    /// <summary>
    /// Tags "danh" and "da" start light damage and "cau" heavy damage; only "danh" plays the
    /// AudioSource. The int roll of 1 to 8 gives a 1-in-8 knockdown: a launch away from the
    /// collider at speed and jumpHigh. Otherwise the enemy is pushed away at half speed with
    /// vertical velocity set to 0.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            gameObject.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = UnityEngine.Random.Range(1, 9);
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
            int a = UnityEngine.Random.Range(1, 9);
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
           
            int a = UnityEngine.Random.Range(1, 9);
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
        // These tags always knock the enemy down. "box" sets no velocity, while "bay" and "kik"
        // launch it away from the collider.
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
    /// Runs on every physics step of an overlap. "box" and "cau" keep renewing their damage and
    /// "cau" rolls the 1-in-8 knockdown again each step. "giu" holds a light stun without
    /// knockback, and "len" knocks down and launches straight up at twice jumpHigh.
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
            int a = UnityEngine.Random.Range(1, 9);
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
}
