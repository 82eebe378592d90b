/*
 * Drives one networked fighter from on-screen button calls. The public methods set direction,
 * skill and jump state, and Update turns that state into movement, skill timers, health drain and
 * cooldown growth each frame. Trigger and collision callbacks set hurt, die and dinh from the tag
 * of what is touched, and Update clears them when their timers run out. Every frame Mauu redraws
 * the health bar on all peers, and the owning peer pushes its flags to every copy's Animator
 * through Aniim.
 */
using UnityEngine;
using System.Collections;

public class RakageHo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer counts up while att is set, and both reset once it passes MaxAttTimer, so
    /// MaxAttTimer is how long an attack lasts.
    /// </summary>
    public float attTimer, MaxAttTimer;
    public GameObject set;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1–t3 are set to 0 when their skill starts and count up in Update; demSkil1–3 time how long
    /// an active skill has run.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// hu1 and hu2 are how long the hurt1 and hurt2 drains last; ht1 and ht2 measure that time.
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
    /// c counts Left/Right presses for the double-tap dash, a times the window after the first
    /// press, and b is that window in seconds.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // MMa is found by the tag Mau at start, so any value assigned in the inspector is
        // replaced.
        MMa = GameObject.FindGameObjectWithTag("Mau");
       
    }

    // Update is called once per frame
    void Update()
    {
        // Horizontal position is kept within -8.4 to 8.4 before anything else this frame moves the
        // body.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        // Cooldowns do not advance until an object tagged ene exists; the search repeats every
        // frame while plaa is null.
        if(plaa==null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
             t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
       

        // While hoi is held, cooldowns gain an extra 2 × deltaTime, so with an opponent present
        // they fill three times as fast: 6 seconds of cooldown pass in 2.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owning peer sends its state. The ground value sent here is the one measured
        // last frame, because the overlap test below runs after the send.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Held direction moves the body only when it is not hurt, not against a wall in the air
        // (dinh) and not launched (die), so knockback velocity is left alone.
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

        // Double-tap dash: the first Left or Right press sets c to 1 and opens a 0.5-second
        // window, and a second press before a exceeds b makes c 2.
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
            // The dash sets horizontal speed to 15 × speed for one frame, for example 150 with
            // speed 10. On the next frame the movement block above sets it back to speed while the
            // button is held.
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







        // While sk1 lasts and the fighter is grounded, GiatSet is sent every frame, so each
        // grounded frame spawns another set object on all peers.
        if (sk1)
        {
            if (ground && GetComponent<NetworkView>().isMine)
            {
                GetComponent<NetworkView>().RPC("GiatSet", RPCMode.AllBuffered);
            }
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                // After 1.5 seconds skill 1 ends and gravityScale is set to 3.
                mybody.gravityScale = 3;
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

            // Skill 2 lasts one second. Left and Right are ignored during it, so the facing and
            // dash direction cannot change.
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

        // Skill 3 holds speed and jumpHigh at zero for three seconds, then sets them to the fixed
        // values 10 and 12.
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

        // hurt1 drains 1.5 health per second for hu1 seconds and cancels hoi meanwhile; with hu1 =
        // 2 that costs 3 health. When the time is up, die, hurt and hurt1 clear, and movement
        // returns.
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
        // hurt2 drains 2.5 per second for hu2 seconds. If both drains run at once they add up to 4
        // per second.
        if (hurt2)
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

    /// <summary>
    /// Scales the bar's x to the health fraction: mau 30 of MauMax 100 gives 0.3, and zero or
    /// negative health gives 0.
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
    /// Writes the sender's flags and absolute horizontal speed into the Animator, so every peer's
    /// copy plays the same animation.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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

    /// <summary>
    /// Turns to face left by setting x scale to -3 and holds L until Thooi. A press while hurt, die
    /// or chet still turns the fighter but does not count toward a dash.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }

    }
    /// <summary>
    /// If L and R are both set, Update applies R last, so R wins.
    /// </summary>
    public void Right()
    {
        if (!sk2 && !sk3)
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

    /// <summary>
    /// hoi is held until ThoiHoi or until a hurt drain clears it, and while it is set no skill can
    /// start.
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
    /// ground does not change inside this call, so a grounded press jumps once and only an airborne
    /// press uses up the single double jump.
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
    /// The attack lunges at a quarter of speed in the facing direction taken from the sign of x
    /// scale, for example 2.5 with speed 10.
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
    /// <summary>
    /// Does nothing while hurt, charging hoi or running skill 2 or 3. Otherwise it restarts the t1
    /// cooldown and runs the launch on every peer through SK1K.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
           
            GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
           
        }
            

    }

    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }

    /// <summary>
    /// Launches upward at 1.5 × jumpHigh (18 with jumpHigh 12). After 0.2 seconds it sets sk1,
    /// which also marks the skill active on peers that never called Skill1.
    /// </summary>
    IEnumerator SKK1()
    {
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh * 1.5f);
        yield return new WaitForSeconds(0.2f);
        sk1 = true;
    }

    [RPC]
    void GiatSet()
    {
        StartCoroutine(Giat());
    }
    /// <summary>
    /// The spawn uses ce's x but the y and z of the set prefab itself.
    /// </summary>
    IEnumerator Giat()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(set, new Vector3(ce.transform.position.x, set.transform.position.y, set.transform.position.z), Quaternion.identity);
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;

            GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
            
        }
    }

    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }

    /// <summary>
    /// After a 0.2-second windup the fighter dashes at four times speed in the facing direction, 40
    /// with speed 10.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Skill 3 sends no RPC, so other peers see it only through the sk3 flag carried by Aniim.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;


        }
            
    }
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Each tag sets its own drain, and every push points away from the touching object by
    /// comparing x positions. For danh and da, Random.Range(1, 9) returns 1–8, so 1 hit in 8 sets
    /// die and launches the fighter at (speed, jumpHigh); the rest give a flat push at half speed.
    /// bay and kik always launch, cau pushes, and box sets die without any push.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            AudiDau();
            hurt = true;
            hurt1 = true;
            int w = Random.Range(1, 9);
            if (w == 1)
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
            int w = Random.Range(1, 9);
            if (w == 1)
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
            hurt = true;
            hurt2 = true;
            die = true;

        }
        if(col.tag=="bay")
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
         
        if(col.tag == "kik")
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
    /// These flags are set again on every step of overlap, so the drain keeps running for as long
    /// as the overlap lasts. len lifts the fighter at 2 × jumpHigh each step until it leaves.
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
    /// dinh is true only while touching a wall off the ground, which stops held-direction movement
    /// in Update. Contact with any other collider clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && !ground)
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
