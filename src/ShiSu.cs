/*
 * Drives a 2D player character from button-style input calls and physics callbacks. Public methods
 * such as Left, Right, Thooi, JuMp, ATTACKK and Skill1 to Skill3 set flags and velocities or start
 * coroutines. Update then advances the timers that clear those flags, applies held movement and
 * checks the ground, and Aniim copies the flags into Animator parameters every frame. Trigger and
 * collision callbacks set the hurt, die and dinh flags that block movement, and the hurt timers in
 * Update clear them again. The sign of transform.localScale.x, set by Left and Right, is the
 * facing direction that attacks and spawned objects read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShiSu : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from components on the same GameObject, so both must be present before the
    /// first Update.
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags set by Right and Left and cleared together by Thooi; while they are
    /// set, Update keeps writing the horizontal velocity.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// The ground probe: a circle of radius 0.1 at ce's position, tested against the las layers.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Spawn point for the skill objects (lua, TryLu, Phon); they appear at its position and are
    /// mirrored to match facing.
    /// </summary>
    public Transform ban;
    public GameObject lua;
    public GameObject TryLu;
    public GameObject Phon;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed-time counters for the active skills; each resets to 0 when its skill ends and is
    /// held at 0 while the skill is off.
    /// </summary>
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
    /// <summary>
    /// hu1 and hu2 are the hurt durations in seconds compared against the private counters ht1 and
    /// ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    public bool hoi;
    public bool dinh;

    /// <summary>
    /// Double-tap dash state: Left and Right add to tapCount, and a second tap within tapWindow
    /// seconds of the first triggers a dash in Update.
    /// </summary>
    int tapCount;
    float tapTimer;
    float tapWindow = 0.5f;

    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // These counters always grow by deltaTime, and by three times deltaTime while hoi is set;
        // Skill1, Skill2 and Skill3 reset their own counter to 0.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // chet is only ever set here, never cleared in this class, once HealthPla.Mau drops below
        // zero.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }


        Aniim();


        // OverlapCircle returns the first collider found or null, and the implicit
        // Collider2D-to-bool conversion turns that into the grounded flag.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // Movement input is ignored while hurt, stuck on a wall (dinh) or in the die state; if L
        // and R are both set, R wins because it is written last.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        // Touching ground re-arms the air jump that JuMp uses.
        if (ground)
        {
            doubleJump = false;
        }


        // attTimer runs only while att is set, so the attack flag lasts just over MaxAttTimer
        // seconds.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        //skill




        if (tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if (tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }
        else if (tapCount >= 2)
        {
            // Dash: the horizontal speed is set to fifteen times speed for this one frame (speed
            // 10 gives 150), then the tap state resets.
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            tapTimer = 0;
            tapCount = 0;
        }

        // sk1 clears itself after 1.5 s.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // sk2 freezes movement and jumping for 1 s, then restores 10 and 12, or 5 and 0 if sk3 is
        // still active.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                if (!sk3)
                {
                    speed = 10;
                    jumpHigh = 12;
                }
                else
                {
                    speed = 5;
                    jumpHigh = 0;
                }


                demSkil2 = 0f;
                sk2 = false;
            }

        }
        else
        {
            demSkil2 = 0;
        }

        // This block runs after the sk2 block, so when both flags are set the frame ends with
        // speed 5, not 0. After 10 s the defaults 10 and 12 return.
        if (sk3)
        {
            speed = 5;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        //hurt
        if (hurt1)
        {
            hoi = false;

            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0f;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as the hurt1 branch but calls HealthPla.TruNhiuMau for hu2 seconds; whichever of
        // the two timers finishes first clears the shared hurt flag.
        if (hurt2)
        {
            hoi = false;

            HealthPla.TruNhiuMau();

            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0f;
                hurt = false;
                hurt2 = false;
            }
        }

    }
    /// <summary>
    /// Pushes the state flags to Animator parameters each frame; the speed parameter uses the
    /// absolute horizontal velocity, so both directions drive the same blend.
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

    public void Left()
    {
        // Turning and moving are ignored during sk2. Scale x of -3 faces left, and its sign is
        // what the attack and spawn code read.
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            // Taps are not counted while hurt, dying or after chet, so no dash can start then.
            if (!hurt && !die && !chet)
            {
                tapCount += 1;
            }
        }
    }
    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                tapCount += 1;
            }
        }

    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }

    /// <summary>
    /// On the ground the first branch jumps and the second is skipped because ground is true; in
    /// the air one extra jump is allowed until Update sees ground again.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Lunges forward at a quarter of speed in the facing direction (speed 10 gives 2.5).
    /// </summary>
    public void ATTACKK()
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
        // Needs to be grounded and not hurt, in sk2 or hoi; the projectile is spawned only when
        // sk3 is active.
        if (!hurt && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            if (sk3)
            {
                StartCoroutine(SKK1());
            }

        }

    }

    /// <summary>
    /// After 0.3 s spawns TryLu at ban and mirrors its x scale when the player faces left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(TryLu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }

    }

    public void Skill2()
    {
        // Picks the spawned effect by sk3: SKK2 with lua normally, SKK2K with Phon while sk3 is
        // active.
        if (!hurt && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            if (!sk3)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
            }


        }
    }
    /// <summary>
    /// Launches upward at 1.5 times jumpHigh (12 gives 18), then after 0.2 s spawns lua three times
    /// at ban. No yield separates the three blocks, so they run in the same frame.
    /// </summary>
    IEnumerator SKK2()
    {
        mybody.velocity = new Vector2(mybody.velocity.x, 1.5f * jumpHigh);
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0)
            {
                // Facing left, each copy gets a fixed z rotation of 25 degrees and a mirrored x
                // scale instead of the prefab's rotation.
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }

        }

        if (!die && !hurt)
        {

            GameObject BanC = Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0)
            {

                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }

        }
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }

        }

    }
    /// <summary>
    /// After 0.3 s spawns Phon at ban, mirrored when facing left.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(Phon, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    public void Skill3()
    {
        // Needs every other skill to be off as well as being grounded and not hurt or in hoi.
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }

    }

    /// <summary>
    /// Tags are checked with separate ifs, so one collider matches one branch. For danh, da and
    /// cau, Random.Range(1, 9) on ints gives 1 to 8, so roll == 1 is a 1 in 8 chance of the die
    /// state with a full knockback of (speed, jumpHigh); otherwise a flat push of speed / 2. The
    /// push points away from the collider: a player to its right is pushed to +x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
        // box sets the die state without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay and kik always set the die state with full knockback away from the collider; bay
        // uses the hurt1 timer and kik the hurt2 timer.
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
    /// Runs on every physics step while overlapping, so these flags are re-set continuously and the
    /// hurt timers restart right after they expire.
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
        // len launches straight up at twice jumpHigh on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;

            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // The 1 in 8 roll repeats on every physics step while inside a cau trigger, not once per
        // contact.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
    /// <summary>
    /// Each contact calls this separately, so with several contacts the last call in a step sets
    /// dinh. Touching a wall while airborne sets dinh, which stops movement input in Update.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh even if the player is still airborne.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
