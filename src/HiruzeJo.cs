/*
 * Drives a networked fighter through a legacy NetworkView. The owning peer sends its animator
 * state to all peers every frame through the Aniim RPC, and every copy redraws the health
 * bar through Mauu. The public methods Left, Right, JuMp, ATTACKK and Skill1 to Skill3 are input
 * entry points that only set flags and velocities. Update turns those flags into movement, dashes,
 * skill locks, cooldown counts and damage over time. Projectile skills start through RPCs, so each
 * peer runs the spawn coroutine and creates its own copies. Trigger and collision callbacks raise
 * the hurt, knockdown and wall flags that Update then resolves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class HiruzeJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer counts up while att is set, and Update clears att once attTimer passes MaxAttTimer.
    /// Pressing ATTACKK again while att is set doesn't restart the count.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public Transform ba;
    public GameObject khoii;
    public GameObject khi;
    public GameObject phi;
    public GameObject danL;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown counters: Update raises them every frame and each skill start resets its own
    /// counter to zero.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
  
    /// <summary>
    /// hurt is the shared stun flag. hurt1 and hurt2 are two damage-over-time states that drain 1.5
    /// and 2.5 health per second, lasting hu1 and hu2 seconds as timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die marks a knockdown and is cleared when a hurt timer ends; chet marks zero health, and
    /// nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;

    /// <summary>
    /// hoi is set while the recharge input is held and speeds up the cooldown counters. dinh is set
    /// while pressed against a wall in the air, and it stops horizontal steering.
    /// </summary>
    public bool hoi;
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// Dash state: c counts Left and Right presses, a times the gap after the first press, and b is
    /// the allowed gap in seconds.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    void Start()
    {
        // Health starts full. MMa is found by tag, so the scene needs an object tagged Mau1 for
        // Mauu to scale.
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
        // Pins x into the range -8.4 to 8.4 each frame. Physics can carry the fighter past the
        // edge between frames, and the next Update pulls it back.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While recharge is held, each counter gains 3 × deltaTime in total. For example, a
        // 6-second cooldown fills in 2 seconds.
        if(hoi)
        {
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        // The test uses <= 0, so a health of exactly zero already counts as dead.
        if(mau <= 0)
        {
            chet = true;
        }
        // Mauu runs on every peer's copy of this object and uses that copy's own mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owning peer sends animator state, so remote copies mirror the owner's flags and
        // speed rather than their own.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        
        // The fighter is grounded when anything on layers las lies within 0.1 units of ce. JuMp
        // and the wall check read this value until the next frame.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Steering applies only while the fighter is not stunned, not stuck on a wall and not
        // knocked down. R is applied after L, so when both flags are set the fighter moves right.
        if(!hurt && !dinh && die == false)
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
        
        // Touching the ground re-arms the second jump.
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
        // Double-tap dash: the first press sets c to 1 and starts a, and if a passes b (0.5 s)
        // first, c drops back to 0. A second press inside that window makes c equal 2. The branch
        // below then sets horizontal velocity to 15 × speed in the held direction (150 with speed
        // 10). The next Update's steering step sets it back to ±speed while the direction is still
        // held.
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
        // Skill 1 roots the fighter by zeroing speed and jumpHigh every frame for about 1 second.
        // It then restores them to the fixed values 10 and 12, which replace any values set in the
        // inspector.
        if (sk1 == true)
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
            // Keeps the counter at zero while idle, so the next cast lasts a full second.
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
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
        // Skill 3 roots the fighter for about 3 seconds. After the first 0.5 seconds, each frame
        // has a 1-in-5 chance of firing Attack3 on all peers, because Random.Range(1, 6) returns 1
        // to 5. The number of shots therefore depends on frame rate.
        if(sk3 == true)
        {
            if(demSkil3 > 0.5f)
            {
                int random = Random.Range(1, 6);
                if(random == 3)
                {
                    GetComponent<NetworkView>().RPC("Attack3", RPCMode.AllBuffered);
                }
            }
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
        // While hurt1 lasts, health falls 1.5 per second and recharge is cancelled; for example,
        // hu1 = 0.4 costs 0.6 health. When ht1 passes hu1, the shared hurt and die flags are also
        // cleared, even while hurt2 is still running.
        if(hurt1 == true)
        {
            hoi = false;
            mau -= (1.5f * Time.deltaTime);
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
           
        }
        // Same as above at 2.5 per second for hu2 seconds. When both flags are set, both drains
        // apply in the same frame.
        if (hurt2 == true)
        {
            hoi = false;
            mau -= (2.5f * Time.deltaTime);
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
    /// Sets the bar's x scale to the health fraction; for example, mau 30 of MauMax 100 gives 0.3.
    /// Zero or negative health shows as an empty bar instead of a flipped one.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau/MauMax), 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    /// <summary>
    /// Applies the animator state received from the owner. The parameter order must match the
    /// argument order of the RPC call in Update, because legacy RPCs pass arguments by position.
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
    /// Blocked during skills 2 and 3 but not skill 1. It faces left by setting the scale to -3 and
    /// counts a press toward the dash unless the fighter is stunned, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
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
                c++;
            }
        }
    }
    /// <summary>
    /// Called on release: it clears both directions and stops horizontal motion at once, keeping
    /// the vertical velocity.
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
    /// ground comes from the last Update. On the ground only the first branch fires; in the air the
    /// second branch allows one more jump until ground is seen again, so walking off a ledge still
    /// leaves one air jump.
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
    /// Lunges at a quarter of speed toward the facing side, which is read from the sign of
    /// localScale.x as set by Left and Right.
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
    /// Refused while stunned, recharging or in another skill; the cooldown counter is only reset
    /// here, not checked. sk1 is set locally, while SK1K runs the projectile sequence on every
    /// peer.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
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
    /// Spawns khoii at the body, then four phi projectiles at ba, 0.2 s apart. Each shot reads the
    /// facing at its own spawn time, so turning mid-cast changes the later shots, and a left-facing
    /// shot gets its x scale negated.
    /// </summary>
    IEnumerator SKK1()
    {
        Instantiate(khoii, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanC1 = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC1.transform.localScale.x;
            a = -a;
            BanC1.transform.localScale = new Vector3(a, BanC1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanC2 = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC2.transform.localScale.x;
            a = -a;
            BanC2.transform.localScale = new Vector3(a, BanC2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanC3 = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC3.transform.localScale.x;
            a = -a;
            BanC3.transform.localScale = new Vector3(a, BanC3.transform.localScale.y, 1);
        }
    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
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
    /// After 0.2 s, spawns khi at ce, the ground-check point, not at ba.
    /// </summary>
    IEnumerator SKK2()
    {
        Instantiate(khoii, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(khi, ce.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Sends no RPC itself; Update fires Attack3 while sk3 is set.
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
    void Attack3()
    {
        GameObject BanC = (GameObject)Instantiate(danL, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Hit reactions by tag. Knockback always points away from the collider's x and is scaled by
    /// the current speed and jumpHigh. During a skill both are 0, so a hit stuns without moving the
    /// fighter.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
	{
        // 'danh' plays the hit sound on all peers, starts hurt1 and has a 1-in-8 chance of a
        // knockdown, since Random.Range(1, 9) gives 1 to 8. A knockdown launches the fighter at
        // (±speed, jumpHigh); otherwise it slides away at speed/2 with vertical velocity zeroed.
        if (col.tag == "danh")
        {
            AudiDau();
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
        // 'da' reacts like 'danh' but without the sound.
        if(col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
        if(col.tag == "cau")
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
        // 'box' knocks the fighter down with no push. 'bay' and 'kik' always knock down and
        // launch, and differ only in which drain they start.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "bay")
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
    /// Runs every physics step while overlapping, so these flags are set again and again and the
    /// drain continues for as long as the fighter stays inside. 'len' resets upward velocity to 2 ×
    /// jumpHigh each step, and 'giu' holds hurt without any push.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "giu")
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
    /// dinh is true only while touching a wall in the air. A stay report from any non-wall contact
    /// clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        
        if(col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
