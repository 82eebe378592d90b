/*
 * Runs a self-driven fighter that picks a random "ene"-tagged target, faces it, and wanders by
 * random rolls. It attacks when a linecast hits `mas`, fires three skills gated by the t1–t3
 * timers, and reacts to trigger hits by tag. Update is the hub: it refreshes the target, advances
 * timers, pushes Animator parameters through Aniim, and ends each timed state (tele, sk1–sk3, hoi,
 * hurt1/hurt2). The trigger handlers only set flags and velocity, and Update then applies
 * HealthPla calls and timeouts. Health is read from the static HealthPla.Mau, and movement waits
 * until demm passes 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SakurPLa : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Candidates tagged "ene"; targetIndex picks the one to face.
    /// </summary>
    public GameObject[] plaa;
    // cac bien tham chieu
    public float speed;
    public float jumpHigh;


    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    // tan cong
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    // skill
    public Transform an;
    public Transform an1;
    public Transform an2;
    public Transform an3;
    public GameObject daa;
    public GameObject DaM;
    public GameObject Xoay;


    /// <summary>
    /// Each sk flag freezes speed and jumpHigh for just over one second; Update then restores them
    /// to the fixed values 10 and 12, not to the Inspector values.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill was last used; Movve only fires a skill once tN &gt;= maxN.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, line-of-sight checks and skills. hurt1 or hurt2 chooses which
    /// HealthPla call runs each frame and which timeout (hu1 or hu2) ends the state.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    /// <summary>
    /// Elapsed time of the current hurt1 and hurt2 states.
    /// </summary>
    private float ht1;
    private float ht2;

    // su dung hoi mau
    public bool die;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current hoi state, rolled in HoiSkil; Hoii is the elapsed time.
    /// </summary>
    private float hho;

    public Transform stat;
    public Transform attt;

    /// <summary>
    /// Result of the linecast from stat to attt against `mas`; it starts an attack when true.
    /// </summary>
    public bool sightAtt;

    public LayerMask mas;


    // die
    public bool chet;
    /// <summary>
    /// Seconds since Start, counted up to 3; movement stays off until it exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Together with tele, this blocks a second dash until teleDuration has passed.
    /// </summary>
    private float teleTimer;
    public bool tele;

    private void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // Integer Random.Range excludes its maximum, so the index falls in 0..Length-1; with one
        // or zero candidates it is 0.
        if (plaa.Length > 1)
        {
            targetIndex = Random.Range(0, plaa.Length);
        }
        else
        {
            targetIndex = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    private float teleDuration = 1.5f;

    private int targetIndex;

    private void Update()
    {

        // Re-scans when there is no candidate or the chosen one has been destroyed. If the scan
        // still finds none, the facing code below is skipped by its Length check.
        if(plaa.Length==0 || (plaa.Length>0 && plaa[targetIndex]==null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                targetIndex = Random.Range(0, plaa.Length);
            }
            else
            {
                targetIndex = 0;
            }
        }

        // Every timer gains real time each frame.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;


        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // During hoi the timers run at triple rate: 2 seconds of hoi add 6 to t1.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        else
        {
            // Resets Hoii so that a hoi cut short by an attack or a hit starts from zero next
            // time.
            Hoii = 0;
        }

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();
        // Nothing here clears chet, so once health drops to zero, movement and attacks stay off.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }


        // Counts as grounded when a 0.1-radius circle at ce overlaps the `las` layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A facing coroutine starts every frame; each waits 0.5 s before setting the scale sign,
        // so facing trails the target by half a second. Movve, Attackk and SKK3 read that sign.
        if (plaa.Length > 0)
        {
            if (this.transform.position.x > plaa[targetIndex].transform.position.x)
            {
                StartCoroutine(XOOay1());

            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }


        // Landing allows a double jump again.
        if (ground)
        {
            doubleJump = false;
        }

        // While hurt or using a skill, sightAtt keeps its last value instead of being re-cast.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attacking cancels hoi.
        if (sightAtt == true && !hurt && !die && !chet)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }



        if (tele == true)
        {
            teleTimer += Time.deltaTime;

            if (teleTimer > teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }


        // cooldown game
        if (sk1)
        {
            // Zeroes movement every frame of the skill; once demSkil1 passes 1 s, the skill ends
            // and speed and jumpHigh are restored.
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

        if (sk2)
        {
            // Same one-second freeze for sk2, which Update also uses to block Movve.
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

        if (sk3)
        {
            // Same one-second freeze for sk3.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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



        if (hurt1)
        {
            hoi = false;
            // HealthPla.TruMau runs once per frame for as long as hurt1 lasts, so its call count
            // depends on both frame rate and hu1.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // The timeout also clears die, which the trigger handlers may have set.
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
            // Same per-frame pattern with HealthPla.TruNhiuMau, ending after hu2 seconds.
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


    IEnumerator XOOay1()
    {
        // The skill check happens before the wait, so a skill begun during the 0.5 s does not stop
        // the flip.
        if(!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }

    }

    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }


    /// <summary>
    /// Copies state flags into Animator bools; "speed" gets the absolute horizontal velocity.
    /// </summary>
    private void Aniim()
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

    private void Movve()
    {
        // Integer range 1..149 is rolled every frame. Bands: 1–10 walk, 11–14 stop on ground,
        // 50–60 dash, 80 jump, 83 hoi, and 20/30/40 for skills when ready. Any other roll keeps
        // the current velocity.
        int roll = Random.Range(1, 150);
        if (!hurt)
        {
            if (roll >= 1&& roll <= 10)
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
            if (roll >= 50 && roll <= 60 && tele==false)
            {
                if (transform.localScale.x > 0)
                {
                    // The dash moves five times walking speed: speed 10 gives 50 units per second
                    // horizontally.
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            if (roll == 83 && att == false)
            {
                HoiSkil();
            }
            if (roll == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (roll == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (roll == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    public void HoiSkil()
    {
        // Float Random.Range includes both ends, so hoi lasts from 1 to 3.5 seconds.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// From the ground both branches run with the same velocity and doubleJump becomes true. In the
    /// air, a jump happens only while doubleJump is still false, which Update resets on landing.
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


    public void Attackk()
    {
        // Drifts forward at a quarter of speed while attacking; speed 10 gives 2.5.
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


    // cac khi nang cua player
    public void Skill1()
    {
        // The skills exclude each other, hurt and hoi, and they need ground; starting one zeroes
        // its timer.
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        
        // Spawns daa at ce after 0.2 s.
        yield return new WaitForSeconds(0.2f);
        Instantiate(daa, ce.transform.position, Quaternion.identity);
    }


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
        // Four DaM spawn at an..an3, 0.1 s apart, finishing 0.5 s in, inside the one-second sk2
        // window.
        yield return new WaitForSeconds(0.2f);
        Instantiate(DaM, an.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an1.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an3.transform.position, Quaternion.identity);
    }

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
        GameObject BanC= (GameObject)Instantiate(Xoay, ce.transform.position, Quaternion.identity);
        // When facing left, the spawned Xoay is mirrored on x to match.
        if (transform.localScale.x < 0)
        {
            float scaleX = BanC.transform.localScale.x;
            scaleX = -scaleX;
            BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        // "danh" and "da" start hurt1, and "cau" starts hurt2. A 1-in-8 chance sets die and
        // launches the body away with speed and jumpHigh; otherwise it pushes away at half speed
        // with no vertical change. During a skill, speed and jumpHigh are 0, so the push is zero.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Integer range 1..8, so roll == 1 has a 1-in-8 chance.
            int roll = Random.Range(1, 9);
            if(roll == 1)
            {
                die = true;
                // Moves away from the collider: being to its right gives positive x.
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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



        // "box", "bay" and "kik" always set die. "box" leaves velocity unchanged, while the other
        // two launch the body away.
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

    private void OnTriggerStay2D(Collider2D col)
    {
        // Runs on every physics step while overlapping. "box" and "len" keep setting die, "giu"
        // keeps re-arming hurt1, and "cau" re-rolls each step.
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

            // Launches straight up at twice jumpHigh: jumpHigh 12 gives 24.
            mybody.velocity = new Vector2(0, jumpHigh * 2);


        }


        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
