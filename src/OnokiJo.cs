/*
 * Runs one networked fighter. Input methods set flags and velocities, and Update turns those flags
 * into movement, timed skill states, cooldown counters and health drain. The owning instance
 * broadcasts its animator flags to every peer each frame. Every instance also pushes an RPC that
 * redraws the health bar from its own copy of mau. Skill RPCs start coroutines on every peer, so
 * each peer spawns its own effect objects. Trigger and collision callbacks choose the hit reaction
 * and knockback from the other collider's tag.
 */
using UnityEngine;
using System.Collections;

public class OnokiJo : MonoBehaviour {
 
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Centre of the ground check: Update tests a 0.1-radius circle here against layers las.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public Transform an1;
    public Transform an2;
    public Transform an3;
    public GameObject daa;
    public GameObject DaM;
    public GameObject Xoay;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;
    public bool hoi;
    public bool dinh;
    private GameObject plaa;

    public GameObject MMa;

	// Use this for initialization
	void Start () {
		mau=MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
	    mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        MMa = GameObject.FindGameObjectWithTag("Mau1");
	}

    /// <summary>
    /// Counts Left/Right presses for the double-tap dash. Update resets it to 0 once the b-second
    /// window expires or the dash fires.
    /// </summary>
    private int c;
    private float a;
    private float b=0.5f;
    // Update is called once per frame
    void Update () {

        // Keeps the character inside x in [-8.4, 8.4] every frame, whatever velocity physics
        // applied.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f),
                                        transform.position.y,
                                        transform.position.z);
        
        // Cooldown counters grow without limit and are reset to 0 only when the matching skill
        // starts. The button panel treats a skill as ready once t1/t2/t3 reach max1/max2/max3.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        
        // While hoi is set, counters gain an extra 2x per frame, so recharge runs at 3x: holding
        // it for 1 second adds 3 seconds to each counter.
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

        // Sent every frame by every instance. Each receiver rescales MMa from its own local mau
        // and MauMax.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
      
        // Only the owner sends animator state, so all peers show the owner's flags and its
        // absolute horizontal speed.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1,
                                             sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));

        }

        ground = (bool)Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Held-direction movement is skipped while hurt, pinned against a wall in the air (dinh)
        // or knocked down (die).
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

        // Landing re-arms the air jump used by JuMp.
        if (ground)
        {
            doubleJump = false;
        }



        // att stays true for MaxAttTimer seconds after ATTACKK, then clears itself.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // A first press opens a b-second window (0.5 s). A second press before it closes makes c
        // equal 2.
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
            // The dash applies 15x speed for a single frame: with speed 10 the body is pushed at
            // 150 units/s and then slowed by physics.
            if (L)
            {
                mybody.velocity = new Vector2(-15* speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15* speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }




        // Each skill freezes movement and jumping for a fixed time (1, 2 and 3 seconds for sk1,
        // sk2 and sk3). Afterwards speed and jumpHigh are set to 10 and 12, whatever they held
        // before.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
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

        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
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
            if (demSkil3 > 3f)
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

        // Light hit state: drains 1.5 health per second for hu1 seconds, then clears hurt, hurt1
        // and die together. With hu1 = 1 the hit costs 1.5 health. It also cancels the recharge
        // boost.
        if (hurt1)
        {
            hoi = false;
            mau =mau- 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // Heavy hit state: same as hurt1 but drains 2.5 per second for hu2 seconds.
        if (hurt2)
        {
            hoi = false;
            mau =mau- 2.5f * Time.deltaTime;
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
     /// Health bar fill is mau / MauMax on x, clamped to 0 once health is gone. For example, 30 of
     /// 100 gives a scale of 0.3.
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
    /// Copies the owner's state into this instance's Animator. The parameter names must match the
    /// Animator controller.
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
    /// Blocked during sk2 and sk3 but not sk1. Facing is set by the sign of localScale.x (±3.5),
    /// which ATTACKK and the hit knockback rely on.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3.5f, 3.5f,1);
            L = true;
            // Presses made while hurt, knocked down or dead still set the direction but do not
            // count toward a dash.
            if (!hurt && !die && !chet)
            {
                c += 1;
            }
        }
    }
    public void Right()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c += 1;
            }
        }

    }
    /// <summary>
    /// Stops held movement and zeroes horizontal velocity while vertical motion is kept.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y); 
    }

    /// <summary>
    /// Held-button recharge mode: it boosts cooldowns in Update and blocks all three skills while
    /// set.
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
    /// On the ground the first branch jumps, and the second cannot run in the same call because
    /// ground is unchanged. In the air, one extra jump is allowed until the next landing.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground&& !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

    }



    /// <summary>
    /// Lunges a quarter of speed in the facing direction given by the sign of localScale.x.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }


    /// <summary>
    /// Each skill refuses to start while hurt, while another skill runs, or while recharging.
    /// Starting it resets that skill's cooldown counter.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
            // Broadcast so every peer runs the spawn coroutine locally.
            GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
        }
    }

    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }

    /// <summary>
    /// Spawns three daa copies at 0.2, 0.3 and 0.4 seconds. Each takes the x of an1, an2 and an3 in
    /// turn, and keeps the prefab's own y and z.
    /// </summary>
    IEnumerator SKK1()
    {
        
        yield return new WaitForSeconds(0.2f);
        // Anchor positions are read at spawn time, so moving during the delay shifts later copies.
        Instantiate(daa, new Vector3(an1.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(daa, new Vector3(an2.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(daa, new Vector3(an3.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);

    }
    
    /// <summary>
    /// Same gating as Skill1, with sk1 checked instead of sk2.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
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

    IEnumerator SKK2()
    {

        yield return new WaitForSeconds(0.2f);
        Instantiate(DaM, new Vector3(an1.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, new Vector3(an2.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, new Vector3(an3.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);

        // After the three DaM copies, a final Xoay appears at ban's position 0.6 seconds after the
        // RPC.
        yield return new WaitForSeconds(0.2f);
        Instantiate(Xoay, ban.transform.position, Quaternion.identity);

    }

    /// <summary>
    /// Sets the skill state and resets its cooldown locally. No RPC or spawn is sent from here.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }



    /// <summary>
    /// Plays the hit sound on every peer. Only "danh" hits send it.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }



    /// <summary>
    /// Hits are told apart by the other collider's tag. A matching tag sets hurt plus a light
    /// (hurt1) or heavy (hurt2) drain, and some tags also knock down (die). Knockback is always
    /// directed away from the collider's x position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, giving 1 to 8, so 1 in 8 hits
            // knocks the character down and launches it up by jumpHigh.
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;

                // A normal hit slides the character at half speed with zero vertical velocity,
                // away from the attacker.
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

        // Same reaction as "danh" but without the hit sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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


        // Always a heavy, non-knockdown hit. OnTriggerStay2D repeats it every physics step while
        // overlapping.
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

        // Sets a heavy knockdown with no knockback. It is also applied every step by
        // OnTriggerStay2D.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // Always knocks down, and launches at full speed and jumpHigh away from the collider.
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
    /// Runs every physics step while overlapping, so these states are renewed and their hurt timers
    /// cannot finish until contact ends.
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

        // Holds the character with a vertical launch of twice jumpHigh on every overlap step.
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
    /// dinh is set only while touching a wall in the air, using the last ground result from Update.
    /// Any other contact in the same step clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" &&!ground )
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall always releases the pin, even if the character is still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
