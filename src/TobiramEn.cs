/*
 * Runs a computer-controlled fighter with the same skills, stun and trigger handling as the
 * player, but with decisions rolled at random. It targets one object tagged "pla", choosing again
 * when that target is gone, and turns to face it after a half-second delay. After a start delay,
 * Movve rolls a number each frame to pick a walk, dash, stop, jump, hoi or skill. A line cast in
 * front of it triggers attacks. Health is read from and deducted through HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TobiramEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// This holds the candidate targets; m indexes the one currently being tracked.
    /// </summary>
    public GameObject[] plaa;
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
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// This counts time since Start; Movve is held back until it passes 3.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// This is the hoi duration rolled in HoiSkil and compared against Hoii.
    /// </summary>
    float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    /// <summary>
    /// After a dash, tele blocks another dash until chuo passes chuol, which is 1.5 s.
    /// </summary>
    float chuol = 1.5f;
    float chuo;
    int m;
    void Start()
    {
        demm = 0;
        // With more than one candidate a random index is chosen. Random.Range excludes the int
        // upper bound, so for 3 targets m is 0 to 2.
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
        // The scan is repeated when there are no candidates or the chosen target has been
        // destroyed.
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
        // hoi ends after hho seconds. While it lasts, the cooldowns advance three times as fast,
        // the same as the player's.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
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
        // The timer stops growing once it reaches 3, so this gives a start delay of about three
        // seconds.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve is skipped during stun, knockdown, death, hoi and skills 1 and 2. Skill 3 is not
        // checked here, but its zeroed speed makes walks and dashes do nothing.
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !hoi)
        {
            Movve();
        }
        // Ground is computed after Movve, so Jumpp and the skill guards use the previous frame's
        // value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each one sets facing 0.5 s later. Turning toward
        // the target therefore lags by half a second.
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
        //attack
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While the line hits, Attackk repeats every frame with a speed/4 nudge and cancels hoi.
        // Unlike the player's, att clears as soon as the line misses.
        if (sightAtt && !hurt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        //dichuyen
        if (tele)
        {
            chuo += Time.deltaTime;
            if (chuo > chuol)
            {
                tele = false;
                chuo = 0;
            }
        }
        //skill1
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
    IEnumerator XOOay1()
    {
        // sk2 is checked when the coroutine starts, before the wait, so a skill 2 begun during the
        // delay does not stop the turn.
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
    }
    void Movve()
    {
        // c is 1 to 149, rolled once per frame, so how often each action happens depends on the
        // frame rate. For example, a walk (1 to 10) is picked about 10 times in 149 frames.
        int c = Random.Range(1, 150);
        if (!hurt)
        {
            if (c >= 1 && c <= 10)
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
            // Values 50 to 60 give a burst of five times speed in the facing direction, allowed
            // only once per tele period.
            if (c >= 50 && c <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            // Values 11 to 14 stop horizontal motion, but only when grounded.
            if (c > 10 && c < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (c == 80)
            {
                Jumpp();
            }
            // hoi is started only when not attacking. Since Movve does not run during hoi, it ends
            // only through its timer, an attack or a stun.
            if (c == 83 && !att)
            {
                HoiSkil();
            }
            // Each skill is tried on a single value, and only when its cooldown is ready. Skills 1
            // and 3 stop the fighter first.
            if (c == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (c == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (c == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // The float overload gives a duration from 1 to 3.5 s.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // Unlike the player's jump, this branch does not require being airborne, so a grounded
        // call also sets doubleJump. It is cleared again whenever the ground check next succeeds.
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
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
    //skill1
    public void Skill1()
    {
        // Cooldown readiness is checked in Movve; this guard only keeps the skills exclusive and
        // limited to the ground.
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
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        // Rong is spawned at ce's x with the prefab's y and z, and mirrored when the fighter faces
        // left.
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
        Instantiate(nuoc, nuoc.transform.position, Quaternion.identity);
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        if ((col.tag == "danh"))
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // c is 1 to 8, so a knockdown with upward knockback happens 1 time in 8; otherwise the
            // push is speed/2 with no vertical motion.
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
        // This sets the stun and knockdown flags without moving the fighter.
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
    /// These run on every physics step of an overlap, so flags are reapplied and the "cau" roll is
    /// repeated while contact lasts.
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
}
