/*
 * Drives an enemy that targets a random object tagged "pla", turns to face it, and each frame lets
 * Movve roll a random number that picks one action: walk, dash, stop, jump, start hoi, or fire one
 * of three skills once its cooldown timer is ready. Update owns every timer: the t1–t3 cooldowns,
 * the skill durations, the hoi period, the SS state and the hurt recovery. The trigger callbacks
 * only set the hurt, hurt1, hurt2 and die flags and a knockback velocity, which Update then counts
 * down. Aniim copies these flags to Animator parameters each frame. Skill2 and Skill3 spawn
 * prefabs from coroutines after short delays, mirrored when the enemy faces left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasoriiEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Objects tagged "pla", refreshed whenever the list is empty or the chosen entry is destroyed;
    /// m indexes the current target.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R, L;
    /// <summary>
    /// Set each frame by an overlap circle of radius 0.1 at ce against las.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Becomes true once St passes 1.7, which only happens after hoi has run without a break for
    /// more than 1.7 seconds.
    /// </summary>
    public bool SS;

    //Skil
    public Transform ban, dat, cau;
    public GameObject satV, satDa, pu;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each active skill; held at 0 while that skill is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    public float St, HetS;
    /// <summary>
    /// Cooldown timers; skill N may start only when tN &gt;= maxN, and starting it resets tN to 0.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt1 and hurt2 each last hu1 or hu2 seconds, tracked in ht1 and ht2; hurt is shared by
    /// both.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// chet is set once HealthEne.Mau drops to 0 or below and is never cleared in this class; die
    /// is cleared when a hurt timer expires.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// Start-up delay; Movve is not called until this passes 3 seconds.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current hoi, picked at random in HoiSkil.
    /// </summary>
    private float hho;

    //char
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    //teele
    public bool tele;
    /// <summary>
    /// a counts time since the last dash, b is the 1.5 second dash cooldown, m is the index into
    /// plaa.
    /// </summary>
    float a;
    float b = 1.5f;
    int m;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");

        if (plaa.Length > 1)
        {
            // The integer Random.Range excludes its upper bound, so m is always a valid index
            // here.
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            // With no targets m is 0 and plaa is empty, so Update guards every plaa[m] use with a
            // length check.
            m = 0;
        }

        t1 = 0; t2 = 0; t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-scans when the chosen target is destroyed; for example, if plaa[2] is gone, a new
        // list is fetched and a new index is drawn from it.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");

            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }

        // Cooldowns always advance at normal rate; during hoi they gain another 2x below, so they
        // fill three times as fast.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (St > 1.7f)
        {
            SS = true;
        }
        // While SS holds, jumps do nothing. SS lasts at least 10 seconds and only ends at a moment
        // when neither hoi nor any skill is active; then jumpHigh goes back to 12.
        if (SS)
        {
            jumpHigh = 0;
            HetS += Time.deltaTime;
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                jumpHigh = 12;
                SS = false;
                HetS = 0;
            }
        }

        //hoi noi
        if (hoi)
        {
            St += Time.deltaTime;
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }

            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            // Resetting St outside hoi means only one unbroken hoi can reach the 1.7 threshold;
            // shorter ones do not add up.
            St = 0f; Hoii = 0;
        }
        if (demm < 3) {
            demm += Time.deltaTime;
        }

        Aniim();

        if (HealthEne.Mau <= 0) {
            chet = true;
        }

        // Movve, and so every random action, is skipped while hurt, dead, in skill 2 or in hoi,
        // and during the first 3 seconds.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame and flips the sprite 0.5 seconds later, so facing
        // follows the side the target was on about half a second earlier. The sign of localScale.x
        // is the facing read by Movve, Attackk and the spawn mirroring.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        } 
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }

        if (ground) {
            doubleJump = false;
        }

        // The sight line is only refreshed when not hurt and no skill is active; otherwise
        // sightAtt keeps its last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Spotting the target by the linecast cancels hoi and creeps forward every frame.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        // Blocks another dash until b = 1.5 seconds have passed.
        if (tele) {
            a += Time.deltaTime;
            if (a > b) {
                tele = false;
                a = 0;
            }
        }

        // Skill 1 lasts 1.5 seconds and skill 2 lasts 1 second; both timers are zeroed whenever
        // the skill is off.
        if (sk1)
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

        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Skill 3 freezes speed and jumps while active. It lasts 1 second normally or 2 seconds in
        // SS, then restores speed 10 and jumpHigh 12. The SS form also pauses the audio on ce that
        // SKK3K started.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            speed = 0;
            jumpHigh = 0;
            if (!SS)
            {
                if (demSkil3 > 1)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                if (demSkil3 > 2)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                    ce.GetComponent<AudioSource>().Pause();
                }
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // HealthEne.TruMau is called every frame for as long as hurt1 holds, not once per hit.
        // When hu1 runs out, hurt and die are cleared even if hurt2 is still running.
        if (hurt1)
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
        // Same pattern as hurt1, but it calls HealthEne.TruNhiuMau and lasts hu2.
        if (hurt2)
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
    /// The sk3 check happens when the coroutine starts, so a flip already waiting still lands if
    /// sk3 begins during the delay.
    /// </summary>
    IEnumerator XOOay1() {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }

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
        // Animator speed is the absolute horizontal velocity, so moving left and right look the
        // same.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
    }

    /// <summary>
    /// Rolls an integer from 1 to 149. 1–10 walks, 11–14 stops if grounded, 20, 30 and 40 try
    /// skills 1–3, 50–60 dashes, 80 jumps, 83 starts hoi, and all other rolls do nothing. Example:
    /// a roll of 55 while tele is false, facing right, with speed 10 gives an x velocity of 50.
    /// </summary>
    void Movve() 
    {
        int Nggg = Random.Range(1, 150);

        if (!hurt) {
            //Movve-------------------------
            if (Nggg >= 1 && Nggg <= 10)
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

            //Skil Teele---------------------
            if (Nggg >= 50 && Nggg <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }


            //di chuyen
            if (Nggg > 10 && Nggg < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (Nggg == 80)
            {
                Jumpp();
            }

            //hoi noi
            if (Nggg == 83 && !att)
            {
                HoiSkil();
            }

            if (Nggg == 20 && t1 >= max1)
            {
                // The enemy is stopped before Skill1 is called, even when Skill1's own checks then
                // refuse to start the skill.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (Nggg == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (Nggg == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    //Hoi noi
    public void HoiSkil() {
        // The float Random.Range includes both ends, so hoi lasts from 1 to 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    //Nhay
    public void Jumpp() {
        // On the ground both branches run and doubleJump becomes true; it is cleared again next
        // frame because ground is still set. In the air this gives one extra jump.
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

    //Attt
    public void Attackk() {
        // Moves at a quarter of speed toward the facing side; speed 10 gives 2.5.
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
    /// Needs ground and no hurt, hoi or other skill.
    /// </summary>
    public void Skill1() {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;

            // In SS the skill flag and cooldown still apply, but no projectile is spawned.
            if (!SS)
            {
                StartCoroutine(SKK2());
            }

            
        }
    }
    /// <summary>
    /// Spawns satV at cau after 0.2 seconds and negates the prefab's x scale when the enemy faces
    /// left.
    /// </summary>
    IEnumerator SKK2() {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(satV, cau.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC.transform.localScale.x;
            y = -y;
            BanC.transform.localScale = new Vector3(y, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// The first branch needs !SS and the second needs SS, so they never both run. The SS branch
    /// skips the hurt, hoi and other-skill checks.
    /// </summary>
    public void Skill3() {
        if (!hurt && !sk1 && !sk2 && !hoi && !SS && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
        if (SS && ground)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3K());
        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(satDa, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC.transform.localScale.x;
            y = -y;
            BanC.transform.localScale = new Vector3(y, BanC.transform.localScale.y, 1);
        }
    }


    //bien pu
    IEnumerator SKK3K()
    {
        yield return new WaitForSeconds(0.2f);

        //Am fuu
        ce.GetComponent<AudioSource>().Play();

        GameObject BanC = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC.transform.localScale.x;
            y = -y;
            BanC.transform.localScale = new Vector3(y, BanC.transform.localScale.y, 1);
        }


        yield return new WaitForSeconds(0.2f);

        GameObject BanC1 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC1.transform.localScale.x;
            y = -y;
            BanC1.transform.localScale = new Vector3(y, BanC1.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);

        GameObject BanC2 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC2.transform.localScale.x;
            y = -y;
            BanC2.transform.localScale = new Vector3(y, BanC2.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);

        GameObject BanC3 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC3.transform.localScale.x;
            y = -y;
            BanC3.transform.localScale = new Vector3(y, BanC3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);

        GameObject BanC4 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC4.transform.localScale.x;
            y = -y;
            BanC4.transform.localScale = new Vector3(y, BanC4.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);

        GameObject BanC5 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float y = BanC5.transform.localScale.x;
            y = -y;
            BanC5.transform.localScale = new Vector3(y, BanC5.transform.localScale.y, 1);
        }

    }

    //Bien bi danh


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh") {
            //Am thanah dau
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;

            // A roll from 1 to 8, so one hit in eight sets die and launches the enemy away from
            // the collider at (speed, jumpHigh). The other seven push it away at half speed with
            // no vertical motion. Because jumpHigh is 0 during SS or sk3, the launch is flat at
            // those times.
            int Te = Random.Range(1, 9);
            if (Te == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;

            int Te = Random.Range(1, 9);
            if (Te == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;


            int Te = Random.Range(1, 9);
            if (Te == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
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
    /// Runs on every physics step while the overlap lasts. Staying in "giu" keeps hurt1 alive after
    /// its timer clears it, and "cau" rerolls the one-in-eight die chance on every step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

            die = true;

        }

        if (col.tag == "giu") {
            hurt = true;
            hurt1 = true;
        }

        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;

            die = true;

            // Launches straight up at twice jumpHigh, so there is no lift while jumpHigh is 0.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;


            int Te = Random.Range(1, 9);
            if (Te == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }

        }


    }


}
