/*
 * Runs a computer-controlled fighter that picks a random object tagged "pla" as its target and
 * acts on timers and dice rolls. Update picks a new target when the current one is gone and
 * advances the skill cooldowns t1 to t3. After a 3 s start delay it calls Movve for random
 * walking, dashing, jumping and skills. It turns to face the target and casts a line from stat to
 * attt to decide whether to attack. Trigger callbacks set hurt flags by collider tag; Update then
 * drains the static HealthEne every frame until hu1 or hu2 seconds pass. Aniim copies the flags
 * into the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomoE : MonoBehaviour
{
private Rigidbody2D mybody;
private Animator myanim;
 /// <summary>
 /// Candidate targets; m indexes the current one and is only meaningful while plaa is non-empty.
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
    public float attTimer, MaxAttTimer;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 count seconds since each skill last started; Movve picks a skill only once its
    /// counter reaches max1 to max3, and starting it resets the counter to 0.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt blocks movement and skills; hurt1 and hurt2 each run a timer, ht1 against hu1 and ht2
    /// against hu2, that calls the light or heavy health drain every frame.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    /// <summary>
    /// die marks a knockdown and is cleared when a hurt timer ends; chet is set once HealthEne.Mau
    /// reaches zero, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Start delay: Movve is not called until demm passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// While hoi is set, Hoii counts up toward the random duration hho chosen in HoiSkil.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    /// <summary>
    /// a times the dash cooldown, which ends after b = 1.5 s; local int variables named a in
    /// Update, Movve and the trigger methods hide this field inside their blocks.
    /// </summary>
    private float a, b = 1.5f;

    int m;
    // Use this for initialization
    void Start()
    {
        demm = 0f;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Integer Random.Range excludes its upper bound, so m lands in 0 to Length - 1; with one
        // or zero objects m is 0.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Picks a new target when none was found or the chosen one has been destroyed, since a
        // destroyed Unity object compares equal to null; while none exist, plaa stays empty and
        // the facing code below is skipped.
        if ((plaa.Length == 0)||(plaa.Length>0 && plaa[m] == null))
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

        // During hoi the cooldowns gain an extra 2 × deltaTime, tripling their rate: at deltaTime
        // 0.02 each t rises by 0.06 per frame, so a 3 s cooldown refills in 1 s.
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
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }
        // Aniim runs before ground is recomputed below, so the Animator receives the previous
        // frame's ground value.
        Aniim();
        // Mau is static, so every MomoE instance reads the same value.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random movement waits for the start delay and pauses while hurt, knocked down, dead, in
        // skill 2 or in hoi.
        if (!hurt && demm > 3f && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }

        // OverlapCircle returns a collider or null; the bool is true when anything on layers las
        // lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame, and each flips the sprite after 0.5 s, so facing
        // follows the target with half a second of lag; Movve and Attackk read the sign of
        // localScale.x as the facing direction.
        if (plaa.Length > 0 && this.transform.position.x > plaa[m].transform.position.x)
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

        // The line cast only refreshes when not hurt and with no skill active, so sightAtt keeps
        // its last value in those states.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While sightAtt holds, Attackk runs every frame and cancels hoi; chet is not checked
        // here.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        // tele blocks another dash until a exceeds b.
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // Skill 1 lasts 1.5 s.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }

        // Skill 2 sets speed and jumpHigh to 0, then after 2 s restores the fixed values 10 and
        // 12, replacing any inspector values; if skill 3 is also running it waits 3 s and restores
        // skill 3's 5 and 0 instead.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (!sk3)
            {
                if (demSkil2 > 2f)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                if (demSkil2 > 3f)
                {
                    speed = 5;
                    jumpHigh = 0;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 = 0f;
        }

        // Skill 3 runs for 10 s at speed 5 with no jump; Random.Range(1, 10) yields 1 to 9, so
        // each frame has a 1 in 9 chance of an extra Attackk.
        if (sk3)
        {
            speed = 5;
            jumpHigh = 0;
            int a = Random.Range(1, 10);
            if (a == 3 && !sk1 && !sk2)
            {
                Attackk();
            }

            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }
        // TruMau is called once per frame for as long as hurt1 stays set; ht1 is not reset by new
        // hits, so a repeated hit does not lengthen the window.
        if (hurt1)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Either timer ending clears hurt and die, even if the other hurt flag is still
                // set.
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
    /// sk2 is checked before the wait, not after, so a flip queued just before skill 2 still lands
    /// during it.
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

    /// <summary>
    /// The parameter names must match those in the Animator; speed gets the absolute x velocity, so
    /// it is the same for both facings.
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
    /// One roll in 1 to 149 per frame: 1 to 10 walks at speed toward the facing side, 11 to 14
    /// stops when grounded, 50 to 60 dashes at 5 × speed if the dash cooldown is clear, 80 jumps,
    /// 83 starts hoi unless attacking, and 20, 30 and 40 start skills 1 to 3 once their cooldowns
    /// are ready. Other rolls do nothing. With speed 10 a dash sets x velocity to 50 or -50.
    /// </summary>
    void Movve()
    {
        int a = Random.Range(1, 150);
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

            if (a >= 50 && a <= 60)
            {
                if (transform.localScale.x > 0)
                {
                    if (!tele)
                    {
                        mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                        tele = true;
                    }
                }
                else
                {
                    if (!tele)
                    {
                        mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                        tele = true;
                    }
                }
            }

            if (a > 10 && a < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }

            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 83)
            {
                if (!att)
                {
                    HoiSkil();
                }
            }
            // Horizontal motion is halted even if Skill1 or Skill3 then declines, for example
            // while airborne.
            if (a == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (a == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (a == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// Float Random.Range includes both ends, so hoi lasts between 1 and 3.5 s.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// A grounded call also uses up doubleJump. Update clears it on any frame where ground is
    /// detected, so an airborne call lifts only if the flag is still clear, as after walking off a
    /// ledge.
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
    /// Sets the attack flag and replaces x velocity with a quarter of speed toward the facing side,
    /// keeping y.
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
    /// The Skill methods check state but not cooldown; Movve checks t against max before calling
    /// them, and a successful start resets the cooldown.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Skill 2 may start while skill 3 runs, which selects the 3 s branch in Update.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    /// <summary>
    /// Skill 3 cannot start while skill 1 or skill 2 runs.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each tag sets hurt plus hurt1 for the light drain or hurt2 for the heavy one. For "danh",
    /// "da" and "cau", Random.Range(1, 9) gives 1 to 8, so 1 hit in 8 also sets die and launches
    /// the body away from the collider at (speed, jumpHigh); other hits push it away at speed / 2
    /// with y velocity 0. "box" knocks down without moving the body, while "bay" and "kik" always
    /// knock down and launch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only "danh" plays a sound, and it needs an AudioSource on this object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    // Knockback uses the current speed and jumpHigh, so during skill 2 both are 0
                    // and nothing moves; with speed 10 the ordinary push is 5 or -5.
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
    /// Runs on every physics step of contact: "giu" keeps hurt1 set so the drain continues, "len"
    /// launches upward at twice jumpHigh again and again, "box" holds the knockdown, and "cau"
    /// rolls the 1 in 8 knockdown again on each step.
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
