/*
 * Runs a computer-controlled fighter built like the player controller. It picks a random object
 * tagged "pla" as its target and turns to face it with a delay. After a 3-second start delay, it
 * rolls a random number each frame in Movve to walk, dash, stop, jump, charge or start a skill. A
 * linecast in front of it triggers attacks when anything on layers mas is in reach. Skill timers,
 * hurt timers and damage callbacks work as in Gara, but health is drained through HealthEne and
 * charging ends on its own after a random duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaraEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// plaa holds every object tagged "pla" at the last search, and m indexes the current target in
    /// it.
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
    public Transform ba, dat;
    public GameObject Cat, CatAp;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    /// <summary>
    /// demm counts up from zero in Start; Movve does not run until it passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Charging ends after hho seconds, a random 1–3.5 chosen by HoiSkil, and Hoii counts that
    /// time. b is the 1.5 s dash cooldown.
    /// </summary>
    public bool hoi; public float Hoii; float b = 1.5f, hho;
    public Transform stat, attt;
    /// <summary>
    /// sightAtt holds the result of the linecast from stat to attt against layers mas.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks a new dash until a has counted past b.
    /// </summary>
    public bool tele;float a;
    int m;
    // Use this for initialization
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // A single target gets index 0; with several, Random.Range picks an index from 0 to
        // Length-1.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else { m = 0; }
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The list is searched again when it is empty or the chosen object has been destroyed,
        // which Unity's null check reports. && binds tighter than ||, so plaa[m] is read only for
        // a non-empty list. With no "pla" objects present, the search repeats every frame.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else { m = 0; }
        }


        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Charging triples the skill counters' rate, as in Gara, and stops by itself once Hoii
        // reaches hho.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii>= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else { Hoii = 0; }
       
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
     

        Aniim();
        // Zero or less health sets chet, which also stops Movve from running.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs here, before ground is refreshed below, so it sees the previous frame's
        // ground state.
        if (hurt == false && demm>3&&chet == false&&die==false && sk1 == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Each frame starts a coroutine that, 0.5 s later, sets the scale toward the side the
        // target was on, so facing trails the target by half a second.
        if (plaa.Length > 0 && plaa[m] != null)
        {
            if (this.transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else {
                StartCoroutine(XOOay2());
            }
        }

        if (ground)
        {
            doubleJump = false;
        }
        
            // The linecast is skipped while hurt or using a skill, so sightAtt keeps its last
            // value until the next check.
            if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }
        // While something is in reach, Attackk runs every frame and cancels charging; losing sight
        // clears att at once.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else {
            att = false; }


        if(tele)
        {
            a += Time.deltaTime;
                if(a> b)
            {
                tele = false;
                a = 0;
            }
        }

        // Skill durations and their effects match Gara: 1.5 s then gravity scale 3, 1 s frozen,
        // and 2 s of random CatAp shots.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                mybody.gravityScale = 3;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        if (sk2)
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
        if (sk3)
        {
            // This local m is separate from the target index field m.
            int m = Random.Range(1, 5);
            if(m==3)
            {
                Attack3();
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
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
            demSkil3 = 0;
        }

        // While hurt1 runs, HealthEne.TruMau is called every frame and charging is cancelled. When
        // ht1 passes hu1, the hurt and knockdown flags clear.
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
        // Same as the hurt1 block, timed by hu2 and calling HealthEne.TruNhiuMau.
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
        // sk2 and sk3 are checked before the wait, so a skill started during the 0.5 s does not
        // stop the turn.
        if (sk2 == false&& sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(-3, 3, 1);
        }
    }

    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(3, 3, 1);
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
        // Random.Range(1,150) gives 1–149, and the local m here is separate from the target index.
        // Ranges: 1–10 walks forward, 11–14 stops if grounded, 50–60 dashes if tele is clear, 80
        // jumps, 83 charges unless attacking. 20, 30 and 40 start skills 1, 2 and 3 once t1–t3
        // reach max1–max3. Any other value leaves velocity as it is; for example, walking has 10
        // chances in 149 per frame.
        int m = Random.Range(1, 150);
        if (hurt==false)
        {
            if (m >= 1 && m <= 10)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // With speed 10 the dash sets 50 in the facing direction, and tele then blocks another
            // dash for 1.5 s.
            if (m >=50&&m<=60&&tele==false)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (m > 10 && m < 15 && ground == true)//stop
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y); // stop
            }
            if (m == 80)
            {
                Jumpp();
            }

            if (m == 83 && att == false)
            {
                HoiSkil();
            }
            // Horizontal velocity is zeroed before skills 1 and 3; skill 2 zeroes speed itself in
            // Update.
            if (m == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (m == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (m == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // The float Range overload picks any value from 1 to 3.5 seconds as the charging duration.
        this.hho = Random.Range(1f,3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches fire, so the call also sets doubleJump. A later airborne call
    /// jumps only if the ground check has cleared the flag since then.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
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
    /// Moves forward at a quarter of speed in the facing direction on every frame the linecast
    /// hits.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (this.transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Starts only when grounded, not hurt, not charging and with no other skill active; the
    /// projectile spawns 0.2 s later.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground== true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns Cat at ba, with the x scale negated when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Cat, ba.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float l = BanC.transform.localScale.x;
            l = -l;
            BanC.transform.localScale = new Vector3(l, BanC.transform.localScale.y, 1);

        }

    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false&&ground==true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Spawns CatAp at dat, mirrored to the facing direction.
    /// </summary>
    public void Attack3()
    {
        GameObject UltB = Instantiate(CatAp, dat.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float l = UltB.transform.localScale.x;
            l = -l;
            UltB.transform.localScale = new Vector3(l, UltB.transform.localScale.y, 1);

        }
    }
    /// <summary>
    /// Same tag handling as Gara. "danh", "da" and "cau" hurt, with a one-in-eight knockdown launch
    /// away from the collider and half-speed pushback otherwise. "box", "bay" and "kik" always
    /// knock down.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int r = Random.Range(1, 9);
            if (r == 1)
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
    /// Runs every physics step while overlapping. "cau" re-rolls its knockdown each step, and
    /// "box", "giu" and "len" re-set the hurt flags even after a timer clears them; "len" launches
    /// straight up at twice jumpHigh.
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
            int r = Random.Range(1, 9);
            if (r == 1)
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

}
