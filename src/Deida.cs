/*
 * Runs a player-controlled 2D fighter whose input methods (Left, Right, Thooi, JuMp, ATTACKK,
 * Skill1–3, HoiSkil, ThoiHoi) only set flags or velocities, while Update advances timers, applies
 * movement and clears each flag once its timer runs out. Aniim copies those flags into Animator
 * parameters every frame, so the animation follows the same state. Trigger and collision callbacks
 * set hurt, die and dinh and give knockback; Update reads these flags to block movement and to
 * drain health through HealthPla. Start must run before Update because it caches the Rigidbody2D
 * and Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Deida : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Right and Left and cleared only by Thooi, so while one is set Update keeps applying
	/// horizontal speed every frame.
	/// </summary>
	bool R,L;
	public bool ground,
	doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer,MaxAttTimer;

	public Transform ban,po;
	public GameObject chyKu,chymTo,nhen,bom;

	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	/// <summary>
	/// Count seconds since each skill was last used; the skill methods reset them to zero.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;

	public bool hurt,hurt1,hurt2;
	public float hu1,hu2;
	/// <summary>
	/// Time spent in the current hurt1 or hurt2 state, compared against hu1 and hu2.
	/// </summary>
	float ht1,ht2;
	public bool die;
	public bool chet;

	public bool hoi;
	public bool dinh;
	// Use this for initialization
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();

	}

	/// <summary>
	/// Double-tap dash state: c counts direction presses, a is the time since the first press, and
	/// b is the 0.5 s window.
	/// </summary>
	int c;
	float a;
	float b = .5f;
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if(hoi)
		{
			// Together with the lines above, skill timers run three times faster while hoi is set.
			t1+= 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		// chet is never cleared in this class, so once health drops below zero, movement and new
		// dash presses stay blocked.
		if(HealthPla.Mau < 0)
		{
			chet = true;

		}
		Aniim();

		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// If both L and R are set, R is applied last and wins.
		if(!hurt && !dinh && !die && !chet)
		{
			if(L)
			{
			mybody.velocity = new Vector2 (-speed,mybody.velocity.y);	
			}
			if(R)
			{
			mybody.velocity = new Vector2 (speed,mybody.velocity.y);
			}
		}
			
		if(ground)
		{
		    doubleJump = false;
		}


		if(att)
		{
			attTimer += Time.deltaTime;
			
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		// The first press opens a 0.5 s window. If a second press lands inside it, c reaches 2 and
		// the next frame sets 15 × speed once (speed 2 gives x = 30). The frame after that, the
		// held direction sets the speed back to 2.
		if(c == 1)
		{
			a += Time.deltaTime;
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
			mybody.velocity = new Vector2 (-15*speed,mybody.velocity.y);	
		}
		if(R)
		{
			mybody.velocity = new Vector2 (15*speed,mybody.velocity.y);
		}
			a = 0;
			c = 0;

		}
		// sk1 and sk2 stay true for just over 0.5 s. This keeps the skil animation on, and Skill1
		// and Skill2 each refuse to start while the other flag is set.
		if(sk1)
		{
			demSkil1 += Time.deltaTime;
			if(demSkil1 > .5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0;

		}
		if(sk2)
		{
			demSkil2 += Time.deltaTime;
			if(demSkil2 > .5f)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0;

		}
		// Skill3 lasts 7 s with gravity off and y clamped to [-4, 0.5]. Each frame a roll from 1
		// to 9 hits 3 with a 1 in 9 chance, and ATTACKK then spawns nhen. Gravity is set back to 3
		// at the end.
		if(sk3)
		{
			int rr = Random.Range(1,10);
			if(rr == 3)
			{
			ATTACKK();	
			}
			mybody.gravityScale = 0;
			transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y,-4,0.5f),transform.position.z);
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 7)
			{
				mybody.gravityScale = 3;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 = 0;

		}


		// While hurt1 is set, HealthPla.TruMau is called every frame and hoi is cancelled. After
		// hu1 seconds, hurt, hurt1 and die are all cleared together.
		if(hurt1)
		{
			hoi = false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}

		if(hurt2)
		{
			hoi = false;
			HealthPla.TruNhiuMau();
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
	/// <summary>
	/// The speed parameter uses absolute x velocity, so leftward and rightward motion drive the
	/// animation the same way.
	/// </summary>
	void Aniim()
	{
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1	);
		myanim.SetBool("skil2",sk2	);
		myanim.SetBool("skil3",sk3	);
		myanim.SetBool("hurt",hurt	);
		myanim.SetBool("die",die);
		myanim.SetBool("hoi",hoi	);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));

	}
	/// <summary>
	/// The sign of localScale.x is the facing direction that ATTACKK and SKK1 read later. A press
	/// counts toward the dash only when not hurt, dying or dead.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3 (-3,3,1);
		L = true;

		if(!hurt && !die && !chet)
		{
			c++;
		}
	}
	public void Right()
	{
		transform.localScale = new Vector3 (3,3,1);
		R = true;
		if(!hurt && !die && !chet)
		{
			c++;
		}

	}
	/// <summary>
	/// Stops horizontal motion but keeps vertical velocity, so a jump in progress continues.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0,mybody.velocity.y);	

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
	/// ground is refreshed only in Update. On the ground, only the first branch runs. In the air,
	/// the second branch gives one extra jump until landing resets doubleJump.
	/// </summary>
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

	/// <summary>
	/// att is cleared by Update after MaxAttTimer. Outside sk3 the attack nudges the body forward
	/// at a quarter of speed; during sk3 it spawns nhen at po instead.
	/// </summary>
	public void ATTACKK()
	{
		att = true;

		if (!sk3)
		{
			if (transform.localScale.x > 0)
			{
				mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
			} else
			{
				mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
			}
		} else
		{
			Instantiate(nhen, po.transform.position, Quaternion.identity);
		}

	}

	/// <summary>
	/// Blocked while hurt, during sk2 or during hoi. During sk3 it drops bom without setting sk1.
	/// </summary>
	public void Skill1()
	{
		if(!hurt && !sk2 && !hoi)
		{	
			t1 = 0;
			if(!sk3)
			{
			sk1 = true;
			StartCoroutine(SKK1());
			}
			else
			{
				StartCoroutine(SKK1K());
			}
		}
	}
	/// <summary>
	/// Facing is read after the 0.3 s wait, so turning during the wait changes which way the three
	/// chyKu spawned at ban are mirrored.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(.3f);
		GameObject BanC = (GameObject)Instantiate(chyKu,ban.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0)
		{
			float scale = BanC.transform.localScale.x;
			scale = -scale;
			BanC.transform.localScale = new Vector3(scale,BanC.transform.localScale.y,1); 
		}
		GameObject BanC1 = (GameObject)Instantiate(chyKu,ban.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0)
		{
			float scale = BanC1.transform.localScale.x;
			scale = -scale;
			BanC1.transform.localScale = new Vector3(scale,BanC1.transform.localScale.y,1); 
		}
		GameObject BanC2 = (GameObject)Instantiate(chyKu,ban.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0)
		{
			float scale = BanC2.transform.localScale.x;
			scale = -scale;
			BanC2.transform.localScale = new Vector3(scale,BanC2.transform.localScale.y,1); 
		}
	}
	IEnumerator SKK1K()
	{
		yield return new WaitForSeconds(.3f);
		
		Instantiate(bom,po.transform.position, Quaternion.identity);

	}
	public void Skill2()
	{
		if(!hurt && !sk1 && !sk3 && !hoi && ground)
		{
			t2 = 0;
			sk2 = true;
			StartCoroutine(SKK2());
		}
	}
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(.3f);
		GameObject BanC = (GameObject)Instantiate(chymTo,ban.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0)
		{
			float scale = BanC.transform.localScale.x;
			scale = -scale;
			BanC.transform.localScale = new Vector3(scale,BanC.transform.localScale.y,1); 
		} 

	}
	/// <summary>
	/// Works only on the ground. It sets sk3 and jumps, then Update turns gravity off so the
	/// character floats for 7 s.
	/// </summary>
	public void Skill3()
	{
		if(!hurt && !sk1 && !sk2 && !hoi && ground)
		{
			t3 = 0;
			sk3 = true;
			JuMp ();
			
		}
	}

	/// <summary>
	/// The tag decides the hit. "danh" and "da" start hurt1, and "cau" starts hurt2. For these
	/// three, a roll from 1 to 8 gives a 1 in 8 chance of die with knockback (±speed, jumpHigh)
	/// away from col; otherwise there is a flat push of speed/2 away. Only "danh" plays the
	/// AudioSource. "box" sets die without any push, while "bay" and "kik" always set die with
	/// knockback.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int rr = Random.Range(1,9);
			if(rr == 1)
			{
				die = true;
				if(transform.position.x> col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		}
		if(col.tag == "da")
		{

			hurt = true;
			hurt1 = true;
			int rr = Random.Range(1,9);
			if(rr == 1)
			{
				die = true;
				if(transform.position.x> col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int rr = Random.Range(1,9);
			if(rr == 1)
			{
				die = true;
				if(transform.position.x> col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		
		}
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 =true;
			die = true;
		}
		if(col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else
			{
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
			}
			else
			{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}

	}
	/// <summary>
	/// Runs for every physics step of overlap, so "cau" rolls again each step. "giu" keeps hurt1 on
	/// without a push, and "len" launches the body straight up at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{

		if(col.tag == "box")
		{
			hurt = true;
			hurt2 =true;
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
			mybody.velocity = new Vector2(0,jumpHigh *2);

		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int rr = Random.Range(1,9);
			if(rr == 1)
			{
				die = true;
				if(transform.position.x> col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		
		}
		
	}

	/// <summary>
	/// Touching a "wall" while airborne and outside sk3 sets dinh, which stops horizontal control.
	/// Any other contact clears it, so with several contacts the last stay callback decides.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if(col.gameObject.tag == "wall" && !ground && !sk3)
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
