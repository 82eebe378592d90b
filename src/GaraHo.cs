/*
 * Runs one networked fighter. Each frame, Update clamps x to the arena, advances the skill timers
 * t1–t3 and broadcasts the health bar. From the owning peer it also broadcasts the animator flags.
 * It then turns the flags raised by the public input methods and the 2D physics callbacks into
 * walking, dash, skill and damage effects, clearing each flag when its own timer runs out. Skill 1
 * and skill 3 spawn projectiles on every peer through NetworkView RPCs. Contact with tagged
 * objects starts a drain on mau and pushes the fighter away from the thing it touched. The base
 * rate of t1–t3 only starts once an object tagged "ene" has been found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaraHo : MonoBehaviour
{
    private Rigidbody2D mybody;

    private Animator myanim;

    /// <summary>
    /// Walking speed, also the base for dash, attack nudge and knockback; skills 2 and 3 force it
    /// to 0 while active and then set it to 10.
    /// </summary>
    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags set by Left and Right; only Thooi clears them.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// Recomputed every Update; while it is true, doubleJump is cleared so the air jump becomes
    /// available again.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;


    /// <summary>
    /// att stays true until attTimer passes MaxAttTimer, then both reset.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Spawn points: ba for the Cat prefab of skill 1, dat for the CatAp prefab of skill 3.
    /// </summary>
    public Transform ba;
    public Transform dat;

    public GameObject Cat;

    public GameObject CatAp;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    /// <summary>
    /// Elapsed time of the running skill; each one is held at 0 whenever its sk flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Skill timers, reset to 0 when the matching skill starts.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;


    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks walking and the skills; hurt1 and hurt2 each run a separate drain of mau lasting
    /// hu1 or hu2 seconds, measured by ht1 and ht2.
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
    /// mau starts at MauMax and the bar's x scale is mau / MauMax.
    /// </summary>
    public float MauMax;
    public float mau;

    public bool hoi;
    
    /// <summary>
    /// Set while touching a wall off the ground; walking is skipped while it is true.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// First object tagged "ene"; looked up every frame until one exists.
    /// </summary>
    GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// Double-tap state: number of direction presses, time since the first one, and the 0.5 s
    /// window for the second.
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
        MMa = GameObject.FindGameObjectWithTag("Mau");

    }

    // Update is called once per frame
    void Update()
    {
        // Snaps x into -8.4..8.4 before anything else; velocity is left as is, so a body driven
        // past the edge is pulled back every frame.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        // Until plaa is found, the base 1× advance of t1–t3 is skipped.
        if(plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else {
            t1+= Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
       
        // hoi adds 2× on top of the base rate, so with plaa found one real second adds 3 to each
        // timer.
        if (hoi)
        {
            t1 += 2* Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // chet is never cleared in this class; once set it stops Left and Right from counting
        // toward a dash.
        if(mau <= 0)
        {
            chet = true;
        }

        // Every peer's copy sends this each frame; each receiving copy rescales MMa from its own
        // mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        
        // Only the owner broadcasts animator state, so every copy shows the owner's flags and
        // horizontal speed.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        // ground is sampled after the RPC above, so the animator is sent the previous frame's
        // value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // While hurt, dinh or die is set, held direction leaves the x velocity the physics or
        // knockback gave it.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            // With both flags set, R runs last and wins.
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


        // Example: a Left press at 0 s sets count to 1 and starts timer; a second press at 0.3 s
        // makes count 2, and the next Update sets x velocity to -15 × speed (-150 with speed 10)
        // for that frame. If no second press comes by 0.5 s, count resets.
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


        // Skill 1 ends just over 1.5 s after it starts and sets gravityScale to 3.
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


        // Skill 2 holds speed and jumpHigh at 0 for just over 1 s, so walking, jumps and knockback
        // based on them are zero meanwhile; then it sets 10 and 12.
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

        // Random.Range(1, 5) yields 1–4, so each frame of skill 3 has a 1 in 4 chance to spawn
        // CatAp on all peers; at 60 fps over 2 s that averages about 30 spawns.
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


        // Drains 1.5 mau per second until ht1 exceeds hu1; with hu1 = 2 that is about 3 mau. A new
        // hit while hurt1 is set doesn't restart ht1. When it ends, it clears hurt and die even if
        // hurt2 is still running.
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

        // Same drain at 2.5 per second over hu2 seconds.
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
    /// Example: mau 30 with MauMax 100 gives x scale 0.3; zero or negative mau gives an empty bar.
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
    /// Ignored during skill 2 or 3. An x scale of -3 marks facing left, which ATTACKK, SKK1 and
    /// Attack3 read.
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
    /// Releases both directions and stops horizontal motion at once.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi speeds the skill timers, blocks all three skills and is cleared by either damage drain.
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
    /// A grounded press sets upward velocity to jumpHigh. An airborne press works once, then waits
    /// until ground is true again.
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
    /// Nudges the body forward at speed / 4 in the facing direction; e.g. 2.5 with speed 10.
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
    /// Allowed only when not hurt, not in skill 2 or 3 and not hoi; restarts t1 and has every peer
    /// spawn the projectile.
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
    /// Waits 0.2 s, then spawns Cat at ba; when facing left, the spawned x scale is negated so it
    /// points left.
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
    /// Excludes skill 1 and 3 instead of itself, so pressing again while active just restarts t2.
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
    /// Spawns CatAp at dat, mirrored the same way as in SKK1.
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

   /// <summary>
   /// Plays this object's AudioSource on every peer.
   /// </summary>
   [RPC]
   void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Knockback always points away from the other collider: positive x when this fighter is to its
    /// right.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range(1, 9) yields 1–8, so 1 hit in 8 sets die and launches by (±speed,
        // jumpHigh), e.g. (10, 12). The rest push ±speed / 2 with vertical velocity set to 0, e.g.
        // 5.
        if (col.tag == "danh")
        {
            AudiDau();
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
        // Same as "danh" without the sound RPC.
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
        // Uses the slower 2.5-per-second drain with the half-speed push.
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

        // Sets the flags without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            

        }

        // Always launches, with the hurt1 drain.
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

        // Always launches, with the hurt2 drain.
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
    /// Runs every physics step while overlapping, so a flag cleared by its timer is raised again on
    /// the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Keeps the hurt1 drain going with no movement change.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }

        // Launches straight up at twice jumpHigh each step, e.g. 24 with jumpHigh 12.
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

    /// <summary>
    /// Leaving a wall always clears dinh.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }


}
