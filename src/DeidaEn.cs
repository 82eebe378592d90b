/*
 * Drives a computer-controlled fighter that shares the skill, jump, hurt and animator logic of
 * Deida but makes its own choices. Each frame Movve rolls a random number to pick an action, and a
 * linecast from stat to attt triggers attacks. It targets one object tagged "pla", chosen at
 * random and picked again when its list is empty or the target is destroyed, and turns toward it
 * through delayed coroutines. Health comes from HealthEne. demm keeps the fighter idle for the
 * first 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeidaEn : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Every object tagged "pla" found at Start or at refresh; m indexes the current target.
	/// </summary>
	public GameObject[] plaa;

	public float speed;
	public float jumpHigh;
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
	public float t1,t2,t3;
	public float max1,max2,max3;

	public bool hurt,hurt1,hurt2;
	public float hu1,hu2;
	float ht1,ht2;
	public bool die,chet;
	/// <summary>
	/// Counts up to 3 s after Start; Movve runs only once it has passed 3.
	/// </summary>
	public float demm;

	public bool hoi;
	/// <summary>
	/// Hoii is time spent in hoi, and hho is the random length of that hoi, set by HoiSkil.
	/// </summary>
	public float Hoii;
	float hho;


	public Transform stat,attt;
	public bool sightAtt;
	public LayerMask mas;
	int m;
	/// <summary>
	/// Cooldown in seconds before another dash can set tele.
	/// </summary>
	float b = 1.5f;


	/// <summary>
	/// Set by the dash roll in Movve; it blocks further dashes until a exceeds b.
	/// </summary>
	public bool tele;
	float a;
	// Use this for initialization
	void Start () {
		demm = 0;

		plaa =GameObject.FindGameObjectsWithTag("pla") ;
		if(plaa.Length > 1)
		{
		// The integer Random.Range excludes its upper bound, so m is always a valid index. An
		// empty list leaves m at 0, and Update then searches again.
		m = Random.Range(0,plaa.Length);
		}
		else
		{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();

	}
	

	// Update is called once per frame
	void Update () {
		// && binds tighter than ||. A refresh runs when the list is empty or the chosen target has
		// been destroyed, and repeats every frame while no "pla" object exists.
		if(plaa.Length == 0 || plaa.Length > 0&&plaa[m] == null)
		{
			plaa =GameObject.FindGameObjectsWithTag("pla") ;
			if(plaa.Length > 1)
			{
			m = Random.Range(0,plaa.Length);
			}
			else
			{
				m = 0;
			}
			
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// hoi ends by itself after hho seconds. While it lasts, skill timers run three times
		// faster.
		if(hoi)
		{
			Hoii += Time.deltaTime;
			if(Hoii >= hho)
			{
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		else
		{
			Hoii = 0;
		}
		if(demm < 3)
		{
			demm += Time.deltaTime;
		}
		Aniim();
		// chet is set at zero health or below and is never cleared in this class.
		if(HealthEne.Mau <= 0)
		{
			chet = true;

		}

		if(!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
		{
		Movve();
		}
		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

		// Each frame starts a coroutine that sets facing 0.5 s later, so facing lags the target by
		// half a second and the last coroutine to finish decides it.
		if(plaa.Length > 0 && transform.position.x> plaa[m].transform.position.x)
		{
			StartCoroutine(Xooay1()); 	
		}
		else if(plaa.Length > 0)
		{
			StartCoroutine(Xooay2()); 	
		}
		

		if(ground)
		{
		    doubleJump = false;
		}


		
		// sightAtt is refreshed only outside hurt and skills; otherwise it keeps its last value.
		if(!hurt && !sk1 && !sk2 && !sk3)
		{
			Debug.DrawLine(stat.transform.position, attt.transform.position,Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
		}

		// Here att follows sight alone: it is set each frame the line hits and cleared as soon as
		// it misses.
		if(sightAtt)
		{
			Attackk();
			hoi = false;
		}
		else
		{
			att = false;
		}

		if(tele)
		{
			a += Time.deltaTime;
			if(a > b)
			{
				tele = false;
				a = 0;

			}
		}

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
		if(sk3)
		{
			// Because the sight check above is skipped while sk3 is set, clearing sightAtt keeps
			// Attackk from firing every frame during the float.
			sightAtt = false;
			int rr = Random.Range(1,10);
			if(rr == 3)
			{
			Attackk();	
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
		
		// Same hurt timing as the player, but health is drained through HealthEne.
		if(hurt1)
		{
			hoi = false;
			HealthEne.TruMau();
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
			HealthEne.TruNhiuMau();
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
	/// Facing for a target to the left; Xooay2 faces right. Both are delayed by 0.5 s.
	/// </summary>
	IEnumerator Xooay1()
	{
		yield return new WaitForSeconds(.5f);
		transform.localScale = new Vector3 (-3,3,1);		
	}
		IEnumerator Xooay2()
	{
		yield return new WaitForSeconds(.5f);
		transform.localScale = new Vector3 (3,3,1);		
	}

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
	/// One roll from 1 to 149 per call picks the action. 1–10 walks in the facing direction; at 60
	/// fps that is about 60·10/149 ≈ 4 times a second. 11–14 stops if grounded, 20/30/40 try
	/// Skill1/2/3 once their timers reach max1/2/3, 50–60 dashes at 5 × speed unless tele is set,
	/// 80 jumps, and 83 starts hoi unless attacking.
	/// </summary>
	void Movve()
	{
		int rr = Random.Range(1,150);
		if(!hurt)
		{
		if(rr >= 1&& rr <= 10 )
		{
			if(transform.localScale.x > 0)
			{
			mybody.velocity = new Vector2(speed,mybody.velocity.y);
			}
			else
			{
			mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}

		}
		if(rr >= 50&& rr <= 60 && !tele )
		{
			if(transform.localScale.x > 0)
			{
			mybody.velocity = new Vector2(5*speed,mybody.velocity.y);
			}
			else
			{
			mybody.velocity = new Vector2(-5*speed,mybody.velocity.y);
			}
			tele = true;

		}
		if(rr > 10 && rr< 15 && ground)
		{
			mybody.velocity = new Vector2(0,mybody.velocity.y);	
		}
		if(rr == 80 )
		{
			Jumpp();

		}
		if(rr == 83 && !att)
		{
			HoiSkil();

		}
		if(rr == 20 && t1 >= max1)
		{
			mybody.velocity = new Vector2(0,mybody.velocity.y);	
			Skill1();
			
		}
		if(rr == 30 && t2 >= max2)
		{
			Skill2();
			
		}
		if(rr == 40 && t3 >= max3)
		{
			mybody.velocity = new Vector2(0,mybody.velocity.y);
			Skill3();
			
		}
		}
	}
	public void HoiSkil()
	{
		// The float Random.Range includes both ends, so hoi lasts between 1 and 3.5 s.
		hho = Random.Range(1f,3.5f);
		hoi = true;
	}
	/// <summary>
	/// The second branch does not check ground. A grounded call with doubleJump false runs both
	/// branches, and Update clears doubleJump again on the next grounded frame.
	/// </summary>
	public void Jumpp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

		}

		if (!doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;

		}
	}
	/// <summary>
	/// att is set only outside sk3; during sk3 this spawns nhen at po.
	/// </summary>
	public void Attackk()
	{
		if(!sk3)
		{
		att = true;

		if(transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
		}
		else
		{
			Instantiate(nhen,po.transform.position, Quaternion.identity);
		}

	}

	/// <summary>
	/// Same rules as the player's Skill1: blocked while hurt, during sk2 or hoi, and during sk3 it
	/// drops bom.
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
	/// <summary>
	/// Update stops calling Movve while sk2 is set, so the fighter stands still for the shot.
	/// </summary>
	public void Skill2()
	{
		if(!hurt && !sk1  && !sk3 && !hoi && ground)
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
	/// Sets sk3 and jumps; Update then floats the fighter for 7 s.
	/// </summary>
	public void Skill3()
	{
		if(!hurt && !sk1 && !sk2 && !hoi && ground)
		{
			t3 = 0;
			sk3 = true;
			Jumpp ();
			
		}
	}

	/// <summary>
	/// Same tag table as the player: "danh", "da" and "cau" roll a 1 in 8 chance of die with
	/// knockback, and "box", "bay" and "kik" always set die.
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
	/// Repeats every physics step of overlap. This class has no wall collision handlers, so nothing
	/// here sets dinh.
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


}
