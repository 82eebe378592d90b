/*
 * Drives a computer-controlled 2D fighter that picks a target among objects tagged "pla", turns to
 * face it, and rolls a random number each frame to walk, dash, stop, jump, rest or start one of
 * three skills. Its behaviour is held in boolean flags (hurt, die, chet, sk1–sk3, hoi, att, tele).
 * Skills, trigger callbacks and timers in Update set and clear these flags, and Update reads them
 * to decide whether movement may run. Aniim copies the flags into Animator parameters every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HiruzEnn : MonoBehaviour
{

    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Candidate targets, refilled by tag in Start and whenever the chosen one is gone; m picks the
    /// current entry.
    /// </summary>
    public GameObject[] plaa;
	public float speed;
    public float jumpHigh;

    bool R;
	bool L;

    //sac nay
	public bool ground;
    /// <summary>
    /// Lets Jumpp add one jump while airborne; Update clears it whenever ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    //tan cong
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    //vi tri cua skill 1 2 3
    public Transform ba;

    //skill
    public GameObject khoii;
    public GameObject khi;
    public GameObject phi;
    public GameObject danL;

    public bool sk1;
	public bool sk2;
    public bool sk3;

    //demm thoi gian
	public float demSkil1;
	/// <summary>
	/// Each demSkil counter holds the seconds its skill flag has been on; it is reset to 0 whenever
	/// that flag is false.
	/// </summary>
	public float demSkil2;
    public float demSkil3;

    //thoi gian hoi skill
    public float t1;
    /// <summary>
    /// The clocks t1–t3 grow every frame. A skill may start only once its clock reaches max1, max2
    /// or max3, and starting it resets the clock to 0.
    /// </summary>
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    // bi lam hai

    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    /// <summary>
    /// Length in seconds of the hurt1 and hurt2 states, counted by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;

    private float ht1;
    private float ht2;

    public bool die;
    /// <summary>
    /// Set once HealthEne.Mau drops to 0 or below and never cleared here, so it stops Movve for
    /// good.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Counts up to 3 seconds after Start; Movve is not called until it passes 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Rest state lasting hho seconds, a random value that HoiSkil picks; Hoii holds the elapsed
    /// time.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;

    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// After a dash, blocks another dash until a exceeds b, which is 1.5 seconds.
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;

    int m;
    // Use this for initialization
    void Start()
    {
        demm = 0;

        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            // The integer Random.Range excludes its upper bound, so any valid index of plaa can
            // come out.
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }


        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        // Unity's == treats a destroyed object as null, so a destroyed target triggers a new
        // search. If nothing is found, plaa stays empty and the facing code below is skipped by
        // its Length checks.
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

        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
           // During hoi the clocks gain two extra deltaTime, so one second of rest adds three
           // seconds to each cooldown.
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

        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // All these guards must pass: the 3-second start delay is over, and the fighter is not
        // hurt, knocked down, dead, in skill 1 or 2, or resting.
        if (hurt == false && demm > 3 && chet == false && die == false && sk1 == false && sk2 == false && hoi == false)
        {
            Movve();
        }


        // Ground test: any collider on the las layers within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A coroutine is started every frame, and each one sets the scale after a 0.5-second
        // delay. The sign of localScale.x is the facing that Movve, Attackk and the skills read,
        // so a target to the left ends up giving -3.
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

        // The line of sight is refreshed only outside hurt and skills. Otherwise sightAtt keeps
        // its last value, and attacking continues on that old result.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While the target is in sight, Attackk runs every frame and cancels any rest.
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

        // SKILL1
        if (sk1 == true)
        {
            // Zeroing speed and jumpHigh also empties the knockback that triggers apply during a
            // skill. For example, a "danh" hit then sets velocity (0, 0).
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                // The skill ends after 1 second, and speed and jumpHigh are set back to fixed
                // values of 10 and 12, not to what they held before.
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

        // SKILL2
        if (sk2 == true)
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

        // SKILL3
        if (sk3 == true)
        {

            // After the first 0.5 seconds, each frame has a 1-in-5 chance to fire Attack3, since
            // Range(1, 6) yields 1 to 5. The number of shots therefore depends on frame rate.
            if (demSkil3 > 0.5f)
            {
                int r1 = Random.Range(1, 6);
                if (r1 == 3)
                {
                    Attack3();
                }
            }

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

        // While hurt1 holds, HealthEne.TruMau is called once per frame for hu1 seconds; hurt2
        // calls TruNhiuMau for hu2 seconds instead. Ending either state also clears die and hurt.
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
    /// The skill check runs when the coroutine starts, before the wait, so a skill begun during the
    /// 0.5-second delay does not stop the flip.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }

    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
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

        // Only horizontal speed drives the animation, so falling alone reads as standing.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// One roll r from 1 to 149 each frame chooses the action. Values 1–10 walk (about 6.7% per
    /// frame), 50–60 dash, 11–14 stop on ground, and single values jump, rest or try a skill. Every
    /// other value leaves the velocity as it was.
    /// </summary>
    void Movve()
    {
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

            if (r >= 50 && r <= 60 && tele == false)
            {
                if (transform.localScale.x > 0)
                {
                    // A dash moves at five times speed, so speed 10 gives 50 units per second, and
                    // tele blocks the next dash for 1.5 seconds.
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }

            if (r > 10 && r < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (r == 80)
            {
                Jumpp();
            }

            if (r == 83 && att == false)
            {
                HoiSkil();
            }

            // Skill1 may still refuse because of its own checks, and the stop just below happens
            // either way.
            if (r == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (r == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (r == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// The float overload of Random.Range includes both ends, so the rest lasts between 1 and 3.5
    /// seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1, 3.5f);
        hoi = true;

    }
    /// <summary>
    /// On the ground, both branches set the same upward velocity and the second marks doubleJump.
    /// In the air, only the second applies, and only while doubleJump is false.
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
    /// Creeps forward at a quarter of speed, for example 2.5 when speed is 10.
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
    /// Starts only on the ground and with no hurt, rest or other skill active; sk1 then freezes
    /// movement in Update for 1 second.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Spawns khoii at the body, then four phi projectiles at ba 0.2 seconds apart. Each one is
    /// mirrored if the fighter faces left at its own spawn time, and all four are out by 0.8
    /// seconds, inside the 1-second skill.
    /// </summary>
    IEnumerator SKK1()
    {
        Instantiate(khoii, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(phi, ba.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            var scalee = BanC.transform.localScale.x;
            scalee = -scalee;
            BanC.transform.localScale = new Vector3(scalee, BanC.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanC1 = Instantiate(phi, ba.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            var scalee = BanC1.transform.localScale.x;
            scalee = -scalee;
            BanC1.transform.localScale = new Vector3(scalee, BanC1.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanC2 = Instantiate(phi, ba.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            var scalee = BanC2.transform.localScale.x;
            scalee = -scalee;
            BanC2.transform.localScale = new Vector3(scalee, BanC2.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanC3 = Instantiate(phi, ba.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            var scalee = BanC3.transform.localScale.x;
            scalee = -scalee;
            BanC3.transform.localScale = new Vector3(scalee, BanC3.transform.localScale.y, 1);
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
    /// Spawns khoii, then one khi at ce after 0.2 seconds, mirrored like the others when facing
    /// left.
    /// </summary>
    IEnumerator SKK2()
    {
        Instantiate(khoii, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(khi, ce.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            var scalee = BanC.transform.localScale.x;
            scalee = -scalee;
            BanC.transform.localScale = new Vector3(scalee, BanC.transform.localScale.y, 1);
        }

    }
    /// <summary>
    /// Starts no coroutine; Update fires Attack3 at random while sk3 holds.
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
    /// A projectile is mirrored by negating the x scale of the spawned instance and forcing z to 1.
    /// </summary>
    public void Attack3()
    {
        GameObject BanC = Instantiate(danL, ba.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            var scalee = BanC.transform.localScale.x;
            scalee = -scalee;
            BanC.transform.localScale = new Vector3(scalee, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// For "danh", "da" and "cau", a roll from 1 to 8 gives a 1-in-8 launch away from the collider
    /// at (±speed, jumpHigh) with die set. Any other roll gives a slide at speed/2 with no vertical
    /// velocity. Only "danh" plays the AudioSource. "Away" means positive x when this object is to
    /// the right of the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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

        // Sets hurt2 and die without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always launches away, using hurt1 here and hurt2 for "kik".
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            if(transform.position.x > col.transform.position.x)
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
    /// This runs on every physics step while the overlap lasts. The flags are therefore set again
    /// even after Update has ended the state, and "cau" rolls its 1-in-8 launch on every step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Sets hurt1 without die or any velocity change.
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
            // Throws straight up at twice jumpHigh, which is 24 when jumpHigh is 12.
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
