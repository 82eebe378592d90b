/*
 * Runs one networked fighter. Each Update clamps x and ticks the skill timers once an "ene" object
 * exists. It also broadcasts the health bar and animator state through RPCs, reads ground contact,
 * applies walking, dashing and skill lockouts, and drains health while hit flags stay set. Trigger
 * and collision callbacks set those hit flags and apply knockback. Public methods such as Left,
 * Right, JuMp and Skill1–Skill3 are input entry points that set flags for Update to act on. Facing
 * is the sign of localScale.x, and every spawned projectile copies it by flipping its own x scale.
 */
using UnityEngine;
using System; 
using System.Collections; 
using System.Collections.Generic; 
using System.Linq; 
public class OrochimHo : MonoBehaviour {
	
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	
	/// <summary>
	/// Set by Left and Right and cleared only by Thooi, so Update keeps pushing velocity every
	/// frame while either stays true.
	/// </summary>
	bool R;
	bool L;

	/// <summary>
	/// Overwritten every Update by the overlap test at ce; doubleJump resets whenever it is true.
	/// </summary>
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	
	
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	
	public Transform dat;
	
	/// <summary>
	/// bb through bb6 are the seven spawn points Attack3 uses, one bomb each.
	/// </summary>
	public Transform bb;
	public Transform bb1;
	public Transform bb2;
	public Transform bb3;
	public Transform bb4;
	public Transform bb5;
	public Transform bb6;
	public Transform ban;
	
	
	public GameObject cong;	
	public GameObject ran;
	public GameObject rannL;
	public GameObject bom;
	
	/// <summary>
	/// While a flag is true, Update holds speed and jumpHigh at 0 until its demSkil counter passes
	/// 1.5 s (sk1, sk2) or 3 s (sk3); each counter returns to 0 whenever its flag is off.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	
	/// <summary>
	/// Time since each skill was last started; these advance only after an opponent is found.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	
	/// <summary>
	/// hurt1 drains 1.5 health per second for hu1 seconds and hurt2 drains 2.5 per second for hu2
	/// seconds; ht1 and ht2 time those windows.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	
	/// <summary>
	/// chet becomes true once health reaches 0 and nothing in this class sets it back to false.
	/// </summary>
	public bool die;
	public bool chet;
	
	public float MauMax;
	public float mau;
	
	public bool hoi;
	
	/// <summary>
	/// True while touching a "wall" collider in the air; it blocks walking input in Update.
	/// </summary>
	public bool dinh;
	GameObject plaa;
	
	public GameObject MMa;
		
	/// <summary>
	/// c counts direction presses for dash detection, a is time since the first press, and b is the
	/// 0.5 s window.
	/// </summary>
	int c;
	float a;
	float b=0.5f;
	// Use this for initialization
	void Start () {
		
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		// The bar found by tag "Mau" shows the remaining health fraction through its x scale.
		MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	
	// Update is called once per frame
	void Update () {
		

		transform.position = new Vector3(Mathf.Clamp(transform.position.x,-8.4f, 8.4f), transform.position.y,transform.position.z);

		// The lookup repeats every frame until an "ene" object exists; until then the normal timer
		// tick is skipped.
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
		
		// Added on top of the normal tick, so while hoi is true the timers run at three times
		// normal speed once an opponent exists.
		if(hoi==true)
		{
			t1 +=2*Time.deltaTime;
		t2 +=2*Time.deltaTime;
		t3 +=2*Time.deltaTime;
		}
		
		
		
		if(mau<=0)
		{
		chet = true;
		}
		
		
		// Every copy, owned or not, sends this to all peers every frame, so the bar follows
		// whichever copy last reported its mau.
		GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
		
			if(GetComponent<NetworkView>().isMine)
			{
				// Only the owner sends animator parameters, so all copies play the owner's state;
				// speed is sent as the absolute horizontal velocity.
				GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
			}
		

		
		
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		
		
		
		
		// Walking is suppressed while hurt, knocked down or on a wall; R is applied after L, so
		// right wins if both are true.
		if(hurt==false && dinh==false && die==false)
		{
		if(L==true)
		{
			mybody.velocity = new Vector2(-speed,mybody.velocity.y);
		}
		
		
		if(R==true)
		{
			mybody.velocity = new Vector2(speed,mybody.velocity.y);
		}
        }
		if(ground==true)
		{
			doubleJump = false;
		}
		
		
		
		if(att==true)
		{
			attTimer +=Time.deltaTime;
			
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		
		
		
		
		// Dash: the first press sets c to 1 and a starts counting. A second press before a passes
		// 0.5 makes c 2, and the next frame sets velocity once to 15 times speed in the held
		// direction, for example 150 with speed 10.
		if(c==1)
		{
			a+=Time.deltaTime;
			if(a>b)
			{
				c = 0;
				a = 0;
							}

		}
		
		else if(c>=2)
		{
			if(L==true)
		{
			mybody.velocity = new Vector2(-15f*speed,mybody.velocity.y);
		}
		
		
		if(R==true)
		{
			mybody.velocity = new Vector2(15f*speed,mybody.velocity.y);
		}
		a =0;
		c = 0;
		}

		
		
		// The lock always restores the literal values 10 and 12, not whatever speed and jumpHigh
		// held before.
		if(sk1==true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1+=Time.deltaTime;
			if(demSkil1>1.5f)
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
		
		

		if(sk2==true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2+=Time.deltaTime;
			if(demSkil2>1.5f)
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
		
		
		// Integer Range(1,10) yields 1 to 9, so each frame has about a 1 in 9 chance of a volley,
		// and the number of volleys in the 3 s window depends on frame rate.
		if(sk3==true)
		{
			
			int ra = UnityEngine.Random.Range(1,10);
			if(ra==1)
			{
			GetComponent<NetworkView>().RPC("Attack3",RPCMode.All);
			}
			
			
			
			speed = 0;
			jumpHigh = 0;
			demSkil3+=Time.deltaTime;
			if(demSkil3>3)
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
		
						
				// Any hurt1 hit cancels hoi; clearing hurt1 also clears hurt and die.
				if(hurt1 == true)
				{
				hoi = false;
				mau-=1.5f*Time.deltaTime;
				ht1+=Time.deltaTime;
				if(ht1>hu1)
				{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
				}
			
				}
			
			

				
				
			
				
				if(hurt2 == true)
				{
				hoi = false;
				mau-=2.5f*Time.deltaTime;
				ht2+=Time.deltaTime;
				if(ht2>hu2)
				{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
				}
			
				}
				
				
	}
	
	
	
	/// <summary>
	/// Knockback pushes away from the hitter's x and scales with current speed, so it is zero while
	/// a skill holds speed at 0. For "danh" and "da", Range(1,9) gives a 1 in 8 chance of a
	/// knock-up; otherwise the push is half speed and horizontal. Only "danh" plays the hit sound.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
    {
	if(col.tag == "danh")
	{
	GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
	hurt = true;
	hurt1 = true;
	int ro = UnityEngine.Random.Range(1,9);
	if(ro==1)
	{
	die = true;
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed,jumpHigh);
	}
	else
	{
	mybody.velocity = new Vector2(-speed,jumpHigh);
	}
	}
	else
	{
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed/2,0);
	}
	else
	{
	mybody.velocity = new Vector2(-speed/2,0);
	}
	}
	}
	
	
	if(col.tag == "da")
	{

	hurt = true;
	hurt1 = true;
	int ro = UnityEngine.Random.Range(1,9);
	if(ro==1)
	{
	die = true;
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed,jumpHigh);
	}
	else
	{
	mybody.velocity = new Vector2(-speed,jumpHigh);
	}
	}
	else
	{
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed/2,0);
	}
	else
	{
	mybody.velocity = new Vector2(-speed/2,0);
	}
	}
	}
	
	
	if(col.tag == "cau")
	{
	hurt = true;
	hurt2 = true;
	
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed/2,0);
	}
	else
	{
	mybody.velocity = new Vector2(-speed/2,0);
	}
	}
	// Knocks down without changing velocity.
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
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed,jumpHigh);
	}
	else
	{
	mybody.velocity = new Vector2(-speed,jumpHigh);
	}
	
	}
	
	if(col.tag == "kik")
	{
	hurt = true;
	hurt2 = true;
	
	die = true;
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed,jumpHigh);
	}
	else
	{
	mybody.velocity = new Vector2(-speed,jumpHigh);
	}
	
	}
	}
	
	/// <summary>
	/// These fire on every physics step during overlap, so the hurt flags are set again after their
	/// timers clear them, and health keeps draining for as long as contact lasts.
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
	hurt1= true;
	
	die = true;
	// Launches straight up at twice jumpHigh, repeated while overlapping.
	mybody.velocity = new Vector2(0,jumpHigh*2) ;
	}
	
	if(col.tag == "cau")
	{
	hurt = true;
	hurt2 = true;
	
	if(transform.position.x>col.transform.position.x)
	{
	mybody.velocity = new Vector2(speed/2,0);
	}
	else
	{
	mybody.velocity = new Vector2(-speed/2,0);
	}
	}
	}
	
	/// <summary>
	/// Each reported contact overwrites dinh, so a non-wall contact processed after a wall contact
	/// clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col	)
    {
	if(col.gameObject.tag=="wall" && ground == false)
	{
	dinh = true;
	}
	else
	{
	dinh = false;
	}
	}
	
	void OnCollisionExit2D(Collision2D col)
	{
	if(col.gameObject.tag=="wall")
	{
	dinh = false;
	}
	}
	
	
	
	[RPC]
	void Mauu()
	{
	// Bar scale is mau/MauMax, for example 50 of 100 gives 0.5; it is clamped to 0 once health
	// runs out.
	if(mau>0)
	{
	MMa.transform.localScale = new Vector3(mau/MauMax,1,1);
	}
	else
	{
	MMa.transform.localScale = new Vector3(0,1,1);
	}
	}
	
	[RPC]
	void Aniim(bool gr,bool at, bool s1s,bool s2s,bool s3s,bool hurtt, bool diee, bool hhoh,bool chett, float sp)
	{
	myanim.SetBool("ground",gr);
	myanim.SetBool("att",at);
	myanim.SetBool("skil1",s1s);
	myanim.SetBool("skil2",s2s);
	myanim.SetBool("skil3",s3s);
	myanim.SetBool("hurt",hurtt);
	myanim.SetBool("die",diee);
	myanim.SetBool("hoi",hhoh);
	myanim.SetBool("chet",chett);
	myanim.SetFloat("speed",sp);
	}
	
	
	
	/// <summary>
	/// Ignored during sk2 or sk3, so facing cannot change mid-skill. Presses count toward a dash
	/// only when not hurt, down or dead.
	/// </summary>
	public void Left()
	{
	 if(sk2==false && sk3==false)
	{
	transform.localScale = new Vector3(-3,3,1);
	L = true;
	if(hurt==false && die==false && chet==false)
	{c +=1;}
	}
	}
	
	public void Right()
	{
	if(sk2==false && sk3==false)
	{
	transform.localScale = new Vector3(3,3,1);
		R = true;
		if(hurt==false && die==false && chet==false)
	{c +=1;}
		}
	
	}
	
	
	/// <summary>
	/// Releases both directions and stops horizontal motion at once.
	/// </summary>
	public void Thooi()
	{
	R = false;
    L = false;
	mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	
	/// <summary>
	/// hoi speeds up the skill timers and blocks all three skills; a hurt1 or hurt2 hit also clears
	/// it.
	/// </summary>
	public void HoiSkil()
{
hoi = true;
}

public void ThoiHoi()
{
hoi = false;
}
	
	/// <summary>
	/// Uses the ground value from the last Update. In the air, one extra jump is allowed until the
	/// fighter lands again.
	/// </summary>
	public void JuMp()
	{
	if(ground == true)
	{
	mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
	}
	
	if(ground == false && doubleJump == false)
	{
	mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
	doubleJump = true;
	}
	}
	
	/// <summary>
	/// Lunges at a quarter of speed in the facing direction; Update ends the attack after
	/// MaxAttTimer.
	/// </summary>
	public void ATTACKK()
	{
	att = true;
	if(transform.localScale.x>0)
	{
	mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
	}
	else
	{
	mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
	}
	}
	
	/// <summary>
	/// Refused while hurt, during another skill or while hoi is true; t1 restarts its count.
	/// </summary>
	public void Skill1()
	{
	if(hurt==false && sk3==false && sk2==false && hoi==false)
	{
	t1 =0;
	
	
	sk1 = true;
	
	
	GetComponent<NetworkView>().RPC("SK1K",RPCMode.All);
	
	
	}
	}
	
	[RPC]
	void SK1K()
	{
	StartCoroutine(SKK1());
	}
	
	
	/// <summary>
	/// Runs on every peer, and each peer spawns its own copies. cong appears after 0.1 s at dat's x
	/// with the prefab's own y and z; ran follows 0.3 s later at ce.
	/// </summary>
	IEnumerator SKK1()
	{
	
	yield return new WaitForSeconds(.1f);
	
	
	GameObject BanC=(GameObject)Instantiate(cong,new Vector3(dat.transform.position.x,cong.transform.position.y-0,
	cong.transform.position.z),Quaternion.identity);
	
	if(transform.localScale.x<0)
	{
	Vector3 ngang = BanC.transform.localScale;
	ngang.x = -ngang.x;
	BanC.transform.localScale = new Vector3(ngang.x,BanC.transform.localScale.y,1);
	}
	
	
	yield return new WaitForSeconds(.3f);
	
	GameObject BanC1=(GameObject)Instantiate(ran,new Vector3(ce.transform.position.x,ce.transform.position.y,
	ran.transform.position.z),Quaternion.identity);
	
	if(transform.localScale.x<0)
	{
	Vector3 ngang = BanC1.transform.localScale;
	ngang.x = -ngang.x;
	BanC1.transform.localScale = new Vector3(ngang.x,BanC1.transform.localScale.y,1);
	}
	
	}
	
	public void Skill2()
	{
	if(hurt==false && sk3==false && sk1==false && hoi==false)
	{
	t2 = 0;
	
	sk2 = true;
	
	
	GetComponent<NetworkView>().RPC("SK2K",RPCMode.All);
	
	
	}
	}
	
	[RPC]
	void SK2K()
	{
	StartCoroutine(SKK2());
	}
	/// <summary>
	/// Spawns one rannL at ban after 0.4 s, mirrored when facing left.
	/// </summary>
	IEnumerator SKK2()
	{
	yield return new WaitForSeconds(.4f);
	
	GameObject BanC1=(GameObject)Instantiate(rannL,ban.transform.position,Quaternion.identity);
	
	if(transform.localScale.x<0)
	{
	Vector3 ngang = BanC1.transform.localScale;
	ngang.x = -ngang.x;
	BanC1.transform.localScale = new Vector3(ngang.x,BanC1.transform.localScale.y,1);
	}
	}
	
	/// <summary>
	/// Sends no RPC; projectiles come from the random Attack3 calls in Update while sk3 is true.
	/// </summary>
	public void Skill3()
	{
	if(hurt==false && sk1==false && sk2==false && hoi==false)
	{
	t3 = 0;
	
	sk3 = true;
	
	
	}
	}
	
	[RPC]
	void Attack3()
	{
	// The same spawn-and-mirror step runs for all seven bomb points.
	GameObject BanC=(GameObject)Instantiate(bom,bb.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang = BanC.transform.localScale;
	ngang.x = -ngang.x;
	BanC.transform.localScale = new Vector3(ngang.x,BanC.transform.localScale.y,1);
	}
	
	
	GameObject BanC1=(GameObject)Instantiate(bom,bb1.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang1 = BanC1.transform.localScale;
	ngang1.x = -ngang1.x;
	BanC1.transform.localScale = new Vector3(ngang1.x,BanC1.transform.localScale.y,1);
	}
	
	
	GameObject BanC2=(GameObject)Instantiate(bom,bb2.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang2 = BanC2.transform.localScale;
	ngang2.x = -ngang2.x;
	BanC2.transform.localScale = new Vector3(ngang2.x,BanC2.transform.localScale.y,1);
	}
	
	
	GameObject BanC3=(GameObject)Instantiate(bom,bb3.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang3 = BanC3.transform.localScale;
	ngang3.x = -ngang3.x;
	BanC3.transform.localScale = new Vector3(ngang3.x,BanC3.transform.localScale.y,1);
	}
	
	
	GameObject BanC4=(GameObject)Instantiate(bom,bb4.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang4 = BanC4.transform.localScale;
	ngang4.x = -ngang4.x;
	BanC4.transform.localScale = new Vector3(ngang4.x,BanC4.transform.localScale.y,1);
	}
	
	
	GameObject BanC5=(GameObject)Instantiate(bom,bb5.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang5 = BanC5.transform.localScale;
	ngang5.x = -ngang5.x;
	BanC5.transform.localScale = new Vector3(ngang5.x,BanC5.transform.localScale.y,1);
	}
	
	
	GameObject BanC6=(GameObject)Instantiate(bom,bb6.transform.position,Quaternion.identity);
	if(transform.localScale.x<0)
	{
	Vector3 ngang6 = BanC6.transform.localScale;
	ngang6.x = -ngang6.x;
	BanC6.transform.localScale = new Vector3(ngang6.x,BanC6.transform.localScale.y,1);
	}
	
	

	
	
	}
	
	[RPC]
	void AudiDau()
	{
	// Plays this fighter's AudioSource on every peer.
	GetComponent<AudioSource>().Play();
	}

	}
