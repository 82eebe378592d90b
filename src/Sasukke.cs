/*
 * Controls a 2D fighter through a Rigidbody2D and an Animator. The public methods for movement,
 * jump, attack, hoi and three skills only set flags and velocities or start coroutines. Update
 * then advances the timers that expire those flags, applies held movement and mirrors the flags
 * into the Animator through Aniim. Trigger and collision callbacks raise hurt, die and dinh and
 * apply knockback, and the hurt flags call HealthPla every frame until their timer runs out.
 * Facing is stored only in the sign of localScale.x, which the attack and the projectile spawns
 * read.
 */
using UnityEngine;
using System.Collections;

public class Sasukke : MonoBehaviour
{
              
     /// <summary>
     /// Both are fetched in Start, and Update and the action methods dereference them, so Start
     /// must run first.
     /// </summary>
     private Rigidbody2D mybody;
     private Animator myanim;
     public float speed;
     public float jumpHigh;

     /// <summary>
     /// Left and Right set these, and only Thooi clears both; if both are set, R is applied last in
     /// Update and wins.
     /// </summary>
     private bool R;
     private bool L;
     /// <summary>
     /// Recomputed each Update as an overlap circle of radius 0.1 at ce against las.
     /// </summary>
     public bool ground;
     /// <summary>
     /// Allows one extra jump in the air and is cleared whenever ground is true.
     /// </summary>
     public bool doubleJump;
     public Transform ce;
     public LayerMask las;

     public bool att;
     public float attTimer;
     public float MaxAttTimer;

     /// <summary>
     /// Becomes true once St exceeds 2 s and stays set until HetS passes 10 s with no hoi and no
     /// skill active; several skills behave differently while it is set.
     /// </summary>
     public bool SS;
     public Transform ba;
     public Transform ban;
     public GameObject lua;
     public GameObject ManeLu;
     public GameObject Ran;
     public GameObject Arow;
     public GameObject khoiL;

     public bool sk1,sk2,sk3;

     public float demSkil1,demSkil2,demSkil3;
     public float St;
     public float HetS;
     /// <summary>
     /// Seconds since each skill was last started; they advance at 1x normally and at 3x while hoi
     /// is set.
     /// </summary>
     public float t1,t2,t3;
     public float max1,max2,max3;
     
     /// <summary>
     /// hurt1 and hurt2 choose which HealthPla method runs every frame; hu1 and hu2 set how long
     /// each lasts, measured by ht1 and ht2.
     /// </summary>
     public bool hurt,hurt1,hurt2;
     public float hu1, hu2;private float ht1, ht2;
     public bool die, chet;

     public bool hoi;

     /// <summary>
     /// True while touching a "wall" body in the air, and it blocks input movement.
     /// </summary>
     public bool dinh;

     /// <summary>
     /// c counts Left/Right presses, a times the gap after the first press, and b = 0.5 s is the
     /// window for a second press; a starts at 0.
     /// </summary>
     int c;
     float a,b = 0.5f;



        

    
    void Start ()
    {
        t1 = 0f;t2 = 0f;t3 = 0f;
       
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

       
    void Update ()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if(St >2f)
        {
            SS = true;
        }

        if(SS)
        {
            HetS += Time.deltaTime;
            // SS only expires when HetS exceeds 10 s while hoi and all three skills are off, and
            // hoi keeps resetting HetS below.
            if(HetS>10f && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0f;
            }
        }

        // While hoi is held, St accumulates and each t gains an extra 2x deltaTime; holding it for
        // 2.1 s makes St 2.1, which sets SS on the next frame because the check above already ran
        // this frame.
        if(hoi)
        {
            HetS = 0f;
            St += Time.deltaTime;
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else
        {
            // Releasing hoi zeroes St, so the 2 s must be held without a break.
            St = 0f;
        }

        // Nothing in this class clears chet once it is set.
        if(HealthPla.Mau<0f)
        {
            chet = true;
        }
          
        // Runs before ground is recomputed, so the Animator sees the previous frame's ground
        // value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Held input overwrites only x velocity; hurt, wall contact and die suppress it, which
        // leaves knockback velocity untouched.
        if(!hurt && !dinh && !die)
        {
            if(L)
             {
                  mybody.velocity = new Vector2(-speed,  mybody.velocity.y);
              }
            if(R)
             {
                  mybody.velocity = new Vector2(speed, mybody.velocity.y);
              }
        }
      
      
      if(ground)
      {
          doubleJump = false;
      }

      if(att)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }

        }

        // After one press, c is 1 and a counts up. If a second press arrives within b (0.5 s), c
        // reaches 2 and the next frame sets x velocity to 15x speed in the held direction, so
        // speed 10 gives 150, then resets c and a. Without a second press, a exceeding b returns c
        // to 0.
        if(c == 1)
        {
            a +=Time.deltaTime;
            if(a>b)
            {
                 c = 0;a=0;
            }
        }
        else if(c >= 2)
        {
            //back
            if(L)
            {
                mybody.velocity = new Vector2(-15f*speed,  mybody.velocity.y);
            }
            if(R)
            {
                  mybody.velocity = new Vector2(15f*speed, mybody.velocity.y);
            }

               
            a = 0;
            c = 0;

                          
        }

        // skill 1
        if(sk1)
        {
            // Skill 1 lasts just over 1 s, and while it is off its timer is held at 0.
            demSkil1 += Time.deltaTime;
            if(demSkil1>1f)
                {
                    demSkil1 = 0f;
                    sk1 = false;
                }
        }
        else
        {
            demSkil1 =0f; 

        }


        // skill 2
        if(sk2)
        {
            demSkil2 += Time.deltaTime;
            // Skill 2 lasts 1 s normally and 2 s in SS; SS is read every frame, so a change midway
            // changes the limit.
            if(!SS)
            {
                if(demSkil2>1f)
                {
                    demSkil2 = 0f;
                    sk2 = false;
                }
            }
            else
            {
                if(demSkil2>2f)
                {
                    demSkil2 = 0f;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 =0f; 

        }

        // skil 3

               
        if(sk3)
        {
            // Outside SS, skill 3 ends after 1.5 s and sets speed to 10 and jumpHigh to 12.
            demSkil3 += Time.deltaTime;
            if(!SS)
            {
                if(demSkil3>1.5f)
                {
                  
                    speed = 10f; jumpHigh = 12f;
                    demSkil3 = 0f;
                    sk3 = false;
                }
            }
            else
            {
                // In SS it forces speed 5 and jumpHigh 0 every frame for 10 s, so JuMp gives no
                // lift, and then restores 10 and 12.
                speed = 5f; jumpHigh = 0f;
                if(demSkil3>10f)
                {
                       
                    speed = 10f; jumpHigh = 12f;
                    demSkil3 = 0f;
                    sk3 = false;
                }
            }
        }
        else
        {
            demSkil3 = 0f;
        }


    
      // While hurt1 is set, hoi is cancelled and HealthPla.TruMau is called once per frame until
      // ht1 exceeds hu1; expiry then clears die and hurt as well.
      if(hurt1)
      {
          hoi = false;
          HealthPla.TruMau();
          ht1 += Time.deltaTime;
          if(ht1>hu1)
          {
             die = false;
             ht1 = 0f;
              hurt = false;
              hurt1 = false;
          }
      }

      // Follows the same pattern with HealthPla.TruNhiuMau, timed by ht2 against hu2.
      if(hurt2)
      {
          hoi = false;
          HealthPla.TruNhiuMau();
          ht2 +=Time.deltaTime;
          if(ht2>hu2)
          {
              die = false;
              ht2 = 0f;
              hurt = false;
              hurt2 = false;
          }
      }
    }

    /// <summary>
    /// Copies the state flags into Animator parameters by name each frame, so the names must match
    /// the controller's parameters.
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
        myanim.SetBool("chet",chet);

        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);

    }

    /// <summary>
    /// A negative x scale faces left. A press only counts toward a dash when the fighter is not
    /// hurt, die or chet.
    /// </summary>
    public void Left()
    {
       transform.localScale = new Vector3(-3,3,1);

        L = true;

        if(!hurt&&!die &&!chet)
        {
            c +=1;
        }

    }
    public void Right()
    {
        transform.localScale = new Vector3(3,3,1);
        R = true;

        if(!hurt&&!die &&!chet)
        {
            c +=1;
        }
    }

    public void Thooi()
    {
        R = false;
        L = false;

        
                  mybody.velocity = new Vector2(0,  mybody.velocity.y); 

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
        if(ground)
        {
           mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); 
        }
        // When grounded, only the first branch runs; in the air, one jump is allowed until ground
        // clears doubleJump.
        if(!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);  
            doubleJump = true;
        }    

    }

    /// <summary>
    /// Lunges at a quarter of speed in the facing direction; for example, speed 10 gives 2.5.
    /// </summary>
    public void ATTACKK()
    {
        att = true;

        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2( speed/4, mybody.velocity.y);
        }else
        {
            mybody.velocity = new Vector2( -speed/4, mybody.velocity.y);
        }
    }

            
    public void Skill1()
    {
              
        // The normal cast requires ground, no hurt, no hoi and no other skill, and the SKK1 volley
        // only follows in SS.
        if(!hurt && !sk3 && !sk2 &&!hoi && ground)
        {
            t1 = 0f;
            sk1 = true;  
            if(SS)
            {
                StartCoroutine(SKK1());
            }
        }
        // In SS with skill 3 active, skill 1 fires SKK1K regardless of ground or hurt.
        if(SS && sk3)
        {
            t1 = 0f;
            sk1 = true;  
            StartCoroutine(SKK1K());
        }
    }

     /// <summary>
     /// Launches the fighter upward at 1.5x jumpHigh before spawning.
     /// </summary>
     IEnumerator SKK1()
    {
            //Play particle
        mybody.velocity = new Vector2(mybody.velocity.x, 1.5f* jumpHigh);
        // After a 0.2 s pause, the three lua spawns happen in the same frame, and each is skipped
        // if die or hurt is set by then.
        yield return new WaitForSeconds(0.2f);
        if(!die && !hurt)
        {
            // When facing left, the spawn is mirrored by negating its x scale and tilting it 25
            // degrees.
            GameObject BanC = Instantiate(lua, ba.transform.position, lua.transform.rotation) as GameObject;

            if(transform.localScale.x < 0f)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));

                float realx = BanC.transform.localScale.x;
                realx = -realx;

                BanC.transform.localScale = new Vector3(realx,
                            BanC.transform.localScale.y,1f);
            }
        }
          
           
         if(!die && !hurt)
         {
            GameObject BanC = Instantiate(lua, ba.transform.position, lua.transform.rotation) as GameObject;

            if(transform.localScale.x < 0f)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));

                float realx = BanC.transform.localScale.x;
                realx = -realx;

                BanC.transform.localScale = new Vector3(realx,
                            BanC.transform.localScale.y,1f);
            }
         }

         if(!die && !hurt)
         {
            GameObject BanC = Instantiate(lua, ba.transform.position, lua.transform.rotation) as GameObject;

            if(transform.localScale.x < 0f)
            {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));

                float realx = BanC.transform.localScale.x;
                realx = -realx;

                BanC.transform.localScale = new Vector3(realx,
                            BanC.transform.localScale.y,1f);
            }
         }
        

         
    }

    IEnumerator SKK1K()
    {
         yield return new WaitForSeconds(0.2f);


        if(!die && !hurt)
      {
        // Spawns one Arow at ban, mirrored with a 14 degree tilt when facing left.
        GameObject BanC = Instantiate(Arow, ban.transform.position, Arow.transform.rotation) as GameObject;

        if(transform.localScale.x<0f)
        {
            BanC.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 14f));

            float realx = BanC.transform.localScale.x;
            realx = -realx;

            BanC.transform.localScale = new Vector3(realx,
                        BanC.transform.localScale.y,1f);
        }      
      }  
    }
   

    public void Skill2()
    {
        if(!hurt && !sk3 && !sk1  &&!hoi && ground)
        {
            t2 = 0f;
            sk2 = true;
            // The coroutine is chosen by SS at cast time: SKK2 normally, SKK2K in SS.
            if(!SS)
            {
              StartCoroutine(SKK2()); 
            }
            else
            {
                 StartCoroutine(SKK2K()); 
            }
        
            
        }
        // This branch only sets sk2 and t2, and no coroutine starts.
        if(SS && sk3)
        {
             t2 = 0f;
            sk2 = true;
        }
    }

     /// <summary>
     /// khoiL spawns immediately at the fighter, and Ran follows at ce after 0.2 s with no die or
     /// hurt check.
     /// </summary>
     IEnumerator SKK2()
      {
         Instantiate(khoiL, transform.position,Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        //particle
        GameObject BanC = Instantiate(Ran, ce.transform.position, Quaternion.identity) as GameObject;

        if(transform.localScale.x<0f)
        {
                    

            float realx = BanC.transform.localScale.x;
            realx = -realx;

            BanC.transform.localScale = new Vector3(realx,
                        BanC.transform.localScale.y,1f);
        }
    }

     /// <summary>
     /// Spawns ManeLu at ce after 0.1 s, mirrored when facing left.
     /// </summary>
     IEnumerator SKK2K()
    {
        yield return new WaitForSeconds(0.1f);

        //particle
        GameObject BanC = Instantiate(ManeLu, ce.transform.position, Quaternion.identity) as GameObject;

        if(transform.localScale.x<0f)
        {
            float realx = BanC.transform.localScale.x;
            realx = -realx;

            BanC.transform.localScale = new Vector3(realx,
                        BanC.transform.localScale.y,1f);
        }      
    }


    public void Skill3()
    {
        if(!hurt && !sk1 && !sk2  &&!hoi && !SS && ground)
        {
            t3 = 0f;
            sk3 = true;
        }
        // In SS only ground is required, so skill 3 can restart while other skills run.
        if(SS && ground)
        {
              t3 = 0f;
            sk3 = true;
        }
            
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only "danh" also plays the AudioSource; "danh" and "da" use hurt1, while "cau" uses
        // hurt2.
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with int bounds excludes the upper one, giving 1 to 8, so x == 1 is a
            // 1-in-8 chance of a heavy hit.
            int x = Random.Range(1,9);
            if(x == 1)
            {
            die = true;

            
            // A heavy hit throws the fighter away from the collider at (speed, jumpHigh);
            // otherwise it slides away at speed/2 with no vertical velocity.
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh); 
            }else
            {
                 mybody.velocity = new Vector2(-speed, jumpHigh); 
            }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0); 
            }else
            {
                 mybody.velocity = new Vector2(-speed/2f, 0); 
            }
            }
        }
        if(col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1,9);
            if(x == 1)
            {
            die = true;

            
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh); 
            }else
            {
                 mybody.velocity = new Vector2(-speed, jumpHigh); 
            }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0); 
            }else
            {
                 mybody.velocity = new Vector2(-speed/2f, 0); 
            }
            }
        }
        
        
        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1,9);
            if(x == 1)
            {
            die = true;

            
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh); 
            }else
            {
            mybody.velocity = new Vector2(-speed, jumpHigh); 
            }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
                {
                mybody.velocity = new Vector2(speed/2, 0); 
                }else
                {
                 mybody.velocity = new Vector2(-speed/2f, 0); 
            }
            }
        }
        // "box" sets die without changing velocity.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always set die with full knockback; "bay" uses hurt1 and "kik" uses
        // hurt2.
        if(col.tag == "bay")
        {
              hurt = true;
              hurt1 = true;
              die = true;


            
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh); 
            }else
            {
                 mybody.velocity = new Vector2(-speed, jumpHigh); 
            }  
        }

        if(col.tag == "kik")
        {
              hurt = true;
              hurt2 = true;
              die = true;


            
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh); 
            }else
            {
                 mybody.velocity = new Vector2(-speed, jumpHigh); 
            }  
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so effects repeat, and "cau" rerolls its 1-in-8
    /// chance each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }

        // "len" sets vertical velocity to 2x jumpHigh each step with no horizontal push.
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;

            die = true;

            mybody.velocity = new Vector2(0f, jumpHigh*2);
            
            
        }

        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1,9);
            if(x == 1)
            {
            die = true;

            
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh); 
            }else
            {
                 mybody.velocity = new Vector2(-speed, jumpHigh); 
            }
            }
            else
            {
                if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0); 
            }else
            {
                 mybody.velocity = new Vector2(-speed/2f, 0); 
            }
            }
        }

    }
    /// <summary>
    /// Every contact re-evaluates dinh, so touching a non-wall body sets it false even while a wall
    /// is also touched.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && !ground)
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
        if(col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
