/*
 * Drives one networked fighter: the touch-panel methods only set flags or velocity, and Update
 * turns those flags into movement, dashes, skill lockouts, cooldowns and health loss. Trigger and
 * collision callbacks raise the hurt flags and apply knockback, and Update clears them again after
 * the hu1 or hu2 window. Each frame the owner broadcasts its state through Aniim so every peer
 * plays the same animation, and every instance calls Mauu to resize the bar tagged "Mau".
 */
using UnityEngine;

public class KaguyaHo : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;

	public bool 	ground;
	public bool		doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	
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
	private float ht1;
	private float ht2;

	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;
	
	public bool hoi;

	public bool dinh;

	private GameObject plaa;

	public GameObject MMa;

	/// <summary>
	/// Press counter for the double-tap dash, with a as the time since the first press.
	/// </summary>
	private int c;
	private float a;
	private float b = 0.5f;


	void Start ()
	{
		mau = MauMax;
		t1 = 0; t2 = 0; t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau");

	}

	void Update ()
	{
		// Keeps x within -8.4 to 8.4 whatever physics did this frame.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// The cooldown timers t1 to t3 only advance once an object tagged "ene" has been found.
		if (plaa == null) {
				plaa = GameObject.FindGameObjectWithTag ("ene");
		}
		else
		{
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// Holding hoi adds twice the frame time on top, so cooldowns fill three times as fast: at
		// deltaTime 0.02, t1 grows 0.06 per frame.
		if (hoi) 
		{
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

		if (mau <= 0) 
		{
			chet = true;
		}

		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);


		if (GetComponent<NetworkView>().isMine) 
		{
			// Only the owner broadcasts, and ground is still last frame's value because the
			// overlap check runs after this.
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs (mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// A held direction sets the horizontal speed unless the fighter is stunned, launched or
		// stuck to a wall in the air or dead; R is applied last, so it wins if both are held.
		if (!hurt && !dinh && !die && !chet) 
		{
			if (L)
			{
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if(ground)
		{
			doubleJump = false;
		}

		if (att) 
		{
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}

		if (c == 1) 
		{
			a += Time.deltaTime;
			if (a > b)
			{
				c = 0;
				a = 0;
			}		
		}
		else if(c >= 2)
			{
				// A second press within b (0.5) seconds gives a one-frame burst of 15 times speed,
				// 150 at speed 10; the next frame's held-direction step sets it back.
				if(L)
				{
					mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
				}
				if(R)
				{
					mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
				}
				a = 0;
				c = 0;
			}


		// While a skill runs the fighter cannot move or jump; when it ends, speed and jumpHigh
		// become 10 and 12, whatever the Inspector held.
		if (sk1) 
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f)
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

		if (sk2) 
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f)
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

		if(sk3)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2f)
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
		// hurt1 drains 1.5 health per second until ht1 passes hu1 (hu1 2 costs about 3 health),
		// then clears hurt and die so control returns.
		if (hurt1) 
		{
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2) 
		{
			hoi = false;
			mau -= 2.5f * Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2)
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
		// The bar's x scale is the health fraction, so mau 30 of MauMax 120 gives 0.25; at or
		// below zero it is pinned to 0 so it never turns negative.
		if (mau > 0)
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		else
			MMa.transform.localScale = new Vector3 (0, 1, 1);
	}
	[RPC]
	void Aniim(bool gr, bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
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
		// The sign of x scale is the facing that ATTACKK reads for its lunge.
		transform.localScale = new Vector3 (-3.3f, 3.3f, 1);
		L = true;
		if (!hurt && !die && !chet) 
		{
			c = c + 1;
		}
	}

	public void Right()
	{
		transform.localScale = new Vector3 (3.3f, 3.3f, 1);
		R = true;
		if (!hurt && !die && !chet) 
		{
			c = c + 1;
		}
	}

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

	public void JuMp()
	{

		// A grounded jump leaves doubleJump false, so one more jump is allowed in the air until
		// landing clears it.
		if (ground) 
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) 
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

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

	public void Skill1()
	{
		// A zeroed t1 restarts the cooldown count; the skill is refused while hurt, during hoi or
		// during sk2.
		if (!hurt && !sk2 && !hoi) 
		{
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (!hurt && !sk1 && !hoi) 
		{
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi) 
		{
			t3 = 0;
			sk3 = true;
		}
	}

	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "danh") 
		{
			GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 = true;
			int d;
			// Random.Range with int bounds excludes the upper one, so d is 1 to 8 and one hit in
			// eight launches the fighter.
			d = Random.Range(1,9);
			if (d == 1)
			{
				die = true;		
				// Knockback pushes away from the hitter. Launches use (speed, jumpHigh) and plain
				// hits (speed/2, 0), so during a skill, when both are 0, there is no push.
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
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}

		if (col.tag == "da") 
		{
			hurt = true;
			hurt1 = true;
			int f;
			f = Random.Range(1,9);
			if (f == 1)
			{
				die = true;		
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
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}	

		if (col.tag == "cau") 
		{
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}	

		if (col.tag == "box") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "bay") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}

		if (col.tag == "kik") 
		{
			hurt = true;
			hurt2 = true;
			die = true;

			if (transform.position.x > col.transform.position.x)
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
	/// This runs on every physics step while the fighter overlaps, so these hazards raise the hurt
	/// flags again as soon as the window clears them.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{

		if (col.tag == "box") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "giu") 
		{
			hurt = true;
			hurt1 = true;
		}

		if (col.tag == "len") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}

		if (col.tag == "cau") 
		{
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x)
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
	/// Any contact other than a wall while airborne clears dinh, so landing releases the wall lock.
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
	
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") 
		{
			dinh = false;
		}
	}
}
