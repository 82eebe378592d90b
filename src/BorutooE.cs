/*
 * Drives a computer-controlled character with the same flags, skill lockouts, timers and trigger
 * reactions as the player script, but its choices come from a random roll each frame instead of
 * public calls. Start and Update pick a random target among objects tagged "pla" and turn to face
 * it after a half-second delay. The character attacks whenever a line cast from stat to attt hits
 * the layers in mas. Movve runs only after a 3 s start delay and while no hurt, die, skill or hoi
 * state is active. Damage drains the static HealthEne health each frame while hurt1 or hurt2 is
 * set.
 */
using UnityEngine;
using System.Collections;

public class BorutooE : MonoBehaviour
{
    Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes the one being tracked.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
    /// <summary>
    /// Set by the dash in Movve and cleared by Update after teleCooldown seconds, so dashes are at
    /// least 1.5 s apart.
    /// </summary>
    public bool tele;
    public bool chet;
    /// <summary>
    /// Time since start. It stops growing once it reaches 3; Movve waits until it is above 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Elapsed time of the current hoi; hoi ends once this reaches hho, a random 1 to 3.5 s chosen
    /// in HoiSkil.
    /// </summary>
    public float Hoii;
    private float hho;
    private float teleTimer;
    /// <summary>
    /// Ends of the attack sight line tested by Linecast.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    int m;
    float teleCooldown = 1.5f;
    // Use this for initialization
    void Start()
    {
        demm = 0;
        // Random.Range with int bounds excludes the maximum, so m is always a valid index; with
        // one target or none, m is 0.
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
        // Picks a new target when there are none or the tracked one is gone; a destroyed Unity
        // object compares equal to null. If the search still finds nothing, m is 0 and the length
        // checks below skip the target code.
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
        // Cooldown counters tick every frame and three times as fast while hoi is active.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            Hoii += Time.deltaTime;
            // hoi ends on its own after hho seconds, or earlier when an attack or a hurt clears
            // it.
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
        // Start delay: Movve stays off for the first 3 seconds.
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();

        // Zero or below sets chet.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }


        // AI decisions happen only while the character is free to act.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !sk1 && !sk3 && !hoi)
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A facing coroutine starts every frame toward the target. Each one waits 0.5 s and then
        // sets the scale, so facing follows the target half a second late and several coroutines
        // are pending at once.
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
        // The sight line is re-tested only outside hurt and skills; otherwise sightAtt keeps its
        // last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While sightAtt holds, Attackk lunges every frame and cancels hoi; without it, att
        // switches off at once.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }else
        {
            att = false;
        }
        // Dash cooldown started by Movve.
        if (tele)
        {
            teleTimer += Time.deltaTime;
            if(teleTimer > teleCooldown)
            {
                tele = false;
                teleTimer = 0;
            }
        }
        // Skill lockouts zero speed and jumpHigh, then restore the fixed values 10 and 12 after
        // 0.1 s, 1 s and 3 s.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.1f)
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
        // Same per-frame health drain as the player, but using HealthEne; ending either hurt state
        // clears hurt and die.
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
    /// Faces left after the delay. sk1 is checked only when the coroutine starts, not after the
    /// wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk1)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk1)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }
    /// <summary>
    /// Same animator parameter mapping as the player script.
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
    /// Rolls an int from 1 to 149 each frame, since the upper bound is exclusive. Ranges choose
    /// walk (1-10), stop (11-14) or dash (50-60), and single values trigger a jump, hoi or a skill.
    /// At 60 fps a single value such as 80 comes up about 0.4 times per second. Other rolls leave
    /// velocity unchanged.
    /// </summary>
    void Movve()
    {
        int r = Random.Range(1, 150);
        if (!hurt)
        {
            // Walks toward the facing side.
            if (r >= 1 && r <= 10)
            {
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Dashes at five times speed, for example 50 with speed 10; tele blocks another dash
            // until Update clears it.
            if (r >= 50 && r <= 60 && !tele)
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
            // Stops only on the ground; in the air velocity is left unchanged.
            if(r > 10 && r < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (r == 80)
            {
                Jumpp();
            }
            // hoi starts only while not attacking.
            if  (r == 83)
            {
                if (!att)
                {
                    HoiSkil();
                }
            }
            // A skill fires only when its counter has reached max1, max2 or max3; Skill1 and
            // Skill3 also stop horizontal motion first.
            if (r == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if(r == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if(r == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
            

        }
    }
    /// <summary>
    /// The hoi duration is a random float between 1 and 3.5 s.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    
    /// <summary>
    /// Unlike the player's JuMp, the second branch does not check ground. A grounded jump therefore
    /// runs both branches and sets doubleJump at once; Update clears it again while the ground
    /// check passes.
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
    /// Lunges at a quarter of speed toward the facing side; called every frame while sightAtt
    /// holds.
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
    /// Same start conditions as the player's skills. Movve already ensures no hurt, hoi or running
    /// skill, so when called from there ground is the deciding check.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Reactions match the player's. Random.Range(1, 9) gives 1 to 8, so a regular hit has a 1 in 8
    /// chance of the die knockback, and the push always points away from the collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
            int random = Random.Range(1, 9);
            if (random == 1)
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
        // cau drains through hurt2 and TruNhiuMau.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
        // box, bay and kik always set die; bay and kik also launch the character away and upward.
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
    /// Runs on every physics step while overlapping. 'cau' rolls again each step, 'len' keeps
    /// launching upward at twice jumpHigh, and 'giu' keeps hurt1 set.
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
            int random = Random.Range(1, 9);
            if (random == 1)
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
