/*
 * Drives one fighter from pad calls and physics callbacks. Left, Right, JuMp, ATTACKK and the
 * Skill methods only set flags, velocity and timers. Update advances those timers each frame, ends
 * skills, dashes and hurt states, and pushes the flags to the Animator through Aniim. Holding
 * HoiSkil builds St, which turns on SS and changes what each skill spawns. Trigger callbacks set
 * hurt1 or hurt2, and Update then calls HealthPla until the hurt timer runs out.
 */
using UnityEngine;
using System.Collections;

public class Narutoo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	
	public float speed;
	public float jumpHigh;
	
	/// <summary>
	/// Left and Right set these, and only Thooi clears them; if both are set, the R branch in
	/// Update runs last and wins.
	/// </summary>
	bool R,L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	
	public bool att;
	public float attTimer, MaxAttTimer;

	/// <summary>
	/// Set once St passes 2, and kept until HetS passes 10 while there is no charge and no skill
	/// running.
	/// </summary>
	public bool SS;

	public Transform soc,an,an1, ban;
	public GameObject Coc, Rase, Rase1, Rase2, bom;
	public GameObject khoiB,khoiT;
	
	public bool sk1,sk2,sk3;
	/// <summary>
	/// Each skill flag drops when its timer passes its limit, and each timer is held at 0 while its
	/// flag is off.
	/// </summary>
	public float demSkil1,demSkil2,demSkil3;

	public float St,HetS;
	
	/// <summary>
	/// Reset to 0 when a skill fires and compared with max1..max3 elsewhere; the skill methods
	/// never check them.
	/// </summary>
	public float t1,t2,t3;
	public float max1, max2, max3;
	
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1,ht2;

	public bool die;
	public bool chet;

	public bool hoi;
	public bool dinh;
	/// <summary>
	/// c counts dash taps, a is the time since the first tap, and b is the 0.5 s window for the
	/// second tap.
	/// </summary>
	int c;
	float a, b=.5f;
	// Use this for initialization
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if(St > 2)
		{
			SS = true;
		}

		if(SS)
		{
			HetS += Time.deltaTime;
			if(HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
			{
				SS = false;
				HetS = 0;
			}
		}

		// While charging, HetS is pinned at 0 so SS can't time out, and the clocks run three times
		// as fast: one second held adds 3 s to t1. Releasing zeroes St, so the 2 s threshold needs
		// one unbroken hold.
		if(hoi)
		{
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		else{
			St = 0;
		}

		// chet is set here and never cleared in this class.
		if(HealthPla.Mau < 0)
		{
			chet = true;
		}
		// Aniim runs before the ground probe below, so the Animator gets the previous frame's
		// ground value.
		Aniim ();
		// Counts as ground when any collider on layers las lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		//Di chuyển
		if(!hurt && !dinh && !die)
		{
			if(L) mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			if(R) mybody.velocity = new Vector2 (speed, mybody.velocity.y);
		}
		//Double jump
		if(ground)
		{
			doubleJump = false;
		}
		//Nhat cong
		if(att)
		{
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		
		// The first tap opens a 0.5 s window. A second tap inside it makes c == 2 and sets one
		// frame of 15 times speed in the held direction, e.g. 150 with speed 10; physics carries
		// it on from there.
		if(c == 1)
		{
			a += Time.deltaTime;
			if(a > b)
			{
				c =0;
				a=0;
			}
		}
		else if(c >= 2)
		{
			if(L) mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			if(R) mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			a=0;
			c = 0;
		}
		if(sk1)
		{
			demSkil1  += Time.deltaTime;
			if(demSkil1 > 1.5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else{
			demSkil1 = 0;
		}
		
		if(sk2)
		{
			demSkil2  += Time.deltaTime;
			if(demSkil2 > 1.5f)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else{
			demSkil2 = 0;
		}

		// Without SS, skill3 roots the hero for 2 s; with SS it allows speed 5 for 10 s. Jumping
		// is off in both cases, and on exit speed and jumpHigh become 10 and 12, overwriting any
		// earlier values.
		if(sk3)
		{
			demSkil3  += Time.deltaTime;
			if(SS == false)
			{
				speed = 0;
				jumpHigh = 0;
				if(demSkil3 > 2)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}else{
				speed = 5;
				jumpHigh = 0;
				if(demSkil3 > 10)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}

		}
		else{
			demSkil3 = 0;
		}

		// HealthPla.TruMau is called every frame until ht1 passes hu1, and the charge is cancelled
		// each of those frames; leaving this state also clears hurt and die.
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
		
		// Works like hurt1 above, but with HealthPla.TruNhiuMau and hu2.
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
	/// Animator parameter names must match these strings exactly.
	/// </summary>
	void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("SS",SS);
	}
	/// <summary>
	/// Faces left by setting the x scale to -3, and counts a dash tap unless hurt, die or chet is
	/// set; the whole call is ignored while sk2 runs.
	/// </summary>
	public void Left()
	{
		if(sk2 == false)
		{
		transform.localScale = new Vector3(-3f,3f,1f);
		L = true;
			if(!hurt && !die && !chet)
			{
				c++;
			}
		}
	}
	public void Right()
	{
		if(sk2 == false)
		{
		transform.localScale = new Vector3(3f,3f,1f);
		R = true;
			if(!hurt && !die && !chet)
			{
				c++;
			}
		}
	}
	/// <summary>
	/// Stops horizontal motion at once and clears both direction flags.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil()
	{
		hoi =true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}
	/// <summary>
	/// The ground branch leaves doubleJump false, so one air jump remains; the air branch uses it
	/// up until Update sees ground again.
	/// </summary>
	public void JuMp()
	{
		if (ground) 
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	//Nhat cong
	public void ATTACKK()
	{
		att = true;
		if(transform.localScale.x>0)
		{
		mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}
		else 
		{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	//SKILL1
	public void Skill1()
	{
		if(hurt == false && sk3 == false && sk2 == false && hoi == false)
		{
		if(ground)
		{
			t1 = 0;
		sk1 = true;
		if(SS == false)
		{
		Instantiate (khoiB, transform.position ,Quaternion.identity );
		}
		}
		}

		if(SS && sk3)
		{
			t1 = 0;
			sk1 = true;
			StartCoroutine(SKK1());
		}
	}
	//SKILL1K
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.2f);
		// The hero may have been hit during the delay, so the spawn is skipped if die or hurt is
		// now set.
		if(die == false && hurt == false)
		{
			GameObject BanC = (GameObject)Instantiate (bom, ban.transform.position ,Quaternion.identity );
		// When the hero faces left, the spawned object's x scale is mirrored so it points the same
		// way.
		if (transform.localScale.x < 0f){
			float t = BanC.transform. localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform. localScale.y, 1.0f); 
		}
		}
	}

	//SKILL2
	public void Skill2()
	{
		if(hurt == false && sk3 == false && sk1 == false && hoi == false)
		{
		if (ground)
		{
			t2 = 0;
		sk2 = true;
			if(SS == false)
			{
				StartCoroutine(SKK2());
			}
			else{
				StartCoroutine(SKK2K());
			}
		}
		}
		// During a powered skill3 this only sets sk2 and spawns nothing.
		if(SS && sk3)
		{
			t2 = 0;
		sk2 = true;
		}
	}
	//SKILL2
	IEnumerator SKK2()
	{
		Instantiate (khoiT, transform.position ,Quaternion.identity );
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)Instantiate (Coc, transform.position ,Quaternion.identity );
		if (transform.localScale.x < 0f){
			float t = BanC.transform. localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform. localScale.y, 1.0f); 
		}
	}
	//SKILL2K
	IEnumerator SKK2K()
	{
		// Makes two staged spawns 0.1 s apart at an and an1, each keeping its prefab's own z.
		yield return new WaitForSeconds(0.1f);
		GameObject BanC = (GameObject)Instantiate (Rase1, new Vector3 (an.transform.position.x, an.transform.position.y, Rase1.transform.position.z ) , Quaternion.identity );
		if (transform.localScale.x < 0f){
			float t = BanC.transform. localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform. localScale.y, 1.0f); 
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanC1 = (GameObject)Instantiate (Rase2, new Vector3 (an1.transform.position.x, an1.transform.position.y, Rase2.transform.position.z ) , Quaternion.identity );
		if (transform.localScale.x < 0f){
			float t = BanC1.transform. localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3(t, BanC1.transform. localScale.y, 1.0f); 
		}
	}

	//SKILL3
	public void Skill3()
	{
		if(hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false)
		{
			if(ground)
			{
				t3 = 0;
				sk3 = true;
				StartCoroutine(SKK3());
			}
		}
		// With SS, any grounded call restarts skill3, even while skill3 or another skill is
		// running.
		if(SS && ground)
		{
			t3 = 0;
			sk3 = true;
		}
	}
	IEnumerator SKK3()
	{
		Instantiate (khoiB, transform.position ,Quaternion.identity );
		Instantiate (khoiB, transform.position ,Quaternion.identity );
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)Instantiate (Rase, soc.transform.position ,Quaternion.identity );
		if (transform.localScale.x < 0f){
			float t = BanC.transform. localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform. localScale.y, 1.0f); 
		}
	}
	/// <summary>
	/// Each hit sets hurt and one of hurt1 or hurt2. Random.Range(1,9) on ints yields 1 to 8, so
	/// there is a 1 in 8 chance of setting die and launching the hero at (speed, jumpHigh) away
	/// from the collider. Otherwise the hero gets a flat push of speed/2, e.g. 5 with speed 10.
	/// Away means positive x when the hero is right of the collider.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{
			GetComponent<AudioSource> ().Play();
			hurt = true;
			hurt1 = true;
			int rd =Random.Range(1,9);
			if(rd == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed ,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed ,jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2 ,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2 ,0);
				}
			}
		}
		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int rd =Random.Range(1,9);
			if(rd == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed ,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed ,jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2 ,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2 ,0);
				}
			}
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2= true;
			int rd =Random.Range(1,9);
			if(rd == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed ,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed ,jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2 ,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2 ,0);
				}
			}
		}
		// box sets die without any knockback velocity, while bay and kik always launch the hero.
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "bay")
		{
			hurt = true;
			hurt1= true;
			die = true;

			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed ,jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed ,jumpHigh);
			}
		}
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed ,jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed ,jumpHigh);
			}
		}
	}
	/// <summary>
	/// These repeat every physics step while the colliders overlap, so cau rolls the 1 in 8 chance
	/// again on each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// giu holds the hero in hurt without moving it, while len launches the hero straight up at
		// twice jumpHigh.
		if(col.tag == "giu")
		{
			hurt = true;
			hurt1= true;
		}
		if(col.tag == "len")
		{
			hurt = true;
			hurt1= true;
			die = true;
			mybody.velocity = new Vector2 (0 ,jumpHigh*2);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2= true;
			int rd =Random.Range(1,9);
			if(rd == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed ,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed ,jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2 ,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2 ,0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// A stay from any non-wall collider, or from the wall once grounded, clears dinh.
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		}
		else
		{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
