/*
 * Runs a computer-controlled 2D fighter. Each frame, Update advances the cooldown and state
 * timers, lets Movve pick a random action, turns the sprite toward a target found by the "ene"
 * tag, and pushes its flags to the Animator through Aniim. Skill1, Skill2 and Skill3 set a skill
 * flag and start coroutines that spawn prefabs after short delays, mirrored to the facing side;
 * Update clears each flag when its timer runs out. Holding hoi for more than 1.7 seconds turns on
 * SS, which changes what every skill does. Trigger callbacks set hurt flags and knockback, and
 * Update then calls HealthPla until each hurt period ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NarutoPl : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Objects tagged "ene" when last searched; targetIndex picks the one the fighter turns toward.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L are never read or written in this class.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer and MaxAttTimer are not used by any method here.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// SS mode: set once St passes 1.7 and cleared only after HetS passes 10 with hoi and all three
    /// skills idle.
    /// </summary>
    public bool SS;
    public Transform soc;
    public Transform an;
    public Transform an1;
    public Transform ban;
    public GameObject Coc;
    public GameObject Rase;
    public GameObject Rase1;
    public GameObject Rase2;
    public GameObject bom;
    public GameObject khoiB;
    public GameObject khoiT;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Per-skill run timers; sk1 and sk2 end after 1.5 s, and sk3 after 2 s (10 s in SS mode).
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St counts continuous hoi time, and HetS counts time spent in SS; both reset as described in
    /// Update.
    /// </summary>
    public float St;
    public float HetS;
    /// <summary>
    /// Cooldown clocks compared against max1..max3 in Movve; each Skill method resets its own clock
    /// to 0 when it fires.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Durations of the two hurt periods; ht1 and ht2 count up to them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is cleared when a hurt period ends, while chet is set once HealthPla.Mau drops to 0 or
    /// below and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Startup delay: Movve is blocked until demm passes 3 seconds.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Random length of the current hoi, chosen in HoiSkil.
    /// </summary>
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    /// <summary>
    /// Cooldown after a dash: tele blocks the next dash until teleTimer passes 1.5 s.
    /// </summary>
    float teleTimer = 0;
    float teleDuration = 1.5f;
    private int targetIndex;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // Unity's integer Random.Range excludes the max, so any index from 0 to Length-1 can
            // be chosen.
            targetIndex = Random.Range(0, plaa.Length);
        }
        else
        {
            targetIndex = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Searches again when no target was found, or when the chosen target has been destroyed,
        // which Unity reports as null. A destroyed object at some other index does not trigger a
        // search.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[targetIndex] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                targetIndex = Random.Range(0, plaa.Length);
            }
            else
            {
                targetIndex = 0;
            }
        }
        // These clocks always gain one deltaTime per frame; during hoi they gain two more below,
        // so cooldowns run three times as fast while hoi is set.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // St is only kept above 0 while hoi lasts, so SS starts only when one hoi lasts over 1.7
        // s. Because HoiSkil picks 1 to 3.5 s, a short pick such as 1.4 s ends before SS can
        // start.
        if (St > 1.7f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // SS is held while any skill or hoi is running. For example, if sk3 is still running
            // at HetS = 11, SS ends on the first frame after sk3 clears.
            if (HetS > 10 && hoi==false && sk1==false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Keeping HetS at 0 during hoi means the 10-second SS span is counted only after hoi
            // ends.
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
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
        // Animator flags are sent before this frame's movement, ground check and skill timers run,
        // so the Animator sees last frame's values for those.
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs with the ground value from the previous frame, because ground is measured
        // only after this call.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A coroutine is started every frame, and each one sets the facing scale 0.5 s later.
        // Turning therefore lags the target by half a second. sk2 is checked when the coroutine
        // starts, not when it applies the scale.
        if (plaa.Length > 0 && plaa[targetIndex] != null)
        {
            if (this.transform.position.x > plaa[targetIndex].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground)
        {
            doubleJump=false;
        }
        if (hurt == false)
        {
            // While hurt or using a skill, the linecast is skipped and sightAtt keeps its last
            // value, so an attack seen before a skill can continue during it.
            if(sk1==false && sk2 == false && sk3 == false)
            {
                Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
            }
           
        }
        if (sightAtt)
        {
            // Attackk runs after Movve, so its speed/4 push replaces any walk or dash velocity
            // Movve set in the same frame. It also cancels hoi.
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        if (tele)
        {
            teleTimer += Time.deltaTime;
            if(teleTimer > teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }
       
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1.5f)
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
            if (demSkil2 > 1.5f)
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
            // Normal sk3 freezes movement for 2 s. When it ends, speed and jumpHigh are set to
            // fixed values of 10 and 12, whatever was set in the Inspector.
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
                // The integer range 1..9 gives roughly a 1-in-9 chance each frame to attack during
                // the SS form of sk3.
                int rand = Random.Range(1,10);
                if(rand == 3)
                {
                    if(sk1 == false && sk2 == false)
                    {
                        Attackk();
                    }
                }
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
        // While hurt1 is set, HealthPla.TruMau is called every frame until ht1 passes hu1. If
        // hurt1 and hurt2 overlap, the one that ends first clears hurt for both.
        if (hurt1)
        {
            hoi = false;
            // This call is made once per frame, so its total effect depends on frame rate and on
            // hu1.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2)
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
    /// Faces left by using a negative x scale; every mirroring check in this class reads the sign
    /// of localScale.x.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(-3, 3, 1);
        }
    }
   IEnumerator XOOay2()
    {
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(3, 3, 1);
        }
    }
    /// <summary>
    /// Reports horizontal speed as an absolute value, so moving left or right drives the same
    /// animation parameter.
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
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
    }
    void Movve()
    {
        // rand is 1..149. Bands per frame: 1–10 walk in the facing direction, 11–14 stop on the
        // ground, and 50–60 dash at 5×speed unless tele is set. The single values 80, 83, 20, 30
        // and 40 trigger a jump, hoi or a skill. Other values change nothing, so the last velocity
        // carries on.
        int rand = Random.Range(1, 150);
        if (hurt == false)
        {
            if (rand >= 1 && rand <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (rand >= 50 && rand <= 60 && tele == false)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                // tele starts the 1.5 s dash cooldown that Update counts down.
                tele = true;
            }
            if (rand > 10 && rand < 15)
            {
                if(ground ==true)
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
            // Needs both the 1-in-149 roll and a finished cooldown; for example, with max1 = 4 and
            // t1 = 3.9, a roll of 20 does nothing.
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
        // The float overload of Random.Range gives a length from 1 to 3.5 s; only lengths over 1.7
        // s reach SS.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        // On the ground both branches set the same upward velocity, and doubleJump becomes true.
        // In the air, only the second branch can fire, once, until Update sees ground again and
        // clears doubleJump.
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
    public void Attackk()
    {
        att = true;
        // Pushes forward at a quarter of speed in the facing direction; with speed 10 that is 2.5
        // units/s.
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2((speed) / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-(speed) / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // This normal path and the SS path below cannot both run on one call, since this one needs
        // sk3 false and the other needs sk3 true.
        if(hurt == false && sk3==false && sk2 == false && hoi == false && ground)
        {
            t1 = 0;
            sk1 = true;
            if (SS == false)
            {
                Instantiate(khoiB, this.transform.position, Quaternion.identity);
            }
        }
        // During SS sk3 the skill fires with no cooldown-independent checks here other than the
        // ones in Movve, and it launches the delayed bom spawn.
        if (SS == true && sk3 == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        // A hit landing during the 0.2 s delay cancels the spawn.
        if (die == false && hurt == false)
        {
            GameObject BanC = (GameObject)Instantiate(bom, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                // Mirrors the spawned object by negating its own x scale when the fighter faces
                // left; z is forced to 1.
                var Tk = BanC.transform.localScale.x;
                Tk = -Tk;
                BanC.transform.localScale = new Vector3(Tk, BanC.transform.localScale.y, 1);
            }
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground)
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
        // During SS sk3 this only sets sk2 and its cooldown. No coroutine spawns anything on this
        // path.
        if (SS == true && sk3 == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    IEnumerator SKK2()
    {
        Instantiate(khoiT, this.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Coc, this.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var Tk = BanC.transform.localScale.x;
            Tk = -Tk;
            BanC.transform.localScale = new Vector3(Tk, BanC.transform.localScale.y, 1);
        }
    }
    IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.1f);
        // The x and y come from the an marker and the z from the prefab. Rase2 follows 0.1 s later
        // at an1, so the full sequence takes 0.2 s.
        GameObject BanC = (GameObject)Instantiate(Rase1, new Vector3(an.transform.position.x, an.transform.position.y, Rase1.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var Tk = BanC.transform.localScale.x;
            Tk = -Tk;
            BanC.transform.localScale = new Vector3(Tk, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC1 = (GameObject)Instantiate(Rase2, new Vector3(an1.transform.position.x, an1.transform.position.y, Rase2.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var Tk = BanC1.transform.localScale.x;
            Tk = -Tk;
            BanC1.transform.localScale = new Vector3(Tk, BanC1.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        // Normal sk3 needs SS off. The SS branch below only needs ground, skips the hurt and skill
        // checks, and spawns nothing; it starts the 10-second SS form handled in Update.
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS==false && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
        if(SS==true && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    IEnumerator SKK3()
    {
        // Spawns two khoiB objects at once at the same position, then Rase at soc 0.2 s later.
        Instantiate(khoiB, this.transform.position, Quaternion.identity);
        Instantiate(khoiB, this.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Rase, soc.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            var Tk = BanC.transform.localScale.x;
            Tk = -Tk;
            BanC.transform.localScale = new Vector3(Tk, BanC.transform.localScale.y, 1);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Hits tagged "danh", "da" and "cau" share one pattern. Random.Range(1, 9) gives 1..8, so
        // 1 in 8 hits sets die and launches the fighter at (±speed, jumpHigh) away from the
        // collider. Other hits push it away at speed/2 and zero its vertical velocity. Only "danh"
        // plays the AudioSource.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int rand = Random.Range(1, 9);
            if (rand == 1)
            {
                die = true;
                // Being right of the collider gives positive x, so the push always points away
                // from the source.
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
            {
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rand = Random.Range(1, 9);
            if (rand == 1)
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
            {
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
        // "cau" uses hurt2, so Update calls TruNhiuMau instead of TruMau.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rand = Random.Range(1, 9);
            if (rand == 1)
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
            {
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
        // "box" sets die without changing velocity; "bay" and "kik" always set die and launch,
        // differing only in hurt1 versus hurt2.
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
    /// Runs on every physics step while overlapping. Setting hurt1 or hurt2 again does not reset
    /// ht1 or ht2, so the hurt period still ends on schedule and restarts only on the next step of
    /// contact.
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
        // "len" launches straight up at twice jumpHigh on every step of contact; with jumpHigh 12
        // that is 24.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // "cau" rolls again on each step of contact, so staying inside makes a knockdown far more
        // likely than the 1-in-8 chance of a single hit.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rand = Random.Range(1, 9);
            if (rand == 1)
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
            {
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
}
