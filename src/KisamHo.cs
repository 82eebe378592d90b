/*
 * Drives one networked 2D fighter character. Input methods such as Left, Right, JuMp and Skill1-3
 * only set flags or velocities. Update then turns those flags into movement, counts down the
 * attack, skill and hurt states, and broadcasts the health bar and animator state to every peer
 * through NetworkView RPCs. Each skill is sent as an RPC, so every peer runs the same coroutine,
 * which spawns prefabs after short delays; the SS flag picks the alternate variant. Trigger and
 * collision callbacks set the hurt flags and knockback, and Update drains mau while those flags
 * stay set.
 */
using UnityEngine;
using System.Collections;

public class KisamHo : MonoBehaviour {
	private Rigidbody2D mybody;  
	private Animator myanim; 
	public float speed;
	public float jumpHigh; 
	/// <summary>
	/// Set by Right and Left and cleared only by Thooi; while set, Update writes the horizontal
	/// velocity every frame.
	/// </summary>
	private bool R = false; 
	private bool L = false;
	public bool ground;
	public bool doubleJump;
	public Transform ce;  
	public LayerMask las; 
	public bool att; 
	public float attTimer; 
	public float MaxAttTimer;
	/// <summary>
	/// Becomes true once St passes 2, which takes over two seconds of holding hoi, since St is
	/// reset every frame hoi is false.
	/// </summary>
	public bool SS;
	public Transform dat;  
	public Transform ban;   
	public  GameObject Nuocc;
	public GameObject CaNho;  
	public GameObject NucAp; 
	public GameObject CaDap; 
	public GameObject NucLen; 
	public GameObject CaTo; 
 
	public bool sk1;
	public bool sk2;
	public bool sk3;
 
	public float demSkil1; 
	public float demSkil2; 
	public float demSkil3; 
	
	public float St; 
	public float HetS;
  
	/// <summary>
	/// Reset when the matching skill fires; they grow by one per second once plaa is found, plus
	/// two more per second while hoi is set.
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

	public float hu1; 
	public float hu2; 
	private	float ht1;
	private	float ht2;
	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;
	public bool hoi; 

	/// <summary>
	/// True while touching a "wall" in the air; it blocks the normal walking velocity in Update.
	/// </summary>
	public  bool dinh;
	private GameObject plaa;
	public GameObject MMa; 
	/// <summary>
	/// Double-tap dash state: c counts Left/Right presses, a times the window after the first
	/// press, and b is that window in seconds.
	/// </summary>
	int c;
	float a;
	float b=0.5f;

	void  Start  () {
		mau = MauMax;
		t1= 0; t2=0; t3=0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> (); 
		MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	 
	void  Update () {
		// Keeps x within [-8.4, 8.4] every frame, whatever velocity the physics applied.
		transform.position = new Vector3(Mathf.Clamp (transform.position.x,-8.4f,8.4f),transform.position.y,transform.position.z);
		// The skill timers only advance once an object tagged "ene" exists.
		if(plaa==null)
		{
			plaa = GameObject.FindGameObjectWithTag("ene");
		}
		else
		{
			t1 +=Time.deltaTime;
			t2 +=Time.deltaTime;
			t3 +=Time.deltaTime;
		}
		
		if(St>2)
		{
			SS = true;
		}
		
		if(SS)
		{
			HetS+= Time.deltaTime;
			
			// SS ends after more than 10 seconds, but only in a frame where no skill and no hoi is
			// active.
			if(HetS>10 && !hoi && !sk1 && !sk2 &&!sk3)
			{
				SS = false;
				HetS = 0;
			}
		}
		// Combined with the lines above, holding hoi makes t1..t3 advance three seconds per second
		// once plaa is set.
		if(hoi)
		{
			HetS = 0;
			St += Time.deltaTime;
			t1+=2*Time.deltaTime;
			t2+=2*Time.deltaTime;
			t3+=2*Time.deltaTime;
			
		}
		else
		{
			St =0;
		}
		// chet is only ever set here; nothing in this class clears it.
		if(mau<=0){
			chet = true;
		}
		// Every instance sends this each frame, so every peer rescales its health bar object.
		GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
		// Only the owning peer sends animator state, so all copies mirror the owner's flags and
		// horizontal speed.
		if(GetComponent<NetworkView>().isMine){
			GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground,att, sk1, sk2, sk3, hurt, die, hoi, chet,  Mathf.Abs(mybody.velocity.x), SS);  
		}
			ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
				// R is applied after L, so if both flags are set, moving right wins.
				if(!hurt && !die)
				{
					if(L){ 
						if(!dinh){
							mybody.velocity = new Vector2(-speed,mybody.velocity.y); 
						}
					} 
					
					if(R){  
						if(!dinh){
							mybody.velocity = new Vector2(speed,mybody.velocity.y); 
						}
					}
				} 
			
		if(ground){ 
			doubleJump = false; 
		} 
		
			if(att){  
				attTimer += Time.deltaTime; 
				if(attTimer>MaxAttTimer){ 
					attTimer = 0; 
					att = false; 
				}
			}
		
	
		
		// One press starts a 0.5 s window; a second press inside it makes c reach 2, and the next
		// frame sets 15 times the speed for one frame, e.g. speed 10 gives 150.
		if(c ==1)
		{
			a +=Time.deltaTime;
		
			if(a>b)
			{
				c = 0;
				a =0;
			}
		}
		else if(c>=2)
		{
			if(L)
			{
				mybody.velocity = new  Vector2(-15*speed, mybody.velocity.y);
			}
			if(R)
			{
				mybody.velocity = new  Vector2(15*speed, mybody.velocity.y);
			}
			a=0; 
			c =0;
		}
		// Without SS, skill 1 roots the player. After 1.5 s it sets speed and jumpHigh to 10 and
		// 12, whatever values the Inspector gave.
		if(sk1)
		{
			if(!SS){
				speed = 0;
				jumpHigh = 0;
			}
			demSkil1 += Time.deltaTime;
			if(demSkil1>1.5f)
			{
				demSkil1 = 0;
				speed = 10;
				jumpHigh = 12;
				sk1 = false;
			}
			
		}
		else{
			demSkil1 = 0;
		}
		
		if(sk2){
			demSkil2 += Time.deltaTime;
			if(demSkil2>1f)
			{
				demSkil2 = 0;
				sk2 = false;
			}
			
		}
		else{
			demSkil2 = 0;
		}
		// Skill 3 always roots the player for 1 s, then restores the same fixed 10 and 12.
		if(sk3){
			demSkil3 +=Time.deltaTime;
			speed = 0;
			jumpHigh = 0;
			if(demSkil3>1f)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			demSkil3 = 0;
		}
		// Light hurt cancels hoi and drains 1.5 health per second; with hu1 = 2 that is 3 health.
		// When it ends it also clears hurt and die, even if hurt2 is still running.
		if(hurt1)
		{
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 +=Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		
		// Heavy hurt drains 2.5 health per second for hu2 seconds.
		if(hurt2)
		{
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 +=Time.deltaTime;
			if(ht2 > hu2)
			{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
		
		
		
	} 
	 
	/// <summary>
	/// Scales the bar's x to the health fraction, e.g. mau 30 of MauMax 100 gives 0.3; zero or
	/// negative health gives 0.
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
	/// The parameter order must match the argument order of the RPC call in Update.
	/// </summary>
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett,  float sp, bool su)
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
		myanim.SetFloat("speed",sp); 
		myanim.SetBool("SS", su); 
	}
	/// <summary>
	/// Ignored during skill 2. The sign of localScale.x is the facing read by the attack, the
	/// skills and the spawned prefabs.
	/// </summary>
	public void Left(){ 
		if(!sk2)
		{
			transform.localScale = new Vector3(-3,3,1); 
			L = true; 
			if(!hurt && !die&&!chet)
			{
				c ++;
			}
		}
	} 
	public void Right(){ 
		if(!sk2)
		{
			transform.localScale = new Vector3(3,3,1);  
			R = true; 
			if(!hurt && !die &&!chet)
			{
				c ++;
			}
		}
	} 
	/// <summary>
	/// Stops horizontal movement at once but keeps the vertical velocity, so falls and jumps
	/// continue.
	/// </summary>
	public void Thooi(){ 
		R = false; 
		L = false; 
		mybody.velocity = new Vector2(0, mybody.velocity.y); 
	} 
	
	public void  HoiSkil() { 
		 hoi = true;  
	}
	public void  ThoiHoi() { 
		 hoi = false;  
	}
	
	/// <summary>
	/// ground comes from the last Update. A jump from the ground leaves doubleJump false, so one
	/// more jump is allowed in the air, and it resets on landing.
	/// </summary>
	public void  JuMp() {   
		if(ground){
		 mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);   
		} 
		if(!ground && !doubleJump){ 
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);  
			doubleJump = true; 
		}
	} 
	/// <summary>
	/// A small lunge of a quarter of speed in the facing direction; Update clears att after
	/// MaxAttTimer.
	/// </summary>
	public void ATTACKK()   
	{   
		att= true;
		if(transform.localScale.x > 0)
		{ 
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}
		else
		{ 
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	 }
	
	/// <summary>
	/// Fires only on the ground, when not hurt, not charging (hoi), and when neither other skill is
	/// active.
	/// </summary>
	public void Skill1()
	{
	
		if(!hurt && !sk3 && !sk2 && !hoi && ground)
		{
		t1 =0;
			sk1 = true;
			if(!SS){
			GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
			}
			else
			{ 
			GetComponent<NetworkView>().RPC("SK1K1", RPCMode.All);
			}
		}
	}
	[RPC]
	void SK1K()
	{
		StartCoroutine(SKK1K());
	}
	/// <summary>
	/// Spawns at ce, the ground-check point, and mirrors the prefab when facing left.
	/// </summary>
	IEnumerator SKK1K()
	{
		
			yield return new WaitForSeconds(0.3f);
			
			GameObject BanC = (GameObject)Instantiate(NucLen,ce.transform.position,Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
                    var localScale = BanC.transform.localScale;
                    float t = localScale.x;
					t = -t;
					BanC.transform.localScale = new Vector3(t,localScale.y,1);
				}
			
			
			
	}
	
	[RPC]
	void SK1K1()
	{
		StartCoroutine(SKK11());
	}
	/// <summary>
	/// Fires five CaNho at 0.2 s intervals over 1 s; each one is skipped if the player is hurt or
	/// knocked down at that moment.
	/// </summary>
	IEnumerator SKK11()
	{ 
			yield return new WaitForSeconds(0.2f);
				if(!die&&!hurt){
			GameObject BanC = (GameObject)Instantiate(CaNho,transform.position,Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC.transform.localScale;
					float t = localScale.x;
					t = -t; 
					BanC.transform.localScale = new Vector3(t,localScale.y,1);
				}} 
				yield return new WaitForSeconds(0.2f);
				if(!die&&!hurt){
			GameObject BanC1 = (GameObject)Instantiate(CaNho,transform.position,Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC1.transform.localScale;
					float t = localScale.x;
					t = -t;
					BanC1.transform.localScale = new Vector3(t,localScale.y,1);
				} }
				yield return new WaitForSeconds(0.2f);
				if(!die&&!hurt){
			GameObject BanC2 = (GameObject)Instantiate(CaNho,transform.position,Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC2.transform.localScale;
					float t = localScale.x;
					t = -t;
					BanC2.transform.localScale = new Vector3(t,localScale.y,1);
				} }
				yield return new WaitForSeconds(0.2f);
				if(!die&&!hurt){
			GameObject BanC3 = (GameObject)Instantiate(CaNho,transform.position,Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC3.transform.localScale;
					float t = localScale.x;
					t = -t;
					BanC3.transform.localScale = new Vector3(t,localScale.y,1);
				} }
				yield return new WaitForSeconds(0.2f);
				if (!die && !hurt)
				{ 
					var o = transform.position;
					GameObject BanC4 = (GameObject)Instantiate(CaNho, o, Quaternion.identity); 

					if (transform.localScale.x < 0)
					{
						var localScale = BanC4.transform.localScale;
						float t = localScale.x;
						t = -t;
						BanC4.transform.localScale = new Vector3(t, localScale.y, 1);
					}
				} 
	}
	
	// sk2
	
	
	public void Skill2()
	{
	
		if(!hurt && !sk3 && !sk1 && !hoi &&ground)
		{
		t2 =0;
			sk2 = true;
			if(!SS){
			GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
			}
			else
			{ 
			GetComponent<NetworkView>().RPC("SK2K2", RPCMode.All);
			}
		}
	}
	
	[RPC]
	void SK2K()
	{
		StartCoroutine(SKK2());
	}
	
	/// <summary>
	/// Nuocc is spawned at the prefab's own stored position, not at the player's.
	/// </summary>
	IEnumerator SKK2()
	{
			var o = Nuocc.transform.position;
			Instantiate(Nuocc,o,Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			GameObject BanC = (GameObject)Instantiate(NucAp,dat.transform.position,Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC.transform.localScale;
					float t = localScale.x;
					t = -t;
					BanC.transform.localScale = new Vector3(t,localScale.y,1);
				}
	}
	
	[RPC]
	void SK2K2()
	{
		StartCoroutine(SKK22());
	}
	
	/// <summary>
	/// A dash of three times the current speed in the facing direction, applied once after 0.2 s.
	/// </summary>
	IEnumerator SKK22()
	{
			yield return new WaitForSeconds(0.2f);
	
			if(transform.localScale.x>0)
			{ 
				mybody.velocity = new  Vector2(speed*3, mybody.velocity.y);
			}
			else
			{ 
				mybody.velocity = new  Vector2(-speed*3, mybody.velocity.y);
			}
	}
	
	// sk3
	
	
	public void Skill3()
	{
	
		if(!hurt && !sk1 && !sk2 && !hoi && ground)
		{
		t3=0;
			sk3 = true;
			if(!SS){
			GetComponent<NetworkView>().RPC("SK3K", RPCMode.All);
			}
			else
			{ 
			GetComponent<NetworkView>().RPC("SK3KK", RPCMode.All);
			}
		} 
	}
	
	[RPC]
	void SK3K()
	{
		StartCoroutine(SKK3());
	}
	
	IEnumerator SKK3()
	{  var o = Nuocc.transform.position;
			Instantiate(Nuocc,o,Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			
			// Uses dat's x and y but the prefab's own z.
			GameObject BanC = (GameObject)Instantiate(CaDap,new Vector3(dat.transform.position.x,dat.transform.position.y,CaDap.transform.position.z),Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC.transform.localScale;
					float t = localScale.x;
					t = -t;
					BanC.transform.localScale = new Vector3(t,localScale.y,1);
				}
	}
	
	[RPC]
	void SK3KK()
	{
		StartCoroutine(SKK3K());
	}
	
	IEnumerator SKK3K()
	{ 
			var o = Nuocc.transform.position;
			Instantiate(Nuocc, o, Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			
			// Only the x follows the player; y and z come from the prefab.
			GameObject BanC = (GameObject)Instantiate(CaTo,new Vector3(transform.position.x,CaTo.transform.position.y,CaTo.transform.position.z),Quaternion.identity);
				
				if(transform.localScale.x<0)
				{
					var localScale = BanC.transform.localScale;
					float t = localScale.x;
					t = -t;
					BanC.transform.localScale = new Vector3(t,localScale.y,1);
				}
	}
	 
	[RPC]
	void AudiDau()
	{
				GetComponent<AudioSource> ().Play ();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{ 
			if(GetComponent<NetworkView>().isMine)
			{
				GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
			}
			hurt = true;
			hurt1 = true;
				// The int overload of Random.Range excludes its upper bound, so m is 1..8 and a
				// knockdown happens 1 time in 8. The launch goes away from the hitter with
				// jumpHigh, which is 0 while skill 1 or 3 roots the player.
				int m = Random.Range(1,9); 
				if(m==1){
					die = true;
					if(transform.position.x>col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed,jumpHigh);
					}
					else
					{
						mybody.velocity =new Vector2(-speed,jumpHigh);
					}
				}
				else
				{
					if(transform.position.x>col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity =new Vector2(-speed/2,0);
					}
				}
		}
		// Same as "danh", but no sound is played.
		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
				int m = Random.Range(1,9);
				if(m==1){
					die = true;
					if(transform.position.x>col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed,jumpHigh);
					}
					else
					{
						mybody.velocity =new Vector2(-speed,jumpHigh);
					}
				}
				else
				{
					if(transform.position.x>col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity =new Vector2(-speed/2,0);
					}
				}
		} 
		if(col.tag == "cau")
		 {
			hurt =true;
			hurt2 = true;
			if(transform.position.x>col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity =new Vector2(-speed/2,0);
					}
		 }
		 // Unlike the other tags, "box" applies no knockback velocity.
		 if(col.tag == "box")
		 {
			hurt =true;
			hurt2 = true;
			die = true;
		 }
		 if(col.tag == "bay")
		{
			hurt =true;
			hurt1 = true;
			die = true;
			if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity =new Vector2(-speed,jumpHigh);
				}
		}
		if(col.tag == "kik")
		{
			hurt =true;
			hurt2 = true;
			die = true;
			if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity =new Vector2(-speed,jumpHigh);
				}
		}
	}
	/// <summary>
	/// Re-sets the hurt flags every frame of overlap. Update clears them once ht1 or ht2 passes its
	/// limit, but the next frame sets them again, so health keeps draining while inside.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col)
	{
		 if(col.tag == "box")
		 {
			hurt =true;
			hurt2 = true;
			die = true;
		 } 
		 if(col.tag == "giu")
		 {
			hurt =true;
			hurt1 = true;
		 }
		 if(col.tag == "len")
		 {
			hurt =true;
			hurt1 = true;
			die = true;
			// Launches straight up at twice the jump speed, with no horizontal velocity.
			mybody.velocity = new Vector2(0,jumpHigh*2);
		 }
		 if(col.tag == "cau")
		 {
			hurt =true;
			hurt2 = true;
			if(transform.position.x>col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity =new Vector2(-speed/2,0);
					}
		 }
	} 
	 
	private void OnCollisionStay2D(Collision2D col){ 
		// Each contact overwrites dinh, so with several contacts the last callback of the frame
		// decides.
		if(col.gameObject.tag == "wall"&&!ground){ 
			dinh = true; 
		} 
		else
		{
			dinh = false;
		}
	} 
	 
	void OnCollisionExit2D(Collision2D col){ 
		  
		if(col.gameObject.tag == "wall"){ 
			dinh = false; 
		} 
	} 
}
