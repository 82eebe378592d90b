/*
 * Runs a networked 2D fighter: movement, double jump, a double-tap dash, a charge mode and three
 * skills, timed hurt states and a health bar. `Left`, `Right`, `Thooi`, `JuMp`, `ATTACKK`,
 * `HoiSkil`, `ThoiHoi` and the `Skill` methods only set flags or velocities. `Update` advances
 * every timer and applies movement from those flags. Skill effects are spawned by legacy
 * `NetworkView` RPCs, so every client runs the same coroutine. Health and animator state are
 * pushed to all peers each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KisamJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held direction flags: `Left` and `Right` set them, and only `Thooi` clears both.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Charged mode: turns on after `St` passes 2 and switches each skill to its alternate RPC.
    /// </summary>
    public bool SS;
    public Transform dat;
    public Transform ban;
    public GameObject Nuocc;
    public GameObject CaNho;
    public GameObject NucAp;
    public GameObject CaDap;
    public GameObject NucLen;
    public GameObject CaTo;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// `St` counts seconds of continuous charging; `HetS` counts seconds spent in charged mode
    /// since charging last stopped.
    /// </summary>
    public float St;
    public float HetS;
    /// <summary>
    /// Cooldown clocks that grow with time and are zeroed when the matching skill fires;
    /// `max1`–`max3` are not read in this class.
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
    /// How long, in seconds, a light (`hurt1`) or heavy (`hurt2`) hurt state lasts before it clears
    /// itself.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// `die` marks a knockdown that ends with the hurt timer. `chet` is set once health reaches
    /// zero and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    public bool hoi;
    /// <summary>
    /// True while pressed against a wall in the air; it blocks held-direction movement.
    /// </summary>
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// Direction presses counted for the dash: `a` times the gap after the first press and `b` is
    /// the 0.5 s window for the second.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        // The health bar is the first object tagged "Mau1", so every instance of this class drives
        // that same bar.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
    void Update()
    {
        
        // Keeps the character horizontally within -8.4 to 8.4 regardless of velocity.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Example: charging for 2.1 s brings `St` above 2, so `SS` turns on. `St` resets to 0 the
        // moment charging stops, so the 2 s must be continuous.
        if (St > 2)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // Charged mode ends only after more than 10 s with no charging and no active skill.
            // Charging keeps `HetS` at 0, so the 10 s count restarts after each charge.
            if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0;
            }
        }
        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;
            // Added on top of the normal increments, so while charging the cooldowns run at three
            // times real speed.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }
        // `chet` only ever becomes true here; no code in this class resets health or `chet`.
        if (mau <= 0)
        {
            chet = true;
        }
        // Every instance, owned or not, asks all peers each frame to refresh the health bar from
        // its own `mau`.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owning peer broadcasts animator state, so remote copies show the owner's flags
        // rather than their own.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }

        

        // Grounded means any collider on layers `las` within 0.1 units of `ce`.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Held direction sets horizontal speed every frame unless hurt, pinned to a wall, or
        // knocked down. `R` is applied after `L`, so holding both moves right.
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
        // Landing re-arms the air jump that `JuMp` uses.
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer>MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // First direction press: if no second press arrives within `b` (0.5 s), the count and
        // timer reset.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a>b )
            {
                c = 0;
                a = 0;
            }
        }
        else
        if (c >= 2)
        {
            // A second press inside the window dashes at 15 times `speed` in the held direction.
            // With `speed` 10 that is 150 units/s for one frame, after which held movement sets
            // the speed back.
            if (L)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        if (sk1)
        {
            // Outside charged mode, skill 1 freezes run speed and jump height for its duration.
            if (!SS)
            {
                speed = 0;
                jumpHigh = 0;
            }
          
            demSkil1 += Time.deltaTime;
            // After 1.5 s skill 1 ends and restores speed to 10 and jump to 12. These fixed values
            // replace whatever `speed` and `jumpHigh` held before, in both modes.
            if (demSkil1 > 1.5)
            {
                demSkil1 = 0;
                speed = 10;
                jumpHigh = 12;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill 2 lasts 1 s. While it runs, `Left` and `Right` are ignored, so facing cannot
        // change.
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
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            // Skill 3 holds speed and jump at 0 every frame, charged or not, then restores 10 and
            // 12 after 1 s.
            speed = 0;
            jumpHigh = 0;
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

        // A light hurt drains 1.5 health per second and cancels charging. With `hu1` = 2 that
        // costs about 3 health before `hurt`, `die` and `hurt1` clear.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.50f*Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // A heavy hurt drains 2.5 health per second on its own clock `ht2`. If both hurt kinds run
        // at once, both drains apply and either ending clears `hurt`.
        if (hurt2)
        {
            hoi = false;
            mau -= 2.50f * Time.deltaTime;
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
    /// Scales the bar's x by the health fraction, floored at 0. Example: `mau` 30 of `MauMax` 100
    /// gives 0.3.
    /// </summary>
    [RPC]
    void Mauu()
    {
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
    /// The argument order must match the `Aniim` RPC call in `Update`, because values map to
    /// animator parameters by position.
    /// </summary>
    [RPC]
    void Aniim(bool gr,bool at, bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp,bool su)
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
    /// Facing is set through the x scale (±3), which the attack, dash and spawn code later read for
    /// direction.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            // Presses feed the dash counter only when not hurt, knocked down or dead, but they
            // still set the direction flag.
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
    /// <summary>
    /// Releasing movement clears both directions and stops horizontal motion at once.
    /// </summary>
    public void Thooi()
    {
        R = false; L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Starts charging; `Update` then builds `St`, speeds up cooldowns and blocks the three skills.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// A grounded jump does not use up `doubleJump`, so one more jump is allowed in the air until
    /// landing re-arms it.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground&&!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// The attack lunges a quarter of `speed` toward the facing side; `att` clears after
    /// `MaxAttTimer`.
    /// </summary>
    public void ATTACKK()
    {
        att = true;

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
    }

    public void Skill1()
    {
        // A skill starts only when on the ground, not hurt, not charging, and with no other skill
        // active. It does not check `t1`–`t3`, so cooldowns are not enforced here.
        if (!hurt && !sk3 && !sk2&&!hoi&&ground)
        {
            t1 = 0;
            sk1 = true;

            // `AllBuffered` also buffers the call for peers that connect later, so they replay the
            // skill effect when they join.
            if (!SS)
            {
                GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
            }
            else { GetComponent<NetworkView>().RPC("SK1K1", RPCMode.AllBuffered); }
        }
    }
    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1K());
    }
    /// <summary>
    /// After 0.3 s, spawns `NucLen` at the ground-check point.
    /// </summary>
    IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(NucLen, ce.transform.position, Quaternion.identity);
        // Mirrors the spawned effect by negating its x scale when the caster faces left. The spawn
        // and mirror code below repeat this step.
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    [RPC]
    void SK1K1()
    {
        StartCoroutine(SKK11());
    }
    /// <summary>
    /// The charged skill 1 spawns up to five `CaNho` at the body, 0.2 s apart. Each spawn is
    /// skipped if the caster is hurt or knocked down at that moment, so a hit can cut the volley
    /// short.
    /// </summary>
    IEnumerator SKK11()
    {
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
    }
    public void Skill2()
    {
        if (!hurt &&!sk3&&!sk1&&!hoi&&ground)
        {
            t2 = 0;
            sk2 = true;

            if (!SS)
            {
                GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
            }
            else { GetComponent<NetworkView>().RPC("SK2K2", RPCMode.AllBuffered); }
        }
    }
    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// `Nuocc` appears at its prefab's own position, not near the caster. `NucAp` follows 0.2 s
    /// later at `dat`.
    /// </summary>
    IEnumerator SKK2()
    {
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(NucAp, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
      
    }
    [RPC]
    void SK2K2()
    {
        StartCoroutine(SKK22());
    }
    /// <summary>
    /// The charged skill 2 is a dash at three times `speed` toward the facing side after 0.2 s,
    /// with no spawned object.
    /// </summary>
    IEnumerator SKK22()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, mybody.velocity.y);
        }
    }

    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2&&!hoi&&ground)
        {
            t3 = 0;
            sk3 = true;

            if (!SS)
            {
                GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);
            }
            else { GetComponent<NetworkView>().RPC("SK3KK", RPCMode.AllBuffered); }
        }

    }
    [RPC]
    void SK3K()
    {
        StartCoroutine(SKK3());
    }
    /// <summary>
    /// `CaDap` takes x and y from `dat` but keeps its prefab's z depth.
    /// </summary>
    IEnumerator SKK3()
    {
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaDap, new Vector3(dat.transform.position.x, dat.transform.position.y, CaDap.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    [RPC]
    void SK3KK()
    {
        StartCoroutine(SKK3K());
    }
    /// <summary>
    /// `CaTo` is placed at the caster's x but at the prefab's own height and depth.
    /// </summary>
    IEnumerator SKK3K()
    {
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaTo, new Vector3(transform.position.x, CaTo.transform.position.y, CaTo.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Plays this object's `AudioSource`; it is called by RPC so the hit sound is heard on every
    /// peer.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each tag sets its own mix of hurt kind, knockdown and knockback. Knockback always pushes
    /// away from the other collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            // `Random.Range(1, 9)` with ints returns 1–8, so one hit in eight knocks down with a
            // launch of (`speed`, `jumpHigh`).
            int rangeKK = Random.Range(1, 9);
            if (rangeKK == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                // A normal hit slides the character at half speed with no vertical motion. With
                // `speed` 10 that is 5 units/s away from the collider.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
            
        }
        // Handled like "danh" except that no hit sound is played.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rangeKK = Random.Range(1, 9);
            if (rangeKK == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                    mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }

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
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        // A "box" trigger knocks down with a heavy hurt but leaves velocity unchanged.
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
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }
        if (col.tag =="kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }
    }
    /// <summary>
    /// These tags reapply their effects on every physics step of contact, so the hurt timers keep
    /// restarting their effect while overlapping.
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
        // Touching "len" knocks down and launches straight up at twice `jumpHigh` for as long as
        // the overlap lasts.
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
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed/2, 0);
        }
    }

    /// <summary>
    /// Any collision other than a wall contact while airborne clears `dinh`, including ground
    /// contact reported in the same step.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
       if (col.gameObject.tag =="wall" && !ground)
        {
            dinh = true;
        }
       else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall always releases the pin, even if still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag =="wall")
        {
            dinh = false;
        }
    }
}
