/*
 * Drives a networked 2D fighter from button calls and Unity callbacks. Input methods (Left, Right,
 * Thooi, JuMp, ATTACKK, Skill1-3, HoiSkil, ThoiHoi) only set flags or velocity. Update then
 * advances the timers that clear those flags, applies movement, charges and expires the SS state
 * and drains health while hit. Visible effects go through NetworkView RPCs to every peer: animator
 * parameters, the health bar, sounds and spawned skill objects. Trigger and collision callbacks
 * set the hurt and knock flags that Update later resolves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NaruAHo : MonoBehaviour
{

    /// <summary>
    /// Both components are fetched once in Start, so the GameObject must carry a Rigidbody2D and an
    /// Animator before Start runs.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Update overwrites this with 10 whenever Skill3 ends, so a value set in the Inspector lasts
    /// only until the first Skill3.
    /// </summary>
    public float speed; 
    public float jumpHigh;
    /// <summary>
    /// R and L are set by Right and Left and cleared only by Thooi; while either is set, Update
    /// rewrites the horizontal velocity every frame.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// Recomputed each frame from a 0.1-radius circle at ce tested against the layers in las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by the air jump in JuMp and cleared whenever ground is true, so it allows one extra jump
    /// per airborne stretch.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// Counts up while att is true; once it exceeds MaxAttTimer, Update resets it and clears att.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public bool SS; // Su trang thai chie
    public Transform soc; //Tao toc
    public Transform an; // tao con giun 1
    public Transform an1; //  Tao ra con giun 2
    public Transform ban; // Tao ra 1 banh
    public GameObject Coc; //day la 1 doi tuong con troc xoay
    public GameObject Rase; // con giun 1
    public GameObject Rase1; // con giun 2
    public GameObject Rase2; // con giun 3
    public GameObject bom; // wudi
    public GameObject khoiB; // khoi bien mat
    public GameObject khoiT; // khoi teleport
    /// <summary>
    /// Each skill flag stays true until its demSkil counter passes a limit in Update: 1.5 s for sk1
    /// and sk2, and 2 s or 10 s for sk3 depending on SS.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public  float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float St; //thoi gian su
    public float HetS; // phuc hoi su
    /// <summary>
    /// Reset to 0 when the matching skill is cast and increased in Update, by up to three times the
    /// frame time while hoi is held.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1; // trung danh
    public bool hurt2; // bi bom 
    /// <summary>
    /// hu1 and hu2 are how long, in seconds, the hurt1 and hurt2 states last before Update clears
    /// them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// Set by heavy hits; like hurt and dinh, it blocks the L/R velocity in Update and stops
    /// Left/Right from counting toward a dash.
    /// </summary>
    public bool die;
    /// <summary>
    /// Set once mau reaches 0; nothing in this class clears it.
    /// </summary>
    public bool chet;
    public float MauMax;
    public float mau;
    /// <summary>
    /// Held true between HoiSkil and ThoiHoi, and forced false by any damage tick in Update.
    /// </summary>
    public bool hoi;
    /// <summary>
    /// True while the body is pressed against a "wall" in the air; Update then skips the L/R
    /// velocity so the body does not stick to the wall.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Looked up by the "ene" tag each frame until found; until then the t1-t3 counters do not
    /// advance.
    /// </summary>
    GameObject plaa;
    /// <summary>
    /// Reassigned in Start from the object tagged "Mau", so an Inspector value is replaced.
    /// </summary>
    public GameObject MMa;
    /// <summary>
    /// c counts Left/Right presses; a is the time since the first press and b the window. Two
    /// presses within 0.5 s give a dash.
    /// </summary>
    int c = 0; // chay 
    float a  = 0;
    float b = 0.5f;

    // Use this for initialization
    void Start()
    {
        // Health starts full; the bar in Mauu is the ratio mau / MauMax, so MauMax must be
        // non-zero.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the x position within [-8.4, 8.4] by writing the transform directly, regardless of
        // the velocity set later this frame.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
        // St only grows while hoi is held and drops to 0 otherwise, so SS turns on after more than
        // 2 s of continuous charging.
        if (St > 2)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // SS ends after more than 10 s of accumulated time, but only when no skill is active
            // and hoi is not held; charging resets HetS to 0 every frame.
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }
        if (hoi == true)
        {
            HetS = 0;
            St += Time.deltaTime;
            // These add to the +1 per frame above, so with an "ene" object present, charging
            // advances the counters at triple rate.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }

        if(mau <= 0)
        {
            chet = true;
        }

        // Every instance sends this every frame to redraw the bar.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owning peer broadcasts the animator state, so each remote copy mirrors the
        // owner's flags; the speed value is sent as an absolute, non-negative number.
        if (GetComponent<NetworkView>().isMine == true)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }
        // Evaluated after the Aniim broadcast, so the ground value sent this frame comes from the
        // previous frame's check.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        if (hurt == false && dinh == false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);

            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }


        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // With one press, a runs until it passes b (0.5 s) and the count resets. A second press in
        // that window reaches c >= 2 and dashes at 15 times speed; with speed 10 that is 150 for
        // one frame.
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
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);

            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        if(sk1 == true)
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
        if(sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }else
        {
            demSkil2 = 0;
        }
        if(sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            // Without SS, Skill3 roots the character (speed and jump 0) for 2 s; with SS it allows
            // a slow walk at speed 5 for 10 s. Both paths restore the fixed values 10 and 12.
            if (SS == false)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 2f)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 10)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }else
        {
            demSkil3 = 0;
        }
        // Light hit: drains 1.5 health per second for hu1 seconds, so hu1 = 2 costs 3 health, then
        // clears hurt and the knock flag.
        if (hurt1 == true) // trung danh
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
        // Heavy hit: drains 2.5 per second for hu2 seconds, so hu2 = 2 costs 5 health.
        if (hurt2 == true) // bi bom
        {
            hoi = false;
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
    }
    [RPC]
    void Mauu()
    {
        // Scales only the x of the bar: mau 50 of MauMax 100 gives 0.5, and any non-positive
        // health gives an empty bar instead of a negative scale.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
            
        }else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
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
    /// Ignored while sk2 is active. The x scale of ±3 also serves as the facing direction, which
    /// ATTACKK and the spawn coroutines read to mirror their objects.
    /// </summary>
    public void Left()
    {
        if(sk2 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
            
        }
    }
    public void Right()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Stops only horizontal motion; it does not reset c, so a release and a quick press still
    /// count toward the dash.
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
    /// When grounded the first branch jumps and the second is skipped because ground is true; in
    /// the air one more jump is allowed until ground resets doubleJump.
    /// </summary>
    public void JuMp()
    {
        
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att for Update to time out, and nudges the body forward at a quarter of speed in the
    /// facing direction.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }

    }
    /// <summary>
    /// The normal cast needs ground and no other skill, hurt or hoi, and spawns the puff only
    /// outside SS. The second branch bypasses those checks while SS and sk3 are both active and
    /// throws the bomb instead.
    /// </summary>
    public void Skill1()
    {
        if(hurt == false && sk3 == false && sk2 == false && hoi == false )
        {
            if (ground)
            {
                t1 = 0;
                sk1 = true;
                if (SS == false)
                {
                    GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
                }
            }
        }
        if (SS == true && sk3 == true)
        {
            t1 = 0;
            sk1 = true;
            GetComponent<NetworkView>().RPC("SK1K1", RPCMode.All);
        }
    }
    [RPC]
    void SK1K()
    { 
        Instantiate(khoiB, transform.position, Quaternion.identity);
    }
    [RPC]
    void SK1K1()
    {
        StartCoroutine(SKK11());
    }
    /// <summary>
    /// The 0.2 s delay lets a hit landed meanwhile cancel the throw; the spawned object's x scale
    /// is negated when facing left.
    /// </summary>
    IEnumerator SKK11()
    {
        yield return new WaitForSeconds(0.2f);
        if(die == false && hurt == false)
        {
            GameObject BanC = (GameObject)Instantiate(bom, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Same gating as Skill1. Outside SS it teleports with khoiT and Coc; in SS it spawns the
    /// Rase1/Rase2 pair. The SS-plus-sk3 branch only marks sk2 active and spawns nothing.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            if (ground)
            {
                t2 = 0;
                sk2 = true;
                if (SS == false)
                {
                    GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
                }
                else
                {
                    GetComponent<NetworkView>().RPC("SK2K2", RPCMode.All);
                }
                
            }
        }
        if (SS == true && sk3 == true)
        {
            t2 = 0;
            sk2 = true;

        }
    }
    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// Each RPC runs this on every peer, so every peer creates its own local copy of the puff and
    /// the Coc object.
    /// </summary>
    IEnumerator SKK2()
    {
        Instantiate(khoiT, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Coc, transform.position, Quaternion.identity);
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
    IEnumerator SKK22()
    {
        yield return new WaitForSeconds(0.1f);
        // Uses the prefab's own z with the x and y of the an and an1 anchors, so the spawned
        // objects keep their depth ordering; the second spawns 0.1 s after the first.
        GameObject BanC = (GameObject)Instantiate(Rase1, new Vector3(an.transform.position.x, an.transform.position.y, Rase1.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC1 = (GameObject)Instantiate(Rase2, new Vector3(an1.transform.position.x, an1.transform.position.y, Rase2.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC1.transform.localScale.x;
            t = -t;
            BanC1.transform.localScale = new Vector3(t, BanC1.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Outside SS the cast spawns two khoiB puffs and then Rase at soc. In SS it needs only ground
    /// and sets sk3 without spawning, which then opens the bomb path in Skill1.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false)
        {
           
            if (ground)
            {
                t3 = 0;
                sk3 = true;
                GetComponent<NetworkView>().RPC("SK3K", RPCMode.All);
                
            }
        }
        if (SS == true)
        {
            if (ground)
            {
                t3 = 0;
                sk3 = true;
            }
        }
    }
    [RPC]
    void SK3K()
    {
        StartCoroutine(SKK3());
    }
    IEnumerator SKK3()
    {
        Instantiate(khoiB, transform.position, Quaternion.identity);
        Instantiate(khoiB, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Rase, soc.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only "danh" hits play the hit sound on all peers. Random.Range(1, 9) on ints yields 1 to
        // 8, so one hit in eight knocks the body up and away with die set; the rest push it back
        // at half speed.
        if(col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            int e = Random.Range(1, 9);
            if (e == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
            
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int e = Random.Range(1, 9);
            if (e == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        // Pushes away at half speed with no vertical lift and starts the heavier hurt2 drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }
        // Knocks down in place with no velocity change, unlike the other heavy hits.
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
    /// Runs every physics step while overlapping, so these hits keep renewing the hurt flags. "len"
    /// repeatedly sets the upward velocity to twice jumpHigh for as long as the overlap lasts.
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
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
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
    void OnCollisionStay2D(Collision2D col)
    {
        // Any stayed collision that is not an airborne wall contact, including a contact with
        // another object, clears dinh.
        if(col.gameObject.tag == "wall" && ground == false)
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
        // Clears dinh when leaving a wall, since OnCollisionStay2D stops running once contact
        // ends.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
