/*
 * Drives one networked fighter: on-screen controls call the public methods to set movement, jump,
 * attack and skill flags, and Update turns those flags into velocity and counts down the timers
 * that end attacks, skills and damage. Damage comes from triggers and collisions, which set the
 * hurt flags, knock the body back and start a health drain. Each frame the health bar is refreshed
 * on every peer. The owning instance also broadcasts its state flags so every copy drives its
 * Animator the same way. Skill 1 and skill 2 spawn their effects through RPCs, so each peer
 * instantiates the effects locally.
 */
using UnityEngine;
using System.Collections;

public class NagatoJo : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags: only Left and Right set them and only Thooi clears them, so while one
    /// is set Update keeps rewriting horizontal velocity every frame.
    /// </summary>
    private bool R;
    private bool L;

    /// <summary>
    /// ground is recomputed every Update from an overlap test at ce; doubleJump records that the
    /// one air jump has been used and is cleared whenever ground is true.
    /// </summary>
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban, dat;
    public GameObject khoii, dau;
    public GameObject boo, dann;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// Per-skill lock timers: while a skill flag is set, its timer runs and movement stays frozen
    /// until it passes 0.5, 1.5 or 3 seconds.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Seconds since each skill was last used; Skill1–Skill3 reset them to zero, and a skill counts
    /// as ready once its timer reaches the matching max value.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks steering and skills, while hurt1 and hurt2 select a health drain of 1.5 or 2.5
    /// per second that lasts hu1 or hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    /// <summary>
    /// die is a knock-down flag that is cleared when a drain ends; chet is set once health reaches
    /// zero.
    /// </summary>
    public bool die, chet;
    public float MauMax, mau;
    /// <summary>
    /// hoi triples cooldown recovery and blocks skills; dinh is set while airborne against a wall
    /// and blocks steering.
    /// </summary>
    public bool hoi, dinh;

    GameObject plaa;

    public GameObject MMa;
    /// <summary>
    /// Double-tap dash state: c counts direction presses, a times how long c has stayed at 1, and b
    /// is the 0.5 second window for the second press.
    /// </summary>
    private int c;
    private float a;
    private float b = 0.5f;
    void Start () {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D> ();
        myanim = GetComponent<Animator> ();

        // The health bar is located by tag, so the scene needs an object tagged "Mau1" before
        // Start runs.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
    void Update () {
        // Keeps the fighter horizontally inside the arena, between -8.4 and 8.4 on x.
        transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Adding twice deltaTime on top of the normal increment makes cooldowns recover three
        // times as fast, so a 6 second max is reached in 2 seconds.
        if(hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (mau <= 0)
        {
            chet = true;
        }
        
        // Every peer sends this every frame, so every copy redraws the bar from its own mau.
        GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
        if (GetComponent<NetworkView>().isMine == true)
        {

            // Only the owner broadcasts, so the animator state on all copies follows the owner's
            // flags and its absolute horizontal speed.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi,chet, Mathf.Abs(mybody.velocity.x));
        }
       
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // If both L and R are set, the R branch runs last and wins.
        if(hurt == false && dinh ==false && die ==false)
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
        if(ground == true)
        {
            doubleJump = false;
        }
        if(att == true)
        {
            attTimer += Time.deltaTime;
            if(attTimer >MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // One press starts the window; if no second press comes within 0.5 seconds, c and a reset.
        // A press at 0 and another at 0.3 seconds make c equal 2, and the branch below sets one
        // frame of velocity at 15 times speed, which is 150 when speed is 10.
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
        // While a skill runs, speed and jumpHigh are zeroed; when its timer expires they are set
        // back to 10 and 12, not to the values they had before.
        if (sk1 == true)
        {
            speed = 0;
             jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else
        {
            demSkil1 = 0;
        }

        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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
        if (sk3 == true)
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
        // During the drain, health falls 1.5 per second, so hu1 = 1 costs 1.5 health. When the
        // drain ends it clears hurt and die together.
        if(hurt1 ==true)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1 >hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if(hurt2 == true)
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
       
        // The bar scales on x by the health fraction, so mau 30 of MauMax 100 gives 0.3. Health at
        // or below zero pins it at 0.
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
    /// Receives the owner's broadcast state and copies it into Animator parameters of the same
    /// meaning.
    /// </summary>
    [RPC]
    void Aniim(bool gr,bool at, bool s1s ,bool s2s ,bool s3s ,bool hurtt ,bool diee,bool hhoh,bool chett, float sp)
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
    /// Faces left by mirroring scale, and is refused during skill 2 or 3. A press counts toward the
    /// dash only when the fighter is not hurt, knocked down or at zero health.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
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
        if (sk2 == false && sk3 == false)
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
    /// Releasing the direction clears both held flags and stops horizontal motion at once, keeping
    /// vertical speed.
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
    /// The two branches are exclusive on ground, so one call gives a ground jump or, once per
    /// airtime, an air jump.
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
    /// Starts the attack timer and nudges the body a quarter of speed toward the side it faces,
    /// read from the sign of scale x.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x >0)
        mybody.velocity = new Vector2(speed / 4,mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);

    }
    /// <summary>
    /// Blocked while hurt, during another skill or while hoi is active. Resetting t1 restarts the
    /// cooldown, and the RPC makes every peer spawn the effects.
    /// </summary>
    public void Skill1()
    {
        if(hurt ==false && sk3==false && sk2==false && hoi ==false)
        { 
        t1 = 0;
        sk1 = true;
        GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);

        }
    }
    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    /// <summary>
    /// After 0.2 s khoii spawns at the fighter's x, keeping the prefab's own y and z. After another
    /// 0.3 s boo spawns the same way and is mirrored when the fighter faces left.
    /// </summary>
    IEnumerator SKK1()
    {
        
        yield return new WaitForSeconds(0.2f);
        Instantiate(khoii, new Vector3(transform.position.x, khoii.transform.position.y, khoii.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(boo, new Vector3(transform.position.x, boo.transform.position.y, boo.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g = BanC.transform.localScale.x;
            g = -g;
            BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1);
        }
    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;
            GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
         

        }
    }
    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// dau appears at dat's x after 0.2 s; one second later three dann copies spawn at ban, each
    /// mirrored to the facing side.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(dau, new Vector3(dat.transform.position.x, dau.transform.position.y, dau.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g = BanC.transform.localScale.x;
            g = -g;
            BanC.transform.localScale = new Vector3(g, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(1);
        GameObject BanC1 = (GameObject)Instantiate(dann, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g = BanC1.transform.localScale.x;
            g = -g;
            BanC1.transform.localScale = new Vector3(g, BanC1.transform.localScale.y, 1);
        }
        GameObject BanC2 = (GameObject)Instantiate(dann, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g = BanC2.transform.localScale.x;
            g = -g;
            BanC2.transform.localScale = new Vector3(g, BanC2.transform.localScale.y, 1);
        }
        GameObject BanC3 = (GameObject)Instantiate(dann, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float g = BanC3.transform.localScale.x;
            g = -g;
            BanC3.transform.localScale = new Vector3(g, BanC3.transform.localScale.y, 1);
        }
    }


    /// <summary>
    /// Only flags the skill and restarts its cooldown, which freezes movement for 3 seconds through
    /// Update.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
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
    void OnTriggerEnter2D(Collider2D col)
    {

        // "danh" and "da" apply the same hit, and only "danh" also plays the hit sound on every
        // peer.
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;


            // Random.Range with int bounds excludes the upper one, so r is 1 to 8 and a full
            // launch happens with a 1 in 8 chance. A launch knocks the fighter down and sends it
            // away from the hitter at full speed and jumpHigh upward.
            int r = Random.Range(1, 9);
            if (r == 1)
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
                // On an ordinary hit the fighter is pushed away at half speed, and its vertical
                // speed is set to zero.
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


            int r = Random.Range(1, 9);
            if (r == 1)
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
        
        // "cau" applies the stronger drain with a half-speed push, and the same handling repeats
        // every frame in OnTriggerStay2D.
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
        // "box" knocks the fighter down with the stronger drain and no push, and it keeps
        // reapplying this while the fighter stays inside.
        if(col.tag =="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always launch; they differ only in which drain they start.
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
    /// Stay handlers re-set the flags every frame, so the drain keeps restarting for as long as the
    /// fighter overlaps the hazard.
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
        // "len" throws the fighter straight up at twice jumpHigh on every frame of overlap.
        if(col.tag =="len")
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
    /// Each contact's stay callback overwrites dinh, so with several contacts the last one reported
    /// decides it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        
            if (col.gameObject.tag == "wall" && ground==false)
            {
                dinh = true;

            }
            else
            {
                dinh = false;
            }
    }
    /// <summary>
    /// Leaving the wall releases the lock even if the fighter is still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {

        if (col.gameObject.tag == "wall")
        {
            dinh = false;

        }

    }


}
