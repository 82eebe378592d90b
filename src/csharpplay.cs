/*
 * Drives a networked 2D fighter. Each frame Update keeps it inside the arena and advances the
 * skill cooldown clocks. It also syncs the health bar and animator to all peers through
 * NetworkView RPCs, applies held run input, and ticks down the attack, dash, skill and hurt
 * timers. The public methods (Left, Right, JuMp, ATTACKK, Skill1 to Skill3 and the heal pair) only
 * set flags or velocities, and Update ends those states when their timers run out. Trigger and
 * collision callbacks raise the hurt, knockdown and wall flags, which block movement and drain
 * health. PainHo and PainJo run the same logic; PainJo fills a different health bar and starts its
 * cooldowns without waiting for an enemy.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fighter bound to the health bar tagged "Mau". Its cooldown clocks stay frozen until an object
/// tagged "ene" exists, apart from what healing adds.
/// </summary>
public class PainHo : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set true by Right/Left and cleared only by Thooi. While set, Update keeps driving the body
    /// at speed in that direction every frame.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// Recomputed every Update from the circle check at ce. It re-arms doubleJump and lets JuMp do
    /// a ground jump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Feet point: a circle of radius 0.1 here, tested against the layers in las, decides ground.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// Raised by ATTACKK and cleared by Update once attTimer passes MaxAttTimer. Here it is only
    /// passed on to the animator.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Spawn point for the Skill3 projectile prefab cau.
    /// </summary>
    public Transform ban;
    public GameObject cau;

    /// <summary>
    /// Skill-active flags. At most one starts at a time, because each Skill method refuses to start
    /// while another one runs.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds the current skill has run. Each is reset to 0 on every frame its skill is not
    /// active.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown clocks counting up in seconds. Starting a skill resets its clock to 0, and max1 to
    /// max3 are thresholds a UI can compare against.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks running and skills. hurt1 drains 1.5 health per second for hu1 seconds and hurt2
    /// drains 2.5 per second for hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die marks a knockdown and clears when a hurt timer expires. chet is set once mau reaches 0,
    /// and nothing here sets it back.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Current health mau starts at MauMax in Start.
    /// </summary>
    public float MauMax;
    public float mau;
    /// <summary>
    /// Set by HoiSkil. While it is up, cooldowns run faster and Skill1 to Skill3 will not start;
    /// any active hurt state forces it off.
    /// </summary>
    public bool hoi;
    /// <summary>
    /// True while touching a wall in the air. It stops Update from applying run velocity.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// First object tagged "ene", looked up every frame until it is found.
    /// </summary>
    private GameObject plaa;

    /// <summary>
    /// Health bar object whose x scale shows mau / MauMax.
    /// </summary>
    public GameObject MMa;

    /// <summary>
    /// Double-tap dash detector: c counts Left/Right presses, a times the gap between them, and b
    /// is a 0.5 s window.
    /// </summary>
    private int c;
    private float a;
    private float b = 0.5f;

    /// <summary>
    /// Fills health and zeroes the cooldown clocks, so every skill begins on full cooldown.
    /// </summary>
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Found by tag, so the fighter that looks up "Mau1" fills a separate bar.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    void Update()
    {
        // Pins x to the range -8.4 to 8.4 every frame after physics has moved the body; y and z
        // are untouched.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        // Until an "ene" object exists, the normal 1x cooldown rate is skipped.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }

        // Adds 2x on top of the normal rate, so with an enemy present a 3 s cooldown refills in 1
        // s while healing.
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

        // Sent every frame to all peers and buffered. Each copy rescales its own bar from its own
        // mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);

        // Only the owning instance broadcasts its flags, so remote copies animate from the owner's
        // state. The ground value sent comes from the previous frame, because the circle check
        // runs below.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }


        // OverlapCircle returns a collider or null, and the bool assignment is true when any
        // collider on las touches the circle.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Held input moves the body only when it is not hurt, not wall-stuck and not knocked down.
        // R is applied after L, so R wins if both are set.
        if (hurt == false)
        {
            if (dinh == false)
            {
                if (die == false)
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
            }
        }
        if (ground)
        {
            doubleJump = false;
        }


        // The attack state lasts just past MaxAttTimer seconds, then clears itself.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // One press opens the 0.5 s window; if the window passes with no second press, c and a go
        // back to 0.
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
            // A second press inside the window leaves c at 2. For one frame the body gets 15 times
            // speed in the held direction (speed 10 gives 150), then the detector resets.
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


        // While skill 1 runs, speed and jumpHigh are 0, so running, jumping and speed-based
        // knockback all do nothing. After 1 s they are set to 10 and 12, not to whatever values
        // they held before.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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


        // Skill 2 lasts 2 s, with the same freeze and the same fixed restore.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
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

        // Skill 3 lasts 1.5 s. Its projectile is spawned separately by SKK3.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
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
            demSkil3 = 0;
        }

        // Each frame in hurt1 cancels healing and drains health; with hu1 = 2, about 3 health is
        // lost. Both timers clear the shared hurt and die flags, so whichever ends first frees
        // movement.
        if (hurt1 == true)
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

        // The heavier drain: with hu2 = 2, about 5 health is lost.
        if (hurt2 == true)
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
    /// Runs on every peer. The x scale is the health fraction (mau 30 of MauMax 120 gives 0.25),
    /// and health at or below 0 shows an empty bar instead of a negative scale.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }


    /// <summary>
    /// Copies the owner's flags into the Animator parameters of the same names. sp is the absolute
    /// horizontal speed, so facing does not affect it.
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
    /// Faces left by making x scale negative, which also sets the direction used by ATTACKK and
    /// SKK3. Ignored during skill 2 or 3. Presses count toward the dash only when the fighter is
    /// not hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;

            if (hurt == false)
            {
                if (die == false)
                {
                    if (chet == false)
                    {
                        c++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of Left, with a positive scale.
    /// </summary>
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;

            if (hurt == false)
            {
                if (die == false)
                {
                    if (chet == false)
                    {
                        c++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Release of the run buttons: clears both directions and stops horizontal motion at once,
    /// keeping vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// Hold-to-heal pair: HoiSkil raises hoi and ThoiHoi drops it.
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
    /// On the ground this jumps. In the air it jumps once more only if doubleJump is clear, then
    /// marks it used. The branches exclude each other, so one call never spends both jumps.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false)
        {
            if (doubleJump == false)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }
    }

    /// <summary>
    /// Starts the attack and nudges the body forward at a quarter of speed, with the sign taken
    /// from the x scale; speed 10 gives 2.5.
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
    /// Starts only when not hurt, with no other skill running and hoi off. It restarts t1 from 0
    /// but never compares t1 with max1 itself.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk2 == false)
                {
                    if (hoi == false)
                    {
                        t1 = 0;
                        sk1 = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same guards as Skill1, restarting t2.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk1 == false)
                {
                    if (hoi == false)
                    {
                        t2 = 0;
                        sk2 = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same guards, restarting t3. It also tells every peer, buffered, to run SK3K, so each one
    /// spawns the projectile locally.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false)
        {
            if (sk1 == false)
            {
                if (sk2 == false)
                {
                    if (hoi == false)
                    {
                        t3 = 0;
                        sk3 = true;
                        GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);
                    }
                }
            }
        }
    }

    [RPC]
    void SK3K()
    {
        StartCoroutine(SKK3());
    }

    /// <summary>
    /// Waits 0.1 s, then spawns cau at ban. When the fighter faces left it negates the copy's x
    /// scale so the projectile points the same way.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC = (GameObject)Instantiate(cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var t = BanC.transform.localScale.x;
            t = (-t);
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Plays the hit sound; each peer where the hit lands calls it.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Hits by tag. danh and da start hurt1 and roll Random.Range(1, 9), an int from 1 to 8. On 1
    /// (a 1 in 8 chance) the fighter is knocked down and launched away from the hitter at speed and
    /// jumpHigh. Otherwise it is pushed away at half speed with vertical speed zeroed. Comparing x
    /// positions picks the away side.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            AudiDau();
            hurt = true;
            hurt1 = true;
            int kombat = UnityEngine.Random.Range(1, 9);
            if (kombat == 1)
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

        // da behaves like danh but plays no sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int kombat = UnityEngine.Random.Range(1, 9);
            if (kombat == 1)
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

        // cau hits use the heavier hurt2 drain with a half-speed push and no knockdown roll.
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
        // box knocks the fighter down with hurt2 but gives no push.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay always knocks down and launches, with the light drain.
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
        // kik always knocks down and launches, with the heavy drain.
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
    /// Zones that keep hurting while overlapped. The flags are raised again every physics step, so
    /// once a hurt timer expires the drain restarts at once while the fighter is still inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu holds the fighter in hurt1 with no knockdown or push.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // len knocks down and sets velocity to straight up at twice jumpHigh on every step.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0,jumpHigh*2);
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
    /// dinh is true only while touching a wall and airborne. Any contact with something other than
    /// a wall clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            if (ground == false)
            {
                dinh = true;
            }
            else
            {
                dinh = false;
            }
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
/// <summary>
/// Same fighter logic, bound to the bar tagged "Mau1".
/// </summary>
public class PainJo : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject cau;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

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

    private int c;
    private float a;
    private float b = 0.5f;
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Looks up its own bar under "Mau1".
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    void Update()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        // Cooldowns run from the first frame; there is no enemy lookup.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Healing triples the rate: 1 s of healing adds 3 s to each clock.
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

        // Same syncing as the "Mau" fighter: a buffered health rescale on all peers, and animation
        // state sent only by the owner.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }


        // The ground check runs after the animation RPC, so the animator gets last frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        if (hurt == false)
        {
            if (dinh == false)
            {
                if (die == false)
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
            }
        }
        if (ground)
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

        // Same 0.5 s double-tap dash window.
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


        // Skills freeze speed and jumpHigh, then restore them to fixed values of 10 and 12 after 1
        // s, 2 s and 1.5 s.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil2 > 2)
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
            demSkil3 = 0;
        }

        // The hurt drains are 1.5 and 2.5 health per second, and either expiry clears hurt and
        // die.
        if (hurt1 == true)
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

        if (hurt2 == true)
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
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }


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

    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;

            if (hurt == false)
            {
                if (die == false)
                {
                    if (chet == false)
                    {
                        c++;
                    }
                }
            }
        }
    }

    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;

            if (hurt == false)
            {
                if (die == false)
                {
                    if (chet == false)
                    {
                        c++;
                    }
                }
            }
        }
    }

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

    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false)
        {
            if (doubleJump == false)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }
    }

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

    public void Skill1()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk2 == false)
                {
                    if (hoi == false)
                    {
                        t1 = 0;
                        sk1 = true;
                    }
                }
            }
        }
    }

    public void Skill2()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk1 == false)
                {
                    if (hoi == false)
                    {
                        t2 = 0;
                        sk2 = true;
                    }
                }
            }
        }
    }

    public void Skill3()
    {
        if (hurt == false)
        {
            if (sk1 == false)
            {
                if (sk2 == false)
                {
                    if (hoi == false)
                    {
                        t3 = 0;
                        sk3 = true;
                        // Projectile spawn runs on every peer through SK3K.
                        GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);
                    }
                }
            }
        }
    }

    [RPC]
    void SK3K()
    {
        StartCoroutine(SKK3());
    }

    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC = (GameObject)Instantiate(cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var t = BanC.transform.localScale.x;
            t = (-t);
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same hit rules by tag, including the 1 in 8 knockdown roll for danh and da.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            AudiDau();
            hurt = true;
            hurt1 = true;
            int kombat = UnityEngine.Random.Range(1, 9);
            if (kombat == 1)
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
            int kombat = UnityEngine.Random.Range(1, 9);
            if (kombat == 1)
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
    /// Overlap zones re-raise the hurt flags on every physics step.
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
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }

    /// <summary>
    /// Wall sticking applies only while airborne.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            if (ground == false)
            {
                dinh = true;
            }
            else
            {
                dinh = false;
            }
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
