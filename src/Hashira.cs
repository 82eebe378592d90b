/*
 * Drives one fighter. Button methods only set flags or velocity, or start delayed spawn
 * coroutines. Update then ticks every timer, applies held steering and the double-tap dash, ends
 * skills and hurt states after their durations, and pushes every flag to the Animator. Skill
 * cooldown timers count up from zero and are reset when a skill fires. Holding the charge makes
 * them count faster, and after more than 2 seconds it switches on the stronger SS state, which
 * changes what each skill spawns. Trigger and collision callbacks set the hurt, knockdown and wall
 * flags that Update later clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hashira : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Walking speed and jump velocity. A running Skill3 overwrites both every frame and, when it
    /// ends, sets them to 10 and 12 rather than back to whatever values they had before.
    /// </summary>
    public float speed, jumpHigh;
    /// <summary>
    /// Held-direction flags: Left and Right set them, Thooi clears both, and Update applies them as
    /// velocity every frame.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// ground is recomputed every frame by the overlap circle at ce. doubleJump marks that the
    /// single air jump has been used and is cleared on landing.
    /// </summary>
    public bool ground , doubleJump;
    /// <summary>
    /// Ground probe point. It is also the spawn point for CayNho, Rong and CayTo, and its
    /// AudioSource plays for the charged Skill3.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays true for MaxAttTimer seconds after ATTACKK; attTimer measures that time.
    /// </summary>
    public float attTimer,MaxAttTimer;
    /// <summary>
    /// Charged state: it is set once St passes 2 and cleared after HetS exceeds 10 seconds with no
    /// charge or skill running.
    /// </summary>
    public bool SS;
    /// <summary>
    /// dat anchors the Skill2 spawns. ban is where Skill1 shots spawn, and its AudioSource plays
    /// for the charged Skill2.
    /// </summary>
    public Transform dat, ban;
    public GameObject Phi, ConGg, CayTo, CayNho, KhienMat, Rong;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Skill-active flags and how long each has run. Update ends each skill after its duration and
    /// keeps its counter at zero while the flag is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// St counts seconds of unbroken charging and is zeroed whenever hoi is off. HetS counts how
    /// long SS has lasted.
    /// </summary>
    public float St,HetS;
    /// <summary>
    /// t1-t3 count seconds since Skill1-3 last fired, starting from zero in Start. max1-max3 are
    /// only stored in this class.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks steering and the normal skill paths. hurt1 and hurt2 pick the light or heavy
    /// health-loss call, and they last hu1 and hu2 seconds.
    /// </summary>
    public bool hurt ,hurt1,hurt2;
    public float hu1, hu2;
    /// <summary>
    /// Time spent so far in each hurt state.
    /// </summary>
    private float ht1, ht2;
    /// <summary>
    /// die marks a knockdown hit and is cleared when the hurt state ends. chet is only ever set to
    /// true here.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// True while the charge is held (HoiSkil/ThoiHoi). Any hurt state cancels it.
    /// </summary>
    public bool hoi;
    /// <summary>
    /// True while touching a wall in the air. While it is set, held direction does not steer.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Double-tap dash state: c counts presses, a times the window and b is its length (0.5 s).
    /// </summary>
    private int c; 
    private float a=0, b=0.5f;

    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }


    void Update()
    {
        // Cooldowns advance in real time here, and while charging they get another 2x below. So
        // one second of charge adds 3 seconds to each timer.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // St is non-zero only during a charge, so SS needs more than 2 s of unbroken charging. The
        // check reads last frame's St because St is updated further down.
        if (St>2)
        {
            SS = true;
        }
        // SS lasts at least 10 s and never ends during a charge or a skill. Charging keeps HetS at
        // zero, so SS holds for as long as charging goes on.
        if(SS==true)
        {
            HetS += Time.deltaTime;
            if (HetS>10 && hoi==false && sk1==false && sk2==false && sk3==false)
            {
                SS = false;
                HetS = 0;
            }
        }
        if(hoi==true)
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
        // chet is only set here and never cleared.
        if ( HealthPla.Mau < 0)
        {
            chet = true;
        }
        // The Animator is fed before the ground check below, so its ground parameter reflects the
        // previous frame.
        Aniim();
        // Grounded means a 0.1-unit circle at ce overlaps a collider on the las layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Steering is skipped while hurt, knocked down or pinned to a wall. This keeps knockback
        // velocity from the hit handlers from being overwritten by held input.
        if (hurt == false && dinh==false &&die==false )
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
        if (ground == true)
        {
            doubleJump = false;
        }
        // The attack flag expires MaxAttTimer seconds after ATTACKK.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Double-tap dash. The first Left/Right press sets c to 1 and opens a 0.5 s window; if the
        // window runs out, c and a reset.
        if(c==1)
        {
            a += Time.deltaTime;
            if(a>b)
            {
                c = 0;
                a = 0;
            }
        }
        else if(c>=2)
        {
            // c is 2 when a second press landed inside the window. The held direction then gets
            // 15x speed for this one frame (speed 10 gives 150), replacing the steering above.
            // Next frame's steering sets it back to speed while the direction is still held.
            if (L == true)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // The Skill1 flag lasts 1.5 s. Its spawn coroutine runs on its own timing.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill2 normally lasts 1.5 s, but while the charged Skill3 runs it lasts 4 s. Left and
        // Right are ignored for as long as sk2 is true.
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (sk3 == false)
            {
                if (demSkil2 > 1.5f)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            if (SS == true && sk3 == true)
            {
                if (demSkil2 > 4)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Uncharged, Skill3 roots the fighter (speed and jump 0) for 1 s. Charged, it sets speed
        // to 5 and disables jumping for 10 s. Both cases then set speed to 10 and jumpHigh to 12.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if(SS==false)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 1)
                {
                    speed = 10f;
                    jumpHigh = 12f;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                speed = 5f;
                jumpHigh = 0;
                if (demSkil3 > 10)
                {
                    speed = 10;
                    jumpHigh = 12f;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
           
        }
        else
        {
            demSkil3 = 0;
        }
        // Light hit: TruMau is called on every frame for hu1 seconds, and charging is cancelled.
        // ht1 is not reset by a new hit, so further hits during the state do not extend it. When
        // it ends, hurt and die clear.
        if(hurt1 ==true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1>hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Heavy hit: works like the light hit but with TruNhiuMau and hu2. If both are active,
        // hurt clears as soon as the first one ends.
        if (hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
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
    /// Copies the state flags to Animator parameters. speed is the absolute horizontal velocity, so
    /// facing left or right gives the same value.
    /// </summary>
    private void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
    }
    /// <summary>
    /// Faces left by mirroring the sprite to x scale -3 and holds leftward input; the call is
    /// ignored during Skill2. Unless hurt or down, the press also counts toward the double-tap
    /// dash.
    /// </summary>
    public void Left()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if(hurt == false && die ==false && chet ==false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Mirror of Left: faces right with x scale 3.
    /// </summary>
    public void Right()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if(hurt == false && die ==false && chet ==false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion but keeps vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Charging only sets the flag; Update derives St, SS and the faster cooldowns from it.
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
    /// On the ground the first branch jumps. In the air the second branch allows one extra jump
    /// until landing clears doubleJump.
    /// </summary>
    public void JuMp()
    {
        if (ground==true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(ground==false && doubleJump==false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Sets the attack flag and pushes forward at speed/4 in the facing direction, which is read
    /// from the sign of localScale.x. With speed 10 the push is 2.5.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// The normal path needs no hurt, no other skill, no charge and ground contact; it fires Phi
    /// shots uncharged or CayNho when charged. The second branch needs sk3, which the first
    /// excludes, so only one branch ever runs. It spawns Rong during the charged Skill3 without
    /// checking hurt or ground.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            if (SS == false)
            {
                StartCoroutine(SKK1());
            }
            else
            {
                StartCoroutine(SKK1K());
            }
        }
        if (SS == true && sk3 == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1KK());
        }
       
    }
    /// <summary>
    /// Fires five Phi copies from ban at 0.2 s intervals. Each shot is skipped if the fighter is
    /// hurt or down at that instant, but later shots can still fire. When facing left, each copy's
    /// x scale is negated.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// One CayNho at ce after 0.2 s, mirrored for left facing like the Phi shots.
    /// </summary>
    IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CayNho, ce.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// One Rong at ce after 0.2 s, mirrored for left facing.
    /// </summary>
    IEnumerator SKK1KK()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Rong, ce.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Gating matches Skill1. During the charged Skill3 nothing spawns: sk2 is set (so it lasts 4
    /// s) and ban's AudioSource plays.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            if (SS == false)
            {
                StartCoroutine(SKK2());
            }
            else
            {
                StartCoroutine(SKK2K());
            }
        }
        if(SS == true && sk3==true)
        {
            t2 = 0;
            sk2 = true;
            ban.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Spawns three ConGg copies 0.2 s apart at dat.x-3, dat.x and dat.x+3, ordered by facing,
    /// using the prefab's own y and z. With dat at x = 5 facing right the copies land at 2, 5, 8;
    /// facing left, at 8, 5, 2. None of them check hurt or die.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            Instantiate(ConGg, new Vector3(dat.transform.position.x - 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x + 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
        }
        else
        {
            Instantiate(ConGg, new Vector3(dat.transform.position.x + 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x - 3, ConGg.transform.position.y, ConGg.transform.position.z), Quaternion.identity);
        }
        
    }
    /// <summary>
    /// One KhienMat at dat, mirrored for left facing.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(KhienMat, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Uncharged use has the usual gating and spawns CayTo. Charged use needs only SS and ground:
    /// it starts the 10 s slowed sk3 state and plays ce's AudioSource. Skill1 and Skill2 then
    /// switch to their sk3 variants.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
        if(SS==true && ground ==true)
        {
            t3 = 0;
            sk3 = true;
            ce.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// One CayTo at ce after 0.2 s, mirrored for left facing.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CayTo, ce.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Reacts to a hit by trigger tag. Knockback points away from the hitting collider: if the
    /// fighter is to its right, x velocity is positive. The integer Random.Range(1, 9) returns 1 to
    /// 8, so e == 1 is a 1-in-8 knockdown launching at (±speed, jumpHigh). Otherwise the fighter
    /// gets a flat shove of ±speed/2 with vertical velocity zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // danh also plays this fighter's own AudioSource. danh and da are light hits.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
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

        if (col.tag == "da")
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


        // cau is a heavy hit with the same random knockdown.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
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
        // box: a heavy hit and knockdown with no change to velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay: a light hit that always knocks down and launches.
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
        // kik: a heavy hit that always knocks down and launches.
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
    /// Runs every physics step while overlapping, so these tags keep the hurt flags set for as long
    /// as contact lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true; 
        }
        // giu holds the fighter in a light hurt state with no knockback.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // len launches the fighter straight up at twice jumpHigh on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        // cau rerolls the 1-in-8 knockdown on every step of overlap, so the chance of a knockdown
        // grows the longer contact lasts.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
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
    }

    /// <summary>
    /// Every collision-stay call sets dinh: true only for a wall touched in the air, false for any
    /// other contact, including the floor.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
    /// Leaving a wall always releases the pin.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
