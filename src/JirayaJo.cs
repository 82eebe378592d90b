/*
 * Runs one networked fighter: the public button methods set direction, jump, attack, charge and
 * skill flags, and Update turns those flags into velocity, timers and state changes every frame.
 * Trigger and collision callbacks set hurt, die and dinh, which Update then uses to drain mau and
 * to block steering. Holding hoi long enough sets SS, which changes what Skill2 and Skill3 do and
 * lets Skill1 start during skill 3. Every frame the mau bar RPC goes to all peers, and the owning
 * peer also sends its animator flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class JirayaJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags: Left and Right set them and only Thooi clears them, so Update keeps
    /// applying velocity while they stay true.
    /// </summary>
    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    //Skill
    public bool SS;
    public Transform ban;
    public GameObject khoiT;
    public GameObject dan;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// St counts seconds of unbroken hoi; HetS counts seconds SS has lasted without charging.
    /// </summary>
    public float St, HetS;
    /// <summary>
    /// Seconds since each skill was last started; the Skill methods reset them and Update grows
    /// them every frame.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Seconds a hurt1 or hurt2 drain lasts; ht1 and ht2 count toward these.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float MauMax, mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction presses for the double-tap dash, a times the window after the first
    /// press, and b is that window's length (0.5 s).
    /// </summary>
    int c;
    float a, b = 0.5f;
    // Use this for initialization
    void Start()
    {
        mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Looks the bar object up by tag, which replaces any inspector value.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
    // Update is called once per frame
    void Update()
    {
        // Keeps x inside -8.4..8.4 every frame, whatever the velocity.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        // St only passes 2 after more than 2 s of unbroken hoi, because any frame without hoi
        // zeroes it.
        if (St > 2)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // SS ends only after 10 s without charging and with no skill running; using a skill at
            // that point delays expiry until the skill ends.
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0;
            }
        }
        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;
            // Together with the base increment above, the skill timers run three times as fast
            // while charging: 1 s of holding adds 3 s.
            t1 += 2 * Time.deltaTime; t2 += 2 * Time.deltaTime; t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }
        if (mau <= 0)
        {
            chet = true;
        }
        // Mauu reads the receiving instance's own mau, so no value travels with the call.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner sends animator state, and every peer applies it in Aniim so remote
            // copies follow the owner; horizontal speed is sent as an absolute value.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet,
               Mathf.Abs(mybody.velocity.x), SS);
        }
        // The ground test runs after the animator RPC, so the ground flag sent above is the
        // previous frame's result.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Steering is skipped while hurt, dinh or die, so knockback velocity set by the trigger
        // handlers is not overwritten by a held direction.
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
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        #region Chay chay nhanh
        // After the first press c stays 1 for up to b seconds; without a second press it resets.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0; a = 0;
            }
        }
        else if (c >= 2)
        {
            // A second press inside the window gives one frame of 15x speed in the held direction
            // (speed 10 gives ±150), then the counter resets.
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
        #endregion
        #region Skill
        // Skills 1 and 2 each run 1.5 s and then clear their flag; the counter is zeroed whenever
        // the skill is idle.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0; sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0; sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            // Skill 3 lasts 3.5 s with gravity off, y held within -4..1, and speed and jumpHigh
            // zeroed, so the fighter cannot move or jump.
            mybody.gravityScale = 0;
            transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, -4, 1),
                transform.position.z);
            demSkil3 += Time.deltaTime;
            speed = 0; jumpHigh = 0;
            if (demSkil3 > 3.5f)
            {
                // Restores fixed values (gravity 3, speed 10, jumpHigh 12), not the ones held
                // before the skill.
                mybody.gravityScale = 3;
                speed = 10; jumpHigh = 12;
                demSkil3 = 0; sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        #endregion
        #region Bi trung dan
        // hurt1 cancels charging and drains 1.5 mau per second for hu1 seconds (hu1 = 2 costs
        // about 3 mau); when it ends it clears hurt and die.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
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
            // hurt2 drains faster, 2.5 per second, for hu2 seconds.
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
        #endregion
        
    }
    [RPC]
    void Mauu()
    {
        // The bar's x scale is mau / MauMax (30 / 100 gives 0.3); at or below zero it is pinned to
        // 0 rather than going negative.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh,bool chett, float sp, bool su)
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
        myanim.SetBool("SS", su);
    }
    /// <summary>
    /// Facing comes from the sign of localScale.x (±3), which ATTACKK and SKK2 read; input is
    /// ignored while sk2 runs, and presses count toward the dash only when not hurt, die or chet.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;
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
                c++;
            }
        }
    }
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
    /// On the ground this sets upward speed to jumpHigh; in the air it allows one more jump until
    /// Update sees ground again.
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
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0; sk1 = true;
        }
        // With SS active, skill 1 may also start during skill 3, bypassing the usual checks.
        if (SS && sk3)
        {
            t1 = 0; sk1 = true;
        }

    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground) {
            t2 = 0; sk2 = true;
            if (SS)
            {
                // This RPC runs the barrage coroutine on every peer.
                GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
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
        // Five waves 0.2 s apart, each spawning six dan at ban, gives up to 30 in about 1 s; a
        // wave is skipped if the fighter is hurt, die or chet when it comes due.
        for (int wave = 0; wave < 5; wave++)
        {
            yield return new WaitForSeconds(0.2f);
            if (!hurt && !die && !chet)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject BanC = (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float t = BanC.transform.localScale.x;
                        t = -t;
                        BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
                    }
                }
            }
        }
    }
    public void Skill3()
    {
        if(!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0; sk3 = true;
            // Without SS this spawns khoiT at the fighter; with SS it launches the fighter upward
            // at 12, and Update's zero gravity then holds it in the clamped height range.
            if (!SS)
            {
                Instantiate(khoiT, transform.position, Quaternion.identity);
            }
            else
            {
                mybody.velocity = new Vector2(0, 12);
            }
            
        }
        
    }
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true; hurt1 = true;
            // Random.Range with ints excludes the max, so he is 1..8 and the heavy hit happens 1
            // time in 8.
            int he = Random.Range(1, 9);
            if (he == 1)
            {
                die = true;
                // Knockback always points away from the collider: if the fighter's x is greater,
                // the push is +x.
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
                // Light hit: a half-speed horizontal push with vertical speed zeroed.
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
        // Same as danh, but without the hit sound.
        if (col.tag == "da")
        {
            hurt = true; hurt1 = true;
            int he = Random.Range(1, 9);
            if (he == 1)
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
        // cau uses the faster hurt2 drain and never sets die.
        if (col.tag == "cau")
        {
            hurt = true; hurt2 = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "box")
        {
            hurt = true; hurt2 = true; die = true;
        }

        if (col.tag == "bay")
        {
            hurt = true; hurt1 = true; die = true;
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
            hurt = true; hurt2 = true; die = true;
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
    /// This runs every physics step while overlapping, so the flags are set again after each drain
    /// ends and the drain lasts as long as the overlap does.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true; hurt2 = true; die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true; hurt1 = true;
        }
        if (col.tag == "len")
        {
            // len launches straight up at twice jumpHigh on every step inside it.
            hurt = true; hurt1 = true; die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true; hurt2 = true;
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

    /// <summary>
    /// Airborne contact with a wall sets dinh, which stops steering in Update; landing or leaving
    /// the wall clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
