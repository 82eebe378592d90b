/*
 * Drives a computer-controlled fighter against objects tagged "ene". Each frame, Update retargets
 * if needed, advances the counters t1–t3 that gate Skill1–Skill3, and pushes state flags to the
 * Animator. Once the 3-second start delay has passed and no hurt, hoi or sk2 state blocks it,
 * Update lets Movve roll a random action. Skills, attacks and hurt states are boolean flags set by
 * the public methods and trigger callbacks, and timers in Update clear them. Spawned projectiles
 * are mirrored to the current facing, which the sign of localScale.x encodes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrochimPla : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Objects tagged "ene", found at Start and again whenever the list is empty or the chosen
	/// entry has been destroyed; target indexes into it.
	/// </summary>
	public GameObject[] plaa;

	public float speed;
	public float jumpHigh;

	bool R,L;

	public bool ground;

	public bool doubleJump;

	public Transform ce;

	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform dat;

	public Transform bb;
	public Transform bb1;
	public Transform bb2;
	public Transform bb3;
	public Transform bb4;
	public Transform bb5;
	public Transform bb6;

	public Transform ban;

	public GameObject cong;
	public GameObject ran;
	public GameObject rannL;
	public GameObject bom;

	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Each counter grows every frame; the matching Skill method fires only once it reaches
	/// max1–max3, and firing resets it to 0.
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
	/// hu1 and hu2 are how many seconds the hurt1 and hurt2 states last; ht1 and ht2 time them.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// Counts seconds from Start up to 3; Movve is held off until it passes 3.
	/// </summary>
	public float demm;

	public bool hoi;
	public float Hoii;
	float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	public bool tele;
	/// <summary>
	/// Set by the dash in Movve and cleared after teleMax seconds, so dashes are at least 1.5 s
	/// apart.
	/// </summary>
	float teleTime;
	int target; 
	float teleMax = 1.5f;
	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if (plaa.Length > 1) {
			target = Random.Range (0, plaa.Length);
		} else {
			target = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Unity's overloaded null check also catches a destroyed target. Random.Range with int
		// bounds excludes the upper bound, so the new index is always in range.
		if (plaa.Length == 0 || (plaa.Length>0 && plaa[target]==null)) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if (plaa.Length > 1) {
				target = Random.Range (0, plaa.Length);
			} else {
				target = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// During hoi the counters gain an extra 2 × deltaTime, so they fill three times as fast;
		// over 1 s of hoi, t1 rises by 3.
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
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi) {
			Movve ();
		}

		// Grounded when any collider on the las layers lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// While a target exists, a facing coroutine starts every frame and each flips the sprite
		// 0.5 s later, so turning lags the opponent's side by half a second.
		if (plaa.Length > 0 && transform.position.x > plaa[target].transform.position.x)
		{
			StartCoroutine (XOOay1());
		}
		else if (plaa.Length > 0)
		{
			StartCoroutine (XOOay2());
		}
		if (ground) {
			doubleJump = false;
		}
		// The line of sight is refreshed only while no hurt or skill state is active, so sightAtt
		// keeps its last value through those states.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);

			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		if (sightAtt) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		if (tele) {
			teleTime += Time.deltaTime;
			if (teleTime > teleMax) {
				tele = false;
				teleTime = 0;
			}
		}
		// sk1 and sk2 freeze movement for 1.5 s, then set speed and jumpHigh to 10 and 12 whatever
		// their Inspector values were.
		if (sk1) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			// c is 1–9, so Attack3 runs on about one frame in nine; over 3 s at 60 frames per
			// second that is about 20 calls.
			int c = Random.Range (1, 10);
			if (c == 1) {
				Attack3 ();
			}
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3f) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// TruMau is called on every frame of hurt1. A new hit does not reset ht1, so the state
		// ends hu1 seconds after it began, and ending it clears hurt even while hurt2 runs.
		if (hurt1) {
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2) {
			hoi = false;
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
	/// The sk2/sk3 check is made when the coroutine starts, not when it flips the scale 0.5 s
	/// later.
	/// </summary>
	IEnumerator XOOay1()
	{             
		if (!sk2 && !sk3) {
			yield return new WaitForSeconds (0.5f);    


			transform.localScale = new Vector3 (-3f, 3f, 1);
		}
	}                 


	IEnumerator XOOay2()
	{ 
		if (!sk2 && !sk3) {
			yield return new WaitForSeconds (0.5f);           


			transform.localScale = new Vector3 (3f, 3f, 1);
		}
	}                 

	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet",chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	} // Ham chuyen trang thai

	/// <summary>
	/// f is 1–149 on each call, giving per-frame chances: 1–10 walk forward, 11–14 stop when
	/// grounded, 50–60 dash at five times speed (±50 at speed 10), 80 jump, 83 hoi when not
	/// attacking, and 20, 30 and 40 try Skill1–Skill3 when their counters are full.
	/// </summary>
	void Movve(){
		int f = Random.Range (1, 150);
		if (!hurt) {
			if (f >= 1 && f <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (f >= 50 && f <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (f > 10 && f < 15 && ground) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
			}
			if (f == 80) {
				Jumpp ();
			}
			if (f == 83 && !att) {
				HoiSkil ();
			}
			if (f == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill1 ();
			}
			if (f == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (f == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill3 ();
			}
		}
	}
	public void HoiSkil(){
		hho=Random.Range(1f,3.5f);
		hoi = true;
	}
	/// <summary>
	/// Update clears doubleJump on every grounded frame; the second branch allows a jump only while
	/// it is false.
	/// </summary>
	public void Jumpp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Creeps forward at a quarter of speed, e.g. 2.5 at speed 10; during skills speed is 0, so it
	/// stands still.
	/// </summary>
	public void Attackk(){
		att = true; 
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
				}
					}
	/// <summary>
	/// Starting the skill resets t1, so the counter must climb to max1 again before the next use.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {		
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
		}
	}
	/// <summary>
	/// Spawns cong after 0.1 s at dat's x with the prefab's own y and z, then spawns ran 0.3 s
	/// later at ce; facing is read at each spawn.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.1f);
		GameObject BanC = Instantiate (cong,new Vector3(dat.transform.position.x,cong.transform.position.y,cong.transform.position.z),Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) { 
			float d = BanC.transform.localScale.x;
			d = -d;
			BanC.transform.localScale = new Vector3 (d, BanC.transform.localScale.y, 1);
		
		}
		yield return new WaitForSeconds (0.3f);
		GameObject BanC1 = Instantiate (ran,new Vector3(ce.transform.position.x,ce.transform.position.y,ran.transform.position.z),Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) { 
			float d = BanC1.transform.localScale.x;
			d = -d;
			BanC1.transform.localScale = new Vector3 (d, BanC1.transform.localScale.y, 1);

		}
	}
	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2());
		}
	}
	/// <summary>
	/// Spawns rannL at ban after 0.4 s, mirrored if facing negative x at that moment.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.4f);
		GameObject BanC = Instantiate (rannL,new Vector3(ban.transform.position.x,ban.transform.position.y,ban.transform.position.z),Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) { 
			float d = BanC.transform.localScale.x;
			d = -d;
			BanC.transform.localScale = new Vector3 (d, BanC.transform.localScale.y, 1);

		}
	}
	/// <summary>
	/// Sets only the flag; the projectiles come from the random Attack3 calls in Update while sk3
	/// lasts.
	/// </summary>
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;

		}
	}
	/// <summary>
	/// Spawns one bom at each of the seven points bb to bb6, mirroring each when facing negative x.
	/// </summary>
	public void Attack3(){
					GameObject BanC = Instantiate (bom,new Vector3(bb.transform.position.x,bb.transform.position.y,bb.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC.transform.localScale.x;
				d = -d;
				BanC.transform.localScale = new Vector3 (d, BanC.transform.localScale.y, 1);

			}
		GameObject BanC1 = Instantiate (bom,new Vector3(bb1.transform.position.x,bb1.transform.position.y,bb1.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC1.transform.localScale.x;
				d = -d;
				BanC1.transform.localScale = new Vector3 (d, BanC1.transform.localScale.y, 1);

			}
		GameObject BanC2 = Instantiate (bom,new Vector3(bb2.transform.position.x,bb2.transform.position.y,bb2.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC2.transform.localScale.x;
				d = -d;
				BanC2.transform.localScale = new Vector3 (d, BanC2.transform.localScale.y, 1);

			}
		GameObject BanC3 = Instantiate (bom,new Vector3(bb3.transform.position.x,bb3.transform.position.y,bb3.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC3.transform.localScale.x;
				d = -d;
				BanC3.transform.localScale = new Vector3 (d, BanC3.transform.localScale.y, 1);

			}
		GameObject BanC4 = Instantiate (bom,new Vector3(bb4.transform.position.x,bb4.transform.position.y,bb4.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC4.transform.localScale.x;
				d = -d;
				BanC4.transform.localScale = new Vector3 (d, BanC4.transform.localScale.y, 1);

			}
		GameObject BanC5 = Instantiate (bom,new Vector3(bb5.transform.position.x,bb5.transform.position.y,bb5.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC5.transform.localScale.x;
				d = -d;
				BanC5.transform.localScale = new Vector3 (d, BanC5.transform.localScale.y, 1);

			}
		GameObject BanC6 = Instantiate (bom,new Vector3(bb6.transform.position.x,bb6.transform.position.y,bb6.transform.position.z),Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) { 
				float d = BanC6.transform.localScale.x;
				d = -d;
				BanC6.transform.localScale = new Vector3 (d, BanC6.transform.localScale.y, 1);

			}
					}


	/// <summary>
	/// "danh" (which also plays the AudioSource), "da" and "cau" share one rule. f is 1–8, so one
	/// hit in eight sets die and launches the body at (±speed, jumpHigh) away from the collider;
	/// otherwise the body is pushed away at half speed with vertical velocity zeroed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int f = Random.Range (1, 9);
			if (f == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int f = Random.Range (1, 9);
			if (f == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int f = Random.Range (1, 9);
			if (f == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		// "box" sets die with no knockback.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always set die and knock the body back away from the collider; they
		// differ only in starting hurt1 or hurt2.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

	}
	/// <summary>
	/// Runs on every physics step of contact, so "cau" rerolls its knockdown each step and "len"
	/// keeps setting an upward velocity of 2 × jumpHigh, e.g. 24 at jumpHigh 12.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int f = Random.Range (1, 9);
			if (f == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
	}
}
