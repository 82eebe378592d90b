/*
 * Drives one player character from button callbacks and physics events, sharing its state through
 * public flags that Update reads every frame. Left, Right, Thooi, JuMp, ATTACKK and the Skill
 * methods only set flags or velocities, and Update turns those flags into movement, a double-press
 * dash, timed skill lockouts and hurt timers. Trigger and collision callbacks set the hurt, die
 * and dinh flags and apply knockback, and Update then blocks walking until the hurt timers clear
 * them. Aniim copies the flags into Animator parameters once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Konann : MonoBehaviour
{
    /// <summary>
    /// Both components are fetched once in Start, and every later velocity or Animator call assumes
    /// they exist on this same object.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Base for every horizontal velocity here: 15x for the dash, a quarter for the attack lunge,
    /// full or half for knockback. A finished skill resets it to 10, replacing any Inspector value.
    /// </summary>
    public float speed;
   
    public float jumpHigh;

    /// <summary>
    /// R and L are only cleared together by Thooi, so both can be true at once; Update then applies
    /// L first and R last, so R's velocity wins.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ce's position is the centre of the ground probe, and las selects which layers count as
    /// ground.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    
    public Transform ban;
    public Transform dat;
   
    /// <summary>
    /// c0 to c3 are the four spawn points SKK1 fires from in each volley.
    /// </summary>
    public Transform c0;
    public Transform c1;
    public Transform c2;
    public Transform c3;
   
    public GameObject dan;
    public GameObject cuon;
    public GameObject lox;


    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// demSkil1 to demSkil3 time how long each skill has been active, and they are held at zero
    /// while the matching flag is false.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// t1 to t3 count up every frame and are reset to zero when the matching skill starts.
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
    /// hu1 and hu2 are how many seconds each hurt state lasts, and ht1 and ht2 are the elapsed time
    /// inside it.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;
    

    
   
  
    #region on touch
    /// <summary>
    /// c counts direction presses, a is the time since the first press, and b is the 0.5 s window
    /// in which a second press must land to dash.
    /// </summary>
    private float a;
    private float b=.5f;
    private int c;
    #endregion
    // Use this for initialization
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
       
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        // The counters gain deltaTime here plus twice that below when hoi is set, so a 0.1 s frame
        // adds 0.3 instead of 0.1.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // This class only ever sets chet to true; Left, Right and SKK1 check it.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before the ground probe, so the Animator receives the previous frame's ground
        // value.
        Aniim();







        //Kiểm tra nhân vật có chạm đất hay không
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        //làm nhân vật di chuyển
        if (hurt == false && dinh == false && die == false)
        {
            // Walking is skipped while hurt, die or dinh is set, which keeps knockback velocities
            // from being overwritten by the held direction.
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

 
        //làm nhân vật nhảy
        if (ground == true)
        {
            // Landing re-arms the air jump that JuMp consumes.
            doubleJump = false;
        }

        //làm nhân vât attk
        if (att == true)
        {
            // att clears itself once attTimer passes MaxAttTimer, so ATTACKK only needs to set it.
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        //chạm 2 lần để lướt
        if (c == 1)
        {
            // After one press the window runs, and if no second press arrives within b seconds the
            // count drops back to zero.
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
                // With speed 10 this sets 150, but the next frame's walking branch writes back
                // ±speed while the direction is still held.
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }


        #region skills
        //skill1
        if (sk1 == true)
        {
            // Speed and jump height are forced to zero every frame while the skill runs, which
            // roots the character in place.
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                // Skill 1 ends after 1.5 s, skill 2 after 0.7 s and skill 3 after 1.5 s, each
                // restoring fixed values of 10 and 12.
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
        //skill2
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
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
        //skill3
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
               
                speed = 10;
                jumpHigh = 12;
                // Skill 3 ends by launching the body straight up at 30 and cancelling horizontal
                // motion.
                mybody.velocity = new Vector2(0, 30);
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        #endregion
      

        #region Bị đánh
        if (hurt1 == true)
        {
            hoi = false;
            // TruMau is called on every frame that hurt1 stays set, so the number of calls depends
            // on the frame rate and on hu1.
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
        if (hurt2 == true)
        {
            hoi = false;
            // The same timer runs with TruNhiuMau and hu2. Either branch clears hoi each frame,
            // and finishing one clears the shared hurt and die flags even if the other is still
            // running.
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
        #endregion
        
    }

    /// <summary>
    /// The speed parameter uses the absolute x velocity, so walking left and right drive the same
    /// parameter value.
    /// </summary>
    private void Aniim()
    {
        //kết nối anyim của skill

        //kết nối animol trạng thái ground với code
        myanim.SetBool("ground", ground);
        //kết nối animol att với code
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);


        //kết nối trạng thái chạy
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

    /// <summary>
    /// Facing is the sign of the x scale, which projectiles and the attack lunge read later.
    /// Turning is refused during skills 2 and 3 but allowed during skill 1.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                // Presses only count toward a dash while not hurt or downed.
                c++;
            }
        }
    }
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }
    /// <summary>
    /// Only horizontal velocity is zeroed, so a jump or fall in progress continues.
    /// </summary>
    public  void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public  void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    { hoi = false; }

    /// <summary>
    /// On the ground this sets the upward velocity, and the second branch is skipped because ground
    /// is true.
    /// </summary>
    public  void JuMp()
    {
        //khi ở trên mặt đất
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        
        }
        //Nhảy 2 lần
        if (ground == false && doubleJump == false)
        { 
        // In the air, one extra jump is allowed until landing resets doubleJump; stepping off a
        // ledge also leaves that one jump available.
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); doubleJump = true; } 
        
    }
    /// <summary>
    /// This lunges toward the facing side at a quarter of speed, for example 2.5 with speed 10;
    /// during a skill speed is 0, so there is no lunge.
    /// </summary>
    public  void ATTACKK()
    {
        att = true;
        //Nhân vật Xoay 2 bên 
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

  
    public  void Skill1()
    {
        // A skill starts only on the ground, outside hoi and hurt, and while the other two skills
        // are inactive.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
           
        }
    }
   
     /// <summary>
     /// The volleys land at 0.3 s and then every 0.2 s, the last at 1.3 s, inside skill 1's 1.5 s
     /// lock, for at most 24 spawns.
     /// </summary>
     private IEnumerator SKK1()
    {
        //6 loạt đạn, mỗi loạt bắn từ 4 điểm
        for (int volley = 0; volley < 6; volley++)
        {
            yield return new WaitForSeconds(volley == 0 ? 0.30f : 0.20f);
            Transform[] points = { c0, c1, c2, c3 };
            foreach (Transform point in points)
            {
                if (hurt == false && die == false && chet == false)
                {
                    GameObject BanC = Instantiate(dan, point.transform.position, Quaternion.identity);
                    // When the character faces left, each spawned copy's x scale is negated. This
                    // is read per volley, so turning mid-skill changes later volleys.
                    if (transform.localScale.x < 0)
                    {
                        float scale = BanC.transform.localScale.x;
                        scale = -scale;
                        BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
                    }

                }
            }
        }
    }

    public  void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
           
        }
    }
  
     private IEnumerator SKK2()
    {
        
        yield return new WaitForSeconds(0.30f);
         // The facing is read once, 0.3 s after the start; Left and Right are blocked during skill
         // 2, so it cannot change before this point.
         GameObject BanC = Instantiate(cuon, dat.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scale = BanC.transform.localScale.x;
                scale = -scale;
                BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
            }
        
    }

    public  void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
           
        }
    }
   
     private IEnumerator SKK3()
    {
       
        yield return new WaitForSeconds(0.30f);
         // Spawned at ban with the same left-facing mirror; turning is likewise blocked while sk3
         // is set.
         GameObject BanC = Instantiate(lox, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scale = BanC.transform.localScale.x;
                scale = -scale;
                BanC.transform.localScale = new Vector3(scale, BanC.transform.localScale.y, 1);
            }
        
    }



    //Kết nối bằng va chạm
    void OnTriggerEnter2D(Collider2D col)
    {        
            #region danh
            // "danh" plays this object's AudioSource and starts the hurt1 timer, then either
            // knocks the character down or pushes it away.
            if(col.tag== "danh")
        {
            gameObject.GetComponent<AudioSource>().Play();
            hurt = true; hurt1 = true;
            // The integer Random.Range excludes the upper bound, so n is 1 to 8 and a knockdown
            // happens one time in eight.
            int n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
                {
                    // The knockback points away from the collider: at x 5 against a collider at x
                    // 3 the result is (+speed, jumpHigh). During a skill both values are 0.
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
                {
                    // The light hit pushes away at half speed with no vertical lift.
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        #endregion
        #region ban 
        // "da" behaves like "danh" without the sound.
        if (col.tag == "da")
        {
            hurt = true; hurt1 = true;
            int n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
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
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        #endregion
        #region cau
        // "cau" uses the same one-in-eight roll but starts the hurt2 timer.
        if (col.tag == "cau")
        {
            hurt = true; hurt2 = true;
            int n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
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
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        #endregion
        #region box
        // "box" knocks down with no knockback velocity.
        if (col.tag == "box")
        {
            hurt = true; hurt2 = true; die = true;
           
        }
        #endregion
        #region bay
        // "bay" always knocks down and launches away, using the hurt1 timer.
        if (col.tag == "bay")
        {
            hurt = true; hurt1 = true; die = true;
            //xác định vị trí
            if (gameObject.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        #endregion
        #region kiki
        // "kik" always knocks down and launches away, using the hurt2 timer.
        if (col.tag == "kik")
        {
            hurt = true; hurt2 = true; die = true;
            //xác định vị trí
            if (gameObject.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        #endregion
       
    }

    //Kết nối bằng va chạm
    void OnTriggerStay2D(Collider2D col)
    {
        #region box
        // This runs on every physics step of overlap, so the flags are re-set and the hurt timer
        // keeps restarting until contact ends.
        if (col.tag == "box")
        {
            hurt = true; hurt2 = true; die = true;
        }
        #endregion

        #region giu
        if (col.tag == "giu")
        {
            // While inside "giu", hurt1 keeps being re-set, so TruMau keeps running every frame
            // and walking stays blocked.
            hurt = true; hurt1 = true;
        }
        #endregion

        #region len
        if (col.tag == "len")
        {
            // "len" re-applies an upward velocity of twice jumpHigh on every step of overlap.
            hurt = true; hurt1 = true; die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        #endregion

        #region cau
        if (col.tag == "cau")
        {
            hurt = true; hurt2 = true;
            // The roll repeats each step, so over 8 steps the chance of at least one knockdown is
            // 1 - (7/8)^8, about 66%.
            int n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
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
                //xác định vị trí
                if (gameObject.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        #endregion
       

    }

    //Kết nối bằng va chạm
    void OnCollisionStay2D(Collision2D col)
    {
        #region dinh

        // Any collision that is not a wall, or a wall touched while grounded, clears dinh.
        // Touching a wall and another collider in the same step leaves the result to callback
        // order.
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
        #endregion

    }
    //kết nối bằng va chạm
    void OnCollisionExit2D(Collision2D col)
    {
        #region dinh
        // Leaving a wall clears dinh even if another wall is still being touched.
        if (col.gameObject.tag == "wall" )
        {
            dinh = false;
        }
        #endregion

    }
}
