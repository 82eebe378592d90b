/*
 * Drives a computer-controlled fighter that targets a random object tagged "ene". Each Update
 * advances skill cooldowns, re-picks a target when it is gone, faces it, and attacks when a
 * linecast hits the mas layer. Otherwise, once a three-second warm-up ends, Movve rolls a random
 * action each frame. Skill, dash, hoi and hurt states are bool flags with their own timers in
 * Update, and Aniim copies them to the Animator. Trigger callbacks set hurt flags and knockback by
 * collider tag, and while hurt the static HealthPla health is reduced every frame.
 */
using UnityEngine;
using System.Collections;

public class TsunadPla : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Candidate targets; m indexes the current one.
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
	
	public Transform an;
	public Transform an1;
	public Transform an2;
	public Transform be;
	
	public GameObject daa;
	public GameObject DaM;
	public GameObject Oc;
	
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldown timers. A skill is usable once its t reaches the matching max, and starting the
	/// skill resets t to 0.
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
	/// hu1 and hu2 are how long hurt1 and hurt2 last; ht1 and ht2 count up to them.
	/// </summary>
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	
	public bool die;
	public bool chet; 
	/// <summary>
	/// Seconds since Start, stopping near 3; Movve is blocked until it passes 3.
	/// </summary>
	public float demm;

	public bool hoi;
	public float Hoii;
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	public bool tele;
	/// <summary>
	/// Dash cooldown: tele stays set for b = 1.5 seconds, counted in a.
	/// </summary>
	private float b = 1.5f;
	private float a;
	private int m;


	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag("ene");
		if (plaa.Length > 1) {
			// Integer Random.Range excludes the max, so m is always a valid index from 0 to Length
			// - 1.
			m = Random.Range (0, plaa.Length);
		} else {
			m=0;}
		t1 = t2 = t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
	}


	
	// Update is called once per frame
	void Update () {
		// Re-scan when there are no targets or the chosen one has been destroyed; plaa[m] is read
		// only when Length > 0.
		if (plaa.Length == 0 || plaa.Length>0 &&plaa [m] == null) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if (plaa.Length > 1) {
				m = Random.Range (0, plaa.Length);
			} else {
				m=0;}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// During hoi each cooldown gains an extra 2 * deltaTime, so cooldowns fill three times as
		// fast: one second of hoi adds 3 to each t. hoi ends after hho seconds.
		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			Hoii = 0;
		}

		if (demm < 3) {
			demm += Time.deltaTime;
		}
		Aniim ();
			
		if (HealthPla.Mau <= 0)
		{
			chet=true;
		}
		
		// Random movement waits for the 3-second warm-up and for no hurt, chet, die, sk2 or hoi
		// state.
		if(!hurt && demm>3 && !chet && !die && !sk2 && !hoi)
		{
			Movve();
		}
		
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A facing coroutine starts every frame and flips the scale 0.5 s later, so turning lags
		// the target's side by half a second. A negative x scale makes Movve and Attackk move
		// toward -x.
		if (plaa.Length > 0 && transform.position.x > plaa [m].transform.position.x) {
			StartCoroutine(XOOay1());
		} else if (plaa.Length > 0) {
			StartCoroutine(XOOay2());
		}

		if (ground) {
			doubleJump = false;
		}

		// The sight line is refreshed only outside hurt and skills; otherwise sightAtt keeps its
		// last value.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red); 
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		if (sightAtt) 
		{	
			// Attacking cancels hoi.
			Attackk ();
			hoi = false;
		}
		else
		{
			att=false;
		}

		if (tele) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
		}


				
		// Each skill freezes speed and jumpHigh for its duration (1.5, 1 and 0.5 s), then sets
		// them to 10 and 12 regardless of their earlier values.
		if (sk1)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1>1.5f)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil1=0;
				sk1=false;
			}
		}
		else
		{
			demSkil1=0;
		}
		
		if (sk2)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2>1f)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil2=0;
				sk2=false;
			}
		}
		else
		{
			demSkil2=0;
		}
		
		if (sk3)
		{	
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3>0.5f)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil3=0;
				sk3=false;
			}
		}
		else
		{
			demSkil3=0;
		}
		
		// While hurt1 is set, HealthPla.TruMau runs every frame until ht1 exceeds hu1; then hurt,
		// die and hurt1 clear. hurt2 does the same with TruNhiuMau and hu2.
		if (hurt1)
		{
			hoi=false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1>hu1)
			{
				die = false;
				ht1=0;
				hurt=false;
				hurt1=false;
			}
		} 
		
		if (hurt2)
		{
			hoi=false;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2>hu2)
			{
				die = false;
				ht2=0;
				hurt=false;
				hurt2=false;
			}
		} 
	}

	/// <summary>
	/// The skill flags are checked only when the coroutine starts; the scale is still applied 0.5 s
	/// later even if a skill began in the meantime.
	/// </summary>
	IEnumerator XOOay1 ()
	{
		if (!sk2 && !sk3) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);	
		}
	}

	IEnumerator XOOay2 ()
	{
		if (!sk2 && !sk3) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}	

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

	void Movve ()
	{
		// c runs from 1 to 149. Each frame, 10 values walk forward, 11 dash at 5x speed if tele is
		// clear, and 4 stop when grounded. The single values 80, 83, 20, 30 and 40 jump, start
		// hoi, or try skills 1, 2 and 3 when their cooldowns are full.
		int c = Random.Range (1, 150);
		if (!hurt) {
			if (c >= 1 && c <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			} 

			if (c >= 50 && c <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5f * speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5f * speed, mybody.velocity.y);
				}
				tele = true;
			} 

			if (c > 10 && c < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			} 
			
			if (c == 80) {
				Jumpp ();
			}

			if (c == 83 && !att) {
				HoiSkil();
			}
			
			if (c == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (c == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (c == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	public void HoiSkil()
	{
		// hoi lasts a random 1 to 3.5 seconds, timed in Update.
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}

	public void Jumpp ()
	{
		// From the ground both branches run and doubleJump becomes true. Update clears it only
		// while grounded, so an airborne call jumps only if doubleJump is still false.
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void Attackk()
	{
		att = true;
		if (transform.localScale.x > 0) {
			// Creeps forward at a quarter of speed while attacking, e.g. a speed of 10 gives 2.5.
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	
	public void Skill1()
	{
		// Skills exclude each other and need ground, no hurt and no hoi. Skill2 starts no
		// coroutine and only sets the state that Update times.
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
		}
	}

	IEnumerator SKK1 ()
	{
		// Spawns daa 0.2 s after the skill starts, then DaM at an, an1 and an2 at 0.4, 0.5 and 0.6
		// s.
		yield return new WaitForSeconds (0.2f);
		Instantiate (daa, ce.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.2f);
		Instantiate (DaM, an.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);
		Instantiate (DaM, an1.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);
		Instantiate (DaM, an2.transform.position, Quaternion.identity);
	}

	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
		}
	}
	
	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
			StartCoroutine (SKK3 ());
		}	
	}

	IEnumerator SKK3 ()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject BanC = (GameObject)Instantiate (Oc, be.transform.position, Quaternion.identity);
		// Mirrors the spawned object when this fighter's x scale is negative, so it matches the
		// facing.
		if (transform.localScale.x < 0) {
			var t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;

			// Random.Range(1, 9) gives 1 to 8. On a roll of 1 (one hit in eight) die is set and
			// the fighter is launched away at (speed, jumpHigh); otherwise it is pushed away at
			// speed/2 with no vertical speed.
			int b = Random.Range (1, 9);
			if (b == 1) {
				die = true;
				// Comparing x positions picks the sign, so the knockback points away from the
				// collider.
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity=new Vector2 (speed, jumpHigh);
				}
				else 
				{
					mybody.velocity=new Vector2 (-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity=new Vector2(speed/2, 0);
			} else 
			{
				mybody.velocity=new Vector2 (-speed/2, 0);
			}
		}
		
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			
			int b = Random.Range (1, 9);
			if (b == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity=new Vector2(speed, jumpHigh);
				}
				else 
				{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity=new Vector2(speed/2, 0);
			} else 
			{
				mybody.velocity=new Vector2(-speed/2, 0);
			} 
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			
			int b = Random.Range (1, 9);
			if (b == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity=new Vector2(speed, jumpHigh);
				}
				else 
				{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity=new Vector2(speed/2, 0);
			}
			else 
			{
				mybody.velocity=new Vector2(-speed/2, 0);
			} 
		}
	
		// box, bay and kik always set die; box applies no velocity.
		if (col.tag == "box") {
			hurt=true;
			hurt2=true;
			die=true;
		}

		if (col.tag == "bay") {
			hurt=true;
			hurt1=true;
			die=true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity=new Vector2(speed, jumpHigh);
			}
			else 
			{
				mybody.velocity=new Vector2(-speed, jumpHigh);
			}
		}

		if (col.tag == "kik") {
			hurt=true;
			hurt2=true;
			die=true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity=new Vector2(speed, jumpHigh);
			}
			else 
			{
				mybody.velocity=new Vector2(-speed, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Stay repeats each physics step while overlapping, so cau re-rolls its one-in-eight knockdown
	/// every step and len keeps pushing straight up at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {

		if (col.tag == "box") {
			hurt=true;
			hurt2=true;
			die=true;
		}

		if (col.tag == "giu") {
			hurt=true;
			hurt1=true;
		}
		if (col.tag == "len") {
			hurt=true;
			hurt1=true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			
			int b = Random.Range (1, 9);
			if (b == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity=new Vector2(speed, jumpHigh);
				}
				else 
				{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity=new Vector2(speed/2, 0);
			}
			else 
			{
				mybody.velocity=new Vector2(-speed/2, 0);
			} 
		}
	}
}
