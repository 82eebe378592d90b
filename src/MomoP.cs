/*
 * Runs a computer-controlled fighter that picks a random object tagged "ene" as its target and
 * acts on timers and dice rolls. Update picks a new target when the current one is gone and
 * advances the skill cooldowns t1 to t3. After a 3 s start delay it calls Movve for random
 * walking, dashing, jumping and skills. It faces the target and attacks while a line cast from
 * stat to attt hits layers mas. Trigger callbacks set hurt flags by collider tag; Update then
 * drains the static HealthPla every frame until hu1 or hu2 seconds pass. Aniim mirrors the state
 * flags into the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomoP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Objects tagged "ene" to choose from; m is the index of the current target and only
    /// meaningful while the array is non-empty.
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
    /// t1 to t3 are seconds since each skill last started; a skill becomes available to Movve once
    /// its counter reaches max1 to max3 and is reset to 0 when it starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt halts movement and skills; hurt1 and hurt2 each own a timer, ht1 against hu1 and ht2
    /// against hu2, during which the light or heavy health drain runs every frame.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    /// <summary>
    /// die marks a knockdown and is cleared when a hurt timer expires; chet is set once
    /// HealthPla.Mau is zero or less and is not cleared anywhere in this class.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Movve is held back until demm passes 3 s.
    /// </summary>
    public float demm;
    /// <summary>
    /// hoi lasts until Hoii reaches the random hho picked in HoiSkil.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    /// <summary>
    /// a counts the dash cooldown up to b = 1.5 s; local ints named a in Update, Movve and the
    /// trigger handlers hide this field inside their blocks.
    /// </summary>
    private float a, b = 1.5f;

    int m;
    // Use this for initialization
    void Start()
    {
        demm = 0f;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // The integer Random.Range excludes the upper bound, giving an index from 0 to Length - 1;
        // zero or one object gives m = 0.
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
        // A destroyed target compares equal to null in Unity, which triggers a fresh search; with
        // no "ene" objects the array stays empty and facing is skipped.
        if ((plaa.Length == 0) || (plaa.Length > 0 && plaa[m] == null))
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
        // hoi adds 2 × deltaTime on top of the normal increase, so cooldowns refill three times as
        // fast: a max of 6 s is reached after 2 s of hoi.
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
        // The Animator is updated before ground is recomputed, so it shows last frame's ground
        // state.
        Aniim();
        // Mau is static and shared by every MomoP instance.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movement pauses while hurt, knocked down, dead, in skill 2 or in hoi, and before the
        // start delay ends.
        if (!hurt && demm > 3f && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }

        // The circle of radius 0.1 at ce counts as ground when any collider on layers las overlaps
        // it.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // One coroutine is started per frame, each setting the facing 0.5 s later, so the turn
        // toward the target lags by half a second; the sign of localScale.x is the facing used by
        // Movve and Attackk.
        if (plaa.Length > 0)
        {
            if (this.transform.position.x > plaa[m].transform.position.x)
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

        // sightAtt is recomputed only when not hurt and with no skill active; otherwise the
        // previous result is reused.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attacking requires chet to be false, and it cancels hoi.
        if (sightAtt && !chet)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        // While tele is set, Movve cannot dash again; it clears once a exceeds 1.5 s.
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // Skill 1 ends after 1.5 s.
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

        // Skill 2 freezes speed and jumpHigh at 0; after 2 s it restores the fixed 10 and 12,
        // replacing any inspector values. If skill 3 is active at the same time it lasts 3 s and
        // restores skill 3's 5 and 0.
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

        // Skill 3 holds speed 5 and jumpHigh 0 for 10 s; the roll of 1 to 9 gives a 1 in 9 chance
        // per frame of an extra attack when skills 1 and 2 are idle.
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
        // TruMau runs on every frame while hurt1 is set; new hits do not reset ht1, so they do not
        // extend the window.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Whichever timer finishes clears hurt and die, even while the other flag is still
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
    /// The sk2 check happens before the 0.5 s wait, so a turn started just before skill 2 still
    /// completes during it.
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
    /// Names must match the Animator's parameters; speed is the absolute x velocity, independent of
    /// facing.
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
    /// A roll from 1 to 149 each frame picks the action: 1 to 10 walk, 11 to 14 stop if grounded,
    /// 50 to 60 dash at five times speed when tele is clear, 80 jump, 83 start hoi if not
    /// attacking, and 20, 30 or 40 start a skill whose cooldown is ready; other values do nothing.
    /// At speed 10 a walk sets x velocity to 10 or -10 and a dash to 50 or -50.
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
            // x velocity is zeroed even when Skill1 or Skill3 declines, for example while
            // airborne.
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
    /// hho falls between 1 and 3.5 s, both ends included for float Random.Range.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches run and doubleJump becomes true; Update clears it again only
    /// while ground is detected, so a mid-air call lifts only if the flag is still clear, such as
    /// after stepping off an edge.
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
    /// Pushes at a quarter of speed toward the facing side and keeps y velocity; at speed 10 that
    /// is 2.5 or -2.5.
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
    /// Skill methods test state only; the cooldown test against max lives in Movve, and success
    /// resets the matching t.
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
    /// Allowed during skill 3, which makes Update use the 3 s skill 2 branch.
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
    /// Refused while skill 1 or skill 2 is active.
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
    /// Tags map to damage kinds: "danh", "da" and "bay" set hurt1 (light drain); "cau", "box" and
    /// "kik" set hurt2 (heavy drain). For "danh", "da" and "cau" a roll of 1 to 8 knocks down on 1
    /// and launches away from the collider at (speed, jumpHigh); otherwise the body slides away at
    /// speed / 2 with y set to 0. "bay" and "kik" always knock down and launch, while "box" knocks
    /// down in place.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // The sound plays only for "danh", through an AudioSource on this object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    // The launch uses current speed and jumpHigh, so while skill 2 has them at 0
                    // the body is not moved.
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
    /// Repeats on every physics step while overlapping: "giu" keeps the light drain active, "len"
    /// throws the body up at twice jumpHigh, "box" keeps the knockdown, and "cau" rolls for
    /// knockdown again each step.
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
