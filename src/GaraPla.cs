/*
 * Runs a computer-controlled 2D fighter. Each frame, Update keeps a target among objects tagged
 * "ene", turns toward it and advances three skill cooldowns. It casts a line from stat to attt to
 * decide whether to attack. After a 3 s start delay, and while not hurt, dying, in sk1, sk2 or
 * hoi, it lets Movve roll a random action. The timed states sk1, sk2, sk3, hoi, tele, hurt1 and
 * hurt2 each end when a deltaTime counter passes its limit. Trigger handlers set hurt flags and
 * knockback by collider tag, hurt1 and hurt2 take health through static HealthPla calls, and Aniim
 * copies the flags to the Animator.
 */
using System.Collections;
using UnityEngine;

public class GaraPla : MonoBehaviour
{
    /// <summary>
    /// Holds the candidate targets: every object tagged "ene". The list is refilled only when it is
    /// empty or when the chosen entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    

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
    public Transform ba;
    public Transform dat;

    public GameObject Cat;
    public GameObject CatAp;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// t1 to t3 count seconds since each skill was last started. A skill is ready once its t
    /// reaches the matching max.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    public bool hurt;
    public bool hurt1;// hurt1 tru mau hurt1
    public bool hurt2;//hurt2 tru nhieu mau hurt2 
    /// <summary>
    /// hu1 and hu2 set how many seconds a hurt1 or hurt2 state lasts before Update clears it.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    public bool die;

    public bool chet;

    /// <summary>
    /// Counts seconds since Start and stops counting once it reaches 3. Movve stays off until it
    /// exceeds 3, which gives a pause at start-up.
    /// </summary>
    public float demm;

    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Sets how many seconds the current hoi state lasts. HoiSkil draws a new value each time.
    /// </summary>
    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    private float teleTimer;
    /// <summary>
    /// After a dash, tele stays set for this long, so dashes are at least 1.5 s apart.
    /// </summary>
    private float teleMax = 1.5f;
    /// <summary>
    /// Index into plaa of the target whose position decides which way this object faces.
    /// </summary>
    private int targetIndex;

    // Use this for initialization
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if(plaa.Length>1)
        {
            // Random.Range with int bounds excludes the upper bound, so the index always falls
            // inside plaa; with three targets it is 0, 1 or 2.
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
        // A destroyed target compares equal to null, which triggers a rescan and a new random
        // pick. Other entries being destroyed does not trigger one.
        if(plaa.Length==0 || (plaa.Length>0 && plaa[targetIndex]== null))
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
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is active, each timer gains 2 extra seconds per second. Over a 2 s hoi, each t
        // rises by 6 instead of 2.
        if(hoi)
        {
            Hoii += Time.deltaTime;
            if(Hoii >=hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        
        if(demm <3)
        {
            demm += Time.deltaTime;
        }
        
        // Aniim runs before ground is refreshed below, so the animator receives the previous
        // frame's ground value.
        Aniim();
        // chet is set here once health is gone, and nothing in this class clears it, so Movve
        // stays off from then on.
        if(HealthPla.Mau<=0)
        {
            chet = true;
        }
        if(!hurt && demm>3f &&!chet && !die && !sk1 && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // While a target exists, a coroutine starts every frame and each one flips the facing 0.5 s
        // later, so turning toward the target lags by half a second.
        if(plaa.Length > 0 && transform.position.x >plaa[targetIndex].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if(plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }

        if (ground)
        {
            doubleJump = false;
        }

        // sightAtt is refreshed only when not hurt and no skill is running. Otherwise the last
        // result carries over and can keep the attack going.
        if( !hurt && !sk1 &&  !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position,Color.red);
             sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attacking cancels hoi, so a target on the line ends the faster cooldown gain.
        if(sightAtt)
        {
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
            if (teleTimer > teleMax)
            {
                tele = false;
                teleTimer = 0;
            }
        }
        // sk1 lasts just over 1.5 s. When it ends, gravityScale is set to 3.
        if(sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1>1.5f)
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
        // During sk2 and sk3, speed and jumpHigh are zero, which also zeroes any knockback from
        // the trigger handlers. When either ends, both are set to 10 and 12, whatever they were
        // before.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                speed = 10f;
                jumpHigh = 12f;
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
            // Random.Range(1, 5) yields 1 to 4, so Attack3 fires on about one frame in four. Over
            // the 2 s of sk3 at 60 frames per second, that is roughly 30 spawns.
            int r = Random.Range(1, 5);
            if (r == 3)
            {
                Attack3();
            }

            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2f)
            {
                speed = 10f;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;

            }
        }
        else
        {
            demSkil3 = 0;
        }
        // TruMau is called once per frame while hurt1 holds, so the total damage taken grows with
        // frame rate and with hu1. A new hit while hurt1 is already set does not reset ht1, so it
        // does not lengthen the state.
        if(hurt1)
        {
           
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // Ending either hurt state clears hurt, even if the other hurt state is still running.
            if(ht1>hu1)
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
    /// The flip happens only if neither sk2 nor sk3 is set when the coroutine starts. The check is
    /// not repeated after the wait.
    /// </summary>
    private IEnumerator XOOay1()
    {
        if(!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            gameObject.transform.localScale = new Vector3(-3f, 3f, 1f);
        }
        
    }
    private IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            gameObject.transform.localScale = new Vector3(3f, 3f, 1f);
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
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {
        // x runs from 1 to 149. Values 1 to 10 walk forward (10 in 149). Values 50 to 60 dash at
        // five times speed if tele is clear (11 in 149). Values 11 to 14 stop on the ground. 80
        // jumps, 83 starts hoi unless attacking, and 20, 30 and 40 start the three skills when
        // their timers are ready. Any other value leaves velocity unchanged.
        int x = Random.Range(1, 150);
        if(!hurt)
        {
            if (x >= 1 && x <= 10)
            {
                // Facing is read from the sign of localScale.x, which the XOOay coroutines set to
                // +3 or -3.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (x >= 50 && x <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed * 5, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed * 5, mybody.velocity.y);
                }
                tele = true;
            }
            if ((x > 10 && x < 15) && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (x == 80 )
            {
                Jumpp();
            }
            if(x==83 && !att)
            {
                HoiSkil();
            }
            if (x == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (x == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (x == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
           
        }
    }
    public void HoiSkil()
    {
        // The float overload of Random.Range gives a duration of 1 to 3.5 seconds.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        // A jump from the ground also passes the second check, because Update clears doubleJump
        // while grounded, so the flag gets set. In the air, a call lifts the body only if
        // doubleJump is still false.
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
        // Each skill needs ground contact, no hurt, no hoi and neither of the other two skills
        // running. Starting it resets its timer to zero.
        if (!hurt && (!sk3 && !sk2) && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    private IEnumerator SKK1()
    {
        // The projectile spawns 0.2 s after the skill starts. Its x scale is negated if this
        // object faces left at that moment.
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Cat, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float kk = BanC.transform.localScale.x;
            kk = -kk;
            BanC.transform.localScale = new Vector3(kk, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill2()
    {
        if (!hurt && (!sk3 && !sk1) && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && (!sk1 && !sk2) && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    public void Attack3()
    {
        // Spawns at dat and mirrors the same way as SKK1, but without a delay.
        GameObject CatApp = Instantiate(CatAp, dat.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float kk = CatApp.transform.localScale.x;
            kk = -kk;
            CatApp.transform.localScale = new Vector3(kk, CatApp.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Each tagged hit sets hurt plus either hurt1 or hurt2. For danh, da and cau, Random.Range(1,
    /// 9) yields 1 to 8. On a 1, die is set and the object is launched away from the collider with
    /// speed and jumpHigh. Otherwise it is pushed away at half speed with vertical velocity set to
    /// zero.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only a danh hit plays the sound.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int t = Random.Range(1, 9);
            if (t == 1)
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
        if(col.tag=="da")
        {
            hurt = true;
            hurt1 = true;
            int t = Random.Range(1, 9);
            if (t == 1)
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
            int t = Random.Range(1, 9);
            if (t == 1)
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
        // A box hit sets die but leaves velocity unchanged.
        if(col.tag=="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay and kik hits always set die and always launch the object away from the collider.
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
        if(col.tag=="kik")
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
    /// This runs every physics step while overlapping. So box, giu and len keep setting the hurt
    /// flags, and cau rolls its one-in-eight chance again each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag=="giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if(col.tag=="len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // A len hit throws the object straight up at twice jumpHigh and drops all horizontal
            // velocity.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int t = Random.Range(1, 9);
            if (t == 1)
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
