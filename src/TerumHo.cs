/*
 * Drives one networked fighter through a Rigidbody2D. Public input methods only set flags such as
 * L, R, hoi, att and sk1 to sk3, and Update turns those flags into velocity, runs the timed
 * states, advances the skill timers t1 to t3, and drains mau while hurt1 or hurt2 lasts. Trigger
 * callbacks from tagged hazards set the hurt flags and the knockback. Each frame the owner
 * broadcasts its state through Aniim so every peer's Animator matches, and Mauu rescales the MMa
 * bar. Skill2 and Skill3 send RPCs that spawn nham or dung on all peers after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class TerumHo: MonoBehaviour
{
	Rigidbody2D mybody;
	Animator myanim;
	public float speed, jumpHigh;
	bool R, L;
	public bool  ground,  doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer, MaxAttTimer;

	public GameObject nham, dung;


	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3;
	public float max1, max2, max3;


	public bool hurt, hurt1, hurt2;
	public float hu1, hu2; float ht1, ht2;

	public bool die, chet;
	public float MauMax, mau;
	public bool hoi;

	public bool dinh;

	GameObject plaa; 
	public GameObject MMa;



	/// <summary>
	/// c counts Left/Right presses, a is the time since the first press, and b is the window in
	/// seconds for the dash in Update.
	/// </summary>
	int c; float a, b=0.5f;
	// Use this for initialization
	void Start ()
	{
		// MauMax must be nonzero because Mauu divides by it.
		mau = MauMax;
		t1 = 0; t2 = 0; t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Keeps x between -8.4 and 8.4 every frame, whatever the velocity did; y and z are left as
		// they are.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

		// t1 to t3 stay still until an object tagged ene is found, but hoi still adds to them.
		// With hoi on and plaa found, each timer grows three times as fast: 3 seconds per real
		// second.
		if(plaa == null)
		{
			plaa = GameObject.FindGameObjectWithTag ("ene");
		}
		else
		{
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		if(hoi)
		{
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}


		// chet is only ever set here, never cleared.
		if(mau <= 0)
		{
			chet = true;
		}


		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
		if(GetComponent<NetworkView>().isMine)
		{
			// The argument order must match the parameters of Aniim.
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground, att, sk1, sk2, sk3, hurt, die, hoi,chet, Mathf.Abs(mybody.velocity.x));
		}
	

		// Circle of radius 0.1 at ce against las. JuMp and the wall check read this value until
		// the next frame.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// R is tested after L, so if both are set the character walks right.
		if(hurt == false && dinh == false && die == false)
		{
			if(L == true)
			{
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if(R == true)
			{
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		if(ground == true)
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


		///////lướt nhanh///////
		if(c == 1)
		{
			// After one press, a second one must arrive within b (0.5) seconds, or the count
			// resets.
			a += Time.deltaTime;
			if(a > b)
			{
				c = 0;
				a = 0;
			}
		}
		else if(c >= 2)
		{
			if(L == true)
			{
				// Second press in time: for one frame the speed is 15 times normal, for example
				// 150 with speed 10. On the next frame the walk code sets it back to ±speed while
				// L or R stays set.
				mybody.velocity = new Vector2(-15 * speed ,mybody.velocity.y );

			}

			if(R == true)
			{
				mybody.velocity = new Vector2(15 * speed  ,mybody.velocity.y );

			}

			a = 0;
			c = 0;
		}

		// During a skill, movement is frozen. When it ends, speed and jumpHigh are set to the
		// fixed values 10 and 12, not to their starting values. sk1 lasts 2 seconds, sk2 and sk3
		// last 1 second.
		if(sk1 == true)
		{
			speed = 0;
			jumpHigh = 0;
			
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 2)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			// Reset while the skill is inactive, so the next use starts from zero.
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
			demSkil2 = 0;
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

		// Drains 1.5 mau per second for hu1 seconds; hu1 of 2 costs 3 mau. It also ends hoi. hurt
		// and die are cleared by whichever of hurt1 or hurt2 ends first.
		if(hurt1 == true)
		{
			hoi = false;
			mau -= (1.5f * Time.deltaTime);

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
			mau -= (2.5f * Time.deltaTime);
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
		// The bar's x scale is mau/MauMax, for example 30/100 gives 0.3. At zero or below it is
		// held at 0.
		if(mau > 0)
		{
			MMa.transform.localScale = new Vector3 (mau/MauMax , 1, 1);
		}
		else
		{
			MMa.transform.localScale = new Vector3 (0 , 1, 1);
		}
	}

	/// <summary>
	/// Every name passed to SetBool or SetFloat must exist as a parameter in the Animator
	/// controller.
	/// </summary>
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
	{
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);

	}	
	/// <summary>
	/// Ignored during sk2 or sk3. The sign of localScale.x stores the facing that ATTACKK and SKK2
	/// read. A press counts toward a dash only while not hurt, die or chet.
	/// </summary>
	public void Left()
	{
		if(sk2 == false && sk3 == false)
		{
			transform.localScale = new Vector3 (-3, 3, 1);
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
			transform.localScale = new Vector3 (3, 3, 1);
			R = true; 
		
			if(hurt == false && die == false && chet == false)
			{
				c++;
			}
		}
	}

	/// <summary>
	/// L and R stay set until this runs, so walking continues until then.
	/// </summary>
	public void Thooi()
	{
			R = false;
			L = false;
			mybody.velocity = new Vector2 (0, mybody.velocity.y);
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
	/// One jump from the ground and one in the air. Update clears doubleJump on landing.
	/// </summary>
	public void JuMp()
	{
	

			if(ground == true)
			{
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);

			}

			if(ground == false)
			{
				if(doubleJump == false)
				{
					mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
					doubleJump = true;
				}
			}
		
	}

	/// <summary>
	/// Lunges speed/4 in the facing direction, for example 2.5 with speed 10.
	/// </summary>
	public void ATTACKK()
	{
			att = true;
			if(transform.localScale.x > 0)
			{
				mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2 ( - speed/4, mybody.velocity.y);
			}	
		
	}

	public void Skill1()
	{
		// Skills exclude each other and are blocked while hurt or hoi. This does not compare t1
		// with max1; setting t1 to 0 restarts the cooldown.
		if(hurt == false && sk3 == false && sk2 == false && hoi == false)
		{
			t1 = 0;
			sk1 = true;
		}
	}

	public void Skill2()
	{
		if(hurt == false && sk3 == false && sk1 == false && hoi == false)
		{
			t2 = 0;
			sk2 = true;
			// AllBuffered runs the spawn on every peer and replays it to clients that join later.
			GetComponent<NetworkView>().RPC("SK2K",RPCMode.AllBuffered);
		}
	}

	[RPC]
	void SK2K()
	{
		StartCoroutine (SKK2());
	}

	IEnumerator SKK2()
	{
		yield return new WaitForSeconds (0.2f);
		// x comes from ce; y and z come from the nham prefab. The spawn is mirrored by negating
		// its x scale when the character faces left.
		GameObject BanC = Instantiate (nham, new Vector3(ce.transform.position.x, nham.transform.position.y, nham.transform.position.z), Quaternion.identity) as GameObject;

		if(transform.localScale.x < 0)
		{
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
		}
	}

	public void Skill3()
	{
		if(hurt == false && sk1 == false && sk2 == false && hoi == false)
		{
			t3 = 0;
			sk3 = true;
				GetComponent<NetworkView>().RPC("SK3K",RPCMode.AllBuffered);
		}
	}

	[RPC]
	void SK3K()
	{
		StartCoroutine (SKK3());
	}

	IEnumerator SKK3()
	{
		yield return new WaitForSeconds (0.2f);
		Instantiate (dung, new Vector3(ce.transform.position.x, nham.transform.position.y, nham.transform.position.z), Quaternion.identity);
	}
	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play ();
	}


	/// <summary>
	/// For danh and da, Random.Range(1, 9) gives 1 to 8. There is a 1 in 8 chance of die with a
	/// launch of (±speed, jumpHigh) away from the hazard; otherwise a flat push of speed/2. Only
	/// danh plays the sound on all peers.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{
			AudiDau();
			hurt = true;
			hurt1 = true;

			int e = Random.Range (1, 9);
			if(e == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		} 

		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			
			int e = Random.Range (1, 9);
			if(e == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		} 

		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2 , 0);
				}
				else
				{
					mybody.velocity = new Vector2 ( - speed/2, 0);
				}
		}

		// Sets die with no knockback; velocity stays as it was.
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			
				die = true;

		}

		// bay and kik always launch, with drain rates 1.5 and 2.5.
		if(col.tag == "bay")  
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2 (speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2 (speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}


	/// <summary>
	/// Runs every physics step during overlap. After a hurt timer clears the flags, they are set
	/// again, so the drain continues as long as contact lasts.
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
			// Straight up at twice jumpHigh, with no sideways push.
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2 , 0);
				}
				else
				{
					mybody.velocity = new Vector2 ( - speed/2, 0);
				}
		}	
	}

	/// <summary>
	/// dinh, which blocks walking, holds only while touching a wall in the air. Any other contact
	/// in the same step clears it.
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
		if(col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}
}
