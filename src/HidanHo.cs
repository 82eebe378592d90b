/*
 * Runs one networked fighter: button calls set movement, jump, attack, hoi and skill flags, and
 * Update turns those flags into Rigidbody2D velocity while timing skill locks, the attack window
 * and damage over time. Hazard triggers start hurt1 or hurt2 drains with knockback, and chet is
 * set once mau reaches zero. Every frame the Mauu RPC resizes the bar tagged "Mau" on all peers,
 * the owner alone broadcasts its flags through Aniim so every copy animates alike, and SK2K spawns
 * the skill-two object on each peer.
 */
using UnityEngine;
using System.Collections;

public class HidanHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	float speedGoc, jumpGoc;
	bool R, L;
	public bool ground, doubleJump;

	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

//	CO CHEM K (DAU)//
	public Transform ban;
	public GameObject chemm;

	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// t1..t3 rise with time from zero and are reset when their skill fires; Skill1..Skill3 here
	/// never compare them with max1..max3.
	/// </summary>
	public float t1, t2, t3, max1, max2, max3;



	public bool hurt, hurt1,hurt2;
	public float hu1,hu2;
	float ht1,ht2;

	public bool die, chet;

	public float MauMax, mau;

	public bool hoi;

	public bool dinh;

	GameObject plaa;

	public GameObject MMa;
	void Start () 
	{
		mau = MauMax;
		speedGoc = speed;
		jumpGoc = jumpHigh;

		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau");
	}


	/// <summary>
	/// Turning is blocked only during sk2 or sk3, not sk1; each accepted press made while able to
	/// act adds to c, which feeds the double-tap dash in Update.
	/// </summary>
	public void Left()
	{
		if(sk2 == false && sk3 == false)
		{
			transform.localScale = new Vector3(-3,3,1);
			L =true;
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
			transform.localScale = new Vector3(3,3,1);
			R = true;
			if(hurt == false && die == false && chet == false)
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
		hoi = false;
	}


	/// <summary>
	/// A grounded jump leaves doubleJump false, so one more airborne call is allowed; Update clears
	/// doubleJump again whenever ground is detected.
	/// </summary>
	public void JuMp()
	{

		if(ground == true)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if(ground == false && doubleJump == false)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}





	public void ATTACKK()
	{

		att = true;
		if(transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		if(hurt == false && sk3 == false && sk2 == false && hoi == false)
		{
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if(hurt == false && sk3 == false && sk1 == false && hoi == false )
		{
			t2 = 0;

			sk2 = true;
			// Only the caller sets sk2 and resets t2; the projectile is spawned by SK2K on every
			// peer, this one included, because of RPCMode.All.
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
		yield return new WaitForSeconds(0.3f);
		GameObject BanC = Instantiate(chemm,ban.transform.position, chemm.transform.rotation) as GameObject;
		if(transform.localScale.x < 0)
		{
			float localscalex = BanC.transform.localScale.x;
			localscalex = localscalex*-1f;
			BanC.transform.localScale = new Vector3(localscalex, BanC.transform.localScale.y, 1f);
		}
	}
	public void Skill3()
	{
		if(hurt == false && sk1 == false && sk2 == false && hoi == false)
		{
			t3 = 0;
			sk3 = true;
		}
	}

	/// <summary>
	/// c counts direction presses for the dash, a is the time since the first press, and b is the
	/// 0.5 s window the second press must fall within.
	/// </summary>
	int c;
	float a;
	float b =0.5f;

	[RPC]
	void Mauu()
	{
		if(mau > 0)
		{
			MMa.transform.localScale = new Vector3(mau/MauMax, 1, 1);
		}
		else
		{
			MMa.transform.localScale = new Vector3(0, 1, 1);
		}
	}
	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
	}
	void Update () 
	{
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// Until an object tagged "ene" exists, the base gain is skipped, so t1..t3 rise only while
		// hoi is held.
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
		// While hoi is held the counters rise three times as fast overall once an "ene" object
		// exists, e.g. 1 s of hoi adds 3 s to each.
		if(hoi == true)
		{
			t1 += 2*Time.deltaTime;
			
			t2 += 2*Time.deltaTime;
			
			t3 += 2*Time.deltaTime;

		}

		if(mau <= 0)
		{
			chet = true;
		}
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);

		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x)); 
		}





		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);


		if(hurt == false && dinh == false && die == false && chet == false)
		{
			if(L)
			{
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if( R)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}
		if(ground)
		{
			doubleJump = false;
		}



		if(att == true)
		{
			attTimer += Time.deltaTime;

			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}


		// First press sets c to 1 and starts a; a second press before a exceeds b makes c 2,
		// giving a one-frame burst of 15 times speed (150 for speed 10) toward the held direction,
		// while slower presses drop c back to 0.
		if(c == 1)
		{
			a+= Time.deltaTime;
			if(a > b)
			{
				c = 0;
				a = 0;
			}

		}
		else if(c >= 2)
		{
			if(L)
			{
				mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
			}
			if( R)
			{
				mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		if(sk1 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 0.5f)
			{
				speed = speedGoc;
				jumpHigh = jumpGoc;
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
			if(demSkil2 > 0.5f)
			{
				speed = speedGoc;
				jumpHigh = jumpGoc;
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0;
		}
		if(sk3 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 2.0f)
			{
				speed = speedGoc;
				jumpHigh = jumpGoc;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 = 0;
		}

		// hurt1 drains 1.5 mau per second for hu1 seconds, e.g. hu1 of 2 removes about 3; ending
		// either drain clears the shared hurt and die flags even if the other drain is still
		// running.
		if(hurt1 == true)
		{
			hoi = false;
			mau -= 1.5f*Time.deltaTime;

			ht1 += Time.deltaTime;
			if(ht1 > hu1)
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
			mau -= 2.5f*Time.deltaTime;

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

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{
			GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 = true;

			// Int Random.Range excludes the upper bound, so pp is 1..8 and one hit in eight sets
			// die and launches the fighter; the others slide it away at half speed.
			int pp = Random.Range(1,9);
			if(pp==1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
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
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}

		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			
			int gg = Random.Range(1,9);
			if(gg==1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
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
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}

		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;

			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}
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
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh );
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

			if(transform.position.x > col.transform.position.x)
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
	/// Stay callbacks reapply on each physics step while overlapping, so their flags stay set for
	/// as long as contact lasts.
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
			mybody.velocity = new Vector2(0, jumpHigh*2);
		}


		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
		
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}

	}
	/// <summary>
	/// dinh turns on only when touching a wall while airborne; any other contact, or a wall while
	/// grounded, turns it off, and Update withholds steering while it is set.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if(col.gameObject.tag == "wall" && ground == false)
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
		if(col.gameObject.tag == "wall" )
		{
			dinh = false;

		}
	}

}
