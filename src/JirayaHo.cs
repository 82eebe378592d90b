/*
 * Drives one networked fighter from flags that its public methods set and that Update acts on each
 * frame. Update clamps x, advances the three skill timers, runs the charge (hoi) and super mode
 * (SS) timers, steers the body from the L and R flags, and ends attack, dash, skill and hurt
 * states when their timers expire. Every copy sends the health bar RPC each frame, and the owning
 * copy also broadcasts its animator state. Trigger and collision callbacks set the hurt flags and
 * knockback, and the hurt timers in Update then drain mau until they run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JirayaHo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
	//dang
	public float speed;
    public float jumpHigh;
    /// <summary>
    /// Direction flags set by Left and Right and cleared together only by Thooi; while one is set,
    /// Update rewrites horizontal velocity every frame.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe point; Update tests a circle of radius 0.1 around it against the las layers.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    //danh
    public bool att;
    /// <summary>
    /// Counts up while att is set; att clears once it exceeds MaxAttTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
	//skil 
	public bool SS;
	
	/// <summary>
	/// Spawn point for the dan projectiles fired in SKK2.
	/// </summary>
	public Transform ban;
	public GameObject khoiT;
	public GameObject dan;
		
	/// <summary>
	/// Active skill flags; Update clears sk1 and sk2 after 1.5 s and sk3 after 3.5 s.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;
	
	//time
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// St is how long hoi has been held without a break, and passing 2 turns SS on; HetS is how
	/// long SS has run since its last reset.
	/// </summary>
	public float St;
	public float HetS;
	
	/// <summary>
	/// Reset to 0 when the matching skill starts and raised by Update; max1 to max3 are not read in
	/// this class.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;
	//hut
	public bool hurt,hurt1,hurt2;
	
	/// <summary>
	/// hu1 and hu2 set how long each hurt state lasts; ht1 and ht2 track the time spent in it.
	/// </summary>
	public float hu1,hu2;
	float ht1,ht2 ;
	/// <summary>
	/// die is set by knockdown hits and cleared when a hurt timer ends; chet is set once mau
	/// reaches 0 and is never cleared here.
	/// </summary>
	public bool die;
	public bool chet;
	
	
	//mau
	public float MauMax;
	/// <summary>
	/// Health; it is drained by 1.5 per second during hurt1 and 2.5 per second during hurt2.
	/// </summary>
	public float mau;
	
	
	//hoi skil
	public bool hoi;
	/// <summary>
	/// True while touching a "wall" in the air; it stops L and R steering so the body does not push
	/// into the wall.
	/// </summary>
	public bool dinh;
	/// <summary>
	/// First object tagged "ene"; the skill timers do not advance until it exists.
	/// </summary>
	GameObject plaa;
	/// <summary>
	/// Object whose x scale shows the health ratio, found by the "Mau" tag in Start.
	/// </summary>
	public GameObject MMa;
	/// <summary>
	/// Dash state: c counts Left and Right presses, a is the time since the first press, and b is
	/// the 0.5 s window for the second.
	/// </summary>
	int c;
	float a;float b=0.5f;

    void Start()
    {
		// Health starts full and all three skill timers start at zero.
		mau = MauMax;
		//hoi skil
		t1 =0;
		t2 =0;
		t3 =0; 
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
		//thanh mau
			MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    void Update()
    {
		// Keeps x within [-8.4, 8.4]; for example, x = 9 becomes 8.4.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		   // On the frame plaa is first found, the timers do not tick; after that they gain 1 per
		   // second.
		   if(plaa == null)
		   {
		     plaa = GameObject.FindGameObjectWithTag("ene");
		   }
		   else
		   {
		   	t1 +=Time.deltaTime;
			   t2 +=Time.deltaTime;
			    t3 +=Time.deltaTime;
		   }
		   
	// St only grows while hoi is held, so SS turns on after just over 2 s of continuous charging.
	if(St > 2)
	{
		SS = true;
	}

	if(SS)
	{
		HetS +=Time.deltaTime;
		// SS ends once HetS passes 10 while not charging and with no skill active; otherwise this
		// check repeats every frame until all three hold.
		if(HetS > 10 &&!hoi)
		{
				if(!sk1&&!sk2&&!sk3)
				{
					SS = false;
					HetS =0;
				}
		}
		
	}
	//hoi Skill
	 if(hoi)
	{
		// Charging keeps SS from expiring and adds 2 per second to every skill timer on top of the
		// normal 1, so 1 s held adds 3 s once plaa is found.
		HetS =0;
		St+= Time.deltaTime;
		t1 += 2*Time.deltaTime;
		t2 += 2*Time.deltaTime;
		t3 += 2*Time.deltaTime;
	}
	else
	{
		// Releasing charge zeroes St, so the 2 s needed for SS must be one unbroken hold.
		St =0;
	}
	
		if(mau <= 0)
		{
			chet =true;
		}
		//mau 
GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
		
		// Only the owner sends the animator state, and every peer applies it through Aniim. Speed
		// is sent as |velocity.x| so facing does not matter. ground is read below this call, so
		// the value sent is the one from the previous frame.
		if(GetComponent<NetworkView>().isMine){
		GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x),SS);
		}
       ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
         // Steering happens only when the fighter is not hurt, not pinned to a wall and not
         // knocked down. Velocity is reset to ±speed every frame while L or R is set.
         if(!hurt)
         {
           
            if(!dinh)
            {
            if (die == false)
            {
                if (L == true)
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
                if (R == true)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
            }
            }
         }
                // Landing re-arms the double jump that JuMp uses.
                if (ground == true)
                {
                    doubleJump = false;
                }
                // Ends the attack state once it has lasted longer than MaxAttTimer.
                if (att == true)
                {
                    attTimer += Time.deltaTime;
                    if (attTimer > MaxAttTimer)
                    {
                        attTimer = 0;
                        att = false;
                    }
                }

	//dash
	if(c == 1)
	{
		// After a single press, if b (0.5 s) passes without a second press, the dash count resets.
		a+=Time.deltaTime;
		if(a>b)
		{
			c = 0;
			a =0;
		}
	}
	else if(c>=2)
	{
		 // A second press within the window sets a one-frame burst of 15×speed, for example 150
		 // when speed is 10. On the next frame the steering above rewrites it to ±speed if L or R
		 // is still held.
		 if (L == true)
                {
                    mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
                }
                if (R == true)
                {
                    mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
                }
		a= 0;
		c =0;
	}	
 
		// Each skill lasts just over 1.5 s; its timer is zeroed whenever the skill is inactive, so
		// each use starts from 0.
		if(sk1)
		{
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1.5f)
			{
				demSkil1 =0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 =0;
		}
		if(sk2)
		{
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 1.5f)
			{
				demSkil2 =0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 =0;
		}
		
			// The hover skill turns gravity off, keeps y within [-4, 1] and zeroes speed and
			// jumpHigh for 3.5 s. It then restores gravity to 3, speed to 10 and jumpHigh to 12,
			// whatever values they had before.
			if(sk3)
		{
			
		
		mybody.gravityScale =0;
		transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y,-4, 1), transform.position.z);
			demSkil3 += Time.deltaTime;
			speed = 0;
			jumpHigh =0;
			if(demSkil3 > 3.5f)
			{
				mybody.gravityScale =3;
			speed = 10f;
			jumpHigh = 12f;
				demSkil3 =0;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 =0;
		}
		
			// Light hurt cancels charging and drains 1.5 mau per second until ht1 passes hu1; for
			// example, hu1 = 2 costs about 3 mau. It then clears hurt, hurt1 and die together.
			if(hurt1)
		{
			hoi =false;
		mau -=1.5f*Time.deltaTime;
				ht1+=Time.deltaTime;
				if(ht1 > hu1)
				{
					die =false;
					ht1 =0;
					hurt = false;
					hurt1 =false;
				}
		}
		// Heavy hurt drains 2.5 mau per second, so hu2 = 2 costs about 5. If both hurt states are
		// active, whichever ends first clears hurt for both.
		if(hurt2)
		{hoi =false;
		mau -= 2.5f*Time.deltaTime;
				ht2+=Time.deltaTime;
				if(ht2 > hu2)
				{
					die =false;
					ht2 =0;
					hurt =false; 
					hurt2 =false;
				}
		}
		
    }
	
	
	/// <summary>
	/// Runs on each peer's copy when any copy calls it, and each copy writes its own mau into the
	/// bar it found in Start. For example, 30 of 100 gives an x scale of 0.3; zero or negative
	/// health gives 0.
	/// </summary>
	[RPC]
	void Mauu()
	{
		
		if(mau>0)
		{
		
		MMa.transform.localScale = new Vector3(mau/MauMax,1,1);
		}
		else
		{
		MMa.transform.localScale = new Vector3(0,1,1);
		}
	}
	
	
	/// <summary>
	/// Copies the owner's state into animator parameters on every peer; the argument order must
	/// match the RPC call in Update.
	/// </summary>
	[RPC]
	void Aniim(bool   gr,bool   at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee,bool hhoh,bool chett,float sp,bool su)
	{
		
		myanim.SetBool("ground", gr);
		myanim.SetBool("att", at);
		
		myanim.SetBool("skil1", s1s);
		myanim.SetBool("skil2", s2s);
		myanim.SetBool("skil3", s3s);
		myanim.SetBool("hurt", hurtt);
		myanim.SetBool("die", diee);
		myanim.SetBool("hoi", hhoh);
		myanim.SetBool("chet", chett);
		
		
		myanim.SetFloat("speed", sp);
		
		myanim.SetBool("SS",su);
		
	}
		
 /// <summary>
 /// Ignored while sk2 is active. It faces the model left with x scale -3 and counts a dash press
 /// only when not hurt, knocked down or dead.
 /// </summary>
 public void Left()
 {
 	
 	if(!sk2){
	transform.localScale = new Vector3(-3, 3, 1);
        L = true;
 	if(!hurt)
 	{
 		if(!die && !chet)
 		{
 			c+=1;
 		}
 	}
 	 }
 }
 /// <summary>
 /// Mirror of Left, with x scale +3.
 /// </summary>
 public void Right()
 {
 	   if(!sk2){
	transform.localScale = new Vector3(3, 3, 1);
        R = true;
 		if(!hurt)
 	{
 		if(!die && !chet)
 		{
 		
 		c+=1;
 		}
 	}
 	 }
 }
 /// <summary>
 /// Releases both directions and stops horizontal motion at once, keeping vertical velocity.
 /// </summary>
 public void Thooi()
 {
 	
 	 R = false;
      L = false;
      mybody.velocity = new Vector2(0, mybody.velocity.y);
 }

 /// <summary>
 /// HoiSkil and ThoiHoi are the press and release halves of charging; Update does all the work
 /// while hoi is set.
 /// </summary>
 public void HoiSkil()
 {
 	hoi =true;
 }
  public void ThoiHoi()
 {
 	hoi =false;
 }
  /// <summary>
  /// On the ground this jumps; in the air it allows one more jump, which stays used until ground
  /// re-arms it.
  /// </summary>
  public void JuMp()
 {
 		if (ground == true)
                {
                    mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

                }
                if (ground == false && doubleJump == false)
                {
                    mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                    doubleJump = true;

                }
 }
 /// <summary>
 /// Lunges at a quarter of speed in the facing direction given by the x scale sign, for example 2.5
 /// when speed is 10.
 /// </summary>
 public void ATTACKK()
 {
 	 att = true;
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
                }
 }
 /// <summary>
 /// A normal use needs no hurt, no other skill, no charging and ground contact. In SS it can also
 /// start during the sk3 hover, in the air and without the hurt check.
 /// </summary>
 public void Skill1()
 {
 	
	 	if(!hurt)
	{
		if(!sk3 && !sk2 && !hoi)
	{
		if(ground)
	 {
	 	
	 	t1 = 0;
	 	sk1 =true;
	 }}
	}
	if(SS)
	{
		if(sk3)
		{
		t1 =0;
	 	sk1 =true;
		}
	}
 }
 /// <summary>
 /// Uses the same gate as Skill1; in SS it also tells every peer to fire the projectile volley.
 /// </summary>
 public void Skill2()
 {
 	if(!hurt)
	{
		if(!sk3 && !sk1&& !hoi)
		{
		
	 if(ground)
	 {
	 		 t2 =0;
	 	sk2 =true;
	 	
	 	if(SS)
	 	{
	 	 	GetComponent<NetworkView>().RPC("SK2K",RPCMode.All);
	 		
	 	}
	 }}
	}
 }
   /// <summary>
   /// Each peer runs the volley itself, so the projectiles are created locally on every machine.
   /// </summary>
   [RPC]
    void SK2K()
    {
    		StartCoroutine(SKK2());
    }
    IEnumerator SKK2()
    {
    	 // Five waves come 0.2 s apart, each spawning six dan at ban, for up to 30 in total.
    	 yield return new WaitForSeconds(0.2f);
	 	if(!hurt&&!die && !chet)
	 	{
	 	    // A wave is skipped if the fighter is hurt, knocked down or dead at that moment; the
	 	    // later waves still check again.
	 	    GameObject BanC =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    // When facing left, each projectile's x scale is negated to mirror it.
                    float tt = BanC.transform.localScale.x;
                    tt = -tt;
                    BanC.transform.localScale = new Vector3(tt, BanC.transform.localScale.y, 1f);
                }
	 	    GameObject BanC1 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC1.transform.localScale.x;
                    tt = -tt;
                    BanC1.transform.localScale = new Vector3(tt, BanC1.transform.localScale.y, 1f);
                }
                GameObject BanC2 =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC2.transform.localScale.x;
                    tt = -tt;
                    BanC2.transform.localScale = new Vector3(tt, BanC2.transform.localScale.y, 1f);
                }
                GameObject BanC3 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC3.transform.localScale.x;
                    tt = -tt;
                    BanC3.transform.localScale = new Vector3(tt, BanC3.transform.localScale.y, 1f);
                }
                GameObject BanC4 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC4.transform.localScale.x;
                    tt = -tt;
                    BanC4.transform.localScale = new Vector3(tt, BanC4.transform.localScale.y, 1f);
                }
                GameObject BanC5 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC5.transform.localScale.x;
                    tt = -tt;
                    BanC5.transform.localScale = new Vector3(tt, BanC5.transform.localScale.y, 1f);
                }
	 	}
	 		 // Second wave, with the same check and spawn as the first.
	 		 yield return new WaitForSeconds(0.2f);
	 	if(!hurt&&!die && !chet)
	 	{
	 	    GameObject BanC =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC.transform.localScale.x;
                    tt = -tt;
                    BanC.transform.localScale = new Vector3(tt, BanC.transform.localScale.y, 1f);
                }
	 	    GameObject BanC1 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC1.transform.localScale.x;
                    tt = -tt;
                    BanC1.transform.localScale = new Vector3(tt, BanC1.transform.localScale.y, 1f);
                }
                GameObject BanC2 =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC2.transform.localScale.x;
                    tt = -tt;
                    BanC2.transform.localScale = new Vector3(tt, BanC2.transform.localScale.y, 1f);
                }
                GameObject BanC3 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC3.transform.localScale.x;
                    tt = -tt;
                    BanC3.transform.localScale = new Vector3(tt, BanC3.transform.localScale.y, 1f);
                }
                GameObject BanC4 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC4.transform.localScale.x;
                    tt = -tt;
                    BanC4.transform.localScale = new Vector3(tt, BanC4.transform.localScale.y, 1f);
                }
                GameObject BanC5 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC5.transform.localScale.x;
                    tt = -tt;
                    BanC5.transform.localScale = new Vector3(tt, BanC5.transform.localScale.y, 1f);
                }
	 	}
	 		 yield return new WaitForSeconds(0.2f);
	 	if(!hurt&&!die && !chet)
	 	{
	 	    GameObject BanC =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC.transform.localScale.x;
                    tt = -tt;
                    BanC.transform.localScale = new Vector3(tt, BanC.transform.localScale.y, 1f);
                }
	 	    GameObject BanC1 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC1.transform.localScale.x;
                    tt = -tt;
                    BanC1.transform.localScale = new Vector3(tt, BanC1.transform.localScale.y, 1f);
                }
                GameObject BanC2 =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC2.transform.localScale.x;
                    tt = -tt;
                    BanC2.transform.localScale = new Vector3(tt, BanC2.transform.localScale.y, 1f);
                }
                GameObject BanC3 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC3.transform.localScale.x;
                    tt = -tt;
                    BanC3.transform.localScale = new Vector3(tt, BanC3.transform.localScale.y, 1f);
                }
                GameObject BanC4 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC4.transform.localScale.x;
                    tt = -tt;
                    BanC4.transform.localScale = new Vector3(tt, BanC4.transform.localScale.y, 1f);
                }
                GameObject BanC5 =  (GameObject)Instantiate(dan,
	 	      ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC5.transform.localScale.x;
                    tt = -tt;
                    BanC5.transform.localScale = new Vector3(tt, BanC5.transform.localScale.y, 1f);
                }
	 	}
	 		 yield return new WaitForSeconds(0.2f);
	 	if(!hurt&&!die && !chet)
	 	{
	 	    GameObject BanC =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC.transform.localScale.x;
                    tt = -tt;
                    BanC.transform.localScale = new Vector3(tt, BanC.transform.localScale.y, 1f);
                }
	 	    GameObject BanC1 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC1.transform.localScale.x;
                    tt = -tt;
                    BanC1.transform.localScale = new Vector3(tt, BanC1.transform.localScale.y, 1f);
                }
                GameObject BanC2 =  (GameObject)Instantiate(dan , ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC2.transform.localScale.x;
                    tt = -tt;
                    BanC2.transform.localScale = new Vector3(tt, BanC2.transform.localScale.y, 1f);
                }
                GameObject BanC3 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC3.transform.localScale.x;
                    tt = -tt;
                    BanC3.transform.localScale = new Vector3(tt, BanC3.transform.localScale.y, 1f);
                }
                GameObject BanC4 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC4.transform.localScale.x;
                    tt = -tt;
                    BanC4.transform.localScale = new Vector3(tt, BanC4.transform.localScale.y, 1f);
                }
                GameObject BanC5 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC5.transform.localScale.x;
                    tt = -tt;
                    BanC5.transform.localScale = new Vector3(tt, BanC5.transform.localScale.y, 1f);
                }
	 	}
	 		 // Fifth and last wave, 1.0 s after the RPC arrived.
	 		 yield return new WaitForSeconds(0.2f);
	 	if(!hurt&&!die && !chet)
	 	{
	 	    GameObject BanC =  (GameObject)Instantiate(dan, ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC.transform.localScale.x;
                    tt = -tt;
                    BanC.transform.localScale = new Vector3(tt, BanC.transform.localScale.y, 1f);
                }
	 	    GameObject BanC1 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC1.transform.localScale.x;
                    tt = -tt;
                    BanC1.transform.localScale = new Vector3(tt, BanC1.transform.localScale.y, 1f);
                }
                GameObject BanC2 =  (GameObject)Instantiate(dan, 
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC2.transform.localScale.x;
                    tt = -tt;
                    BanC2.transform.localScale = new Vector3(tt, BanC2.transform.localScale.y, 1f);
                }
                GameObject BanC3 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC3.transform.localScale.x;
                    tt = -tt;
                    BanC3.transform.localScale = new Vector3(tt, BanC3.transform.localScale.y, 1f);
                }
                GameObject BanC4 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC4.transform.localScale.x;
                    tt = -tt;
                    BanC4.transform.localScale = new Vector3(tt, BanC4.transform.localScale.y, 1f);
                }
                GameObject BanC5 =  (GameObject)Instantiate(dan,
	 	     ban.transform.position, Quaternion.identity);
	 	     if (transform.localScale.x < 0)
                {
                    float tt = BanC5.transform.localScale.x;
                    tt = -tt;
                    BanC5.transform.localScale = new Vector3(tt, BanC5.transform.localScale.y, 1f);
                }
	 	}
    }
 /// <summary>
 /// Uses the same gate as the other skills. In SS it launches upward at 12, which the hover clamp
 /// then stops at y = 1; otherwise it spawns khoiT at the fighter's position.
 /// </summary>
 public void Skill3()
 {
 	
	 	if(!hurt)
	{
		if(!sk1 && !sk2 && !hoi)
		{
		if(ground)
	 {
	 	
	 		 t3 =0;
	 	sk3 =true;
	 	if(SS)
	 	{
	 		mybody.velocity = new Vector2(0,12);
	 	}
	 	else
	 	{
	 		Instantiate(khoiT, transform.position, Quaternion.identity);
	 	}
	 }
	}}
 }
 
/// <summary>
/// Hit sound, played on every peer.
/// </summary>
[RPC]
void AudiDau()
{
	 GetComponent<AudioSource>().Play();
}
    /// <summary>
    /// Knockback always points away from the hitter's x. While the sk3 hover is active, speed and
    /// jumpHigh are 0, so hits do not move the body.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
		// Light hit: only this tag plays the hit sound.
		if(col.tag == "danh")
        {
					GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 =true;
		// Random.Range with ints excludes 9, so HDi is 1 to 8 and knockdown has a 1 in 8 chance.
		int HDi = Random.Range(1, 9);
                if (HDi == 1)
                {
                    die = true;

                    //chay luui
                    if (transform.position.x > col.transform.position.x)
                    {
                        // Knockdown launches the fighter up and away at (±speed, jumpHigh).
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
                        // An ordinary hit pushes at half speed and zeroes vertical velocity.
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
        }
		// Same as "danh" but without the sound.
		if(col.tag == "da")
        {
			hurt = true;
			hurt1 =true;
		int HDii = Random.Range(1, 9);
                if (HDii == 1)
                {
                    die = true;

                    //chay luui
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
		// Heavy drain with pushback and no knockdown.
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 =true;
				if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
		}
		// Heavy drain with knockdown and no change to velocity.
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 =true;
					die = true;

		}
		// Light drain, always a knockdown with launch.
		if(col.tag == "bay")
		{
			hurt = true;
			hurt1 =true;
					die = true;
					//chay luui
                    if (transform.position.x >col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, jumpHigh);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, jumpHigh);
                    }
		}
		// Heavy drain, always a knockdown with launch.
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 =true;
					die = true;
					//chay luui
                    if (transform.position.x >col.transform.position.x)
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
	/// This runs on every physics step while overlapping, so the hurt flags keep being set again
	/// after their timers end, and the drain continues until the contact stops.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 =true;
					die = true;

		}
		if(col.tag == "giu")
		{
			hurt = true;
			hurt1 =true;
		}
		// Besides the light hurt and knockdown, each step sets vertical velocity to 2×jumpHigh.
		if(col.tag == "len")
		{
			hurt = true;
			hurt1 =true;
					die = true;
			mybody.velocity = new Vector2(0,  2 * jumpHigh);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 =true;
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
  /// <summary>
  /// Each contact reports separately, so a non-wall contact in the same step can clear dinh again.
  /// </summary>
  void OnCollisionStay2D(Collision2D col)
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
	/// <summary>
	/// Leaving a wall always frees steering.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
	if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
	}
}
