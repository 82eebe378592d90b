/*
 * Runs the local fighter. Each frame it advances three skill cooldowns and reads ground contact,
 * then applies held movement and ticks the attack, dash, skill and hurt timers. It drives the
 * Animator directly, not through RPCs. Control37 forwards button presses to the public methods,
 * which only set flags or velocities for Update to act on. Health lives in HealthPla: Update reads
 * HealthPla.Mau to set chet, and calls TruMau or TruNhiuMau on each frame that a hurt state is
 * active. Trigger and collision callbacks set the hurt, die and dinh flags that lock movement
 * until the hurt timers run out.
 */
using UnityEngine;


public class Kaguyya : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags, cleared together by Thooi. When both are set, the R branch in Update
    /// runs last and wins.
    /// </summary>
    private bool R;
    private bool L;

    /// <summary>
    /// Recomputed each Update from a circle of radius 0.1 at ce against las. It gates jumping and
    /// Skill3, and it resets doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// While a skill flag is true, speed and jumpHigh stay 0. When its demSkil timer runs out, they
    /// are restored to the fixed 10 and 12 and the flag clears.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started. Control37 lights a skill's button once its clock
    /// reaches the matching max.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and skills. hu1 and hu2 set how long hurt1 and hurt2 last, and ht1 and
    /// ht2 time them.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// hoi triples cooldown speed and is cleared by any hurt. dinh suspends held movement while the
    /// fighter touches a wall in the air.
    /// </summary>
    public bool hoi;
    public bool dinh;

    /// <summary>
    /// Dash state: c counts direction presses, a times the window since the first, and b is that
    /// window in seconds.
    /// </summary>
    private int c;
    float a;
    float b = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        // The clocks start at 0, so with a positive max no skill button shows until its first full
        // cooldown has passed.
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();               
    }

    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Example: with max3 of 9, t3 reaches it in 9 seconds normally, or in 3 while hoi is on.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // The check is strictly below 0, so a health of exactly 0 does not set chet.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }
        
        // The Animator is fed before ground is recomputed, so it sees the previous frame's ground
        // value.
        Aniim();
        
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);                
            }

            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);               
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Two presses within 0.5 seconds make c 2, and the next frame sets x velocity to 15 *
        // speed, e.g. 150 with speed 10. If the window expires with c at 1, the count resets.
        if(c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }else if(c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // sk1 lasts just over 1 second, sk2 just over 1.5 and sk3 just over 2, with walking and
        // jumping frozen meanwhile.
        if (sk1)
         {
             speed = 0;
             jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
         }else
         {
             demSkil1 = 0;
         }

         if (sk2)
         {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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

         if (sk3)
         {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2f)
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

         // HealthPla.TruMau is called on every frame for the hu1 seconds of hurt1, and TruNhiuMau
         // likewise for hurt2. Ending either one clears hurt and die, even if the other is still
         // active.
         if (hurt1)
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
          if(hurt2)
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


    /// <summary>
    /// Mirrors scale x to face left and counts a dash press, unless the fighter is hurt, die or
    /// chet.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.3f, 3.3f, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }
    }
    /// <summary>
    /// Releasing a direction button stops horizontal motion at once.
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
    /// Allows one air jump after leaving the ground. A grounded press skips the second branch,
    /// because ground is still true there.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges a quarter of speed toward the side given by the sign of scale x.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Each skill is refused while hurt, while hoi is on, or while another skill runs. Skill3 also
    /// needs ground.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Hits push the fighter away from the collider's x. For danh, da and cau, Random.Range(1, 9)
    /// gives 1 to 8, so 1 time in 8 die is set and the fighter is launched with (speed, jumpHigh);
    /// otherwise the push is speed / 2 with no lift.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // The hit sound plays only on this instance.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed, jumpHigh); }
                else
                { mybody.velocity = new Vector2(-speed, jumpHigh); }

            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed / 2, 0); }
                else
                { mybody.velocity = new Vector2(-speed / 2, 0); }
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
                { mybody.velocity = new Vector2(speed, jumpHigh); }
                else
                { mybody.velocity = new Vector2(-speed, jumpHigh); }

            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed / 2, 0); }
                else
                { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed, jumpHigh); }
                else
                { mybody.velocity = new Vector2(-speed, jumpHigh); }

            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed / 2, 0); }
                else
                { mybody.velocity = new Vector2(-speed / 2, 0); }
            }

        }
        // box sets die without changing velocity.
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
            { mybody.velocity = new Vector2(speed, jumpHigh); }
            else
            { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }

        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            { mybody.velocity = new Vector2(speed, jumpHigh); }
            else
            { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }
    }

    /// <summary>
    /// These run on every physics step while the fighter overlaps the collider, so the hurt flags
    /// are renewed right after a timer clears them. Inside cau, the 1 in 8 launch roll repeats on
    /// every step.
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

            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed, jumpHigh); }
                else
                { mybody.velocity = new Vector2(-speed, jumpHigh); }

            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed / 2, 0); }
                else
                { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }
    }
    /// <summary>
    /// dinh is recomputed for each touching collider, so a non-wall contact in the same step can
    /// clear it.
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

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }   
}
