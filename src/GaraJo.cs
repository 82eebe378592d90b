/*
 * Drives one networked fighter whose health bar is the object tagged "Mau1". Each frame, Update
 * clamps the position, advances the skill timers t1–t3 from the first frame on, and sends the bar
 * update. On the owning peer it also sends the animator flags. It then applies walking, double-tap
 * dash, skill durations and damage drains from flags that the public input methods and the trigger
 * and collision callbacks set. Skill projectiles are spawned on every peer through NetworkView
 * RPCs. Tagged contacts drain mau and knock the fighter away from the source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaraJo : MonoBehaviour
{
    private Rigidbody2D mybody;

    private Animator myanim;

    /// <summary>
    /// Base walking speed, scaled for dash, attack nudge and knockback; skills 2 and 3 zero it and
    /// then set 10.
    /// </summary>
    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Direction flags raised by Left and Right, both cleared by Thooi.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// Updated from a 0.1-radius circle at ce against layers las; a true value re-enables the air
    /// jump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;


    /// <summary>
    /// att lasts until attTimer exceeds MaxAttTimer.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ba;
    public Transform dat;

    public GameObject Cat;

    public GameObject CatAp;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    /// <summary>
    /// Running time of each active skill, kept at 0 while its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Skill timers, zeroed when a skill starts and advanced every frame.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;


    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks walking and the skills; hurt1 and hurt2 drain mau for hu1 or hu2 seconds,
    /// counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    /// <summary>
    /// mau begins at MauMax; the bar width is their ratio.
    /// </summary>
    public float MauMax;
    public float mau;

    public bool hoi;

    /// <summary>
    /// True while pressed against a wall in the air.
    /// </summary>
    public bool dinh;


     GameObject plaa;

     public GameObject MMa;

    /// <summary>
    /// Double-tap dash state with a 0.5 s window between presses.
    /// </summary>
    int count;
    float timer;
    float MaxTimer = 0.5f;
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
         // Clamps x to -8.4..8.4 every frame without touching velocity.
         transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // With hoi, the timers gain 3× real time: 0.5 s adds 1.5.
        if (hoi)
        {
            t1 += 2* Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // Never reset here; once set it stops direction presses from counting toward a dash.
        if(mau <= 0)
        {
            chet = true;
        }

        // Sent by every copy every frame; each receiver scales MMa from its own mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        
        // Only the owning copy sends the animator state, so all peers mirror the owner.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        // The animator was already sent the previous frame's ground value above.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // Knockback velocity is kept while hurt, die or dinh is set.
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


        // Example: two Right presses 0.2 s apart give count 2, and the next Update sets x velocity
        // to 15 × speed, 150 with speed 10, for one frame.
        if (count == 1)
        {
            timer += Time.deltaTime;
            if (timer > MaxTimer)
            {
                count = 0;
                timer = 0;
            }
        }
        else if(count >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            timer = 0;
            count = 0;
        }


        // After just over 1.5 s, skill 1 ends and gravityScale becomes 3.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;

            if(demSkil1 > 1.5f)
            {
                mybody.gravityScale = 3;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }


        // For just over 1 s, speed and jumpHigh stay 0, then become 10 and 12.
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

        // Each frame has a 1 in 4 chance, with Random.Range(1, 5) giving 1–4, to spawn CatAp on
        // all peers, for just over 2 s.
        if (sk3)
        {
            int gg = Random.Range(1, 5);
            if(gg == 3)
            {
            GetComponent<NetworkView>().RPC("Attack3", RPCMode.AllBuffered);
            
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;

            if (demSkil3 > 2)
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


        // Loses 1.5 mau per second for hu1 seconds; ht1 is not restarted by a new hit. When it
        // ends, it clears hurt and die.
        if (hurt1) {
            hoi = false;
            mau -=1.5f * Time.deltaTime;
            ht1 +=Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // Loses 2.5 mau per second for hu2 seconds, e.g. 5 mau with hu2 = 2.
        if (hurt2)
        {
            hoi = false;
            mau -=2.5f * Time.deltaTime;
            ht2 +=Time.deltaTime;
            if(ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }

    /// <summary>
    /// A ratio below zero is avoided by setting scale 0 once mau is not positive; mau 45 of 90
    /// gives 0.5.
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
    /// Argument order must match the call in Update.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hhurt,bool gdie, bool hhoi,bool chhet,float sp)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hhurt);
        myanim.SetBool("die", gdie);
        myanim.SetBool("hoi", hhoi);
        myanim.SetBool("chet", chhet);
        myanim.SetFloat("speed", sp);
    }

    /// <summary>
    /// Ignored while skill 2 or 3 runs; negative x scale is the facing the spawn and attack code
    /// reads.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                count++;
            }
        }

    }
    public void Right()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                count++;
            }
        }

    }
    /// <summary>
    /// Stops both directions and zeroes x velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi blocks the skills and is cleared whenever a drain runs.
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
    /// Grounded jump, then one air jump until ground is true again.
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
    /// Pushes forward at speed / 4 in the facing direction.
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
    /// Requires no hurt, no other skill and no hoi; restarts t1 and has every peer run SK1K.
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
    /// After 0.2 s, Cat is spawned at ba and mirrored when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Cat, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float akz = BanC.transform.localScale.x;
            akz = -akz;
            BanC.transform.localScale = new Vector3(akz, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Checks skill 1 and 3 but not itself, so a repeat press while active only zeroes t2.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Spawns CatAp at dat, flipped to match facing.
    /// </summary>
    [RPC]
    void Attack3()
    {
        GameObject BanC = (GameObject)Instantiate(CatAp, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float akz = BanC.transform.localScale.x;
            akz = -akz;
            BanC.transform.localScale = new Vector3(akz, BanC.transform.localScale.y, 1);
        }
    }

   [RPC]
   void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each push points away from the collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Besides the sound on all peers: 1 in 8 hits, since Random.Range(1, 9) gives 1–8, set die
        // and launch by (±speed, jumpHigh). Others push ±speed / 2 with vertical velocity zeroed.
        if (col.tag == "danh")
        {
            if (GetComponent<NetworkView>().isMine)
            {
                GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            }
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1,9);
            if(ran == 1)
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
        // Same handling as "danh" without the sound.
        if (col.tag == "da")
        {
             hurt = true;
            hurt1 = true;
             int ran = Random.Range(1,9);
            if(ran == 1)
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
        // The slower drain plus a half-speed push.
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

        // Flags only; velocity is unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            

        }

        // Always launches, with the 1.5-per-second drain.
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

        // Always launches, with the 2.5-per-second drain.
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
    /// Repeats every physics step while overlapping, so drains are re-armed right after they clear.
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

        // Launch straight up at 2 × jumpHigh every step.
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
    /// Contact with anything else, or with a wall while grounded, clears dinh.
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
