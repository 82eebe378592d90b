/*
 * Moves one networked fighter that runs on a Rigidbody2D. The input methods only set flags,
 * velocity or timers, and Update reads those flags every frame to move, dash, time attacks and
 * skills, advance cooldowns and drain health. Trigger and collision callbacks set the hurt flags,
 * and Update clears them later. Every peer sends the health-bar RPC each frame, and the owner also
 * broadcasts its animator state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NejiiHo : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;

	
	public float speed;
	
	public float jumpHigh;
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

	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1,demSkil2,demSkil3;
	public float t1,t2,t3;
	public float max1,max2,max3;

	public bool hurt;
	public bool hurt1, hurt2;
	public float hu1, hu2;
	private float ht1, ht2;

	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;

	public bool dinh;
	
	private GameObject plaa;
	public GameObject MMa;

	  /// <summary>
	  /// c counts direction presses and a times the gap after the first one. b is the 0.5 s window:
	  /// a second press inside it makes c reach 2, which triggers a dash.
	  /// </summary>
	  int  c;
	  float a;
	float  b = 0.5f;
	

	// Use this for initialization
	void Start () {
		mau = MauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

		MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x > 8.4f)
		{
			transform.position = new Vector3(8.4f, transform.position.y, transform.position.z);
		}
		if(transform.position.x < -8.4f)
		{
			transform.position = new Vector3(-8.4f, transform.position.y, transform.position.z);
		}

		// Cooldowns stay frozen until an object tagged ene is found, and the search runs again
		// every frame until then.
		if(plaa == null)
		{
			plaa = GameObject.FindGameObjectWithTag("ene");
		}else{
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}

		// Healing adds twice the frame time on top of the normal tick, so timers run three times
		// as fast: a max of 6 is reached in 2 s.
		if(hoi)
		{
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}

		if(mau <=0)
		{
			chet =true;
		}


		// Each receiver scales MMa's width to mau/MauMax, so 30 of 100 gives 0.3.
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC ("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}

		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


		// The fighter cannot run while hurt, while pressed to a wall in the air (dinh), or while
		// knocked down. If L and R are both set, R wins because it is applied last.
		if(hurt == false && dinh == false && die == false)
		{
			if(L)
			{
				mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}
			if(R)
			{
				mybody.velocity = new Vector2(speed,mybody.velocity.y);
			}
		}

		if(ground)
		{
			doubleJump = false;
		}
		if (att)
		{
			attTimer +=Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}

		// After one press, c is cleared again once 0.5 s pass. A second press gives one frame at
		// 15 times speed, so a speed of 10 means 150 units/s.
		if(c == 1)
		{
			
			a += Time.deltaTime;
			if(a > b)
			{
				c = 0;
				a = 0;
			}
			
		}
		else if(c>=2)
		{
			if(L)
			{
				mybody.velocity = new Vector2(-15*speed,mybody.velocity.y);
			}
			if(R)
			{
				mybody.velocity = new Vector2(15*speed,mybody.velocity.y);
			}
			a =0;
			c=0;

		}

		// Each skill locks running and jumping for 1, 2.5 or 3 s. Afterwards it restores the fixed
		// values 10 and 12, not the earlier speed and jumpHigh.
		if(sk1)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 +=Time.deltaTime;
			if(demSkil1 > 1)
			{
				speed = 10;
				jumpHigh =12;
				demSkil1=0;
				sk1 =false;
			}

		}else
		{
			demSkil1 = 0;
		}


		if(sk2)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 +=Time.deltaTime;
			if(demSkil2 > 2.5f)
			{
				speed = 10;
				jumpHigh =12;
				demSkil2=0;
				sk2 =false;
			}
			
		}
		else
		{
			demSkil2 = 0;

		}


		if(sk3)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 +=Time.deltaTime;
			if(demSkil3 > 3f)
			{
				speed = 10;
				jumpHigh =12;
				demSkil3=0;
				sk3 =false;
			}
			
		}
		else
		{
			demSkil3 = 0;
			
		}

		// hurt1 drains 1.5 health per second for hu1 seconds, so an hu1 of 2 costs 3 health. When
		// that time ends it clears both hurt and the knockdown. hurt2 below works the same way at
		// 2.5 per second.
		if(hurt1)
		{
			hoi = false;
			mau -=1.5f*Time.deltaTime;
			ht1 +=Time.deltaTime;
			if(ht1 >hu1)
			{
				die =false;
				ht1 =0;
				hurt = false;
				hurt1 = false;
			}
		}

		if(hurt2)
		{
			hoi = false;
			mau -=2.5f*Time.deltaTime;
			ht2 +=Time.deltaTime;
			if(ht2 >hu2)
			{
				die =false;
				ht2 =0;
				hurt = false;
				hurt2 = false;
			}
		}


	}
	[RPC]void Mauu()
	{
		if(mau >0)
		{
			MMa.transform.localScale = new Vector3(mau/MauMax,1,1);
		}else{
			MMa.transform.localScale = new Vector3(0,1,1);

		}
	}


	[RPC]void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh,bool chett, float sp)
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
		// Turning is refused during skills 2 and 3. The sign of the x scale is what ATTACKK and
		// SKK1 read as facing.
		if(!sk2 && !sk3)
		{
		transform.localScale = new Vector3(-3,3,1);
		
		L = true;
		if(!hurt && !die && !chet)
		{
			c++;
		}
		}
		
	}
	public void Right()
	{
		if(!sk2 && !sk3)
		{
		transform.localScale = new Vector3(3,3,1);
		
		R = true;
		if(!hurt && !die && !chet)
		{
			c++;
		}
		}

	}

	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	public void HoiSkil()
	{
		hoi = true;
	}
	public void ThoiHoi()
	{
		hoi =false;
	}

	public void JuMp()
	{
		if(ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		
		// On the ground the first branch jumps, but ground is still true, so this branch only
		// fires in the air. That allows one extra jump until landing resets doubleJump.
		if(ground == false && doubleJump ==false)
		{
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump =true;
		}
	}
	/// <summary>
	/// The attack nudges the fighter forward at a quarter of speed, and att then lasts MaxAttTimer
	/// seconds.
	/// </summary>
	public void ATTACKK()
	{
		att = true;


		if(transform.localScale.x >0)
		{
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);

		}else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);

		}
	}

	public void Skill1()
	{
		if(!hurt && !sk3 && !sk2  && !hoi)
		{
			t1 = 0;
			sk1 = true;
			// The projectile spawns through an RPC, so every peer creates its own copy 0.4 s
			// later. The copy is mirrored when the fighter faces left.
			GetComponent<NetworkView>().RPC("SK1K",RPCMode.All);
		}
	}
	[RPC]void SK1K()
	{

			StartCoroutine(SKK1());

	}
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.4f);
		GameObject BanC =(GameObject) Instantiate(daa,ban.transform.position, Quaternion.identity);
		if(transform.localScale.x <0)
		{
			float t = BanC.transform.localScale.x;
				t = -t;
			BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1);
		}
	}
	public void Skill2()
	{
		if(!hurt && !sk3 && !sk1 && !hoi)
		{
			t2 = 0;
			sk2 = true;
			
		}
	}
	public void Skill3()
	{
		if(!hurt && !sk1 && !sk2 && !hoi)
		{
			t3 = 0;
			sk3 = true;
			
		}
	}

	[RPC]void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}


	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{
			GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 = true;
			// With ints, Random.Range excludes 9, so r is 1 to 8. One hit in eight knocks the
			// fighter down and launches it away; otherwise it slides back at half speed.
			int r = Random.Range(1,9);
			if(r ==1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
				mybody.velocity = new Vector2(speed,jumpHigh);
				}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}else{
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			}
		}
		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int r2 = Random.Range(1,9);
			if(r2 ==1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}else{
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			}
		}

		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			// Knockback uses the current speed, which is 0 during a skill, so a fighter in the
			// middle of a skill is not pushed sideways.
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}

		}

		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;

			die = true;


		}

		// bay and kik always knock the fighter down and launch it away from the hitter. They
		// differ only in how fast health drains.
		if(col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}

		}

		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
			
		}
	}
	/// <summary>
	/// This runs on every frame of contact, so these hazards keep the hurt flags set while the
	/// fighter stays inside them. len relaunches it upward every frame.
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
			mybody.velocity = new Vector2(0,jumpHigh*2);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			
		}
	}

	void OnCollisionStay2D(Collision2D col)
	{
		// Each reported contact overwrites dinh, so the last collider checked in a frame decides
		// its value.
		if(col.gameObject.tag == "wall" && !ground)
		{
			dinh = true;
		}else{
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
