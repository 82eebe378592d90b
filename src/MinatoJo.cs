/*
 * Runs one networked fighter whose flags are set by public input methods and trigger callbacks,
 * then applied and timed out by Update. Update moves the fighter, runs the double-tap dash, counts
 * skill durations and drains health. Each frame it also asks every machine to redraw the bar
 * tagged "Mau1", and on the owning machine it sends animator parameters. The hurt, hurt1, hurt2
 * and die flags, shared between the hit handlers and Update, block movement and skills until hu1
 * or hu2 seconds have passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinatoJo : MonoBehaviour
{

    private Rigidbody2D mybody;   // cac component
    private Animator myanim;

    public float speed;   //cac bien quan trong
    public float jumpHigh;

    /// <summary>
    /// Direction flags held from Left or Right until Thooi clears them; Update applies them every
    /// frame.
    /// </summary>
    bool R;         // nut cho mobile
    bool L;

    /// <summary>
    /// Set each Update from a radius-0.1 overlap circle at ce on layers las; landing resets
    /// doubleJump.
    /// </summary>
    public bool ground;    // jump
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// att stays set until attTimer exceeds MaxAttTimer.
    /// </summary>
    public bool att;      // đánh
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Where and what Skill2 spawns after its 0.2 s delay.
    /// </summary>
    public Transform ba;    //sk2
    public GameObject coc;

    public bool sk1;        // cac skill
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Per-skill elapsed time. Update ends the skills after 1.7 s, 1 s and 3 s, and resets each
    /// counter to 0 whenever its skill is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Zeroed by the matching Skill call and counting up with time; DK24_24 shows a skill's
    /// indicator once tN reaches maxN.
    /// </summary>
    public float t1;   // thoi gian cooldon
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks input. hurt1 and hurt2 drain health at 1.5 and 2.5 per second for hu1 and hu2
    /// seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;      // cac trang thai khi bi tän công
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is a knockdown, cleared when a hurt timer finishes. chet is set once mau is at or below
    /// 0, and nothing here clears it.
    /// </summary>
    public bool die;       // -->
    public bool chet;

    public float MauMax;
    public float mau;

    /// <summary>
    /// hoi triples cooldown gain and blocks skills; dinh blocks horizontal input while pressed
    /// against a wall in the air.
    /// </summary>
    public bool hoi;
    public bool dinh;

    GameObject plaa;  // tim nguoi choi khac

    public GameObject MMa;    //hien mau

    /// <summary>
    /// Dash state: c counts presses, a times the window, and b is the 0.5 s limit.
    /// </summary>
    int c;
    float a, b = 0.5f;   // thoi gian bam nut nhanh

    // Use this for initialization
    void Start()
    {
        // Starts at full health with all cooldowns at 0.
        mau = MauMax;     // mau hien tai
        t1 = 0;    // cac cooldown
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();   //compponent
        myanim = GetComponent<Animator>();
        // Found by tag once; Mauu resizes it.
        MMa = GameObject.FindGameObjectWithTag("Mau1");    
    }

    // Update is called once per frame
    void Update()
    {

        // Keeps x within [-8.4, 8.4] each frame, pulling back any overshoot from a dash or
        // knockback.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z); // khong cho nguoi choi ra khoi man hinh


        // Cooldowns advance every frame from spawn.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
    

        // hoi adds twice the frame time on top, for three times the normal rate: 1 s of hoi adds 3
        // s.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)     // khi het mau
        {
            chet = true;   // se chet
        }

        // Every machine draws the bar from its own mau, since no value is sent.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);   // mau luon chay

        // Only the owner broadcasts animator state. The ground it sends is from last frame,
        // because the ground check comes after this call.
        if (GetComponent<NetworkView>().isMine)   // ngoai tru may chinh , neu khong thi may khac
                                                  // se chay anim hai truong hop khac nhau 
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet,   Mathf.Abs(mybody.velocity.x));
        }


        // Must run before the movement and doubleJump checks below, which read it.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);   // ground 

        // No steering while hurt, knocked down or against a wall in the air, so velocity set by
        // hits carries on.
        if (!hurt && !dinh && !die)   // dieu kien de di chuyen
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

        // Repeated ATTACKK calls mid-attack leave attTimer running, so they do not lengthen the
        // attack.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // A single press opens a 0.5 s window and c returns to 0 if no second press arrives. A
        // second press makes c 2, and this frame's horizontal velocity becomes 15 times speed in
        // the held direction (150 at speed 10) before both counters reset.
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



        // Skill1 ends after 1.7 s, and the counter is zeroed whenever the skill is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.7f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }

        else
        {
            demSkil1 = 0;
        }

        // Skill2 holds speed and jumpHigh at 0 for 1 s, then sets them to 10 and 12 regardless of
        // their earlier values; Skill3 below does the same for 3 s.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                speed = 10;
                jumpHigh = 12;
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

        // Light damage over time. Each frame it cancels hoi and subtracts 1.5 * deltaTime, so hu1
        // = 2 costs 3 health. Because a repeat hit leaves ht1 running, the drain still stops on
        // schedule, and then hurt and die clear.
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

        // Heavy damage over time at 2.5 per second for hu2 seconds; whichever hurt timer ends
        // first clears hurt.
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
    /// x scale is mau / MauMax, so 50 of 200 gives 0.25; health at or below 0 gives 0 rather than a
    /// negative scale.
    /// </summary>
    [RPC]
    void Mauu()   // hien mau thanh may kia 
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);    // kich thuoc thay doi thep mau
        }

        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }

    }

    /// <summary>
    /// Applied on every machine with the owner's flags and absolute horizontal speed, keeping
    /// animations in step.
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

    // button di chuyen 

    public void Left()    
    {
        // Does nothing during Skill2 or Skill3. Otherwise it turns left with x scale -3 and sets
        // the held flag. The dash press counts only when the fighter is not hurt, knocked down or
        // chet.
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
    /// Turns right with x scale 3 and counts toward the dash under the same rules as Left.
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

    /// <summary>
    /// Drops both held directions and zeroes horizontal velocity immediately; vertical speed is
    /// kept.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    //  nut buff nhanh skill

    public void HoiSkil()
    {
        // Remains set until ThoiHoi or a hurt timer turns it off.
        hoi = true;
    }

    public void ThoiHoi()
    {
        hoi = false;
    }

    // nhay

    public void JuMp()
    {
        // On the ground only the first branch fires, because ground does not change within the
        // call. In the air, one extra jump is allowed until Update sees ground again.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);     // nhay xuong thi bay voi toc do mac dinh
        }

        if (!ground && !doubleJump)                       // nhay lan hai
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    // danh 

    public void ATTACKK()     
    {
        // A short lunge of speed / 4 toward the facing side read from the x scale sign.
        att = true;
        if (transform.localScale.x > 0)      // danh khi dang quay mat ve phia ben phai
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);   
        }

        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);   // danh khi dang quay mat ve phia ben trai
        }
    }

    // 3 skill

    public void Skill1()
    {
        // Refused while hurt, during hoi or while another skill runs. Readiness against max1 is
        // not checked here; the call only restarts t1.
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Blocked while hurt, during hoi, or while sk1 or sk3 is active.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
            // Buffered to all machines so late joiners also spawn the object.
            GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
        }
    }

    /// <summary>
    /// Each receiver runs its own coroutine and Instantiate, giving a local copy per machine.
    /// </summary>
    [RPC]
    void SK2K()   
    {
        StartCoroutine(SKK2());   
    }

    /// <summary>
    /// After 0.2 s, spawns coc at ba and flips the copy's x scale when the fighter faces left at
    /// that moment; z scale becomes 1.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC;
        BanC = Instantiate(coc, ba.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Blocked while hurt, during hoi, or while sk1 or sk2 is active.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    // am thanh khi bi danh

    [RPC]
    void AudiDau()
    {
        // Sent on a normal hit so the sound plays everywhere.
        GetComponent<AudioSource>().Play();
    }

    // xu li khi bi danh 

    void OnTriggerEnter2D(Collider2D col)
    {

        // Random.Range(1, 9) returns 1 to 8, so a normal hit knocks down one time in eight,
        // launching the fighter away at (speed, jumpHigh). Otherwise it pushes away at speed / 2
        // with vertical speed cleared. The direction is away from the collider's x. While Skill2
        // or Skill3 holds speed and jumpHigh at 0, the fighter is not moved.
        if (col.tag == "danh")   // dòn thuong
        {
            AudiDau();
            hurt = true;
            hurt1 = true;

            int e = Random.Range(1, 9);
            if (e == 1)
            {
                die = true;     // khiu gia bi roi
                if (transform.position.x > col.transform.position.x)  // hướng bay ra xa
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }

                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }

            else       // return ve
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

        // Same odds and knockback as a normal hit, without the sound.
        if (col.tag == "da")     //viên đa NAo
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }

                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        // Heavy drain and a half-speed push, with no knockdown.
        if (col.tag == "cau")        //cau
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

        // Heavy drain and knockdown without any velocity change.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Always a knockdown launch with the light drain.
        if (col.tag == "bay")     // skl 3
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

        // Always a knockdown launch with the heavy drain.
        if (col.tag == "kik")      // skil 2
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
    /// Sets its flags on every physics step of overlap, so a finished hurt timer starts over at
    /// once and damage lasts as long as the contact.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)     //cac damage lien 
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

        // Every step inside pushes the fighter straight up at twice jumpHigh.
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
    /// Every contact reported in a step overwrites dinh, so it holds only if the last one processed
    /// is a wall while not grounded.
    /// </summary>
    void OnCollisionStay2D(Collision2D  col)     //kiem tra xem có ở dỉnh không for gam3
    {
        if (col.gameObject.tag == "wall"&& !ground)
        {
            dinh = true;
        }

        else
        {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving a wall clears dinh, because no further stay callback comes from it.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
