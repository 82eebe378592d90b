/*
 * Drives a networked 2D fighter: Update advances cooldown clocks, charge and super state, skill
 * durations, dash detection and damage over time, and each frame sends health-bar and animator
 * state over a NetworkView. Input methods such as Left, JuMp and Skill1 to Skill3 only set flags
 * or velocities; Update then applies movement and ends each state when its timer runs out. Skills
 * that spawn objects go through buffered RPCs, so every peer runs the same coroutine. Trigger and
 * collision callbacks set the hurt, knockdown and wall-contact flags that Update and the input
 * methods check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SasukeJo : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Run speed and jump velocity; every sk3 ends by setting them to 10 and 12.
    /// </summary>
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared only by Thooi; Update turns them into
    /// velocity.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Recomputed each Update from a 0.1-radius circle at ce tested against las.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Super state, entered after charging (hoi) for over 2 seconds; it changes how every skill
    /// behaves.
    /// </summary>
    public bool SS;
    public Transform ba;
    public Transform ban;
    public GameObject lua;
    public GameObject ManeLu;
    public GameObject Ran;
    public GameObject Arow;
    public GameObject khoiL;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St is seconds of unbroken charging, reset on any frame without hoi; HetS is time spent in
    /// SS.
    /// </summary>
    public float St;
    public float HetS;

    /// <summary>
    /// Seconds since the matching skill last started; Update grows them and each Skill method
    /// zeroes its own.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt blocks input movement, dash taps and normal skill use; hurt1 and hurt2 select a drain
    /// of 1.5 or 2.5 health per second lasting hu1 or hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die marks a knockdown that clears when a hurt timer ends; chet is set once health reaches 0
    /// and this class never clears it.
    /// </summary>
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;

    public bool hoi;
    /// <summary>
    /// Set while touching a wall in the air; Update then skips L/R velocity.
    /// </summary>
    public bool dinh;
    GameObject plaa;

    /// <summary>
    /// Health bar found by tag Mau1 in Start; Mauu scales its x.
    /// </summary>
    public GameObject MMa;

    /// <summary>
    /// dashTaps counts Left/Right presses; two inside dashWindow seconds trigger a dash.
    /// </summary>
    int dashTaps;
    float dashTimer;
    float dashWindow = 0.5f;

    /// <summary>
    /// Health starts full and all cooldown clocks at 0; the Rigidbody2D and Animator must sit on
    /// this object.
    /// </summary>
    void Start () {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update () {
        // Pins the character inside -8.4 to 8.4 world units on x each frame, whatever velocity the
        // physics step applied.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Over 2 seconds of charging enters SS; SS then ends once HetS passes 10 seconds, but only
        // on a frame with no charging or active skill, and charging resets HetS so SS cannot
        // expire while held.
        if (St > 2f)
        {
            SS = true;    
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS >10f)
            {
                if (!hoi && !sk1 && !sk2 && !sk3)
                {
                    SS = false;
                    HetS = 0;
                }
            }
        }
        // While charging, cooldown clocks run at triple speed (1x above plus 2x here): 1 second of
        // hoi adds 3 to each t.
        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else
        {
            St = 0;
        }
        if (mau <= 0)
        {
            chet = true;
        }
        // Mauu runs on every peer each frame; only the owning instance broadcasts its flags and
        // absolute x speed, so all copies animate from the owner's state. ground is recomputed
        // after this send, so peers receive the previous frame's value.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x),SS);
        }
        
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Held direction sets x velocity each frame unless hurt, stuck to a wall or knocked down;
        // if both L and R are set, R runs last and wins.
        if (hurt == false && dinh == false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed , mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed , mybody.velocity.y);
            }
        }
        // Landing restores the single air jump used by JuMp.
        if (ground)
        {
            doubleJump = false;
            
        }
        // att clears once attTimer passes MaxAttTimer; calling ATTACKK again while att is set does
        // not restart the timer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }

        }
        // One tap opens a 0.5 s window; a second Left/Right inside it sets x velocity to 15 times
        // speed in the held direction for one frame, e.g. speed 10 gives 150, then the counter
        // resets.
        if(dashTaps == 1)
        {
            dashTimer += Time.deltaTime;
            if (dashTimer > dashWindow)
            {
                dashTaps = 0;
                dashTimer = 0;
            }
        }
        else if (dashTaps >= 2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            dashTimer = 0;
            dashTaps = 0;
        }
        // Each skill flag times itself out: sk1 after 1 s, sk2 after 1 s or 2 s in SS, sk3 after
        // 1.5 s or 10 s in SS; each timer drops to 0 whenever its flag is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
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
            demSkil2 += Time.deltaTime;
            if (SS == false)
            {
                  if (demSkil2 > 1)
                  {
                     demSkil2 = 0;
                     sk2 = false;
                  }
            }
            else if (demSkil2 > 2)
            {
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
            demSkil3 += Time.deltaTime;
          
            if (SS == false)
            {
                if (demSkil3 > 1.5f)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                // Super sk3 holds speed at 5 and jumping at 0 for its whole 10 s; either ending
                // restores 10 and 12 regardless of earlier values.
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
        }
        else
        {
            demSkil3 = 0;
        }
        
        // hurt1 drains 1.5 health per second for hu1 seconds, e.g. hu1 = 2 costs 3 health, and
        // cancels charging every frame; when its timer passes, hurt and die clear together.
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
        // hurt2 drains 2.5 per second; if both run, both drains apply and whichever ends first
        // clears hurt and die.
        if (hurt2)
        {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2>hu2)
            {
                die = false;              
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Scales the bar to the health fraction, e.g. mau 30 of MauMax 100 gives x 0.3; zero or
    /// negative health shows an empty bar instead of a negative scale.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax),1, 1);
        }
        else
            MMa.transform.localScale = new Vector3(0, 1, 1);
    }
    /// <summary>
    /// Copies the owner's state into Animator parameters on every peer; sp is absolute horizontal
    /// speed, so facing travels only through localScale.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp,bool su)
    {
        myanim.SetBool("ground",gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s );
        myanim.SetBool("skil2",s2s );
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh );
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
        myanim.SetBool("SS", su);
    }
    /// <summary>
    /// Faces left by setting x scale to -3 and holds the left flag until Thooi; counts a dash tap
    /// unless hurt, down or dead.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        if (hurt == false && die == false && chet == false)
        {
            dashTaps++;
        }
    }
    /// <summary>
    /// Mirror of Left, facing right with x scale 3.
    /// </summary>
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (hurt == false && die == false && chet == false)
        {
            dashTaps++;
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {

        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    
    }
    /// <summary>
    /// Damage in Update also clears hoi.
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
    /// The two branches are exclusive on ground, so each call makes one jump: from the ground, or
    /// once in the air until landing clears doubleJump.
    /// </summary>
    public void JuMp()
    {
        if (ground)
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
    /// Nudges forward at a quarter of speed in the facing direction read from the sign of
    /// localScale.x.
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
    /// Normal use needs grounded, unhurt, not charging and no other skill; it sets sk1 but spawns
    /// projectiles only in SS. During super sk3 it fires SK1K1 instead, without the ground or hurt
    /// checks. Both branches never run together, as one needs sk3 false and the other true.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            if (SS == true)
            {
                GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
            }
        }
        if (SS == true && sk3 == true)
        {
            t1 = 0;
            sk1 = true;
            GetComponent<NetworkView>().RPC("SK1K1", RPCMode.AllBuffered);
        }
    }
    /// <summary>
    /// Buffered on all peers, so late joiners also replay it.
    /// </summary>
    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    /// <summary>
    /// Hops up at 1.5 times jumpHigh, then after 0.2 s spawns three lua at ba, each skipped if the
    /// caster was hurt or knocked down meanwhile; facing left, each copy is tilted 25 degrees and
    /// mirrored on x.
    /// </summary>
    IEnumerator SKK1()
    {
        mybody.velocity = new Vector2(mybody.velocity.x, 1.5f*jumpHigh);
        yield return new WaitForSeconds(.2f);
        if (die == false && hurt == false)
        {
            var BanC = (GameObject)Instantiate(lua, ba.transform.position, lua.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                var scale = BanC.transform.localScale.x;
                scale = -scale;
                BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
            }
        }
        if (die == false && hurt == false)
        {
            var BanC = (GameObject)Instantiate(lua, ba.transform.position, lua.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                var scale = BanC.transform.localScale.x;
                scale = -scale;
                BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
            }
        }
        if (die == false && hurt == false)
        {
            var BanC = (GameObject)Instantiate(lua, ba.transform.position, lua.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                var scale = BanC.transform.localScale.x;
                scale = -scale;
                BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
            }
        }
    }
    [RPC]
    void SK1K1()
    {
        StartCoroutine(SKK1K());
    }
    /// <summary>
    /// Spawns one Arow at ban after 0.2 s, tilted 14 degrees and mirrored when facing left.
    /// </summary>
    IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(.2f);
        if (die == false && hurt == false)
        {
            var BanC = (GameObject)Instantiate(Arow, ban.transform.position, Arow.transform.rotation);

            if (transform.localScale.x < 0)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 14));
                var scale = BanC.transform.localScale.x;
                scale = -scale;
                BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Same entry rules as Skill1; outside SS it spawns khoiL then Ran, in SS ManeLu. During super
    /// sk3 only sk2 and t2 are set, with nothing spawned.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            if(SS == false)
            {
                GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
            }
            else
                GetComponent<NetworkView>().RPC("SK2K2", RPCMode.AllBuffered);
        }
        if(SS == true && sk3 == true)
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
    /// Spawns khoiL at the body, then 0.2 s later Ran at the ground point ce, mirrored when facing
    /// left.
    /// </summary>
    IEnumerator SKK2()
    {
        Instantiate(khoiL, this.transform.position, Quaternion.identity);       
        yield return new WaitForSeconds(.2f);
        var BanC = (GameObject)Instantiate(Ran, ce.transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            var scale = BanC.transform.localScale.x;
            scale = -scale;
            BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
        }
    }
    [RPC]
    void SK2K2()
    {
        StartCoroutine(SKK22());
    }
    IEnumerator SKK22()
    {
        yield return new WaitForSeconds(.1f);
        var BanC = (GameObject)Instantiate(ManeLu, ce.transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            var scale = BanC.transform.localScale.x;
            scale = -scale;
            BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Normal sk3 needs the Skill1 rules plus SS off; in SS only grounding is checked, so it starts
    /// even while hurt or mid-skill and restarts t3 on each call.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
        if (SS == true && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Marked RPC but called directly from OnTriggerEnter2D, so it plays the AudioSource only on
    /// this instance.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each tag picks the damage rate and reaction; push direction is always away from the
    /// collider's x. danh and da knock down with a 1 in 8 chance (Random.Range(1, 9) gives 1 to 8),
    /// launching at speed and jumpHigh; otherwise a flat push at half speed with vertical velocity
    /// zeroed. Only danh plays the sound.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            AudiDau();
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
        // cau, box, bay and kik always hit: cau pushes with hurt2, box knocks down without moving
        // the body, bay and kik launch with hurt1 or hurt2.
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
    /// Runs every physics step while overlapping, so these tags re-arm the hurt flags and the drain
    /// lasts as long as contact; len relaunches straight up at twice jumpHigh each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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
    /// dinh follows each stay callback: a wall while airborne sets it, any other contact clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
    /// Leaving a wall clears dinh so horizontal control returns.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
