/*
 * Runs a computer-controlled fighter that targets one randomly picked "ene"-tagged object. Each
 * Update advances the cooldown and state timers and feeds the Animator. It then picks a random
 * action in Movve, turns to face the target after a delay and attacks while a linecast sees the
 * mas layer. Trigger contacts set hurt flags; while they are set, Update drains the shared
 * HealthPla health. Every active skill zeroes speed and jumpHigh, then restores them to 10 and 12
 * when it ends, overwriting any inspector values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakuzuPl : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Candidate targets; m indexes the chosen one, and the list is rescanned when it is empty or
	/// its chosen entry is destroyed.
	/// </summary>
	public GameObject[] plaa;

	public float speed;
	public float jumpHigh;

	private bool R;
	private bool L;

	public bool ground;
	public bool doubleJump;

	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;


	public Transform ban;
	public GameObject lua;


	public bool sk1;
	public bool sk2;
	public bool sk3;



	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldown timers: skill N can start only once tN &gt;= maxN, and starting it resets tN to 0.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;

	public bool hurt;
	public bool hurt1;
	public bool hurt2;

	/// <summary>
	/// How many seconds a light (hu1) or heavy (hu2) hurt state lasts; ht1 and ht2 count toward
	/// them.
	/// </summary>
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public float demm;

	public bool hoi;
	/// <summary>
	/// Hoii counts up toward hho, the random length of the current hoi state.
	/// </summary>
	public float Hoii;
	private float hho;


	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	public bool tele;
	float a;
	/// <summary>
	/// b is the 1.5 s lockout after a dash, timed by a while tele is true.
	/// </summary>
	float b=1.5f;
	int m;

	// Use this for initialization
	void Start ()
	{
		demm = 0;

		plaa = GameObject.FindGameObjectsWithTag ("ene");
		
		if (plaa.Length > 1) {
			// Random.Range with int bounds excludes the upper bound, so m is always a valid index,
			// 0 to Length-1.
			m = Random.Range (0, plaa.Length);
		} else
			m = 0;

		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (plaa.Length==0 ||(plaa.Length > 0 && plaa [m] == null)) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			
			if (plaa.Length > 1) {
				m = Random.Range (0, plaa.Length);
			} else
				m = 0;
		}
		
		// While hoi is on, the timers gain an extra 2x, so they fill three times as fast; with
		// max1 = 6, skill 1 is ready after 2 s instead of 6 s.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else
			Hoii = 0;
		// demm starts at 0, so Movve is held off for roughly the first 3 seconds.
		if(demm<3)
		{
			demm+=Time.deltaTime;
		}
		Aniim ();
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		// Random movement runs only when not hurt, not dead or knocked down, not in skill 2 and
		// not in hoi.
		if (hurt == false && demm>3 && chet == false && die == false && sk2 == false && hoi==false) {
			Movve ();
		}
		// The character is grounded when any collider on las lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// A new coroutine starts every frame, so the facing always follows the target's side with
		// a 0.5 s lag.
		if (plaa.Length > 0 && this.transform.position.x>plaa[m].transform.position.x) {
			StartCoroutine (XOOay1 ());
		} else if (plaa.Length > 0)
			StartCoroutine (XOOay2 ());

		if (ground == true) {
			doubleJump = false;
		}
	

		// While hurt or in any skill, sightAtt keeps its last value instead of being recast.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);

			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// Seeing a target in the attack line cancels hoi and pushes forward each frame.
		if (sightAtt) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}

		if (tele == true) {
			a+=Time.deltaTime;
			if(a>b)
			{
				tele=false;
				a=0;
			}
		}
		// Skill durations: skill 1 lasts 0.8 s, skill 2 lasts 1.5 s and skill 3 lasts 3.2 s. Each
		// then restores speed 10 and jumpHigh 12.
		if (sk1 == true) {
			speed=0;
			jumpHigh=0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.8f) {
				speed=10;
				jumpHigh=12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else
			demSkil1 = 0;

		if (sk2 == true) {
			speed=0;
			jumpHigh=0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				speed=10;
				jumpHigh=12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else
			demSkil2 = 0;

		if (sk3 == true) {
			speed=0;
			jumpHigh=0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3.2f) {
				speed=10;
				jumpHigh=12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else
			demSkil3 = 0;

		// The health drain is called every frame for the whole hurt window, not once per hit;
		// hurt1 uses TruMau and hurt2 uses TruNhiuMau.
		if (hurt1 == true) {
			hoi=false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		
		if (hurt2 == true) {
			hoi=false;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
			
	}
	/// <summary>
	/// Sign of localScale.x is the facing: -3 faces left, +3 right. The skill check happens before
	/// the wait, not after.
	/// </summary>
	IEnumerator XOOay1()
	{
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}
	IEnumerator XOOay2()
	{
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}
	/// <summary>
	/// Mirrors the state flags into Animator parameters; speed uses the absolute horizontal
	/// velocity.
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
	}


	void Movve()
	{
		int random;
		// Range(1,150) yields 1..149, so each roll below is a per-frame chance: walk 10/149, dash
		// 11/149, stop 3/149, and 1/149 each for jump, hoi and the three skills.
		random = Random.Range (1, 150);

		if (hurt == false) {
			if (random >= 1 && random <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			// A dash moves at five times speed in the facing direction and then blocks further
			// dashes for 1.5 s via tele.
			if (random >= 50 && random <= 60 && tele == false) {
				if (transform.localScale.x >  0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
				tele=true;
			}
			if (random >11 && random <15) {
				if (ground == true)
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (random == 80 )
					Jumpp ();
				
			if (random == 83) {
				if(att==false)
				HoiSkil ();
			}
			if(random == 20)
				if(t1>=max1)
			{
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();}
			if(random == 30)
				if(t2>=max2)
			{
				Skill2 ();}
			if(random == 40)
				if(t3>=max3)
			{
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();}
		}
	}
	/// <summary>
	/// Starts a hoi lasting a random 1 to 3.5 s; Update ends it, and hits and attacks cancel it
	/// early.
	/// </summary>
	public void HoiSkil()
	{
		hho = Random.Range (1f, 3.5f);
		
		hoi = true;
	}
	/// <summary>
	/// Doing both branches on the ground sets doubleJump, so a second jump in the air is refused
	/// until Update sees ground again.
	/// </summary>
	public void Jumpp()
	{
		if (ground == true) {
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);

		}
		if (doubleJump == false) {
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);

			doubleJump=true;
		}
	}
	
	/// <summary>
	/// Walking at a quarter of speed while attacking keeps the character pressing toward the
	/// target.
	/// </summary>
	public void Attackk()
	{
		att = true;
		
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
	}
	/// <summary>
	/// Starts only when grounded, not hurt, not in hoi and no other skill is running; the caller
	/// checks the cooldown.
	/// </summary>
	public void Skill1()
	{
		if (hurt == false)
			if (sk3 == false) 
			
				if (sk2 == false) 
				
					if (hoi == false) 
						if (ground == true) {
						
					
							t1 = 0;
							sk1 = true;
							StartCoroutine (SKK1 ());
			
			}
	}
	/// <summary>
	/// After 0.5 s in total, spawns lua at ban and flips its x scale when the character faces left.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds (0.2f);
		yield return new WaitForSeconds (0.3f);
				GameObject BanC = (GameObject)Instantiate (lua, ban.transform.position, Quaternion.identity);
		
		
				if (this.transform.localScale.x < 0) {
					float temp = BanC.transform.localScale.x;
					temp = -temp;
					BanC.transform.localScale = new Vector3 (temp, BanC.transform.localScale.y, 1);
				}
	}
	/// <summary>
	/// Skill 2 has no spawn here; it only freezes movement for 1.5 s, which also stops Movve and
	/// turning.
	/// </summary>
	public void Skill2()
	{
		if (hurt == false)
			if (sk3 == false) 
			
				if (sk1 == false) 
				
					if (hoi == false) 
						if (ground == true) {
							t2 = 0;
							sk2 = true;
			}
	}
	public void Skill3()
	{
		if (hurt == false)

			if (sk1 == false) 
				if (sk2 == false) 
				
					if (hoi == false) 
						if (ground == true) {
							t3 = 0;
							sk3 = true;
			}
	}


	/// <summary>
	/// Hits push the character away from the collider's x. A knock also zeroes vertical speed, and
	/// a launch uses speed and jumpHigh. During a skill both are 0, so no push results.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int hahha;
			// Range(1,9) gives 1..8, so a roll of 1 is a 1 in 8 chance of a launching knockdown
			// instead of a half-speed push.
			hahha=Random.Range(1,9);
			if(hahha==1)
			{
				die=true;
				if(this.transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else
					mybody.velocity=new Vector2(-speed,jumpHigh);
			}else
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else
				mybody.velocity = new Vector2 (-speed/2, 0);
		}

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int hahha;
			hahha=Random.Range(1,9);
			if(hahha==1)
			{
				die=true;
				if(this.transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else
					mybody.velocity=new Vector2(-speed,jumpHigh);
			}else
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else
				mybody.velocity = new Vector2 (-speed/2, 0);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int hahha;
			hahha=Random.Range(1,9);
			if(hahha==1)
			{
				die=true;
				if(this.transform.position.x>col.transform.position.x)
				{
				mybody.velocity=new Vector2(speed,jumpHigh);
				}else
				mybody.velocity=new Vector2(-speed,jumpHigh);
			}else
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else
				mybody.velocity = new Vector2 (-speed/2, 0);
		}
		// "box" hurts heavily and knocks down without any push.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always knock down and launch; "bay" uses the light drain, "kik" the
		// heavy one.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die=true;
			if(this.transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed,jumpHigh);
			}else
				mybody.velocity=new Vector2(-speed,jumpHigh);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
		die=true;
			if(this.transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed,jumpHigh);
			}else
				mybody.velocity=new Vector2(-speed,jumpHigh);
		}
	}
	/// <summary>
	/// Runs for every physics step of overlap, so these states are renewed as long as contact lasts
	/// and "cau" rerolls its knockdown each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") {
			
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu")
		{
			hurt=true;
			hurt1=true;
		}
		// "len" launches straight up at twice jumpHigh while in contact.
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity=new Vector2(0,jumpHigh*2);
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int hahha;
			hahha=Random.Range(1,9);
			if(hahha==1)
			{
				die=true;
				if(this.transform.position.x>col.transform.position.x)
				{
				mybody.velocity=new Vector2(speed,jumpHigh);
				}else
				mybody.velocity=new Vector2(-speed,jumpHigh);
			}else
			if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else
					mybody.velocity = new Vector2 (-speed/2, 0);
			
		}
	}
}
