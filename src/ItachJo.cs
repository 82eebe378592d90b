/*
 * Drives one networked 2D fighter. Input methods only set flags or velocities, and Update turns
 * the flags into movement, timers and health drain each frame. Skills, attacks and hurt states are
 * time-boxed: Update clears each flag once its own counter passes a limit. Trigger and collision
 * callbacks set hurt flags and knockback from tagged colliders. State reaches peers through
 * NetworkView RPCs: the owner sends animator parameters, every instance sends the health-bar
 * update each frame, and skill effects run on all peers by RPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItachJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. Left and Right set them, and only Thooi clears them, so both can be
    /// true at once.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground-check point for the OverlapCircle test. Its AudioSource is also played by the dash
    /// skill.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject kunai;
    //skill2
    public GameObject Mane;
    public GameObject Cau;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed time of the active skill. Each counter is reset to zero whenever its skill flag is
    /// off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last triggered. Skill1, Skill2 and Skill3 reset their own
    /// counter to zero.
    /// </summary>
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
    /// Durations in seconds of the hurt1 and hurt2 states, measured by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left/Right presses, a times the gap after the first press, and b is the 0.5-second
    /// window for a double tap.
    /// </summary>
    int c; float a; float b = 0.5f;
    // Use this for initialization
    void Start()
    {
        // Health starts full and the skill timers start at zero when the scene loads.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // Both components must be on this GameObject. mybody is used from Update and the input
        // methods, and myanim from Aniim.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        // A tag lookup returns a single object, so every instance resolves MMa to the same tagged
        // object.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        //giu nhan vat trong map
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        // While hoi is set, each timer gains three times deltaTime in total. A 0.1-second frame
        // adds 0.3 instead of 0.1.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            t1 += Time.deltaTime * 2;
            t2 += Time.deltaTime * 2;
            t3 += Time.deltaTime * 2;
        }

        // Nothing in this class sets chet back to false, so it stays set for the rest of this
        // object's life.
        if (mau <= 0)
        {
            chet = true;
        }
        // Every instance broadcasts this each frame, not only the owner, so peers receive repeated
        // health-bar refreshes.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            // ground is recomputed only after this call, so the animator receives the previous
            // frame's ground value.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3,hurt,die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        // A 0.1-unit circle at ce counts as grounded if it touches any collider on the las layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking is ignored while hurt, pinned to a wall in the air, knocked down, or dead.
        if (!hurt && !dinh && !die && !chet)
        {
            // R is applied after L, so when both flags are set the character moves right.
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        // Landing re-arms the air jump that JuMp uses.
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            // Attack lasts until attTimer exceeds MaxAttTimer, then the flag drops and the timer
            // restarts at zero.
            if(attTimer> MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Double-tap dash. For example, pressing Right twice within 0.5 seconds makes c = 2, and
        // the next frame sets x velocity to 15 × speed (150 at speed 10). A single press expires
        // after b seconds.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // sk1 lasts just over 1.5 seconds and sk2 just over 1 second. The else branches keep each
        // counter at zero, so the next use starts fresh.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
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
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;

        }

        // For about 10 seconds speed is 5 and jumpHigh is 0, so JuMp gives no lift. Afterwards
        // both are set to the fixed values 10 and 12, whatever the Inspector held.
        if (sk3)
        {
            speed = 5;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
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

        // hurt1 cancels hoi and drains 1.5 health per second for hu1 seconds. For example, hu1 = 2
        // costs about 3 health. Clearing hurt here also ends a hurt2 that is still running.
        if (hurt1)
        {
            hoi = false;
            mau -= Time.deltaTime * 1.5f;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as hurt1 but drains 2.5 per second for hu2 seconds.
        if (hurt2)
        {
            hoi = false;
            mau -= Time.deltaTime * 2.5f;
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
    [RPC]
    void Mauu()
    {
        // The bar's x scale is the health fraction. For example, mau 30 of MauMax 100 gives 0.3.
        // Negative health is clamped to an empty bar.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    /// <summary>
    /// Runs on every peer with the owner's values, so remote copies animate like the owner. sp is
    /// the absolute horizontal speed, so facing does not change it.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s,bool hurtt,bool diee,bool hhoh, bool chett, float sp)
    {
            myanim.SetBool("ground", gr);
            myanim.SetBool("att", at);
            myanim.SetBool("skil1", s1s);
            myanim.SetBool("skil2", s2s);
            myanim.SetBool("skil3", s3s);
            myanim.SetBool("hurt", hurtt);
            myanim.SetBool("die", diee);
            myanim.SetBool("hoi", hhoh);
            myanim.SetBool("chet", chett);
            myanim.SetFloat("speed", sp);
        
        
    }

    public void Left()
    {
        // Ignored during the dash skill. The ±3 x scale sets facing, which ATTACKK and the skill
        // spawns read.
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            // Presses while hurt, die or chet don't count toward the double-tap dash.
            if (!hurt && !die && !chet)
            {
                c += 1;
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
                c += 1;
            }
        }
    }
    public void Thooi()
    {
        // Clears both held directions and stops horizontal motion, keeping vertical velocity.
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
    public void JuMp()
    {
        // When grounded, only the first branch can run. In the air, one extra jump is allowed
        // until Update sees ground again.
        if (ground && !chet)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump && !chet)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

    }
    public void ATTACKK()
    {
        if (chet) return;
        att = true;
        // Lunges a quarter of speed in the facing direction. att is then timed out by Update.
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
        if (!hurt && !sk2 && !hoi && !chet)
        {
            // Resets t1 and picks the variant by sk3: kunai during normal play, or a Cau spawn
            // while sk3 is active. Effects run on all peers.
            t1 = 0;
            sk1 = true;
            if (!sk3)
            {
                GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
            }
            else
            {
                GetComponent<NetworkView>().RPC("SK1KK", RPCMode.All);
            }

        }
    }
    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    IEnumerator SKK1()
    {


        // After 0.3 seconds, five kunai spawn at ban with identity rotation. Each is mirrored on x
        // when the character faces left.
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC.transform.localScale.x;
            thiTh = -thiTh;
            BanC.transform.localScale = new Vector3(thiTh, BanC.transform.localScale.y, 1);
        }
        GameObject BanC1 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC1.transform.localScale.x;
            thiTh = -thiTh;
            BanC1.transform.localScale = new Vector3(thiTh, BanC1.transform.localScale.y, 1);
        }
        GameObject BanC2 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC2.transform.localScale.x;
            thiTh = -thiTh;
            BanC2.transform.localScale = new Vector3(thiTh, BanC2.transform.localScale.y, 1);
        }
        GameObject BanC3 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC3.transform.localScale.x;
            thiTh = -thiTh;
            BanC3.transform.localScale = new Vector3(thiTh, BanC3.transform.localScale.y, 1);
        }
        GameObject BanC4 = Instantiate(kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC4.transform.localScale.x;
            thiTh = -thiTh;
            BanC4.transform.localScale = new Vector3(thiTh, BanC4.transform.localScale.y, 1);
        }

    }

    [RPC]
    void SK1KK()
    {
        StartCoroutine(SKK1K());
    }
    /// <summary>
    /// Like SKK1, but spawns a single Cau at ban.
    /// </summary>
    IEnumerator SKK1K()
    {


        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(Cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC.transform.localScale.x;
            thiTh = -thiTh;
            BanC.transform.localScale = new Vector3(thiTh, BanC.transform.localScale.y, 1);
        }

    }

    public void Skill2()
    {
        // Blocked while sk1 runs, and Skill1 is blocked while sk2 runs, so the two never overlap.
        if (!hurt && !sk1 && !hoi && !chet)
        {
            t2 = 0;
            sk2 = true;
            if (!sk3)
            {
                GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
            }
            else
            {
                GetComponent<NetworkView>().RPC("SK2KK", RPCMode.All);
            }
        }
    }

    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    IEnumerator SKK2()
    {
        // Plays the sound on ce's AudioSource, then after 0.3 seconds dashes at 4 × speed in the
        // facing direction. Left/Right can't turn the character during sk2.
        ce.gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }

    }

    [RPC]
    void SK2KK()
    {
        StartCoroutine(SKK2K());
    }
    IEnumerator SKK2K()
    {


        yield return new WaitForSeconds(0.3f);
        // Mane spawns at the character's own position, not at ban.
        GameObject BanC = Instantiate(Mane, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float thiTh = BanC.transform.localScale.x;
            thiTh = -thiTh;
            BanC.transform.localScale = new Vector3(thiTh, BanC.transform.localScale.y, 1);
        }
    }

    public void Skill3()
    {
        // Needs no other skill, hurt or hoi active. Update then runs the 10-second sk3 mode,
        // during which Skill1 and Skill2 send their alternate RPCs.
        if (!hurt && !sk1 && !sk2 && !hoi && !chet)
        {
            t3 = 0;
            sk3 = true;
        }

    }

    [RPC]
    void AudiDau()
    {
        // Plays this object's own AudioSource on every peer.
        GetComponent<AudioSource>().Play();
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so t is 1 to 8, giving a 1-in-8
            // chance of a launch.
            int t = Random.Range(1, 9);
            if (t == 1)
            {
                die = true;

                // Pushes away from the collider. For example, a player at x = 2 hit from x = 0
                // moves right. A launch uses full speed and jumpHigh, and a normal hit uses half
                // speed with vertical motion stopped.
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
        // Same reaction as danh but without the hit sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int t = Random.Range(1, 9);
            if (t == 1)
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
        // Always a half-speed push with no launch, using the faster hurt2 drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Sets the launched state with the hurt2 drain, but applies no velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // Always launches, using the hurt1 drain.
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
        // Always launches, using the hurt2 drain. During sk3 jumpHigh is 0, so the launch has no
        // vertical lift.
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

    private void OnTriggerStay2D(Collider2D col)
    {

        // Stay callbacks repeat every physics step while overlapping, so these states are re-armed
        // and outlast hu1 or hu2 as long as the contact lasts.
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
            // Keeps setting upward velocity to twice jumpHigh while inside; for example, 24 at
            // jumpHigh 12.
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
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
    private void OnCollisionStay2D(Collision2D col)
    {
        // Each staying contact overwrites dinh, so a non-wall contact in the same step can clear
        // it. While dinh is set, walking is blocked in Update.
        if (col.gameObject.tag == "wall"  && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
        
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        // Leaving a wall always releases the pin, even if the last stay callback came from another
        // contact.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }


}
