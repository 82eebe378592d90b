/*
 * Drives one networked fighter from button calls and physics callbacks, keeping all its state in
 * flags and timers that Update advances each frame. Left, Right, JuMp, ATTACKK and the Skill
 * methods only set flags or velocities. Update turns held directions into movement, spots a double
 * tap as a dash, counts down attack, skill and hurt durations, and grows the cooldown counters
 * t1–t3. Trigger and collision callbacks set hurt flags and knockback. Each frame the owning
 * instance sends its flags to every peer's Animator, and every instance pushes its health to the
 * shared bar.
 */
using UnityEngine;
using System.Collections;

public class TerumJo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;

    /// <summary>
    /// R and L hold the direction being pressed, and they stay true until Thooi clears both.
    /// </summary>
    bool R ;
    bool L ;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;


	public GameObject nham;
	public GameObject dung;


	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public float t1,t2,t3;
	public float max1,max2,max3;

	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1,hu2;
	/// <summary>
	/// ht1 and ht2 count how long the current hurt1 or hurt2 state has lasted, and Update compares
	/// them with hu1 and hu2.
	/// </summary>
	float ht1,ht2;

	public bool die;

	public bool chet;

	public float MauMax;
	public float mau;
	public bool hoi;

	public bool dinh;
	GameObject plaa;

	public GameObject MMa;
	/// <summary>
	/// c counts direction presses for dash detection, a is the time since the first press, and b is
	/// the 0.5 second window for the second press.
	/// </summary>
	int c;
	float a;
	float b=0.5f;
	void Start () {
		mau=MauMax;
		t1=0;
		t2=0;
		t3=0;
		mybody=GetComponent<Rigidbody2D>();
		myanim=GetComponent<Animator>();
		// The bar object is found by tag once, so it must exist in the scene when Start runs.
		MMa=GameObject.FindGameObjectWithTag("Mau1");
	}
	void Update () {
		// Keeps the fighter between x -8.4 and 8.4 whatever its velocity.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
	// While hoi is held, cooldowns gain 2 extra seconds per second, so they run three times as
	// fast.
	if(hoi==true)
	{
			t1+=2f*Time.deltaTime;
			t2+=2f*Time.deltaTime;
			t3+=2f*Time.deltaTime;
	}


		if (mau <= 0)
		{
			chet=true;
		}

		// Every instance, owner or not, rescales the bar on all peers each frame, and buffered
		// calls are replayed to peers that join later.
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);

		// Only the owner sends animation state, so remote copies mirror it. The last argument is
		// horizontal speed without its sign.
		if (GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));

		}

		// The fighter counts as grounded when a circle of radius 0.1 at ce overlaps any collider
		// on the layers in las.
		ground=Physics2D.OverlapCircle(ce.transform.position,.1f,las);
	   

		// Held input is ignored while hurt, while against a wall in the air, or while knocked
		// down.
		if(!hurt&&!dinh&&!die)
		{
			if(L)
				{
					mybody.velocity=new Vector2(-speed,mybody.velocity.y);

				}
			if(R)
				{
					mybody.velocity=new Vector2(speed,mybody.velocity.y);

				}
		}
		if (ground==true)
		{
			doubleJump=false;
		}
		if (att==true)
		{
			attTimer+=Time.deltaTime;
			if (attTimer>MaxAttTimer)
			{
				attTimer=0;
				att=false;
			}
		}

		// A first press sets c to 1 and opens a 0.5 second window, and c resets if the window runs
		// out. A second press inside the window makes c 2 and triggers the dash below: with speed
		// 10 that is one frame at 150 horizontally.
		if(c==1)
		{
			a+=Time.deltaTime;
			if(a>b)
			{
				c=0;
				a=0;
			}
		}
		else if(c>=2)
		{
				if(L)
				{
					mybody.velocity=new Vector2(-15*speed,mybody.velocity.y);

				}
			if(R)
				{
					mybody.velocity=new Vector2(15*speed,mybody.velocity.y);

				}
			a=0;
			c=0;
		}


		// Each skill freezes movement and jumping for its duration, 2 s for skill 1 and 1 s for
		// skills 2 and 3. It then sets speed to 10 and jumpHigh to 12, whatever they were before.
		if (sk1==true)
		{
			speed=0;
			jumpHigh=0;
			demSkil1+=Time.deltaTime;
			
			if (demSkil1>2f)
			{
				speed=10;
				jumpHigh=12;

				demSkil1=0;
				sk1=false;
			}
		}
		else
		{
			demSkil1=0;	
		}
		
		if (sk2==true)
		{
			speed=0;
			jumpHigh=0;
			demSkil2+=Time.deltaTime;
			
			if (demSkil2>1f)
			{
				speed=10;
				jumpHigh=12;
				demSkil2=0;
				sk2=false;
			}
		}
		else
		{
			demSkil2=0;	
		}
		
		if (sk3==true)
		{
			speed=0;
			jumpHigh=0;
			demSkil3+=Time.deltaTime;
			
			if (demSkil3>1f)
			{
				speed=10;
				jumpHigh=12;
				demSkil3=0;
				sk3=false;
			}
		}
		else
		{
			demSkil3=0;	
		}
		
		// hurt1 drains 1.5 health per second until ht1 passes hu1, so hu1 of 2 costs about 3
		// health. Ending it also ends the knockdown, and while it lasts it cancels hoi.
		if(hurt1==true)
		{
			hoi=false;
			mau-=1.5f*Time.deltaTime;
			ht1+=Time.deltaTime;
			if (ht1>hu1)
			{
				die=false;
				ht1=0;
				hurt=false;
				hurt1=false;
			}
		}
		// hurt2 drains faster, at 2.5 per second, timed by ht2 against hu2.
		if(hurt2==true)
		{
			hoi=false;
			mau-=2.5f*Time.deltaTime;
			ht2+=Time.deltaTime;
			if (ht2>hu2)
			{
				die=false;
				ht2=0;
				hurt=false;
				hurt2=false;
			}
		}


	
	}

	[RPC]
	void Mauu ()
	{
		if (mau>0)
		{
			// Scales the bar's width to the health fraction, so 40 of 100 gives 0.4. Zero or below
			// shows an empty bar.
			MMa.transform.localScale=new Vector3(mau/MauMax,1,1);
		}
		else
		{
			MMa.transform.localScale=new Vector3(0,1,1);
		}
	}


	[RPC]
	void Aniim(bool gr,bool at, bool s1s, bool s2s, bool s3s,bool  hurtt,bool diee,bool hhoh,bool chett,float sp)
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
	/// Turning is blocked during skills 2 and 3. A scale x of -3 faces left, and ATTACKK and SKK2
	/// read that sign later.
	/// </summary>
	public void Left()
	{
		if(sk2==false&&sk3==false)
		{
			transform.localScale=new Vector3(-3,3,1);
			L=true;
			if (hurt == false&&die==false&&chet==false)
			{
				c++;
			}

		}

	}
	public void Right()
	{
		if(sk2==false&&sk3==false)
		{
			transform.localScale=new Vector3(3,3,1);
			R=true;
			if (hurt == false&&die==false&&chet==false)
			{
				c++;
			}
		}
	}
	
	/// <summary>
	/// Releases both directions and stops horizontal motion while keeping vertical velocity.
	/// </summary>
	public void Thooi()
	{
		R=false;
		L=false;
		mybody.velocity=new Vector2(0,mybody.velocity.y);
	}
	
	
	public void HoiSkil()
	{
		hoi=true;
	}
	public void ThoiHoi()
	{
		hoi=false;
	}

	/// <summary>
	/// On the ground this jumps. In the air it allows one more jump, which is re-armed when Update
	/// sees ground again.
	/// </summary>
	public void JuMp()
	{
		if (ground==true)
		{
			mybody.velocity=new Vector2 (mybody.velocity.x,jumpHigh);
		}
		if(ground==false&&doubleJump==false)
		{
				mybody.velocity=new Vector2 (mybody.velocity.x,jumpHigh);
				doubleJump=true;
		}
	}
	/// <summary>
	/// The attack lunges at a quarter of speed toward the facing side, and att stays true until
	/// attTimer passes MaxAttTimer.
	/// </summary>
	public void ATTACKK()
	{
		att=true;
		if (transform.localScale.x>0)
		{
			mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
		}
		else
		{
			mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	/// <summary>
	/// A skill starts only when the fighter is not hurt, not holding hoi, and no other skill is
	/// active. Setting t1 to 0 restarts its cooldown count.
	/// </summary>
	public void Skill1()
	{
		if (hurt==false&&sk3==false&&sk2==false&&hoi==false)
		{
			t1=0;
			sk1=true;
		}


	
	}

		
		public void Skill2()
		{
		if (hurt==false&&sk3==false&&sk1==false&&hoi==false)
		{
			t2=0;
			sk2=true;
			// Sent to all peers so that each one spawns its own projectile.
			GetComponent<NetworkView>().RPC("SK2K",RPCMode.All);
		}
	}
	[RPC]
	void SK2K()
		{
			StartCoroutine(SKK2());
			
		}
		
	IEnumerator SKK2()
	{
		// After 0.2 seconds the effect appears at ce's x with the prefab's own height and depth,
		// and it is mirrored when the fighter faces left.
		yield return new WaitForSeconds(0.2f); 
		GameObject BanC=(GameObject)Instantiate(nham,new Vector3(ce.transform.position.x,nham.transform.position.y,nham.transform.position.z),Quaternion.identity);
		if (transform.localScale.x<0)
		{
			float t=BanC.transform.localScale.x;
			t=-t;
			BanC.transform.localScale=new Vector3(t,BanC.transform.localScale.y,1);
		}
	}
		public void Skill3()
		{
			if (hurt==false&&sk1==false&&sk2==false&&hoi==false)
			{
				t3=0;
				sk3=true;
				GetComponent<NetworkView>().RPC("SK3K",RPCMode.All);
			}
		}
	[RPC]
		void SK3K()
		{
			StartCoroutine(SKK3());
		}
	IEnumerator SKK3()
		{
			yield return new WaitForSeconds(0.2f); 
			// Placed like skill 2's effect, reusing nham's height and depth.
			Instantiate(dung,new Vector3(ce.transform.position.x,nham.transform.position.y,nham.transform.position.z),Quaternion.identity);
		}
	
	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
	
		
		if (col.tag=="danh")
		{
			if (GetComponent<NetworkView>().isMine)
			{
				GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			}
			hurt=true;
			hurt1=true;
			// Random.Range with ints excludes 9. A 1-in-8 hit knocks the fighter down and launches
			// it up and away from the attacker; otherwise it is only pushed back at half speed.
			int kk=Random.Range(1,9);
			if (kk==1)
			{
				die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		
		if (col.tag=="da")
		{
			
			hurt=true;
			hurt1=true;
			int oo=Random.Range(1,9);
			if (oo==1)
			{
				die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		if (col.tag=="cau")
		{
			
			hurt=true;
			hurt2=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity=new Vector2(-speed/2,0);
			}
		}
		// box, bay and kik always knock the fighter down, while cau only pushes it back but uses
		// the faster hurt2 drain.
		if (col.tag=="box")
		{
			
			hurt=true;
			hurt2=true;
			die=true;
		}
		if (col.tag=="bay")
		{
			
			hurt=true;
			hurt1=true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity=new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag=="kik")
		{
			hurt=true;
			hurt2=true;
			die=true;	
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity=new Vector2(-speed,jumpHigh);
			}
		}
	
	}
	
	
	
	/// <summary>
	/// These run every physics step while the overlap lasts, so the hurt state is held for as long
	/// as contact continues. len throws the fighter up at twice jump height.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		
		if (col.tag=="box")
		{
		
			hurt=true;
			hurt2=true;
			die=true;
		}
		if (col.tag=="giu")
		{
			hurt=true;
			hurt1=true;
		}
		if (col.tag=="len")
		{
			hurt=true;
			hurt1=true;
			die=true;
			mybody.velocity=new Vector2(0,jumpHigh*2);
		}
		if (col.tag=="cau")
		{
			
			hurt=true;
			hurt2=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity=new Vector2(-speed/2,0);
			}
		}
		
	}
	/// <summary>
	/// dinh marks touching a wall while airborne, and Update uses it to stop held movement from
	/// pushing into the wall.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && ground == false)
		{
			dinh=true;
		}
		else
		{
			dinh=false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag=="wall")
		{
			dinh=false;
		}
	}
}
