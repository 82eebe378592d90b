/*
 * Drives an AI-controlled 2D enemy fighter in Unity. It picks a random target among objects tagged
 * "pla" and turns to face it half a second later. Each frame it rolls a random number to walk,
 * dash, stop, jump, pause or start one of three cooldown-gated skills, and it attacks whenever a
 * linecast from stat to attt hits layer mas. Trigger contacts, chosen by tag, set hurt flags that
 * apply knockback and call HealthEne damage methods every frame until a timer runs out. The state
 * booleans are copied into Animator parameters every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnokEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets found by tag; m indexes the one currently chased.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R, L;
    /// <summary>
    /// ground is recomputed every frame from a 0.1-radius circle at ce against layers las, and
    /// doubleJump is cleared whenever ground is true.
    /// </summary>
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban;
    public Transform an1;
    public Transform an2;
    public Transform an3;
    public GameObject daa, DaM, Xoay;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Time spent inside each active skill; Update ends skills 1, 2 and 3 after 1, 2 and 3 seconds.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1..t3 count time since each skill was last used and are compared with max1..max3 as
    /// cooldowns.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt is the shared stun flag; hurt1 calls HealthEne.TruMau for hu1 seconds and hurt2 calls
    /// HealthEne.TruNhiuMau for hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die is cleared when a hurt timer ends, but chet is never cleared in this class once
    /// HealthEne.Mau reaches zero.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// Counts up to 3 seconds from Start, and Movve only runs after that.
    /// </summary>
    public float demm;
    /// <summary>
    /// hoi is a pause state lasting hho seconds. Attacking or being hurt cancels it.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    /// <summary>
    /// While tele is true, another dash is blocked for teleDuration seconds.
    /// </summary>
    private float teleTimer;
    private float teleDuration = 1.5f;
    private int m;
    // Start is called before the first frame update
    void Start()
    {

        demm = 0;
        // The integer Random.Range excludes its upper bound, so m falls in 0..Length-1. With zero
        // or one match m is 0, and an empty array makes Update search again.
        plaa = GameObject.FindGameObjectsWithTag("pla");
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

    // Update is called once per frame
    void Update()
    {
        // Searches again when nothing was found or the chosen target was destroyed, because
        // Unity's null check is true for a destroyed object.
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
        // While paused, cooldowns gain two extra deltas per frame, so they fill three times as
        // fast. A 6-second cooldown fills in 2 seconds of pause.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += Time.deltaTime * 2;
            t2 += Time.deltaTime * 2;
            t3 += Time.deltaTime * 2;
        }
        else
        {
            Hoii = 0;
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
        // The AI makes no random choices while stunned, dead, paused, inside a skill, or during
        // the first 3 seconds.
        if ((hurt == false && demm > 3) && !chet && !die && !sk1 && !sk2 && !hoi && !sk3)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // This unbraced if guards the facing check below, so plaa[m] is only read when the array
        // is non-empty.
        if (plaa.Length > 0)
        if (this.transform.position.x > plaa[m].transform.position.x)
        {
            // A new coroutine starts every frame, and each one sets the scale 0.5 s later. Facing
            // therefore follows the target with half a second of lag.
            StartCoroutine(XOOay1());

        }
        else
        {
            StartCoroutine(XOOay2());

        }
        if (ground)
        {
            doubleJump = false;
        }
        // The sight check is only refreshed when not hurt and not in a skill; otherwise sightAtt
        // keeps its last value.
        if (hurt == false && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }
        if (sightAtt)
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
            teleTimer += Time.deltaTime;
            if (teleTimer > teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }
        // A skill freezes movement by zeroing speed and jumpHigh. When it ends they are set to 10
        // and 12, replacing any Inspector values.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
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
        if (sk3)
        {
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
        // TruMau is called once per frame while hurt1 holds, so the total damage grows with the
        // frame rate.
        if (hurt1)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                // hurt is shared, so whichever of hurt1 or hurt2 ends first clears the stun for
                // both.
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
    /// A negative x scale faces left. Movve, Attackk and the dash all read the sign of localScale.x
    /// for direction. The skill check happens only when the coroutine starts.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
        }

    }
    /// <summary>
    /// The speed parameter is the absolute horizontal velocity, so it is the same for both
    /// directions.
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
    void Movve()
    {
        // The roll is 1..149. Values 1-10 walk, 11-14 stop if grounded, 50-60 dash, 80 jumps, 83
        // pauses, and 20, 30 and 40 try skills. Every other value leaves the current velocity
        // unchanged.
        int ngau = Random.Range(1, 150);
        if (hurt == false)
        {
            if (ngau >= 1 && ngau <= 10)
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
            if (ngau >= 50 && ngau <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    // The dash moves at five times speed and then sets tele, which blocks another
                    // dash for 1.5 s.
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (ngau > 10 && ngau < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (ngau == 80)
            {
                Jumpp();
            }
            // A pause is not started while attacking.
            if (ngau == 83 && !att)
            {
                HoiSkil();
            }
            if (ngau == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ngau == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (ngau == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // The float overload includes both ends, so the pause lasts between 1 and 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// A grounded jump also sets doubleJump, and Update clears it again while grounded. As a
    /// result, one extra jump stays available after leaving the ground.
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
    /// Sets the attack animation flag and creeps forward at a quarter of speed, for example 2.5
    /// when speed is 10.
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
    public void Skill1()
    {
        // A skill needs the ground and no stun, pause or other skill. Resetting t1 restarts its
        // cooldown.
        if (hurt == false && !sk3 && !sk2 && !hoi && ground)
        {

            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());

        }

    }
    /// <summary>
    /// Spawns daa at the x of an1, an2 and an3 at 0.2, 0.3 and 0.4 s. Each copy keeps the prefab's
    /// own y and z rather than this object's.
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
        if (hurt == false && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns DaM the same way, then Xoay at ban's full position at 0.6 s, while the 2-second skill
    /// lock is still active.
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
    /// Only sets the flag. Update ends it after 3 seconds, and the Animator receives it as skil3.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Knockback uses the current speed and jumpHigh, so a hit during a skill, when both are zero,
    /// moves nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only this tag plays the AudioSource.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The roll is 1..8. A 1, a one-in-eight chance, knocks the enemy down and launches it
            // away from the hitter; otherwise it is pushed away at half speed with its vertical
            // velocity zeroed.
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        if(col.tag=="da")
        {
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        // Stuns and knocks down but applies no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always knocks down and launches away from the collider.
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
    /// Runs every physics step while overlapping, so these tags keep setting hurt flags after a
    /// hurt timer clears them.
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
        // Launches straight up at twice the jump height, which is zero during a skill.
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
            // The one-in-eight knockdown roll repeats every step of contact, so a long overlap is
            // very likely to end in a knockdown.
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
}
