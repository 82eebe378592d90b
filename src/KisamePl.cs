/*
 * Drives a computer-controlled 2D fighter in Unity. It picks a target from objects tagged "ene",
 * turns to face it, wanders, dashes and jumps at random, attacks when a linecast hits the `mas`
 * layers, and fires one of three skills when their cooldowns allow. Update is the hub: it advances
 * cooldown and state timers, pushes flags into the Animator through Aniim, and lets Movve make one
 * random choice. It also clears the skill, rest and hurt flags once their timers run out. The SS
 * flag, raised after more than 1.7 seconds of resting, makes each skill start a different spawn or
 * dash coroutine. Trigger callbacks set hurt, hurt1 or hurt2 and die and apply knockback, and
 * Update then counts hurt1 and hurt2 down.
 */
using UnityEngine;
using System.Collections;


    public class KisamePl : MonoBehaviour
    {

        /// <summary>
        /// Both components are fetched once in Start, so Update, Aniim and every movement call need
        /// a Rigidbody2D and an Animator on the same GameObject.
        /// </summary>
        private Rigidbody2D mybody;
        private Animator myanim;
        /// <summary>
        /// Candidate targets; m indexes the one being faced. Update searches again whenever the
        /// array is empty or the chosen entry has been destroyed.
        /// </summary>
        public GameObject[] plaa;
        public float speed;
        public float jumpHigh;
        bool R;
        bool L;
        /// <summary>
        /// Recomputed every frame from a 0.1-radius circle at ce against las. Skills need it to be
        /// true, and it clears doubleJump.
        /// </summary>
        public bool ground;
        public bool doubleJump;
        public Transform ce;
        public LayerMask las;
        public bool att;
        public float attTimer;
        public float MaxAttTimer;
        /// <summary>
        /// Set by Update once St passes 1.7. While set, jumping is disabled and each skill starts
        /// its alternate coroutine.
        /// </summary>
        public bool SS;
      
        public Transform dat;
        public Transform ban;
        public GameObject Nuocc;
        public GameObject CaNho;
        public GameObject NucAp;
        public GameObject CaDap;
        public GameObject NucLen;
        public GameObject CaTo;
        public bool sk1;
        public bool sk2;
        public bool sk3;
        /// <summary>
        /// Seconds the matching skill has been active. Each is reset to 0 on every frame its skill
        /// flag is false, so a skill always gets its full duration.
        /// </summary>
        public float demSkil1;
        public float demSkil2;
        public float demSkil3;
        /// <summary>
        /// St counts seconds of continuous resting and is zeroed whenever hoi is false. HetS counts
        /// how long SS has lasted.
        /// </summary>
        public float St;
        public float HetS;
        /// <summary>
        /// Cooldown timers compared against max1..max3 in Movve and zeroed when a skill fires.
        /// While resting they grow three times as fast, 1 plus 2 times deltaTime per frame.
        /// </summary>
        public float t1;
    public float t2;
    public float t3;
        public float max1;
        public float max2;
        public float max3;
        /// <summary>
        /// hurt is the shared flag that blocks Movve, skills and the sight check. hurt1 and hurt2
        /// choose which HealthPla call Update repeats while the hurt lasts.
        /// </summary>
        public bool hurt;
        public bool hurt1;
        public bool hurt2;
        /// <summary>
        /// Durations in seconds of hurt1 and hurt2, counted by ht1 and ht2.
        /// </summary>
        public float hu1;
        public float hu2;
        private float ht1;
        private float ht2;
        public bool die;
        public bool chet;
        /// <summary>
        /// Startup delay: Movve is allowed only once this passes 3 seconds.
        /// </summary>
        public float demm;
        /// <summary>
        /// Rest state. Hoii counts time resting, and hho is the random rest length chosen in
        /// HoiSkil.
        /// </summary>
        public bool hoi;
        public float Hoii;
        float hho;
        public Transform stat;
        public Transform attt;
        public bool sightAtt;

        public LayerMask mas;
        /// <summary>
        /// Lockout after a 5x dash: a counts up, and the dash can come again only after b (1.5 s).
        /// </summary>
        public bool tele;
        float a;
        
        int m;
        float b = 1.5f;

        void Start()
        {

             
            demm = 0;
            // When there is more than one candidate a random index is picked. Otherwise m is 0,
            // which is also used when the array is empty, and Update checks Length before reading
            // plaa[m].
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
           t1 = 0;
           t2 = 0;
           t3 = 0;
            mybody = GetComponent<Rigidbody2D>();
            myanim = GetComponent<Animator>();
        }


        void Update()
        {
            // Short-circuit order means plaa[m] is read only when the array is non-empty. Unity's
            // == null is also true for destroyed objects, which triggers a new search.
            if ((plaa.Length == 0) || ((plaa.Length > 0) && (plaa[m] == null)))
            {
                plaa = GameObject.FindGameObjectsWithTag("ene");
                if (plaa.Length > 1)
                {
                    m = Random.Range(0, plaa.Length);
                }
                else
                {
                    m = 0;
                }
            }
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
            // SS needs hoi to stay true for more than 1.7 s, because St is reset below as soon as
            // hoi is false. A rest with hho under 1.7 cannot trigger it.
            if (St > 1.7f)
            {
                SS = true;
            }
            if (SS == true)
            {
                // After 10 s of SS, and only when no rest or skill is active, jumpHigh goes back
                // to the fixed value 12 and SS ends.
                jumpHigh = 0;
                HetS += Time.deltaTime;
                if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
                {
                    jumpHigh = 12;
                    SS = false;
                    HetS = 0;
                }
            }
            // Example: with hho = 2.3, hoi clears on the first frame Hoii reaches 2.3. Meanwhile
            // t1..t3 gain about 6.9 s of cooldown.
            if (hoi == true)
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
                St = 0;
                Hoii = 0;
            }

            // Counting stops once demm reaches 3, so the value stays near 3 rather than growing
            // without limit.
            if (demm < 3)
            {
                demm += Time.deltaTime;
            }
            // Aniim runs before this frame's movement, state and trigger changes, so the Animator
            // shows the flags as they stood at the start of the frame.
            Aniim();
            if (HealthPla.Mau <= 0)
            {
                chet = true;
            }
            // Movement decisions are made only when the fighter is not hurt, dead, knocked down,
            // using skill 2 or resting, and the startup delay has passed.
            if ((hurt == false) && (demm > 3) && (chet == false) && (die == false) && (sk2 == false) && (hoi == false))
            {
                Movve();
            }
            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
            // A facing coroutine is started every frame. Each one sets the scale after 0.5 s, so
            // facing follows the target with a half-second lag. The sign of localScale.x is what
            // all movement and spawn code reads as direction.
            if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else if (plaa.Length > 0)
            {
                StartCoroutine(XOOay2());
            }

            if (ground == true)
            {
                doubleJump = false;
            }
            // The linecast refreshes only when the fighter is not hurt and no skill is active.
            // Otherwise sightAtt keeps its last value.
            if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
            {
                Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
            }
            // Attacking cancels any rest.
            if (sightAtt == true && chet == false)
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


            // Skill 1 freezes movement for 1.5 s unless SS is active, then restores the fixed
            // values speed 10 and jumpHigh 12.
            if (sk1 == true)
            {
                if (SS != true)
                {
                    speed = 0;
                    jumpHigh = 0;
                }
                demSkil1 += Time.deltaTime;

                if (demSkil1 > 1.5f)
                {
                    demSkil1 = 0;
                    speed = 10;
                    jumpHigh = 12;
                    sk1 = false;

                }
            }
            else
            {
                demSkil1 = 0;
            }
            // Skill 2 lasts 1 s and leaves speed alone. The Update gate keeps Movve from running
            // while it is active.
            if (sk2 == true)
            {
                demSkil2 += Time.deltaTime;

                if (demSkil2 > 1f)
                {
                    demSkil2 = 0;

                    sk2 = false;

                }
            }
            else
            {
                demSkil2 = 0;
            }

            // Skill 3 zeroes speed and jumpHigh on every frame it is active, even during SS, then
            // restores 10 and 12 after 1 s.
            if (sk3 == true)
            {
                demSkil3 += Time.deltaTime;
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 1f)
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
            // HealthPla.TruMau is called on every frame hurt1 is set, and each call cancels rest.
            // Once hu1 passes, die, hurt and hurt1 clear. hurt is shared with hurt2, so whichever
            // timer finishes first clears it.
            if (hurt1 == true)
            {
                hoi = false;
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
            // Same as the hurt1 branch, but with HealthPla.TruNhiuMau, counted by ht2 against hu2.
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
    /// sk2 is checked only at start. If skill 2 begins during the 0.5 s wait, the flip still
    /// happens. A scale of -3 on x faces left, and +3 in XOOay2 faces right.
    /// </summary>
    private IEnumerator XOOay1()
    {
        if(sk2 != true)
        {
        yield return new WaitForSeconds(0.5f);
         transform.localScale = new Vector3(-3f, 3, 1);
        }
    }
    private IEnumerator XOOay2()
    {
        if(sk2 != true)
        {
        yield return new WaitForSeconds(0.5f);
         transform.localScale = new Vector3(3f, 3, 1);
        }
    }
    /// <summary>
    /// The parameter names must match the Animator controller. The speed parameter is the absolute
    /// horizontal velocity, so walking left and right look the same.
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

        /// <summary>
        /// xx is 1..149, because the int maximum is exclusive. 1–10 walk, 11–14 stop on the ground,
        /// 20/30/40 try skills 1/2/3, 50–60 dash, 80 jump, 83 rest, and every other value does
        /// nothing. The roll happens once per frame, so how often each action occurs depends on the
        /// frame rate.
        /// </summary>
        void Movve()
        {
            int xx = Random.Range(1, 150);
            if (hurt != true)
            {
                
                if (xx >= 1 && (xx <= 10))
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
                // Example: with speed 10 the dash sets a horizontal velocity of ±50, then tele
                // blocks another dash for 1.5 s.
                if (xx >= 50 && (xx <= 60) && tele == false)
                {
                    if (transform.localScale.x > 0)
                    {
                        mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                    }
                    tele = true;
                }
                if ((xx > 10) && (xx < 15) && (ground == true))
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
                if (xx == 80)
                {
                    Jumpp();
                }
                if ((xx == 83) && (att == false))
                {
                HoiSkil();
                }
                if ((xx == 20) && (t1 >= max1))
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
                if ((xx == 30) && (t2 >= max2))
                {
                    Skill2();
                }
                if ((xx == 40) && (t3 >= max3))
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
        /// <summary>
        /// Rest length is a random float between 1 and 3.5 seconds. Update ends the rest and
        /// converts it into faster cooldowns and SS buildup.
        /// </summary>
        public void HoiSkil()
        {
        hho = Random.Range(1f, 3.5f);
            hoi = true;
        }
        /// <summary>
        /// doubleJump is cleared every frame while grounded. The second branch can still apply a
        /// jump in the air once, when doubleJump is false. jumpHigh is 0 during SS and some skills,
        /// which leaves vertical velocity at 0.
        /// </summary>
        public void Jumpp()
        {
            if (ground == true)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            }
            if (doubleJump == false)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }

        /// <summary>
        /// Called every frame the linecast hits. It sets att for the Animator and creeps forward at
        /// a quarter of speed, e.g. 2.5 when speed is 10.
        /// </summary>
        public void Attackk()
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
        /// The skill needs the fighter grounded and not hurt, resting, or using skill 2 or 3. Only
        /// then is the cooldown reset. SS picks SKK1K over SKK1.
        /// </summary>
        public void Skill1()
        {
            if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
            {
                t1 = 0;
                sk1 = true;
            if (SS != true)
            {
            StartCoroutine(SKK1());
            }
            else
            {
            StartCoroutine(SKK1K());
            }
            }
        }

    /// <summary>
    /// Spawns up to five CaNho at the body's position, 0.2 s apart, over about 1 s in total. Each
    /// spawn is skipped if die or hurt is set at that moment. A spawn is mirrored on x when the
    /// fighter faces left.
    /// </summary>
    private IEnumerator SKK1K()
    {
        yield return new WaitForSeconds(0.2f);
        if(die != true && hurt != true)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
             {
                 float xxxx = BanC.transform.localScale.x;
                 xxxx = -xxxx;
                 BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
             }
         }
        yield return new WaitForSeconds(0.2f);
        if(die != true && hurt != true)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
             {
                 float xxxx = BanC.transform.localScale.x;
                 xxxx = -xxxx;
                 BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
             }
         }
        yield return new WaitForSeconds(0.2f);
        if(die != true && hurt != true)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
             {
                 float xxxx = BanC.transform.localScale.x;
                 xxxx = -xxxx;
                 BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
             }
         }
         
        yield return new WaitForSeconds(0.2f);
        if(die != true && hurt != true)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
             {
                 float xxxx = BanC.transform.localScale.x;
                 xxxx = -xxxx;
                 BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
             }
         }
          
        yield return new WaitForSeconds(0.2f);
        if(die != true && hurt != true)
        {
            GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
             {
                 float xxxx = BanC.transform.localScale.x;
                 xxxx = -xxxx;
                 BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
             }
         }
    }
    /// <summary>
    /// One NucLen at the ground-check point ce after 0.3 s, mirrored when facing left.
    /// </summary>
    private IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(NucLen, ce.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xxxx = BanC.transform.localScale.x;
            xxxx = -xxxx;
            BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Same gate as Skill1, but excludes skills 1 and 3. sk2 also blocks the facing coroutines and
    /// Movve until Update clears it after 1 s.
    /// </summary>
    public void Skill2()
        {
            if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
            {
                t2 = 0;
                sk2 = true;
            if (SS != true)
            {
            StartCoroutine(SKK2());
            }
            else
            {
            StartCoroutine(SKK2K());
            }
            }
        }

    /// <summary>
    /// Nuocc is spawned at the position stored in its own prefab, not near the fighter. NucAp
    /// follows at dat 0.2 s later.
    /// </summary>
    private IEnumerator SKK2()
    {
         Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(NucAp, dat.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xxxx = BanC.transform.localScale.x;
            xxxx = -xxxx;
            BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// With SS set, skill 2 is a dash instead of a spawn: after 0.2 s, horizontal velocity is three
    /// times speed, e.g. ±30.
    /// </summary>
    private IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Same gate pattern as the other skills, excluding skills 1 and 2.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            if (SS != true)
            {
                StartCoroutine(SKK3());
            }
            else
            {
                StartCoroutine(SKK3K());
            }
        }
    }
    /// <summary>
    /// CaDap takes x and y from dat but keeps its prefab's z, so its depth ordering is unchanged.
    /// </summary>
    private IEnumerator SKK3()
    {
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaDap, new Vector3(dat.transform.position.x, dat.transform.position.y, CaDap.transform.position.z), Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xxxx = BanC.transform.localScale.x;
            xxxx = -xxxx;
            BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
        }
    }
   /// <summary>
   /// CaTo is placed at the fighter's x but keeps its prefab's y and z, so it appears at a fixed
   /// height.
   /// </summary>
   private IEnumerator SKK3K()
    {
        Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(CaTo, new Vector3(transform.position.x, CaTo.transform.position.y, CaTo.transform.position.z), Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xxxx = BanC.transform.localScale.x;
            xxxx = -xxxx;
            BanC.transform.localScale = new Vector3(xxxx, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// "danh", "da" and "cau" roll Random.Range(1, 9), which is 1..8, a 1-in-8 chance of a
    /// knockdown: die is set and the fighter is launched away at (±speed, jumpHigh). Otherwise it
    /// is pushed away at half speed with vertical velocity zeroed. "Away" means +x when this x is
    /// greater than the collider's x. "danh" also needs an AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
        {
            if(col.tag == "danh")
            {
            GetComponent<AudioSource>().Play();
            hurt = true;
                hurt1 = true;
                int xxxx = Random.Range(1, 9);
                if (xxxx == 1)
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
                int xxxx = Random.Range(1, 9);
                if (xxxx == 1)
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
                int xxxx = Random.Range(1, 9);
                if (xxxx == 1)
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
            // "box" sets die with no knockback. "bay" and "kik" always knock down. hurt1 or hurt2
            // decides which HealthPla call Update repeats.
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
        /// Runs on every physics step while the overlap lasts, so these flags keep being set again.
        /// Even after a hurt timer clears them, they return on the next step. "cau" appears here
        /// and in OnTriggerEnter2D, so on the entering step both can run. The 1-in-8 knockdown roll
        /// repeats on every step.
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
            // Launches straight up at twice jumpHigh, e.g. 24 when it is 12, or 0 while SS or a
            // skill has zeroed it.
            if (col.tag == "len")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                mybody.velocity = new Vector2(0,jumpHigh * 2);
            }
            if (col.tag == "cau")
            {
                hurt = true;
                hurt2 = true;
                int xxxx = Random.Range(1, 9);
                if (xxxx == 1)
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
    }
