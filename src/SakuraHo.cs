/*
 * Drives one networked fighter from button calls (Left, Right, Thooi, JuMp, ATTACKK, Skill1-3,
 * HoiSkil/ThoiHoi) that set flags, while Update turns those flags into velocity, timers and state
 * each frame. The owner broadcasts its animation flags through Aniim. Every instance pushes the
 * bar scale through Mauu. Skills set a local flag, then run an RPC on all peers so each machine
 * spawns the same projectiles after a delay. Trigger and collision callbacks set hurt, die and
 * dinh, which block steering until the hurt timers in Update clear them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SakuraHo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left/Right and cleared by Thooi; Update applies them as velocity
    /// every frame.
    /// </summary>
    bool R , L ;
    public bool ground , doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer , MaxAttTimer ;
public Transform an , an1, an2, an3;
public GameObject daa;
public GameObject DaM;
public GameObject Xoay;

public bool sk1, sk2, sk3;
 public float demSkil1 ,demSkil2,demSkil3;
public float t1, t2, t3, max1, max2, max3 ;


public bool  hurt, hurt1, hurt2;
public float hu1, hu2;
float ht1 , ht2;

public bool  die,  chet;

public float MauMax , mau;
public bool  hoi, dinh;

GameObject plaa ;
public GameObject MMa;
/// <summary>
/// c counts direction presses and a times the gap since the first one; two presses within b seconds
/// trigger a dash in Update.
/// </summary>
int c;
float a;
float b = 0.5f;
    void Start()
    {   
        mau = MauMax;
        t1 = 0;
        t2= 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    void Update()
    {
// Keeps the fighter inside x from -8.4 to 8.4 every frame, whatever velocity the physics gave it.
transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        // The three t timers only advance once an object tagged "ene" has been found; until then
        // the lookup is retried each frame.
        if(plaa == null)
        {
        plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
        // While hoi is set the t timers run three times as fast in total, one plus two times
        // deltaTime per frame.
        if(hoi == true )
        {
            t1 += 2  * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }


        if(mau <= 0)
        {
            chet = true;
        }
    

     
// Mauu is sent by every instance every frame, while the animation state is sent only by the owning
// peer so remote copies mirror it.
GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
if(GetComponent<NetworkView>().isMine)
{
GetComponent<NetworkView>().RPC("Aniim", RPCMode.All , ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x) ) ;
}
  // Grounded means any collider on layer mask las lies within a 0.1 radius of ce.
  ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);

  // Steering is ignored while hurt, pinned against a wall in the air (dinh) or in the knocked-down
  // state.
  if(hurt == false && dinh == false && die == false)
  {
  if ( L == true )
  {
   mybody.velocity = new Vector2(-speed, mybody.velocity.y);
  }
 if ( R == true )
  {
   
    mybody.velocity = new Vector2(speed , mybody.velocity.y);
  } 
  }
  
  // Landing restores the air jump that JuMp consumes.
  if (ground == true)
  {
      doubleJump = false;
  }

  if ( att == true)
  {
      attTimer += Time.deltaTime;
      if ( attTimer > MaxAttTimer)
      {
          attTimer = 0;
          att = false;
      }
  }
// After one press, a counts up; if no second press comes within b (0.5 s), the count is dropped,
// so a lone tap never dashes.
if(c == 1)
{
    a += Time.deltaTime;
    if ( a > b)
    {
        c = 0;
        a = 0;
    }
}
else if ( c >= 2)
{
  if ( L == true )
  {
   mybody.velocity = new Vector2(-15* speed, mybody.velocity.y);
  }
 if ( R == true )
  {
    mybody.velocity = new Vector2(15 *speed, mybody.velocity.y);
  }
    a = 0;
    c  = 0;
    
}
       
       // Each skill roots the fighter for just over one second by zeroing speed and jumpHigh. On
       // finishing it writes back fixed values of 10 and 12, replacing whatever the inspector had
       // set.
       if(sk1 == true)
       {
           speed = 0;
           jumpHigh = 0;
           demSkil1 += Time.deltaTime;
           
           if(demSkil1 > 1)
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

       if(sk2 == true)
       {
           speed = 0;
           jumpHigh = 0;
           demSkil2 += Time.deltaTime;
           
           if(demSkil2 > 1)
           {
               speed = 10;
               jumpHigh = 12;
               demSkil2 = 0;
               sk2 = false;
           }
       }
      else
       {
           demSkil2 = 0 ;
       }
       
       
       if(sk3 == true)
       {
           speed = 0;
           jumpHigh = 0;
           demSkil3 += Time.deltaTime;
           
           if(demSkil3 > 1)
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

       

       // Light hurt drains mau at 1.5 per second until ht1 passes hu1. For example, hu1 = 2 drains
       // about 3. Ending the timer also clears hurt and die, which frees movement again.
       if(hurt1 == true)
       {
           hoi = false;
           mau-= 1.5f * Time.deltaTime;
           ht1 += Time.deltaTime;
           if(ht1 > hu1)
           {
               die = false;
               ht1 = 0;
               hurt = false;
               hurt1 = false;
           }
       }
      // Heavy hurt drains 2.5 per second over hu2. Either timer finishing clears the shared hurt
      // flag, even if the other is still running.
      if(hurt2 == true)
       {
           hoi = false;
           mau-= 2.5f * Time.deltaTime;
           ht2 += Time.deltaTime;
           if(ht2 > hu2)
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
     
    // Bar width is the remaining fraction, for example mau 30 of MauMax 100 gives an x scale of
    // 0.3. Negative values are pinned to 0 so the bar never flips.
    if(mau> 0){
       MMa.transform.localScale = new Vector3(mau/MauMax, 1 , 1);
   }
      else
         MMa.transform.localScale = new Vector3(0, 1 , 1);
   }

    /// <summary>
    /// Runs on every peer with the owner's values, copying them into the Animator parameters of the
    /// same names.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    
    {
       myanim.SetBool("ground", gr );
       myanim.SetBool("att", at );
       myanim.SetBool("skil1", s1s );
       myanim.SetBool("skil2", s2s );
       myanim.SetBool("skil3", s3s );
       myanim.SetBool("hurt", hurtt );
       myanim.SetBool("die", diee );
       myanim.SetBool("hoi", hhoh );
       myanim.SetBool("chet", chett );
       myanim.SetFloat("speed", sp );
    }
    

    
    public void Left()
    {
        // Turning and the direction flag are locked during skills 2 and 3, but not skill 1. The
        // tap count only grows when the fighter is not hurt, down or at zero.
        if(sk2 == false && sk3 == false)
        {
        transform.localScale = new Vector3( -3, 3 , 1 );
       L = true;
       if(hurt == false && die == false && chet == false)
       {
        c++;
       }
    }
    }
    public void Right()
    {
        if(sk2 == false && sk3 == false)
        {
        transform.localScale = new Vector3( 3, 3 , 1);
          R = true;
          if(hurt == false && die == false && chet == false)
       {
        c++;
       }
    }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false ;
        L = false;
      
        mybody.velocity = new Vector2(0 , mybody.velocity.y);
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
    /// On the ground this jumps. In the air it allows exactly one more jump until ground is seen
    /// again in Update.
    /// </summary>
    public void JuMp()
    {
        if(ground == true)
        {
         mybody.velocity = new Vector2(mybody.velocity.x , jumpHigh);
        }
      
      if(  ground == false && doubleJump == false)
      {
           mybody.velocity = new Vector2(mybody.velocity.x , jumpHigh);
           doubleJump = true;
           
      }
    }
   /// <summary>
   /// att lasts MaxAttTimer seconds, measured in Update. The quarter-speed nudge follows the facing
   /// given by the sign of the x scale.
   /// </summary>
   public void ATTACKK()
    {
        att = true;
        if( transform.localScale.x > 0)
        {
        mybody.velocity = new Vector2(speed /4, mybody.velocity.y);
        } 
         else
        {
        mybody.velocity = new Vector2(-speed /4, mybody.velocity.y);
         } 
    }

public void Skill1()
{
    // Skills are refused while hurt, charging with hoi, or while another skill is active. The flag
    // and timer reset happen only on the caller, while SK1K runs on all peers.
    if( hurt == false && sk3 == false && sk2 == false && hoi == false)
    {
        t1 = 0;
        sk1 = true;
        GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);

  
   
    }

}
 [RPC]
void SK1K()
{
    StartCoroutine(SKK1());
}
   /// <summary>
   /// The projectile appears 0.2 s after the skill starts, at the ground check point ce.
   /// </summary>
   IEnumerator SKK1()
   {
       
   yield return new WaitForSeconds(0.2f);
    Instantiate(daa, ce.transform.position, Quaternion.identity );
    
   }

public void Skill2()
{
     if( hurt == false && sk3 == false && sk1 == false && hoi == false)
    {
        t2 = 0;
        sk2 = true;
         GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);

  
   
    }
}
 [RPC]
void SK2K()
{
    StartCoroutine(SKK2());
}
   /// <summary>
   /// Spawns DaM at the four anchors an to an3, 0.1 s apart after an initial 0.2 s delay.
   /// </summary>
   IEnumerator SKK2()
   {
       
   yield return new WaitForSeconds(0.2f);
    Instantiate(DaM, an.transform.position, Quaternion.identity );
    yield return new WaitForSeconds(0.1f);
    Instantiate(DaM, an1.transform.position, Quaternion.identity );
    yield return new WaitForSeconds(0.1f);
    Instantiate(DaM, an2.transform.position, Quaternion.identity );
    yield return new WaitForSeconds(0.1f);
    Instantiate(DaM, an3.transform.position, Quaternion.identity );

   }

public void Skill3()
{
     if( hurt == false && sk1 == false && sk2 == false && hoi == false)
    {
        t3 = 0;
        sk3 = true;
        
         GetComponent<NetworkView>().RPC("SK3K", RPCMode.All);
  
   
    }

}
 [RPC]
void SK3K()
{
    StartCoroutine(SKK3());
}
   /// <summary>
   /// When facing left, the spawned object's x scale is negated so it mirrors the fighter's
   /// direction.
   /// </summary>
   IEnumerator SKK3()
   {
       
   yield return new WaitForSeconds(0.2f);
GameObject BanC = (GameObject)Instantiate(Xoay, ce.transform.position, Quaternion.identity );
     if( transform.localScale.x < 0)
        {
            float nh = BanC.transform.localScale.x;
            nh = -nh;
                 BanC.transform.localScale = new Vector3(nh, BanC.transform.localScale.y, 1);

        }
   }

[RPC]
   void AudiDau()
   {
    GetComponent<AudioSource>().Play();
   }
 
   void OnTriggerEnter2D(Collider2D col)
   {
       // Random.Range with ints excludes the upper bound, so s is 1 to 8 and a knockdown happens
       // one hit in eight. A knockdown launches the fighter away from the hitter at full speed and
       // jumpHigh; otherwise it is pushed away at half speed with no lift.
       if(col.tag == "danh")
       {
        if(GetComponent<NetworkView>().isMine)
        {
        GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
        }
        hurt = true;
        hurt1 = true;
        int s = Random.Range(1, 9);
        if(s == 1)
        {
         die = true;
          if(this.transform.position.x > col.transform.position.x)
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
         
                if(this.transform.position.x > col.transform.position.x)
                {
                 mybody.velocity = new Vector2(speed /2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed /2, 0);
                }
        }
       
    }

    // Same damage and knockback rules as "danh", but without the hit sound.
    if(col.tag == "da")
    {
       hurt = true;
        hurt1 = true;
        
        
        int s = Random.Range(1, 9);
        if(s == 1)
        {
         die = true;
           if(this.transform.position.x > col.transform.position.x)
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
         
                if(this.transform.position.x > col.transform.position.x)
                {
                 mybody.velocity = new Vector2(speed /2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed /2, 0);
                }
        }
      
    }

       // Pushes the fighter away at half speed and starts the faster heavy drain. OnTriggerStay2D
       // repeats this for as long as the overlap lasts.
       if(col.tag == "cau")
    {
      hurt = true;
        hurt2 = true;
         if(this.transform.position.x > col.transform.position.x)
                {
                 mybody.velocity = new Vector2(speed  /2 , 0);
                }
                else
                {
                     mybody.velocity = new Vector2(-speed  /2, 0);
                }
    }


    // Always knocks down with heavy drain but adds no push.
    if(col.tag == "box")
    {
         hurt = true;
        hurt2 = true;
        die = true;
  
    }

    if(col.tag == "bay")
    {
         hurt = true;
        hurt1 = true;
        die = true;
          if(this.transform.position.x > col.transform.position.x)
                {
                 mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                     mybody.velocity = new Vector2(-speed, jumpHigh);
                }
    }
     if(col.tag == "kik")
    {
         hurt = true;
        hurt2 = true;
        die = true;
          if(this.transform.position.x > col.transform.position.x)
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
   /// Staying inside these triggers keeps re-setting the hurt flags every physics step. The hurt
   /// timers therefore keep draining, and can only clear the state once the fighter leaves.
   /// </summary>
   void OnTriggerStay2D(Collider2D col)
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
     if(col.tag == "len")
    {
       hurt = true;
        hurt1 = true;
        die = true; 
       // Keeps launching upward at twice jumpHigh while overlapping.
       mybody.velocity = new Vector2(0 ,jumpHigh *2);
    }

    if(col.tag == "cau")
    {
        hurt = true;
        hurt2 = true;
         if(this.transform.position.x > col.transform.position.x)
                {
                 mybody.velocity = new Vector2(speed  /2 , 0);
                }
                else
                {
                     mybody.velocity = new Vector2(-speed  /2, 0);
                }
    }
   }
   /// <summary>
   /// Every staying contact rewrites dinh, so touching ground and wall at once leaves dinh set by
   /// whichever contact is reported last.
   /// </summary>
   void OnCollisionStay2D(Collision2D col)
   {
       if(col.gameObject.tag == "wall" && ground == false)
       {
        dinh = true;
       
       }
       else{
           dinh = false;
           
       }
   }

   void OnCollisionExit2D(Collision2D col)
   {
       if(col.gameObject.tag == "wall")
       {
           dinh = false;
       }
   }
}
