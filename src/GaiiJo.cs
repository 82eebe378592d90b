/*
 * Drives a networked 2D fighter. Public methods called from input set action flags, Update turns
 * those flags into velocity, timers and health drain, and RPCs through the object's NetworkView
 * carry spawns and animation to every peer. Holding hoi for over two seconds turns on SS, which
 * changes what skills 1 to 3 do. SS lasts until ten seconds pass with no charging and no skill
 * active. The counters t1, t2 and t3 start at zero after each skill and grow three times faster
 * while hoi is held. Trigger contacts start hurt1 or hurt2, which drain mau over time and may
 * knock the body back.
 */
using UnityEngine;
using System.Collections;

public class GaiiJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Direction flags set by Left and Right and both cleared by Thooi. While either is set, Update
    /// reapplies the walking velocity every frame.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Refreshed each Update by an overlap test at ce. It gates jumps and skills, and it resets
    /// doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Charged state: set once St passes 2 seconds and cleared after HetS passes 10 seconds. It
    /// selects which version of skills 1 to 3 runs.
    /// </summary>
    public bool SS;

    public Transform ban;
    public Transform baan;
    public GameObject ruaa;
    public GameObject khoi;
    public GameObject satX;
    public GameObject satD;
    public GameObject Cop;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// St counts seconds of holding hoi and drops to 0 in any frame where hoi is off. HetS counts
    /// seconds spent in SS and is zeroed while hoi is held.
    /// </summary>
    public float St, HetS;
    /// <summary>
    /// Cooldown counters: zeroed when their skill starts and advanced every frame without a cap, so
    /// they keep growing past max1 to max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt is the combined flag read by movement, skills and the animator. hurt1 and hurt2 are the
    /// two damage kinds; they last hu1 and hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;

    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    /// <summary>
    /// die marks a knocked-down hit and falls with the hurt state that ends last. chet is set once
    /// mau reaches zero and is not cleared in this class.
    /// </summary>
    public bool die, chet;

    public float MauMax;
    public float mau;

    public bool hoi;

    public bool dinh;

    GameObject plaa;

    /// <summary>
    /// Bar object found by tag in Start. Mauu scales its x to the remaining fraction of MauMax.
    /// </summary>
    public GameObject MMa;

    /// <summary>
    /// Double-tap dash state: c counts qualifying Left and Right presses, a is the time since the
    /// first press, and b is the 0.5 second window.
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

        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the fighter between x = -8.4 and 8.4, whatever the physics step did.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;


        if (St > 2)
        {
            SS = true;
        }

        // Example: 10.1 seconds after SS begins, with nothing active, SS and HetS reset. If a
        // skill is still running, HetS keeps growing and the reset happens on the first frame
        // after the skill ends.
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS > 10&& hoi==false&& sk1==false&& sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
                
            }
        }

        // Holding hoi keeps SS alive by zeroing HetS and builds St toward the 2 second threshold.
        // The extra 2×deltaTime on top of the normal tick fills the counters three times as fast,
        // so a max of 6 is reached in 2 seconds.
        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;

            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }


        if (mau <= 0)
        {
            chet = true;
        }
        // Sent by every instance every frame. Mauu takes no arguments, so each peer redraws the
        // bar from its own copy's mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);

        // Only the owning instance broadcasts its animation state, so all peers show the owner's
        // flags and horizontal speed. This runs before ground is refreshed below, so the ground
        // value sent is last frame's.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }


      // A circle of radius 0.1 at ce, tested against layers las, decides whether the fighter is
      // standing on something.
      ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking is skipped while hurt, knocked down, or pinned to a wall in the air, so
        // knockback velocities set by the trigger handlers are not overwritten.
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


        // Landing restores the air jump that JuMp spends.
        if (ground == true)
        {
            doubleJump = false;
        }

        // att lasts MaxAttTimer seconds after ATTACKK, then clears itself and restarts attTimer.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        


        // Example: Right at 0 seconds makes c 1, and a starts counting. A second Right at 0.3
        // seconds makes c 2, so the next frame sets velocity to 15×speed once and resets both.
        // With no second press within 0.5 seconds, c drops back to 0.
        if (c == 1)
        {
            a = a + Time.deltaTime;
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

        // sk1 only drives the animation and lasts 1 second. Its counter is held at 0 while the
        // skill is off, so the next use starts fresh.
        if (sk1 ==true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else {demSkil1 = 0;}
        // While sk2 lasts, Random.Range(1, 6) returns 1 to 5 each frame, so there is a 1 in 5
        // chance per frame of spawning on every peer: satX normally, satD in SS. The count depends
        // on frame rate; at 60 frames per second the 1.5 seconds give about 18 spawns on average.
        if (sk2 == true)
        {
            if (SS == false)
            {
                int iu = Random.Range(1, 6);
                if (iu == 3)
                {
                    GetComponent<NetworkView>().RPC("SK22", RPCMode.All);
                }
            }
            else
            {
                int iu = Random.Range(1, 6);
                if (iu == 3)
                {
                    GetComponent<NetworkView>().RPC("SKK2", RPCMode.All);
                }
            }
 
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }


        }
        else { demSkil2 = 0; }

        // Normal skill 3 holds speed and jumpHigh at 0 for 1 second, then sets them to 10 and 12
        // rather than to earlier values. The SS version leaves them alone and lasts 2 seconds.
        if(sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (SS == false)
            {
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
                if (demSkil3 > 2)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else { demSkil3 = 0; }
        

        //Hurt
        if (hurt1 == true)
        {
            // hurt1 cancels charging every frame and drains 1.5 mau per second; with hu1 = 1 a hit
            // costs 1.5. On expiry, hurt and die stay on only if hurt2 is still running, so
            // overlapping hits keep the fighter stunned until both end.
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Same pattern for hurt2 at 2.5 per second over hu2 seconds; with hu2 = 2 a hit costs 5.
        if (hurt2 == true)
        {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Scales the bar's x to mau/MauMax, so 30 of 100 gives 0.3. Mau at or below zero shows an
    /// empty bar instead of a negative scale.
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
    /// Applies the owner's values to this copy's Animator. The parameter order must match the RPC
    /// call in Update.
    /// </summary>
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
    /// Faces left with a negative x scale, which ATTACKK and the spawn code read as the facing
    /// direction. Ignored during skill 3. A press while hurt, down or chet still sets L but does
    /// not count toward a dash.
    /// </summary>
    public void Left()
    {

        if (sk3 == false)
        {
            transform.localScale = new Vector3(-3.2f, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }


    }
    /// <summary>
    /// Mirror of Left, using a positive scale.
    /// </summary>
    public void Right()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(3.2f, 3, 1);
            R = true;

            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }


    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }



    /// <summary>
    /// hoi stays on until ThoiHoi is called or a hurt state clears it.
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
    /// Grounded, it jumps with jumpHigh; airborne with the air jump unused, it jumps and spends it.
    /// Both tests use ground from the last Update, and they need opposite values, so one call never
    /// does both.
    /// </summary>
    public void JuMp()
    {
        
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }
        if (ground == false&& doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Opens the attack window and lunges at a quarter of speed in the facing direction; speed 10
    /// gives 2.5.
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
    /// Needs ground and no hurt, charging or other skill. In SS it sets sk1 and resets t1 but sends
    /// no spawn RPC.
    /// </summary>
    public void Skill1()
    {
        
        if(hurt==false&&sk3==false&& sk2 == false && hoi == false &&ground == true)
        {
            t1 = 0;
            sk1 = true;
            if (SS == false)
            {
                GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
            }
        }
       
    }

    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1K());
    }

    /// <summary>
    /// Spawns khoi at once, then ruaa 0.3 seconds later at the fighter's position at that moment,
    /// mirrored when facing left. Arriving through an RPC, it runs on every peer.
    /// </summary>
    IEnumerator SKK1K()
    {
        
        Instantiate(khoi, transform.position, Quaternion.identity);

        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(ruaa, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float abc = BanC.transform.localScale.x;
            abc = -abc;
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1);
        }

    }



    /// <summary>
    /// Only arms sk2 and resets t2. The spawns come from the random rolls in Update.
    /// </summary>
    public void Skill2() {
        
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }


    }

    /// <summary>
    /// Spawns satX at ban's position and negates its x scale when the fighter faces left.
    /// </summary>
    [RPC]
    void SK22()
    {
        GameObject BanC = (GameObject)Instantiate(satX, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float abc = BanC.transform.localScale.x;
            abc = -abc;
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// As SK22, but spawns satD at baan.
    /// </summary>
    [RPC]
    void SKK2()
    {
        GameObject BanC = (GameObject)Instantiate(satD, baan.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float abc = BanC.transform.localScale.x;
            abc = -abc;
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// Without SS, the full guard applies and Cop is spawned. With SS, only ground is checked and
    /// the fighter dashes instead. Neither branch changes SS, so a single call runs at most one of
    /// them.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            if (SS == false)
            {
                t3 = 0;
                sk3 = true;
                GetComponent<NetworkView>().RPC("SK3K", RPCMode.All);

            }

        }

        if (SS == true&&ground == true)
        {

            t3 = 0;
            sk3 = true;
            GetComponent<NetworkView>().RPC("SK3KK", RPCMode.All);


        }
    }

    [RPC]
    void SK3K()
    {
        StartCoroutine(SKK3());
    }
    /// <summary>
    /// After 0.5 seconds, spawns Cop at ce's x but at the prefab's own y and z, so its height is
    /// fixed by the prefab.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject BanC = (GameObject)Instantiate(Cop, new Vector3(ce.transform.position.x, Cop.transform.position.y, Cop.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float abc = BanC.transform.localScale.x;
            abc = -abc;
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1);
        }


    }

    [RPC]
    void SK3KK()
    {
        StartCoroutine(SKK3K());
    }
    /// <summary>
    /// After 0.6 seconds, pushes the fighter at three times speed in the facing direction. The next
    /// frame's walking code replaces this while L or R is held.
    /// </summary>
    IEnumerator SKK3K()
    {

        yield return new WaitForSeconds(0.6f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, mybody.velocity.y);
        }
        else { mybody.velocity = new Vector2(-speed * 3, mybody.velocity.y); }

    }


    /// <summary>
    /// Plays this object's AudioSource on every peer that receives the call.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each tag sets hurt plus one damage kind. For danh and da, Random.Range(1, 9) gives 1 to 8,
    /// so one hit in eight sets die and launches the fighter away with speed and jumpHigh. Other
    /// hits push it sideways at half speed and zero its vertical speed. Being right of the collider
    /// sends it further right.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;
            int Dau = Random.Range(1, 9);
            if (Dau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }



        }

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int Dau = Random.Range(1, 9);
            if (Dau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }

        // cau always uses the half-speed push with the stronger hurt2 drain, with no knockdown
        // roll.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else { mybody.velocity = new Vector2(-speed / 2, 0); }
        }

        // box knocks the fighter down with hurt2 but leaves velocity unchanged.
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
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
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
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }

    }

    /// <summary>
    /// Runs every physics step while overlapping, so hurt1 or hurt2 is set again right after it
    /// expires and drain continues as long as contact lasts. len sets an upward velocity of twice
    /// jumpHigh each step.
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
            else { mybody.velocity = new Vector2(-speed / 2, 0); }
        }



    }

    /// <summary>
    /// dinh is true only while touching a wall in the air, which stops Update from steering into
    /// it. Any other contact clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;

        }
        else
        {
            dinh = false;

        }



    }

    /// <summary>
    /// Leaving a wall clears dinh even if no other contact reports afterward.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
