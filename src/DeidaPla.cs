/*
 * Moves a 2D character by random rolls rather than input. It picks a random object tagged "ene" as
 * its target, turns to face it after a half-second delay, and each frame rolls to walk, dash,
 * jump, stop or fire one of three skills gated by cooldowns. Update is the hub: it advances the
 * cooldowns t1–t3, runs the short skill, dash and hurt timers, and pushes every flag to the
 * Animator. It calls Movve only after a three-second start delay. Trigger callbacks set the hurt
 * and die flags and the knockback velocity, which Update then times out.
 */
using UnityEngine;
using System.Collections;

public class DeidaPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets tagged "ene"; m is the index of the one currently tracked for facing.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    // danh
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public Transform po;
    //skill
    public GameObject chyKu;
    public GameObject chymTo;
    public GameObject nhen;
    public GameObject bom;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Seconds since each skill was last used; they start at 0 in Start. Movve only chooses a skill
    /// once its counter reaches max1, max2 or max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    // hurt
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 set how long a hurt1 or hurt2 state lasts; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    // die
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-up delay counter: Movve is not called until it passes 3 seconds.
    /// </summary>
    public float demm;

    public bool hoi;
    /// <summary>
    /// Hoii counts seconds spent in hoi; hho is the length rolled by HoiSkil.
    /// </summary>
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    /// <summary>
    /// a counts time since the last dash, and b is the 1.5-second dash cooldown.
    /// </summary>
    private float a, b = 1.5f;

    private int m;
    void Start()
    {
        demm = 0;

        plaa = GameObject.FindGameObjectsWithTag("ene");
        // The integer Random.Range excludes its upper bound, so m is always a valid index from 0
        // to Length - 1. With one target or none, m stays 0.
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
        // Picks a new target when none existed or the chosen one has been destroyed. Unity's ==
        // null is true for destroyed objects, so a dead target is dropped at once.
        if ((plaa.Length == 0) || ((plaa.Length > 0) && (plaa[m] == null)))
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
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            // hoi ends once Hoii reaches the duration rolled by HoiSkil, for example 2.2 seconds.
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // While hoi is on, the counters grow at three times real time: one second of hoi adds
            // 3 seconds to each of t1–t3.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }

        // demm only grows until it passes the start-up gate below.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only when no hurt, death, sk2 or hoi state is active, so random moves never
        // override knockback.
        if ((hurt == false) && (demm > 3) && (chet == false) && (die == false) && (sk2 == false) && (hoi == false))
        {
            Movve();
        }
        // ground is true when any collider on layers las lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each sets the x scale after 0.5 seconds, so
        // facing follows the target half a second late. An x scale of -3 means facing left; later
        // code reads this sign to choose movement and projectile direction.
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
        // Touching the ground clears doubleJump, so Jumpp can jump again.
        if (ground == true)
        {
            doubleJump = false;
        }

        // The line of sight is only recast outside hurt and the skills. During them sightAtt keeps
        // its last value, except in sk3, which clears it every frame.
        if ((hurt == false) && (sk1 == false) && (sk2 == false) && (sk3 == false))
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Any collider on mask mas between stat and attt triggers an attack every frame and
        // cancels hoi.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        // Dash cooldown: while tele is on, Movve cannot dash, for 1.5 seconds.
        if (tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }


        // sk1 and sk2 each last 0.5 seconds, which leaves room for the 0.3-second spawn delay in
        // SKK1 and SKK2.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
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

            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // sk3 lasts 7 seconds with gravity off and y clamped between -4 and 0.5, which holds the
        // character in the air after the jump in Skill3. Random.Range(1, 10) gives 1–9, so about
        // one frame in nine calls Attackk, which spawns nhen during sk3.
        if (sk3 == true)
        {
            sightAtt = false;
            int sightAtts = Random.Range(1, 10);
            if (sightAtts == 3)
            {
                Attackk();
            }
            mybody.gravityScale = 0;
            transform.position = new Vector3(transform.position.x,
            Mathf.Clamp(transform.position.y, -4f, 0.5f), transform.position.z);
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7f)
            {
                // Gravity returns to a fixed 3, not to whatever it was before sk3.
                mybody.gravityScale = 3;
                demSkil3 = 0;
                sk3 = false;
            }
      }
        else
        {
            demSkil3 = 0;
        }
        // While hurt1 is on, HealthPla.TruMau is called every frame, not once per hit; after hu1
        // seconds, hurt, die and hurt1 clear. Both timers share hurt and die, so whichever hurt
        // timer ends first clears them.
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
        // Works like hurt1, but calls HealthPla.TruNhiuMau and uses hu2.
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

    /// <summary>
    /// XOOay1 faces left (x scale -3) and XOOay2 faces right (3), each after a 0.5-second wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }
    /// <summary>
    /// Sends the current flags and horizontal speed to the Animator every frame; the parameter
    /// names must match those in its controller.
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
        // One roll of 1–149 per frame; the branches test disjoint values, so at most one action
        // happens per frame. Walking (1–10) has a 10 in 149 chance and dashing (50–60) 11 in 149,
        // while each skill, the jump and hoi have 1 in 149.
        int Move = Random.Range(1, 150);
        if (hurt == false)
        {
            if ((Move >= 1) && (Move <= 10))
            {
                // A positive x scale means facing right, so speed is applied in the facing
                // direction.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // A dash moves at five times speed and starts the 1.5-second tele cooldown.
            if ((Move >= 50) && (Move <= 60) && tele == false)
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
            // Rolls of 11–14 stop horizontal motion, but only on the ground.
            if ((Move > 10) && (Move < 15) && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (Move == 80)
            {
                Jumpp();
            }
            if ((Move == 83) && (att == false))
            {
                HoiSkil();
            }
            // Skill1 and Skill3 are preceded by a horizontal stop; Skill2 keeps the current
            // velocity.
            if ((Move == 20) && (t1 >= max1))
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if ((Move == 30) && (t2 >= max2))
            {
                Skill2();
            }
            if ((Move == 40) && (t3 >= max3))
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    public void HoiSkil()
    {
        // The float Random.Range includes both ends, so hoi lasts between 1 and 3.5 seconds.
        hho = Random.Range(1, 3.5f);
        // While hoi is on, Movve is blocked, skills are refused and cooldowns run three times
        // faster; an attack or any hurt cancels it.
        hoi = true;
    }
    public void Jumpp()
    {
        // On the ground, both branches set the same upward speed and doubleJump becomes true. In
        // the air, a jump happens only while doubleJump is still false, for example after walking
        // off a ledge.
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

    public void Attackk()
    {
        // Outside sk3, an attack sets att and moves forward at a quarter of speed; during sk3,
        // each call spawns nhen at po instead.
        if (sk3 == false)
        {
            att = true;
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2((speed / 4), mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2((-speed / 4), mybody.velocity.y);
            }
        }
        else
        {
            Instantiate(nhen, po.transform.position, Quaternion.identity);
        }
    }

    public void Skill1()
    {
        // Skill1 is usable when not hurt, not in sk2 and not in hoi. The cooldown t1 restarts even
        // when sk3 turns the skill into a single bom.
        if ((hurt == false) && (sk2 == false) && (hoi == false))
        {
            t1 = 0;
            if (sk3 == false)
            {
                sk1 = true;
                StartCoroutine(SKK1());
            }
            else
            {
                StartCoroutine(SKK1K());
            }
        }
    }
    /// <summary>
    /// After 0.3 seconds, spawns three chyKu at the same point, ban. Facing is read at spawn time:
    /// when facing left, each copy's x scale is negated so it points left, and its z scale is
    /// forced to 1.
    /// </summary>
    private IEnumerator SKK1()
    {

        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(chyKu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float s = BanC.transform.localScale.x;
            s = -s;
            BanC.transform.localScale = new Vector3(s, BanC.transform.localScale.y, 1);
        }
        GameObject BanC1 = (GameObject)Instantiate(chyKu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float s = BanC1.transform.localScale.x;
            s = -s;
            BanC1.transform.localScale = new Vector3(s, BanC1.transform.localScale.y, 1);
        }
        GameObject BanC2 = (GameObject)Instantiate(chyKu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float s = BanC2.transform.localScale.x;
            s = -s;
            BanC2.transform.localScale = new Vector3(s, BanC2.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// During sk3, Skill1 spawns one bom at po after 0.3 seconds and does not set sk1.
    /// </summary>
    private IEnumerator SKK1K()
    {

        yield return new WaitForSeconds(0.3f);
        Instantiate(bom, po.transform.position, Quaternion.identity);
    }
    public void Skill2()
    {
        // Skill2 needs ground and no other skill; sk2 lasts 0.5 seconds and blocks Movve
        // meanwhile.
        if ((hurt == false) && (sk1 == false) && (sk3 == false) && (hoi == false) && (ground == true))
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns one chymTo at ban after 0.3 seconds, mirrored the same way as SKK1 when facing left.
    /// </summary>
    private IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(chymTo, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float s = BanC.transform.localScale.x;
            s = -s;
            BanC.transform.localScale = new Vector3(s, BanC.transform.localScale.y, 1);
        }
    }
   
    public void Skill3()
    {
        if ((hurt == false) && (sk1 == false) && (sk2 == false) && (hoi == false) && (ground == true))
        {
            t3 = 0;
            sk3 = true;
            // The jump lifts the character, and the next Update turns gravity off for sk3, so it
            // hangs in the air for the skill's 7 seconds.
            Jumpp();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The tag decides the kind of hit. "danh", "da" and "cau" roll a one-in-eight chance of
        // die, while "box", "bay" and "kik" always set die. In Update, hurt1 leads to TruMau and
        // hurt2 to TruNhiuMau every frame. Only "danh" plays the AudioSource.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1–8, so die happens one time in eight. This local chet
            // shadows the field chet, which stays unchanged. On die, the character is thrown away
            // from the collider with speed and jumpHigh; otherwise it is pushed away at half speed
            // with vertical velocity set to zero.
            int chet = Random.Range(1, 9);
            if (chet == 1)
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
            int chet = Random.Range(1, 9);
            if (chet == 1)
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
            int chet = Random.Range(1, 9);
            if (chet == 1)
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

        // "box" sets die without any knockback velocity.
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
    /// Runs on every physics step while the colliders overlap, so these hurt states keep being
    /// re-entered for as long as contact lasts.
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

        // "len" launches the character straight up at twice jumpHigh.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }


        // "cau" rolls the one-in-eight die chance again on every step of contact, so long contact
        // makes die very likely.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int chet = Random.Range(1, 9);
            if (chet == 1)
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
