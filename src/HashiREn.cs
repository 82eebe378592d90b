/*
 * Drives one enemy fighter frame by frame. Start picks a target from objects tagged "pla", and
 * Update re-picks one whenever that target is gone. Update advances the skill cooldowns and the
 * hoi charge, which can switch on the stronger SS mode. It also runs random movement through
 * Movve, turns to face the target, attacks when a linecast finds something, and counts down the
 * active skill and hurt flags. The Skill methods start coroutines that spawn prefabs, and the
 * trigger callbacks set hurt flags and knockback velocity. The bool flags gate each other, so most
 * actions need the others to be false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The facing sign (localScale.x) sets the direction of movement, lunges and spawned prefabs.
/// Timers count up with Time.deltaTime and are compared against public limits.
/// </summary>
public class HashiREn : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidates found by the "pla" tag; m indexes the one this enemy tracks.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe centre, also the spawn point for SKK1K, SKK1KK and SKK3, and the AudioSource
    /// played by the SS form of Skill3.
    /// </summary>
    public Transform ce;
    public LayerMask las;


    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Stronger mode, switched on when St passes 1.7 and switched off by the HetS timeout in
    /// Update.
    /// </summary>
    public bool SS;
    public Transform dat;
    public Transform ban;
    public GameObject Phi;
    public GameObject ConGg;
    public GameObject CayTo;
    public GameObject CayNho;
    public GameObject KhienMat;
    public GameObject Rong;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St grows only during a continuous hoi and is reset to 0 otherwise, so SS needs one hoi
    /// longer than about 1.7 s.
    /// </summary>
    public float St;
    /// <summary>
    /// Seconds spent in SS; held at 0 while hoi is active.
    /// </summary>
    public float HetS;
    /// <summary>
    /// Cooldown timers compared against max1..max3 before Movve may start a skill; each skill
    /// resets its own to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the shared hurt flag; hurt1 and hurt2 pick which HealthEne call runs each frame and
    /// last hu1 or hu2 seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// Set by stronger hits and cleared when a hurt timer ends.
    /// </summary>
    public bool die;
    /// <summary>
    /// Set once HealthEne.Mau drops to 0 or below and never cleared here; it blocks Movve from then
    /// on.
    /// </summary>
    public bool chet;
    /// <summary>
    /// Startup delay; Movve stays blocked until demm passes 3 s.
    /// </summary>
    public float demm;
    /// <summary>
    /// hoi lasts hho seconds (random, chosen in HoiSkil); Hoii counts toward it.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast from stat to attt against layers in mas.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks another dash until a exceeds b (1.5 s).
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;

    private int m;
    // Use this for initialization
    void Start()
    {
        demm = 0;
        // Random.Range with ints excludes the upper bound, so m falls in 0..Length-1; with one or
        // no match m stays 0.
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            m = UnityEngine.Random.Range(0, plaa.Length);
        }
        else { m = 0; }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // Re-acquires a target when none was found or the tracked one has been destroyed (Unity
        // reports it as null).
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = UnityEngine.Random.Range(0, plaa.Length);
            }
            else { m = 0; }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Checked before the hoi block resets St, so St from the frame that ends hoi still counts.
        if (St > 1.7f)
        {
            SS = true;

        }
        if (SS == true)
        {

            HetS += Time.deltaTime;
            // SS ends only when idle. Example: after 10 s in SS, if sk3 is still running, SS stays
            // on until every skill flag and hoi are false.
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }

        // While hoi runs, cooldowns advance at triple speed (1x above plus 2x here), and HetS is
        // held at 0 so SS cannot expire.
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
            St = 0;
        }


        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only when none of the blocking states hold; sk1 and sk3 do not block it.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        // Grounded when any collider on las overlaps a 0.1-radius circle at ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame a target exists, and each flips the scale 0.5 s later. Facing
        // therefore trails the target's side by half a second, and the ±3 scale also fixes the
        // sprite size.
        if (plaa.Length > 0 && this.transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());

        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        // Landing restores the extra jump Jumpp allows in the air.
        if (ground == true)
        {
            doubleJump = false;
        }
        // The linecast is skipped while hurt or casting, so sightAtt keeps its last value during
        // those states.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Seeing a target cancels hoi and lunges forward every frame until the line is clear.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if (tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        // sk1 is a fixed 1.5 s window; SKK1 fires its five shots within 1.0 s of it.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }


        // sk2 normally lasts 1.5 s. In SS with sk3 active the 1.5 s exit is skipped and it lasts 4
        // s. If sk3 ends first, the 1.5 s check clears it on the next frame.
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
            if (SS == true && sk3 == true && demSkil2 > 4f)
            {
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else { demSkil2 = 0; }



        // Without SS, skill 3 roots the fighter for 2 s. With SS it moves at speed 5 for 8 s. Both
        // paths then write 10 and 12 into speed and jumpHigh, replacing any earlier values.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (SS == false)
            {
                speed = 0;
                jumpHigh = 0;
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
                // This local m hides the target index field. Range(1,10) yields 1..9, so Attackk
                // fires on about 1 frame in 9.
                int m = UnityEngine.Random.Range(1, 10);
                if (m == 3 && sk1 == false && sk2 == false)
                {
                    Attackk();
                }
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 8)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else { demSkil3 = 0; }
        // HealthEne.TruMau is called on every frame for hu1 seconds, not once per hit. Whichever
        // of the two hurt timers ends first clears hurt.
        if (hurt1 == true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as the hurt1 block but calls HealthEne.TruNhiuMau for hu2 seconds.
        if (hurt2 == true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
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
    /// sk2 is read before the wait, so a flip queued just before skill 2 starts still lands during
    /// it.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(-3f, 3f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(3f, 3f, 1f);
        }
    }
    /// <summary>
    /// Copies the state flags to Animator parameters each frame. "speed" uses absolute horizontal
    /// velocity, so direction does not matter.
    /// </summary>
    void Aniim()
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
    void Movve()
    {
        // Range(1,150) gives 1..149. Values 1–10 walk, 11–14 stop on the ground, 50–60 dash, and
        // single values trigger a jump, hoi or a ready skill; other values leave velocity alone.
        // Example: a skill whose cooldown is ready still starts on only about 1 frame in 149.
        int rand = UnityEngine.Random.Range(1, 150);
        if (hurt == false)
        {
            if (rand >= 1 && rand <= 10)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
            }
            // The dash is five times walking speed, and tele keeps the next one at least 1.5 s
            // away.
            if (rand >= 50 && rand <= 60 && tele == false)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                { mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y); }
                tele = true;
            }
            if (rand > 10 && rand < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (rand == 80)
            {
                Jumpp();
            }
            if (rand == 83 && att == false)
            {
                HoiSkil();
            }
            // Horizontal velocity is zeroed before skills 1 and 3 so they are cast in place.
            if (rand == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (rand == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (rand == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // Float Range is inclusive. Only durations above about 1.7 s let St reach the SS
        // threshold; for example, hho 2.5 enters SS and hho 1.2 does not.
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;

    }
    /// <summary>
    /// On the ground both branches run, which also uses up doubleJump. The per-frame ground reset
    /// in Update restores it, so one extra jump is left only after leaving the ground.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Lunges at a quarter of speed in the facing direction and raises att for the animator.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (this.transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }
    }
    /// <summary>
    /// The first branch is the normal cast and needs the fighter grounded and free. The second
    /// works only in SS while sk3 runs, even in the air. The two cannot both fire, because the
    /// first branch requires sk3 to be false.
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
    /// Fires five Phi shots from ban, 0.2 s apart. Each shot is skipped if the fighter is knocked
    /// down or hurt at that moment. When facing left, the shot's x scale is negated to mirror it.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (this.transform.localScale.x < 0)
            {
                float A = BanC.transform.localScale.x;
                A = -A;
                BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (this.transform.localScale.x < 0)
            {
                float A = BanC.transform.localScale.x;
                A = -A;
                BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (this.transform.localScale.x < 0)
            {
                float A = BanC.transform.localScale.x;
                A = -A;
                BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
            }

        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (this.transform.localScale.x < 0)
            {
                float A = BanC.transform.localScale.x;
                A = -A;
                BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
            }

        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(Phi, ban.transform.position, Quaternion.identity) as GameObject;
            if (this.transform.localScale.x < 0)
            {
                float A = BanC.transform.localScale.x;
                A = -A;
                BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// SS version of skill 1: one CayNho spawned at ce, mirrored when facing left.
    /// </summary>
    IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CayNho, ce.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float A = BanC.transform.localScale.x;
            A = -A;
            BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Variant of skill 1 used in SS during skill 3: one Rong spawned at ce.
    /// </summary>
    IEnumerator SKK1KK()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Rong, ce.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float A = BanC.transform.localScale.x;
            A = -A;
            BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Only the normal branch spawns anything. The SS-with-sk3 branch just plays ban's AudioSource
    /// and holds sk2, which Update keeps for 4 s.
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

        if (SS == true && sk3 == true)
        {
            t2 = 0;
            sk2 = true;
            ban.GetComponent<AudioSource>().Play();
        }


    }
    /// <summary>
    /// Places three ConGg at dat's x −3, 0 and +3, 0.2 s apart, using the prefab's own y and z. The
    /// order follows facing, so the row advances in the facing direction.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (this.transform.localScale.x > 0)
        {
            Instantiate(ConGg, new Vector3(dat.transform.position.x - 3, ConGg.transform.position.y, ConGg.transform.position.z),
                Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x, ConGg.transform.position.y, ConGg.transform.position.z),
                Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x + 3, ConGg.transform.position.y, ConGg.transform.position.z),
                Quaternion.identity);
        }
        else
        {
            Instantiate(ConGg, new Vector3(dat.transform.position.x + 3, ConGg.transform.position.y, ConGg.transform.position.z),
                Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x, ConGg.transform.position.y, ConGg.transform.position.z),
                Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(ConGg, new Vector3(dat.transform.position.x - 3, ConGg.transform.position.y, ConGg.transform.position.z),
                Quaternion.identity);
        }
    }
    /// <summary>
    /// SS version of skill 2: one KhienMat at dat, mirrored when facing left.
    /// </summary>
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(KhienMat, new Vector3(dat.transform.position.x, dat.transform.position.y, dat.transform.position.z), Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float A = BanC.transform.localScale.x;
            A = -A;
            BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
        }

    }
    /// <summary>
    /// The normal cast needs SS off. In SS, being grounded is enough and no other flag is checked;
    /// it spawns nothing and starts the 8 s SS mode handled in Update.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false && ground == true)
        {
            t3 = 0;
            sk3 = true;

            StartCoroutine(SKK3());
        }
        if (SS == true && ground == true)
        {
            t3 = 0;
            sk3 = true;
            ce.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Non-SS skill 3: one CayTo spawned at ce, mirrored when facing left.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CayTo, ce.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float A = BanC.transform.localScale.x;
            A = -A;
            BanC.transform.localScale = new Vector3(A, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Each tag sets hurt plus hurt1 or hurt2. Range(1,9) yields 1..8, so 1 hit in 8 also sets die
    /// and launches the fighter up and away from the collider. Other hits push it away at half
    /// speed with vertical velocity zeroed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int m = UnityEngine.Random.Range(1, 9);
            if (m == 1)
            {
                die = true;

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
                if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }


        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int m = UnityEngine.Random.Range(1, 9);
            if (m == 1)
            {
                die = true;

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
                if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int m = UnityEngine.Random.Range(1, 9);
            if (m == 1)
            {
                die = true;

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
                if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Box contact gives the heavy hurt and knockdown with no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always knock down and launch away; they differ only in using hurt1 or
        // hurt2.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            if (this.transform.position.x > col.transform.position.x)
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

            if (this.transform.position.x > col.transform.position.x)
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
    /// Runs on every physics step of contact. Flags are set again after their timers clear, so hurt
    /// persists while the contact lasts.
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
        // Sets horizontal velocity to zero and launches straight up at twice the jump velocity.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // The 1-in-8 knockdown roll repeats on every step of contact, so a long overlap with "cau"
        // is very likely to cause a knockdown.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int m = UnityEngine.Random.Range(1, 9);
            if (m == 1)
            {
                die = true;

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
                if (this.transform.position.x > col.transform.position.x)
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
