/*
 * Controls a networked 2D player character. Public methods set movement, jump, attack and skill
 * flags, and Update advances those flags' timers each frame and applies velocity from them.
 * Trigger and collision callbacks set hurt, die and dinh according to the other object's tag. Each
 * frame every copy broadcasts Mauu to scale the MMa bar by mau/MauMax, and only the owning copy
 * sends its flags and horizontal speed to Aniim on all peers so every Animator mirrors them. Skill
 * projectiles are spawned after a delay by coroutines that RPCs start on all peers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShiSuHo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// R and L stay true from Right/Left until Thooi clears both, so movement continues without
	/// repeated calls.
	/// </summary>
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform ban;
	public GameObject lua;
	public GameObject TryLu;
	public GameObject Phon;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldown counters: each Skill method resets one to 0 and Update advances it.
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
	/// Durations in seconds for the hurt1 and hurt2 states, measured by ht1 and ht2.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;

	/// <summary>
	/// c counts direction presses, a is the time since the first one and b is the window in
	/// seconds; see the dash logic in Update.
	/// </summary>
	int c;
	float a;
	float b = 0.5f;

	// Use this for initialization
	void Start () {
				mau = MauMax;
				t1 = 0;
				t2 = 0;
				t3 = 0;
				mybody = GetComponent<Rigidbody2D> ();
				myanim = GetComponent<Animator> ();
				// MMa is looked up once by the "Mau" tag, so that object must already exist when
				// Start runs or Mauu has nothing to scale.
				MMa = GameObject.FindGameObjectWithTag ("Mau");
		}
	
	// Update is called once per frame
	void Update () {
		// Keeps the character's x between -8.4 and 8.4 every frame.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f),transform.position.y,transform.position.z);

		// plaa is looked up every frame until an "ene"-tagged object exists, and t1–t3 only
		// advance once it is found.
		if(plaa== null)
		{
			plaa = GameObject.FindGameObjectWithTag("ene");
		}
		else
		{
			t1 +=Time.deltaTime;
			t2 +=Time.deltaTime;
			t3 +=Time.deltaTime;

		}

		// This adds to the normal rate, so with hoi set and plaa found the counters advance at
		// three times real time.
		if(hoi)
		{
			t1 +=2*Time.deltaTime;
			t2 +=2*Time.deltaTime;
			t3 +=2*Time.deltaTime;
		}

		if(mau<=0)
		{
			chet =true;
		}

			GetComponent<NetworkView>().RPC ("Mauu",RPCMode.All);
				if(GetComponent<NetworkView>().isMine)
				{
			// The ground value sent here comes from the previous frame, because the overlap check
			// below runs after it.
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
				}

		// ground is true when a 0.1-radius circle at ce overlaps any collider on the las layers.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// If both L and R are set, R wins because its assignment comes last.
		if (!hurt && !dinh && !die) {
						if (L) {
								mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
						}
						if (R) {
								mybody.velocity = new Vector2 (speed, mybody.velocity.y);
							}
				}
		if (ground) {
			doubleJump =false;	
				}
		if (att) {
			attTimer +=Time.deltaTime;
			if(attTimer >MaxAttTimer)
			{
				attTimer =0;
				att =false;
			}
				}
		// One press opens a 0.5 s window. A second press inside it dashes at 15×speed for a single
		// frame. For example, with speed 10 the x velocity becomes ±150.
		if (c == 1) {
			a +=Time.deltaTime;
			if(a>b)
			{
				c =0;
				a=0;
			}
		} else if (c >= 2) {
						if (L) {
								mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
						}
						if (R) {
								mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
						}
						a = 0;
						c = 0;
				}

		if (sk1) {
			demSkil1 +=Time.deltaTime;
			if(demSkil1 >1.5f)
			{
				demSkil1 =0;
				sk1 =false;
			}
				}
		else
		{
			demSkil1 =0;
		}

		// While sk2 is set, movement and jumping are zeroed for one second. Afterwards they are
		// restored to fixed values: 10/12, or 5/0 if sk3 is active, replacing any inspector
		// values.
		if (sk2) {
			speed =0;
			jumpHigh=0;
			demSkil2 +=Time.deltaTime;
			if(demSkil2 >1)
			{
				if(!sk3)
				{
					speed =10;
					jumpHigh =12;
				}
				else
				{
					speed =5;
					jumpHigh =0;
				}
				demSkil2 =0;
				sk2 =false;
			}
		}
		else
		{
			demSkil2 =0;
		}

		// This block runs after the sk2 block, so when both skills are active speed ends each
		// frame at 5 rather than 0. sk3 lasts 10 seconds.
		if (sk3) {
			speed =5;
			jumpHigh=0;
			demSkil3 +=Time.deltaTime;
			if(demSkil3 >10)
			{
				speed =10;
				jumpHigh=12;
				demSkil3 =0;
				sk3 =false;
			}
		}
		else
		{
			demSkil3 =0;
		}

		// hurt1 drains mau at 1.5 per second for hu1 seconds and cancels hoi. For example, hu1 = 2
		// costs 3 mau. When it ends, hurt and die are cleared.
		if (hurt1) {
			hoi =false;
			mau -=1.5f *Time.deltaTime;
			ht1 +=Time.deltaTime;
			if(ht1 >hu1)
			{
				die =false;
				ht1 =0;
				hurt =false;
				hurt1 =false;
			}
				}

		// Same as hurt1 but drains 2.5 per second for hu2 seconds.
		if (hurt2) {
			hoi=false;
			mau -=2.5f *Time.deltaTime;
			ht2 +=Time.deltaTime;
			if(ht2 >hu2)
			{
				die =false;
				ht2=0;
				hurt =false;
				hurt2 =false;
			}
		}

	}
	
	[RPC]
	void Mauu()
	{
		// Scales only the x axis. For example, mau 30 of MauMax 100 gives 0.3, and non-positive
		// mau is pinned to 0.
		if(mau >0f )
		{
			MMa.transform.localScale = new Vector3(mau/MauMax,1f,1f);
		}
		else
		{
			MMa.transform.localScale = new Vector3(0f,1f,1f);
		}
	}

	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp )
	{
		// These strings must match the Animator's parameter names exactly.
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool("chet", chett);
		myanim.SetFloat ("speed", sp);
	}

	public void Left()
	{
		// Ignored during sk2. The sign of localScale.x is the facing direction read by ATTACKK and
		// the spawn coroutines.
		if (!sk2) {
						transform.localScale = new Vector3 (-3, 3, 1);
						L = true;
			if(!hurt && !die && !chet)
			{
						c +=1;
			}
				}
	}

	public void Right ()
	{
		if (!sk2) {
						transform.localScale = new Vector3 (3, 3, 1);
						R = true;
			if(!hurt && !die && !chet)
			{
						c +=1;
			}
				}
	}

	public void Thooi()
	{
		R =false;
		L =false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}

	public void HoiSkil()
	{
		hoi =true;
	}
	
	public void ThoiHoi()
	{
		hoi =false;
	}

	/// <summary>
	/// The ground jump and the air jump exclude each other, since the second requires !ground. The
	/// air jump is allowed once until landing resets doubleJump.
	/// </summary>
	public void JuMp()
	{
			if(ground)
			{
				mybody.velocity =new Vector2(mybody.velocity.x, jumpHigh);
				
			}
			if(!ground && !doubleJump)
			{
				
				mybody.velocity =new Vector2(mybody.velocity.x, jumpHigh);
				doubleJump =true;
			}
	}

	public void ATTACKK()
	{
		att =true;
		// Lunges at a quarter of speed in the facing direction.
		if(transform.localScale.x >0)
		{
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
	}


	public void Skill1()
	{
		// Skill1 is blocked during hurt, sk2 or hoi. Its projectile is fired only while sk3 is
		// active.
		if (!hurt && !sk2 && !hoi) {
			t1=0;
			sk1 = true;
			if(sk3)
			{
				GetComponent<NetworkView>().RPC ("SK1K", RPCMode.All);
			}
		}
	}

	[RPC]
	void SK1K()
	{
		StartCoroutine (SKK1());
	}
	IEnumerator SKK1()
	{
		// Spawns TryLu at ban after 0.3 s and mirrors it when the character faces left.
		yield return new WaitForSeconds(0.3f);
			GameObject BanC = Instantiate(TryLu, ban.position, Quaternion.identity)as GameObject;
			if(transform.localScale.x <0)
			{
				float f =BanC.transform.localScale.x;
				f =-f;
				BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1);
		}
		
	}
	public void Skill2()
	{
		if (!hurt && !sk1 && !hoi) {
			t2=0;
			sk2 = true;
			// With sk3 inactive, the lua volley is used; otherwise the Phon projectile is used.
			if(!sk3)
			{
				
				GetComponent<NetworkView>().RPC ("SK2K", RPCMode.All);
			}
			else
			{
				
				GetComponent<NetworkView>().RPC ("SKK2KK", RPCMode.All);
			}
		}
	}

	[RPC]
	void SK2K()
	{
		StartCoroutine (SKK2());
	}
	IEnumerator SKK2()
	{
		// Launches upward at 1.5×jumpHigh, then after 0.2 s spawns three lua copies in the same
		// frame. Each copy spawns only if die and hurt are false; when facing left it is tilted
		// 25° and mirrored.
		mybody.velocity = new Vector2(mybody.velocity.x, 1.5f*jumpHigh);
			yield return new WaitForSeconds(0.2f);
				if(!die && !hurt)
				{
					GameObject BanC = Instantiate (lua, ban.position, lua.transform.rotation)as GameObject;
							if (transform.localScale.x < 0) {
									BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 25f));
									float f = BanC.transform.localScale.x;
									f = -f;
									BanC.transform.localScale = new Vector3 (f, BanC.transform.localScale.y, 1);
							}
				}
				
				if(!die && !hurt)
				{
					GameObject BanC = Instantiate (lua, ban.position, lua.transform.rotation)as GameObject;
							if (transform.localScale.x < 0) {
									BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 25f));
									float f = BanC.transform.localScale.x;
									f = -f;
									BanC.transform.localScale = new Vector3 (f, BanC.transform.localScale.y, 1);
							}
				}
				if(!die && !hurt)
				{
					GameObject BanC = Instantiate (lua, ban.position, lua.transform.rotation)as GameObject;
							if (transform.localScale.x < 0) {
									BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 25f));
									float f = BanC.transform.localScale.x;
										f =-f;
									BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1);
								}
				}

	}
	
	[RPC]
	void SKK2KK()
	{
		StartCoroutine (SKK2K());
	}
	IEnumerator SKK2K()
	{
		
		// Spawns Phon after 0.3 s and mirrors it when facing left.
		yield return new WaitForSeconds(0.3f);
		
		
			GameObject BanC = Instantiate(Phon, ban.position, Quaternion.identity)as GameObject;
			if(transform.localScale.x <0)
			{
				float f =BanC.transform.localScale.x;
				f =-f;
				BanC.transform.localScale = new Vector3(f, BanC.transform.localScale.y, 1);
		}
	}


	public void Skill3()
	{
		// Skill3 also requires sk1 to be inactive, unlike the other two skill methods.
		if (!hurt && !sk1 && !sk2 && !hoi) {
			t3=0;
			sk3 = true;
		}
	}

	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play ();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag =="danh")
		{
			// This is a plain call, not an RPC, so the sound plays only on this copy.
			AudiDau();
			hurt =true;
			hurt1 =true;
			// The integer overload excludes 9, giving values 1–8. That is a 1 in 8 chance of the
			// die knock-up; otherwise the character is pushed away at speed/2 with no vertical
			// speed.
			int e = Random.Range(1,9);
			if(e ==1)
			{
				die =true;
				if(transform.position.x >col.transform.position.x)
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
				if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2f, 0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2f, 0);
			}
			}

						
						
		}

		if(col.tag =="da")
		{
			
			hurt =true;
			hurt1 =true;
			int e = Random.Range(1,9);
			if(e ==1)
			{
				die =true;
				if(transform.position.x >col.transform.position.x)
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
				if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2f, 0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2f, 0);
			}
			}
						
						
		}

		if(col.tag =="cau")
		{
			
			hurt =true;
			hurt2 =true;
		
					if(transform.position.x >col.transform.position.x)
					{
						mybody.velocity = new Vector2(speed/2f, 0);
					}
					else
					{
						mybody.velocity = new Vector2(-speed/2f, 0);
					}
								
		}

		// Sets the flags without changing velocity.
		if(col.tag =="box")
		{
			
			hurt =true;
			hurt2 =true;
			die =true;
			
			
		}

		// Always applies die and knocks the character up and away from the other object.
		if(col.tag =="bay")
		{
			
			hurt =true;
			hurt1 =true;
			die =true;
			
			if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}

		if(col.tag =="kik")
		{
			
			hurt =true;
			hurt2 =true;
			die =true;
			
			if(transform.position.x >col.transform.position.x)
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
	/// These run on every physics step while overlapping, so the flags are re-set and the hurt
	/// state lasts as long as the contact does.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag =="box")
		{
			
			hurt =true;
			hurt2 =true;
			die =true;
			
			
		}
		if(col.tag =="giu")
		{
			
			hurt =true;
			hurt1=true;
		}
		
		if(col.tag =="len")
		{
			
			hurt =true;
			hurt1=true;
			die =true;
			// Launches straight up at twice jumpHigh.
			mybody.velocity = new Vector2(0, jumpHigh*2f);
		}
		
		if(col.tag =="cau")
		{
			
			hurt =true;
			hurt2 =true;
			
						if(transform.position.x >col.transform.position.x)
						{
							mybody.velocity = new Vector2(speed/2f, 0);
						}
						else
						{
							mybody.velocity = new Vector2(-speed/2f, 0);
						}
		}

		
	}

	void OnCollisionStay2D(Collision2D col)
	{
		
		// Any collision other than an airborne wall contact clears dinh. With several contacts,
		// the last callback of the step decides the value.
		if (col.gameObject.tag == "wall" && !ground) {
		
			dinh =true;
			}
		else 
		{
			dinh =false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh =false;
				}
	}

}
