/*
 * Drives the fighter that DK16_16 controls: button calls set direction, jump, attack, hoi and
 * skill flags, and Update converts them into Rigidbody2D velocity and timed states. Skill counters
 * t1..t3 climb every frame, hazard triggers start hurt1 or hurt2 drains on mau with knockback, and
 * chet is set once mau reaches zero. Each frame the Mauu RPC resizes the bar tagged "Mau1" on all
 * peers, the owner alone broadcasts animator flags through Aniim, and SK2K spawns the skill-two
 * object on every peer.
 */
using UnityEngine;
using System.Collections;

public class HidanJo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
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

		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}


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
	/// <summary>
	/// Clears both direction flags and stops horizontal motion at once, keeping the vertical
	/// velocity so jumps and falls continue.
	/// </summary>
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





	/// <summary>
	/// Opens the attack window that Update closes after MaxAttTimer seconds, and nudges the fighter
	/// a quarter of speed toward its facing, e.g. 2.5 for speed 10.
	/// </summary>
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
		// A fighter facing left has a negative x scale, so the spawned chemm is mirrored to face
		// the same way.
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

	int c;
	float a;
	float b =0.5f;

	[RPC]
	void Mauu()
	{
		// Each peer uses its own copy of mau, e.g. mau 30 of MauMax 100 scales the bar to 0.3
		// wide; zero or negative health gives zero width.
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
		// The counters rise from the first frame at one second per second, and Skill1..Skill3
		// reset them to zero without comparing them with max1..max3.
		t1 += Time.deltaTime;

		t2 += Time.deltaTime;

		t3 += Time.deltaTime;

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

		// Only the owner broadcasts animator flags; the ground value sent is from the previous
		// frame because it is recomputed below.
		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x)); 
		
		}





		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);


		// Steering is withheld while hurt, while pressed against a wall in the air (dinh) or while
		// die is set; if L and R are both set, R wins because it is applied second.
		if(hurt == false && dinh == false && die == false)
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

		// Each skill holds speed and jumpHigh at zero while active, then sets them to fixed values
		// of 10 and 12, replacing earlier values; sk1 and sk2 last 0.5 s and sk3 lasts 2 s.
		if(sk1 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 0.5f)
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
			if(demSkil2 > 0.5f)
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
		if(sk3 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 2.0f)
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

			// Int Random.Range excludes 9, so pp is 1..8 and one hit in eight sets die and
			// launches the fighter; the rest slide it away at half speed with vertical velocity
			// zeroed.
			int pp = Random.Range(1,9);
			if(pp==1)
			{
				die = true;
				// The push always points away from the collider, so standing to its right gives
				// positive x; during a skill speed and jumpHigh are zero, so the hit then moves
				// nothing.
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

		// da follows the same hurt1 path as danh but plays no sound.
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

		// cau uses the stronger hurt2 drain and always pushes horizontally without launching.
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
		// A box contact sets hurt2 and die but changes no velocity.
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
		// While inside len the fighter is pushed straight up at twice jumpHigh on each physics
		// step, e.g. 24 for jumpHigh 12, and die stays set.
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
		// Leaving a wall clears dinh so steering resumes even when no other stay callback follows.
		if(col.gameObject.tag == "wall" )
		{
			dinh = false;

		}
	}

}
