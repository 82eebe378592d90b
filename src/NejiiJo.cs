/*
 * Drives one networked fighter. Input methods set direction, jump, attack and skill flags. Update
 * turns those flags into Rigidbody2D velocity each frame and runs the timers for attacks, skills
 * and hurt states. Trigger and collision callbacks start hurt states and apply knockback. The
 * owning instance broadcasts animator flags through Aniim, and every instance broadcasts Mauu so
 * all peers scale the health bar. L and R stay set until Thooi clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NejiiJo : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left or Right and cleared only by Thooi; Update keeps applying run velocity while
	/// either is set.
	/// </summary>
	bool R,L;
	public bool ground;
	public bool doubleJump;
	 public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public GameObject daa;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	public float t1,t2,t3;
	public float max1,max2,max3;
	public bool hurt;
 	public bool hurt1,hurt2;
	public float hu1,hu2;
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
	/// Counted by Left and Right and consumed by the double-tap check in Update.
	/// </summary>
	int tapCount;
	float tapTimer;
	float tapWindow=0.5f;

	void Start ()
	{
		mau=MauMax;
		t1=0;	
		t2=0;
		t3=0;
		mybody=this.GetComponent<Rigidbody2D>();
		myanim=this.GetComponent<Animator>();
		MMa=GameObject.FindGameObjectWithTag("Mau1");
	}

	void Update ()
	{
		// Keeps the fighter inside x from -8.4 to 8.4 before any velocity is applied this frame.
		this.transform.position=new Vector3(Mathf.Clamp(this.transform.position.x,-8.4f,8.4f),
		 this.transform.position.y,this.transform.position.z);
		t1+=Time.deltaTime ;
		t2+=Time.deltaTime ;
		t3+=Time.deltaTime;
		// With hoi set, the cooldown counters get an extra 2x, so they advance at three times the
		// normal rate.
		if(hoi)
		{
			t1+=(Time.deltaTime*2);
		t2+=(Time.deltaTime*2);
		t3+=(Time.deltaTime*2);
		}
		if(mau<=0)
		{
		chet=true;
		}
		// Sent by every instance, owner or not, each frame.
		this.GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
		if(GetComponent<NetworkView>().isMine)
		{
		// Only the owner's state drives the animators, so both peers play the same animation.
		this.GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}
		ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// A hurt state, wall contact (dinh) or the die flag suppresses running, so knockback
		// velocity is not overwritten.
		if(!hurt && !dinh && !die)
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
		
		 if(ground)
		 {
			 doubleJump=false;
		 }
		if(att==true)
		{
			attTimer+=Time.deltaTime;
			if(attTimer>MaxAttTimer)
			{
				attTimer=0;
				att=false;
			}
		}
	 // A first press opens a 0.5 s window. A second press inside it sets tapCount to 2, and the
	 // next Update gives one burst of 15 times speed, for example -150 with speed 10 while L is
	 // held. The burst lasts until the next frame's run code resets velocity to -speed.
	 if(tapCount==1)
		{
			tapTimer+=Time.deltaTime;
			if(tapTimer>tapWindow)
			{
				tapCount=0;
				tapTimer=0;
			}
		}
		else
		{
			if(tapCount>=2)
			{
				if(L)
				{
					mybody.velocity=new Vector2(-speed*15,mybody.velocity.y);
				}
				if(R)
				{
					mybody.velocity=new Vector2(speed*15,mybody.velocity.y);
				}
				tapTimer=0;
				tapCount=0;
			}
		}
		// While a skill runs, speed and jumpHigh are held at 0, which locks movement and zeroes
		// knockback. Skill 1 lasts just over 1 s, skill 2 2.5 s and skill 3 3 s. Each then
		// restores fixed values of 10 and 12, not the values set before.
		if(sk1==true)
		{
			speed=0;
			jumpHigh=0;
			demSkil1+=Time.deltaTime;
			if(demSkil1>1)
			{
				speed=10;jumpHigh=12;
			demSkil1=0;
			sk1=false;
			}
		}
		else
		{
			demSkil1=0;
		}
		if(sk2==true)
		{
			speed=0;
			jumpHigh=0;
			demSkil2+=Time.deltaTime;
			if(demSkil2>2.5f)
			{
				speed=10;jumpHigh=12;
			demSkil2=0;
			sk2=false;
			}
		}
		else
		{
			demSkil2=0;
		}
		if(sk3==true)
		{
			speed=0;
			jumpHigh=0;
			demSkil3+=Time.deltaTime;
			if(demSkil3>3)
			{
				speed=10;jumpHigh=12;
			demSkil3=0;
			sk3=false;
			}
		}
		else
		{
			demSkil3=0;
		}
 // A light hit drains 1.5 health per second for hu1 seconds, so with hu1 set to 2 about 3 health
 // is lost. Ending either hurt timer clears both hurt and die, even if the other timer is still
 // running.
 if(hurt1==true)
		{
			hoi=false;
			mau-=1.5f*Time.deltaTime;
		ht1+=Time.deltaTime;
		if(ht1>hu1)
		{
			die=false;
		ht1=0;
		hurt=false;
		hurt1=false;
		}
		
		}
		 if(hurt2==true)
		{
			hoi=false;
			mau-=2.5f*Time.deltaTime;
		ht2+=Time.deltaTime;
		if(ht2>hu2)
		{
			die=false;
		ht2=0;
		hurt=false;
		hurt2=false;
		}
		
		}
	}
	[RPC]
	void Mauu()
	{
		// Scales the bar's x by the fraction of health left, clamping at 0 so the scale never goes
		// negative.
		if(mau>0)
		{
			MMa.transform.localScale=new Vector3(mau/MauMax,1,1);
		}
		else
		{
			MMa.transform.localScale=new Vector3(0,1,1);
		}
		
	}
	[RPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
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
	public void Left()
	{
		// Turning is blocked during skills 2 and 3. Taps count toward a dash only while the
		// fighter is neither hurt, knocked down nor dead.
		if(!sk2 &&!sk3)
		{
			this.transform.localScale=new Vector3(-3,3,1);
		L=true;
		if(hurt==false && die==false &&chet==false)
		{
		tapCount++;	
		}
		}
	}
	
	public void  Right()
	{
		if(!sk2 &&!sk3)
		{
		this.transform.localScale=new Vector3(3,3,1);
		R=true;
		if(hurt==false && die==false &&chet==false)
		{
		tapCount++;
		}
		}
	}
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
	public void JuMp()
	{
			// A grounded press jumps. An airborne press jumps once more and sets doubleJump, which
			// Update clears on landing.
			if(ground)
		{
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
		}
	
		if(ground==false && doubleJump==false)
		{
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;

		}
	
	}
	public void ATTACKK()
	{
		att=true;
		// The sign of the x scale gives the facing, and the attack lunges a quarter of speed that
		// way.
		if(this.transform.localScale.x>0)
		{
			mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
		}
		else
		{
			mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	
	public void Skill1()
	{
		if(hurt==false)
		{
		if(sk3==false)
		{
			if(sk2==false)
			{
				if(hoi==false)
				{
					t1=0;
		sk1=true;
		// Every peer runs SK1K, so each spawns its own local copy of the projectile.
		this.GetComponent<NetworkView>().RPC("SK1K",RPCMode.All);
				}
			}
		}
		}
	}
	[RPC]
	void SK1K()
	{
		StartCoroutine(SKK1 ());
	}
	IEnumerator SKK1 ()
	{
	yield return new WaitForSeconds(0.4f);
				// Spawns 0.4 s after the cast at ban and mirrors the projectile when the fighter
				// faces left.
				GameObject BanC=(GameObject)Instantiate(daa,ban.transform.position,Quaternion.identity);
				if(this.transform.localScale.x<0)
				{
					float t=BanC.transform.localScale.x;
					t=-t;
					BanC.transform.localScale=new Vector3(t,BanC.transform.localScale.y,1);
				}
	}
	
	public void Skill2()
	{
	// Unlike Skill1, this sets only local state and sends no RPC.
	if(hurt==false)
		{
		if(sk3==false)
		{
			if(sk1==false)
			{
				if(hoi==false)
				{
		t2=0;
					sk2=true;
				}
			}

		}
		}
	}

	public void Skill3()
	{
		if(hurt==false)
		{
		if(sk1==false)
		{
			if(sk2==false)
			{
				if(hoi==false)
				{
		t3=0;
		sk3=true;
				}
			}
		}
		}
	}
	[RPC]
	void AudiDau()
	{
		this.GetComponent<AudioSource>().Play();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		
		// Random.Range with ints excludes 9 and returns 1 to 8. About 1 hit in 8 launches the
		// fighter away from the source. The others push it horizontally at half speed with no
		// vertical velocity.
		if(col.tag=="danh")
		{
			this.GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All) ;
			
			hurt=true;
				hurt1=true;
				int ra= Random.Range(1,9);
				if(ra==1)
				{
					die=true;
					if(this.transform.position.x>col.transform.position.x)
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
					if(this.transform.position.x>col.transform.position.x)
					{
					mybody.velocity=new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity=new Vector2(-speed/2,0);
					}
				}
		}
		// Same outcome as "danh", but no hit sound is played.
		if(col.tag=="da")
		{
		
				hurt=true;
				hurt1=true;
				int ra= Random.Range(1,9);
				if(ra==1)
				{
					die=true;
					if(this.transform.position.x>col.transform.position.x)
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
					if(this.transform.position.x>col.transform.position.x)
					{
					mybody.velocity=new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity=new Vector2(-speed/2,0);
					}
				}
		}
		if(col.tag=="cau")
		{
						hurt=true;
			hurt2=true;
					if(this.transform.position.x>col.transform.position.x)
					{
					mybody.velocity=new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity=new Vector2(-speed/2,0);
					}
		}
		// Starts the heavy drain and the die flag without changing velocity.
		if(col.tag=="box")
		{
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag=="bay")
		{
			hurt=true;
			hurt1=true;
			die=true;
			if(this.transform.position.x>col.transform.position.x)
					{
						mybody.velocity=new Vector2(speed,jumpHigh);
					}
					else
					{
						mybody.velocity=new Vector2(-speed,jumpHigh);
					}
		}
		if(col.tag=="kik")
		{
			hurt=true;
			hurt2=true;
			die=true;
			if(this.transform.position.x>col.transform.position.x)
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
	/// These run on every physics step while overlapping, so the hurt state keeps restarting as
	/// long as the contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag=="box")
		{
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag=="giu")
		{
			hurt=true;
				hurt1=true;
		}
		// Launches straight up at twice jumpHigh with no horizontal velocity.
		if(col.tag=="len")
		{
			hurt=true;
				hurt1=true;
				die=true;
				mybody.velocity=new Vector2(0,jumpHigh*2);
		}
		if(col.tag=="cau")
		{
				hurt=true;
			hurt2=true;
					if(this.transform.position.x>col.transform.position.x)
					{
					mybody.velocity=new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity=new Vector2(-speed/2,0);
					}
		}
	}
	 void OnCollisionStay2D(Collision2D col)
	 {
		 // Any other touching collider reported here also clears dinh.
		 if(col.gameObject.tag=="wall" && ground==false)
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
