/*
 * Runs a computer-controlled fighter that picks a random ene-tagged object as its target and turns
 * to face it. Each frame Movve rolls a random number to walk, dash, stop, jump, start hoi or fire
 * a ready skill. Update ticks the cooldowns t1–t3, times the hoi, skill and hurt states, and casts
 * a line to trigger close attacks. Aniim then feeds every state flag to the Animator. Trigger
 * callbacks set the hurt flags and knockback speed, and Update ends those states after hu1 or hu2
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class HiruzPla : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;

    /// <summary>
    /// Set each frame from a 0.1 radius circle at ce against the las layers; while true, Update
    /// clears doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    public Transform ce;

    public LayerMask las;

    public bool att;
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


    /// <summary>
    /// Seconds spent in each skill; sk1 and sk2 end after just over 1 second, sk3 after just over
    /// 3.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;




    /// <summary>
    /// Cooldown counters that grow every frame. Movve tries a skill only once its counter has
    /// reached its max, and starting the skill resets the counter to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;


    /// <summary>
    /// hurt blocks movement and skills. hurt1 and hurt2 choose which HealthPla call Update makes
    /// every frame, and hu1 and hu2 set how long each lasts.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die feeds the Animator and blocks movement, and it is cleared when a hurt timer ends. chet
    /// is set once HealthPla.Mau is zero or below, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;


    /// <summary>
    /// Seconds since Start, counted up to just over 3; Movve stays off until it passes 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// While hoi is true, cooldowns run three times as fast; hho is the random length of the state
    /// and Hoii the time spent in it.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    /// <summary>
    /// Ends of the line cast that decides sightAtt.
    /// </summary>
    public Transform stat;
    public Transform attt;

    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// tele marks the 5x dash as used; a counts up to b (1.5 s) before another dash is allowed.
    /// </summary>
    public bool tele;
    private float a;
    private int m;
    private float b = 1.5f;


    void Start () {
        demm = 0;
        // Picks a random index when more than one target exists, else 0. With an empty array m is
        // 0, but Update refills the array before m is read.
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
            m = Random.Range(0, plaa.Length);
        
       else 
            m = 0;

        
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
	
	void Update () {
        // Refills the target list when it is empty or the chosen object has been destroyed;
        // Unity's == treats a destroyed object as null.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
                m = Random.Range(0, plaa.Length);
            
            else 
                m = 0;
            
        }

        // Cooldowns rise by deltaTime every frame, and during hoi the extra 2 * deltaTime makes
        // them rise three times as fast: 1 second of hoi adds 3 to each.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            Hoii += Time.deltaTime;
            // hoi ends after hho seconds, a length HoiSkil draws from 1 to 3.5.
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
            Hoii = 0;
        }

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();

        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Random movement runs only when not hurt, past the startup delay, with chet and die
        // false, outside skills 1 and 2, and not in hoi; skill 3 does not block it.
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !hoi)
        {
            
                Movve();
            
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, (int)las);

        // Every frame starts a new facing coroutine, and each sets localScale.x to -3 or 3 half a
        // second later, so facing lags the target. The sign of localScale.x is what movement,
        // attacks and projectiles read as facing.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x) {

                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }

        
        if (ground)
        {
            doubleJump = false;
        }

     
        
        // The line from stat to attt is recast only outside hurt and skills; otherwise sightAtt
        // keeps its last value and attacks can go on during a skill.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // A hit on the mas layers makes the fighter lunge in Attackk and cancels hoi; no hit
        // clears att.
        if (sightAtt)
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
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        //kỹ năng 1
        if (sk1)
        {
            // While skill 1 runs, speed and jumpHigh are zeroed. After just over 1 second they are
            // set to 10 and 12, replacing any other values set on them.
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else
        {
            demSkil1 = 0;
        }

        //kỹ năng 2
        if (sk2)
        {
            // Skill 2 freezes movement the same way for just over 1 second.
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil2 = 0;
                sk2 = false;
            }

        }
        else
        {
            demSkil2 = 0;
        }


        //kỹ năng 3
        if (sk3)
        {
            // After the first 0.5 s of skill 3, each frame has a 1 in 5 chance of calling Attack3
            // (Random.Range(1, 6) gives 1 to 5) until the skill ends after 3 s. This local b is
            // separate from the dash cooldown field b.
            if (demSkil3 > 0.5f)
            {
                int b = Random.Range(1, 6);
                if (b == 3)
                {
                    Attack3();
                }
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }

        }
        else
        {
            demSkil3 = 0;
        }


        //Bị Đấm
        if (hurt1)
        {
            // While hurt1 is set, HealthPla.TruMau is called every frame and hoi is cancelled;
            // after hu1 seconds the hurt flags and die are cleared. A new hit does not restart
            // ht1.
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

        if (hurt2)
        {
            // Same for hurt2, using HealthPla.TruNhiuMau and hu2. If hurt1 and hurt2 overlap, the
            // first to finish clears hurt for both.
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
    /// Checks sk2 and sk3 only when it starts, then waits 0.5 s and turns the fighter to face left
    /// with a negative x scale.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {

            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);

        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);

        }
    }

    /// <summary>
    /// Copies each state flag and the absolute horizontal speed into the Animator every frame, so
    /// animation follows Update's states.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool ("ground", ground);
        myanim.SetBool("att", att);
   
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {
        


            // Rolls an integer from 1 to 149 and acts only on some values, so most frames leave
            // velocity unchanged. 1–10 (about 7%) walk forward, 50–60 dash at five times speed
            // when tele is clear, and 11–14 stop on the ground. Single values jump (80), start hoi
            // (83) or try a ready skill (20, 30, 40).
            int b = Random.Range(1, 150);
        if (!hurt) {

            if (b >= 1 && b <= 10)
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

            if (b >= 50 && b <= 60 && !tele)
            {

                if (transform.localScale.x > 0)
                {

                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {

                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                // Starts the 1.5 s dash cooldown counted in Update.
                tele = true;
            }

            if (b > 10 && b < 15 && ground)
            {
                mybody.velocity = new Vector2(0f, mybody.velocity.y);

            }
            if (b == 80)
            {
                Jumpp();
            }

            if (b == 83 && !att)
            {
                HoiSkil();

            }

            // Skills are tried only with a full cooldown, and Skill1 to Skill3 still refuse unless
            // grounded and free of hurt, hoi and the other skills.
            if (b == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0f, mybody.velocity.y);
                Skill1();

            }
            if (b == 30 && t2 >= max2)
            {
                Skill2();

            }
            if (b == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0f, mybody.velocity.y);
                Skill3();

            }
            


        }
    }

    /// <summary>
    /// Draws a length from 1 to 3.5 seconds for hoi. A call while hoi is already active draws a new
    /// length but keeps the time already spent.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches set the same upward speed and mark doubleJump. In the air a jump
    /// happens only while doubleJump is false, and Update clears that flag each frame ground is
    /// true.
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
    /// Lunges forward at a quarter of speed in the facing direction, for example 2.5 when speed is
    /// 10.
    /// </summary>
    public void Attackk()
    {
        att = true;


        if (transform.localScale.x > 0)
        {

            mybody.velocity = new Vector2( speed/4, mybody.velocity.y);
        }
        else
        {

            mybody.velocity = new Vector2( - speed/4, mybody.velocity.y);
        }
    }

  
    /// <summary>
    /// Resets the cooldown and launches the volley coroutine, while Update times the 1 s movement
    /// freeze.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Spawns khoii at the fighter, then four phi projectiles at ba 0.2 s apart, 0.8 s in all. Each
    /// is mirrored if the fighter faces left at that moment.
    /// </summary>
    IEnumerator SKK1()
    {
      
        Instantiate(khoii, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        //tạo viên đâj
        GameObject BanC = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        //Nếu đang quay mặt về phía trái thì lật viên đạn sang trái
        if (transform.localScale.x < 0)
        {
            //tạo biến t
            float t = BanC.transform.localScale.x;
            //lấy giá trị quay về phía trái
            t = -t;
            //thay đổi trục x
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        //tạo viên đâj
        GameObject BanC1 = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        //Nếu đang quay mặt về phía trái thì lật viên đạn sang trái
        if (transform.localScale.x < 0)
        {
            //tạo biến t
            float t = BanC1.transform.localScale.x;
            //lấy giá trị quay về phía trái
            t = -t;
            //thay đổi trục x
            BanC1.transform.localScale = new Vector3(t, BanC1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        //tạo viên đâj
        GameObject BanC2 = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        //Nếu đang quay mặt về phía trái thì lật viên đạn sang trái
        if (transform.localScale.x < 0)
        {
            //tạo biến t
            float t = BanC2.transform.localScale.x;
            //lấy giá trị quay về phía trái
            t = -t;
            //thay đổi trục x
            BanC2.transform.localScale = new Vector3(t, BanC2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        //tạo viên đâj
        GameObject BanC3 = (GameObject)Instantiate(phi, ba.transform.position, Quaternion.identity);
        //Nếu đang quay mặt về phía trái thì lật viên đạn sang trái
        if (transform.localScale.x < 0)
        {
            //tạo biến t
            float t = BanC3.transform.localScale.x;
            //lấy giá trị quay về phía trái
            t = -t;
            //thay đổi trục x
            BanC3.transform.localScale = new Vector3(t, BanC3.transform.localScale.y, 1);
        }
    }


    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }

    /// <summary>
    /// Spawns khoii, then after 0.2 s a single khi at the ce ground-check point, mirrored when
    /// facing left.
    /// </summary>
    IEnumerator SKK2()
    {
      
        Instantiate(khoii, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        //tạo viên đâj
        GameObject BanC = (GameObject)Instantiate(khi, ce.transform.position, Quaternion.identity);
        //Nếu đang quay mặt về phía trái thì lật viên đạn sang trái
        if (transform.localScale.x < 0)
        {
            //tạo biến t
            float t = BanC.transform.localScale.x;
            //lấy giá trị quay về phía trái
            t = -t;
            //thay đổi trục x
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }


    /// <summary>
    /// Only marks skill 3 active and resets t3; the shots come from Update's random Attack3 calls
    /// over the next 3 seconds.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
          
        }
    }

    /// <summary>
    /// Fires one danL projectile from ba, mirrored when facing left; Update's skill 3 branch calls
    /// it.
    /// </summary>
    public void Attack3()
    {
        GameObject BanC = (GameObject)Instantiate(danL, ba.transform.position, Quaternion.identity);
        //Nếu đang quay mặt về phía trái thì lật viên đạn sang trái
        if (transform.localScale.x < 0)
        {
            //tạo biến t
            float t = BanC.transform.localScale.x;
            //lấy giá trị quay về phía trái
            t = -t;
            //thay đổi trục x
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Each tag sets hurt plus hurt1 or hurt2, which choose the damage call and duration in Update.
    /// Random.Range(1, 9) gives 1 to 8, so one hit in 8 also sets die and launches the fighter away
    /// and up at (speed, jumpHigh). Otherwise it is pushed away at half speed with no vertical
    /// speed. Away means positive x when the fighter is right of the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the danh tag plays the AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int part = Random.Range(1, 9);
            if (part == 1)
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
            int part = Random.Range(1, 9);
            if (part == 1)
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
            int part = Random.Range(1, 9);
            if (part == 1)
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


        // box sets die and hurt2 without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay and kik always set die and knock the fighter away and up; they differ only in hurt1
        // versus hurt2.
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
    /// Runs on each physics step while overlapping, so cau rerolls its 1 in 8 launch every step and
    /// box, giu and len keep their hurt state set. giu holds hurt1 without moving the fighter, and
    /// len throws it straight up at twice jumpHigh.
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
            mybody.velocity = new Vector2(0, jumpHigh * 2f);
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int part = Random.Range(1, 9);
            if (part == 1)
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
