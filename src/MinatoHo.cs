/*
 * Runs one networked fighter. Public input methods and trigger callbacks only set flags or
 * velocity. Update reads those flags to apply movement, the double-tap dash, skill durations and
 * damage over time, and timers in Update clear the flags again. Each frame Update also asks every
 * machine to redraw the health bar object tagged "Mau", and on the owning machine it sends
 * animator parameters. The flags hurt, hurt1, hurt2 and die are the state the hit handlers share
 * with Update: they block movement and skills until hu1 or hu2 seconds pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinatoHo : MonoBehaviour
{

    private Rigidbody2D mybody;   // cac component
    private Animator myanim;

    public float speed;   //cac bien quan trong
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags. Left or Right sets them and only Thooi clears them; while one is set,
    /// Update drives horizontal velocity every frame.
    /// </summary>
    bool R;         // nut cho mobile
    bool L;

    /// <summary>
    /// Refreshed each Update from an overlap circle of radius 0.1 at ce against las; doubleJump is
    /// reset whenever ground is true.
    /// </summary>
    public bool ground;    // jump
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;      // đánh
    /// <summary>
    /// attTimer counts up while att is set, and att clears once attTimer exceeds MaxAttTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Spawn point and prefab for the object Skill2 creates 0.2 s after it starts.
    /// </summary>
    public Transform ba;    //sk2
    public GameObject coc;

    public bool sk1;        // cac skill
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed time of each active skill. Update ends the skills after 1.7 s, 1 s and 3 s, and
    /// zeroes each counter whenever its skill is inactive.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// The matching Skill call resets each of these to 0, and they grow with time; the Skill
    /// methods never compare them with max1 to max3.
    /// </summary>
    public float t1;   // thoi gian cooldon
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and skills. hurt1 drains 1.5 health per second for hu1 seconds, and
    /// hurt2 drains 2.5 per second for hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;      // cac trang thai khi bi tän công
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die marks a knockdown hit and is cleared when a hurt timer ends. chet is set once mau
    /// reaches 0, and nothing here clears it.
    /// </summary>
    public bool die;       // -->
    public bool chet;

    public float MauMax;
    public float mau;

    /// <summary>
    /// hoi speeds up cooldowns and blocks skills. dinh is set while touching a wall in the air and
    /// blocks horizontal input.
    /// </summary>
    public bool hoi;
    public bool dinh;

    /// <summary>
    /// Holds the object tagged "ene"; cooldown timers do not advance until it has been found.
    /// </summary>
    GameObject plaa;  // tim nguoi choi khac

    public GameObject MMa;    //hien mau

    /// <summary>
    /// c counts direction presses for the double-tap dash, a is the time since the first press, and
    /// b is the 0.5 s window.
    /// </summary>
    int c;
    float a, b = 0.5f;   // thoi gian bam nut nhanh

    // Use this for initialization
    void Start()
    {
        // Health starts full and every cooldown restarts from 0 at spawn.
        mau = MauMax;     // mau hien tai
        t1 = 0;    // cac cooldown
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();   //compponent
        myanim = GetComponent<Animator>();
        // The bar is found by tag once here, and Mauu rescales it.
        MMa = GameObject.FindGameObjectWithTag("Mau");    
    }

    // Update is called once per frame
    void Update()
    {

        // Clamps x into [-8.4, 8.4] every frame, so a dash that overshoots is pulled back on the
        // next frame.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z); // khong cho nguoi choi ra khoi man hinh

        // Cooldowns only advance after the other player exists; on the frame it is first found
        // they do not move.
        if (plaa == null)     // tim nguoi choi khac neu khong phai là nguoi

        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }

        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }


        // hoi adds twice the frame time again, so cooldowns fill three times as fast: 0.5 s of hoi
        // adds 1.5 s. This runs even before the other player is found.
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

        // Each machine redraws the bar from its own copy of mau, since the call carries no value.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);   // mau luon chay

        // Only the owner sends animator state, so remote copies show the owner's flags and
        // absolute horizontal speed. The ground sent here is still last frame's value, because it
        // is refreshed just below.
        if (GetComponent<NetworkView>().isMine)   // ngoai tru may chinh , neu khong thi may khac
                                                  // se chay anim hai truong hop khac nhau 
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet,   Mathf.Abs(mybody.velocity.x));
        }


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);   // ground 

        // Horizontal input is skipped while hurt, on a wall in the air or knocked down, so
        // knockback velocity from the hit handlers is kept.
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

        // Calling ATTACKK again during an attack does not restart attTimer, so the attack still
        // ends on the first timer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // Double-tap dash. A first press makes c 1 and opens a b-second window, and c returns to 0
        // when the window runs out. A second press inside the window makes c 2, which sets
        // horizontal velocity to 15 times speed for this one frame (150 at speed 10). Normal
        // movement resumes on the next frame.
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



        // Skill1 lasts 1.7 s; the else branch zeroes the counter so every use starts from 0.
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

        // Skill2 and Skill3 freeze the fighter by zeroing speed and jumpHigh for 1 s and 3 s.
        // Afterwards they are set to 10 and 12, not to the values held before.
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

        // Each frame of hurt1 cancels hoi and removes 1.5 * deltaTime from mau; with hu1 = 2 that
        // drains 3 health. A new hit during the drain does not reset ht1, so it still ends on the
        // first timer, clearing hurt and die.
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

        // hurt2 works the same way at 2.5 per second for hu2 seconds. Both can run at once, and
        // hurt clears as soon as either one ends.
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
    /// Scales the bar's x by mau / MauMax, so 30 of 100 gives 0.3; zero or negative health gives 0
    /// instead of a negative scale.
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
    /// Runs on every machine with the owner's values, so all players see the same animator
    /// parameters; sp is the absolute horizontal speed.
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
        // Ignored entirely during Skill2 or Skill3. Otherwise it faces left through an x scale of
        // -3, which ATTACKK and the Skill2 spawn read as facing. It counts a press toward the dash
        // unless the fighter is hurt, knocked down or chet.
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
    /// Mirrors Left: faces right with an x scale of 3 and counts toward the dash under the same
    /// conditions.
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
    /// Releases both directions and stops horizontal motion at once, keeping vertical speed.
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
        // Stays on until ThoiHoi or a running hurt timer clears it.
        hoi = true;
    }

    public void ThoiHoi()
    {
        hoi = false;
    }

    // nhay

    public void JuMp()
    {
        // One call gives one jump. On the ground the first branch fires, and ground stays true for
        // the whole call, so the second check fails. In the air it allows one extra jump until
        // Update sees ground again.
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
        // Lunges at a quarter of speed toward the side given by the sign of the x scale.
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
        // Skills exclude each other and are refused while hurt or during hoi; the cooldown is only
        // restarted here, never checked.
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Same guards as Skill1, but Skill2 is blocked while sk1 or sk3 is active.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
            // Sent to all machines currently connected.
            GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
        }
    }

    /// <summary>
    /// Each machine starts its own delayed spawn, so every player gets a local copy made with
    /// Instantiate.
    /// </summary>
    [RPC]
    void SK2K()   
    {
        StartCoroutine(SKK2());   
    }

    /// <summary>
    /// Waits 0.2 s, then spawns coc at ba. If the fighter faces left at that moment, it negates the
    /// copy's x scale so it points the same way, and sets z scale to 1.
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
    /// Same guards again, but Skill3 is blocked while sk1 or sk2 is active.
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
        // Called locally by the normal-hit handler on each machine where the trigger fires.
        GetComponent<AudioSource>().Play();
    }

    // xu li khi bi danh 

    void OnTriggerEnter2D(Collider2D col)
    {

        // Normal hit. Random.Range(1, 9) yields 1 to 8, so one hit in eight sets die and launches
        // the fighter away at (speed, jumpHigh). The rest push it away at speed / 2 with vertical
        // speed set to 0. Away means positive x when this fighter is right of the collider. While
        // this fighter's own Skill2 or Skill3 runs, speed and jumpHigh are 0, so no knockback
        // moves it.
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

        // Same odds and knockback as the normal hit, but no sound.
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

        // Drains at the hurt2 rate and pushes away at half speed, with no knockdown.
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

        // Knockdown at the hurt2 rate, with no change to velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Always knocks down and launches away, draining at the hurt1 rate.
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

        // Same launch as above, but drains at the hurt2 rate.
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
    /// Contact damage sets the flags again on every physics step of overlap. When a hurt timer
    /// ends, it restarts from 0 on the next step, so the drain continues until the fighter leaves
    /// the trigger.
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

        // Lifts the fighter straight up at twice jumpHigh on every step inside.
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
    /// Each reported contact overwrites dinh, so the last contact processed in a step decides it;
    /// it is true only for a wall while not grounded.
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
    /// Leaving a wall clears dinh, since OnCollisionStay no longer reports that wall.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
