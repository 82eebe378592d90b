/*
 * Runs a self-driven 2D fighter that picks a random "ene"-tagged target, turns to face it and acts
 * on a random roll each frame. Update ticks every timer that clears the sk1–sk3, hoi, tele and
 * hurt flags, and it reads ground and the attack linecast. Movve, which runs only while none of
 * those flags block it, sets velocity or calls Jumpp, HoiSkil and the three skills. The trigger
 * callbacks set hurt, hurt1, hurt2 and die and apply knockback. Update then turns hurt1 and hurt2
 * into HealthPla calls, and Aniim copies all the flags to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class KybePla : MonoBehaviour
{
    private Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Candidate targets, with m as the index of the current one.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;

    private bool R, L;

    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Ground probe: a 0.1 radius circle at ce tested against las.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject daan;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1–t3 grow with time; a skill is ready once its t reaches the matching max, and firing it
    /// resets the t to 0.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt1 and hurt2 choose which HealthPla call runs each frame; hu1 and hu2 are how long, in
    /// seconds, each keeps running.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    /// <summary>
    /// Seconds since Start; Movve stays blocked until this passes 3.
    /// </summary>
    public float demm;

    public bool hoi;
    /// <summary>
    /// hho is the randomly picked length of a hoi spell and Hoii the time spent in it so far.
    /// </summary>
    float hho;
    public float Hoii;

    /// <summary>
    /// The attack sight line runs from stat to attt and is tested against mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    /// <summary>
    /// a times the dash lockout, which ends once it exceeds b (1.5 s).
    /// </summary>
    float a;
    int m;
    float b = 1.5f;


    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");

        // Random.Range(int, int) excludes its upper bound, so with 3 targets m is 0, 1 or 2.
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
        // Rescans when there are no targets or the chosen one has been destroyed. The && binds
        // tighter than ||, and the Length check runs first, so plaa[m] is only read on a non-empty
        // array.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {

            plaa = GameObject.FindGameObjectsWithTag("ene");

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

        // During hoi each t gains 3 × deltaTime per frame in total, e.g. 0.06 at a 0.02 s frame,
        // until Hoii reaches hho.
        if (hoi == true)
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

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Movve runs only after the 3 s start delay and while not hurt, dead, in skill 2 or in
        // hoi.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A coroutine is started every frame, and each one sets facing half a second after the
        // frame that started it.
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

        if (ground == true)
        {
            doubleJump = false;
        }

        // While hurt or using a skill, sightAtt keeps its last value instead of being re-tested.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }


        // Seeing a target cancels hoi and keeps pushing forward through Attackk.
        if (sightAtt == true)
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
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // Each skill freezes speed and jumpHigh for 1, 0.5 or 3 s. Afterwards it writes back the
        // fixed values 10 and 12, whatever they were before.
        if (sk1 == true)
        {
            speed = 0; jumpHigh = 0;

            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10; jumpHigh = 12;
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
            speed = 0; jumpHigh = 0;

            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.5f)
            {
                speed = 10; jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if (sk3 == true)
        {
            speed = 0; jumpHigh = 0;

            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = 10; jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // HealthPla.TruMau is called every frame until ht1 passes hu1, then hurt, hurt1 and die
        // clear together.
        if (hurt1 == true)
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

        // Same as above for hurt2, calling HealthPla.TruNhiuMau for hu2 seconds.
        if (hurt2 == true)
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

    IEnumerator XOOay1()
    {
        // sk2 and sk3 are checked only when the coroutine starts; the flip to the left (-4 x
        // scale) still lands 0.5 s later.
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4, 4, 1);
        }

    }

    IEnumerator XOOay2()
    {
        // Faces right with +4 x scale after the same delay.
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4, 4, 1);
        }

    }


    /// <summary>
    /// Parameter names must match those defined in the Animator controller; speed is the absolute
    /// horizontal velocity.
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
        // r runs from 1 to 149. Values 1–10 walk, 11–14 stop on the ground and 50–60 dash. 80
        // jumps, 83 starts hoi, and 20, 30 and 40 fire skills whose cooldowns are ready. All other
        // values leave velocity unchanged.
        int r = Random.Range(1, 150);

        if (hurt == false)
        {
            if (r >= 1 && r <= 10)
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

            if (r >= 50 && r <= 60)
            {
                if (tele == false)
                {
                    if (transform.localScale.x > 0)
                    {
                        // The dash moves at 5 × speed and sets tele, so no further dash can happen
                        // until Update clears tele after 1.5 s.
                        mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                    }

                    tele = true;
                }

            }

            if (r > 10 && r < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }


            if (r == 80)
            {
                Jumpp();
            }

            if (r == 83)
            {
                if (att == false)
                {
                    HoiSkil();
                }
            }


            if (r == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }

            if (r == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }

            if (r == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }

        }
    }

    public void HoiSkil()
    {
        // The float overload includes both ends, so a hoi spell lasts from 1 to 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    public void Jumpp()
    {
        // From the ground both branches run and set doubleJump, so no further jump works until
        // Update sees ground again. Airborne with doubleJump still false, one jump is allowed.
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
    /// The attack moves forward at a quarter of speed, e.g. 2.5 when speed is 10.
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
        // Needs ground and no hurt, hoi, sk2 or sk3; it freezes velocity through Update's sk1
        // branch.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;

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
    /// After 0.3 s this spawns daan at ban and mirrors its x scale when facing left, so the shot
    /// matches facing.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(daan, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;

            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;

            sk3 = true;
        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {

        //TEN TAG CUA COT DIEN
        if (col.tag == "danh")
        {

            //AM THANH KHI BI HURT
            GetComponent<AudioSource>().Play();

            hurt = true;

            //KIEU CHET VAY KHI TRIGGER 2 DAM VAO NHAU
            hurt1 = true;
            //PHAN XAC XUAT KIEU CHET
            int duoi = Random.Range(1, 9);
            if (duoi == 1)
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

        //TEN TAG DIEM CHI
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int duoi = Random.Range(1, 9);
            if (duoi == 1)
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

        //TEN TAG SUP CHET
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int duoi = Random.Range(1, 9);
            if (duoi == 1)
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

        //TEN TAG CUA THUNG GO
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }


        // TEN TAG CUA BAY
        if (col.tag == "bay")
        {

            hurt = true;

            //KIEU CHET VAY KHI TRIGGER 2 DAM VAO NHAU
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

            //KIEU CHET VAY KHI TRIGGER 2 DAM VAO NHAU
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
    /// This runs on every physics step while overlapping, so these flags are re-set each step and
    /// "cau" re-rolls its one-in-eight chance every time.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        //THUNG GO
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }

        //LUOI GAI
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;

        }

        // "len" launches straight up at twice jumpHigh, every step it keeps overlapping.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }

        
        //SUP
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int duoi = Random.Range(1, 9);
            if (duoi == 1)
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
