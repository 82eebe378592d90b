/*
 * Same fighter controller as the other Kaguya script, but its health bar is the object tagged
 * "Mau1" and its cooldowns count from the first frame. Touch-panel calls set flags and Update
 * applies them each frame. Hits from triggers set the hurt, die and velocity state that Update
 * resolves. The owner shares animation flags with all peers, and every instance updates the bar.
 */
using UnityEngine;

public class KaguyaJo : MonoBehaviour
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
	/// c counts direction presses (0, 1 or 2) and a times the gap, which must stay under b for a
	/// dash.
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
		MMa = GameObject.FindGameObjectWithTag("Mau1");
		
	}
	
	void Update ()
	{
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// Cooldowns always advance; a skill counts as ready once t1 reaches max1, and so on for t2
		// and t3.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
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
		
		// Every peer runs this RPC and scales the bar from its own mau.
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
		
		if (GetComponent<NetworkView>().isMine) 
		{
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs (mybody.velocity.x));
		}
		// Grounded when a collider on layers las is within 0.1 units of foot point ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		
		if (!hurt && !dinh && !die) 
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
		// Landing restores the air jump.
		if(ground)
		{
			doubleJump = false;
		}
		
		// Attack animation flag lasts MaxAttTimer seconds, then resets for the next swing.
		if (att) 
		{
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		
		// After the first press, the dash window expires once a exceeds 0.5 seconds.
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
			// Zeroing when idle makes each activation time from zero.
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
		
		// sk3 locks movement longest, for 2 seconds against 1 and 1.5 for the others.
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
		// While both hurt windows run their drains add, 1.5 plus 2.5 is 4 health per second;
		// either one cancels hoi.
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
		// mau 45 of MauMax 90 shows a half-width bar.
		if (mau > 0)
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		else
			MMa.transform.localScale = new Vector3 (0, 1, 1);
	}
	[RPC]
	void Aniim(bool gr, bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
	{
		// Values arrive by position, so this order must match the RPC call in Update.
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
		// x scale -3.3 mirrors the sprite to face left.
		transform.localScale = new Vector3 (-3.3f, 3.3f, 1);
		L = true;
		// Presses while hurt, launched or dead don't count toward a dash.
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
		// Stops horizontal motion at once but keeps the vertical speed, so a jump or fall goes on.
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
		// It also lunges a quarter of speed toward the facing taken from the scale sign.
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
		// Skill3 is refused while either other skill runs.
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
			d = Random.Range(1,9);
			if (d == 1)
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
		
		// Same as "danh" without the hit sound.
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
		
		// Stuns and drains through hurt2 and die with no push.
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
			// Inside "len" the fighter is lifted straight up at twice jumpHigh on every step.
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
		// Leaving a wall releases the lock even if no other contact reports.
		if (col.gameObject.tag == "wall") 
		{
			dinh = false;
		}
	}
}
