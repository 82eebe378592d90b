using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI rival. It targets one "pla"-tagged object, turns toward it, and rolls random actions in
/// Movve. It attacks whenever its sight line hits mas.
/// </summary>
public class NarutoHoE : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	bool R ;
	bool L ;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;
	public bool sk1 ;
	public bool sk2;
	public bool sk3;
	public float demSkil1 ;
	public float demSkil2;
	public float demSkil3 ;
	public float St;
	public float HetS;
	public float t1 ;
	public float t2 ;
	public float t3 ;
	public float max1;
	public float max2 ;
	public float max3 ;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1 ;
	public float hu2 ;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public float demm;
	float b = 1.5f;
	public bool tele;
	// hoi skill
	public bool hoi;
	public float Hoii;
	float hho;
	// Raycast
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	private float a;
	// Random Player
	int m;
	// Use this for initialization
	void Start () {
		demm = 0;
		// The integer Range excludes its upper bound, so m is a valid index whenever a target
		// exists.
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		if(plaa.Length > 1){
			m = Random.Range (0, plaa.Length);
		}else{
			m = 0;
		} 
		t1 = 0;
		t2 =0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		// Player
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa [m] == null)) {
			plaa = GameObject.FindGameObjectsWithTag ("pla");
			if(plaa.Length>1){
				m = Random.Range (0, plaa.Length);
			}else{
				m = 0;
			}
		} 
		// skil
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// song than 
		if (St > 1.7f) {
			SS = true;
		}
		if (SS == true) {
			HetS += Time.deltaTime;
			if (HetS > 10f&& hoi == false && sk1 == false && sk2 == false && sk3 == false) {
				SS = false;
				HetS = 0;
			}
		}
		// anim hoi 
		if (hoi == true) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			Hoii = 0;
			St = 0;
		}
		// chet
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		Aniim ();
		// Death is flagged at zero health here, unlike the player's below-zero check.
		if (HealthEne.Mau <= 0) {
			chet = true;
		}
		// di chuyen
		if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false) {
			Movve();
		}
		// Tinh chinh
		ground = (Physics2D.OverlapCircle (ce.transform.position, 0.1f, las));
		//Flip
		if (plaa.Length > 0) {
			if (transform.position.x > plaa[m].transform.position.x) {
				StartCoroutine (XOOay1 ());
			} else {
				StartCoroutine (XOOay2 ());
			}
		}

		if (ground == true) {
			doubleJump = false;
		}

		// The sight line is refreshed only while not hurt and in no skill. Otherwise sightAtt
		// keeps its last value.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// While the line hits, the rival attacks every frame and any charge is cut off.
		if (sightAtt == true) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		// After a dash, tele blocks the next one for b = 1.5 s.
		if (tele == true) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
		}
		// skill1 anim
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		}else {
			demSkil1 = 0f;
		}

		// skill2 anim
		if (sk2 == true) {
			// Skill 2 holds the rival in place by zeroing speed, then sets speed back to 10.
			speed = 0;
			demSkil2 += Time.deltaTime;
			if (sk3 == false) {
				if (demSkil2 > 1.5f) {
					speed = 10;
					demSkil2 = 0;
					sk2 = false;
				}
			} else if (demSkil2 > 3f) {
				speed = 10;
				demSkil2 = 0;
				sk2 = false;
			}
		}else {
			demSkil2 = 0f;
		}
		// skill3 anim

		if (sk3 == true) {
			demSkil3 += Time.deltaTime;
			if (SS == false) {
				speed = 0;
				jumpHigh = 0;
				if (demSkil3 > 2f) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				// In SS the roll is 1 to 9, so each frame has a 1-in-9 chance to attack, for up to
				// 8 s.
				int a = Random.Range (1, 10);
				if (a == 3 && sk1 == false && sk2 == false) {
					Attackk ();
				}
				speed = 5;
				jumpHigh = 0;
				if (demSkil3 > 8f) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
		}else {
			demSkil3 = 0;
		}

		// skill STrL
		if (hurt1 == true) {
			hoi = false;
			HealthEne.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}

		// skill STrNN
		if (hurt2 == true) {
			hoi = false;
			HealthEne.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	IEnumerator XOOay1() {
		if (sk2 == false) {
			// Flip
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}
	IEnumerator XOOay2() {
		if (sk2 == false) {
			// Flip
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}
	// Goi Anim
	void Aniim() {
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
		myanim.SetBool ("SS", SS);
	}
	// ############################
	// dieu khien
	// ############################
	void Movve() {
		// The roll is 1 to 149 every frame, so action rates scale with frame rate. At 60 fps, the
		// single value 80 jumps about 60 / 149 ≈ 0.4 times per second. 1–10 walks forward, 11–14
		// stops if grounded, and 50–60 dashes at 5 × speed unless tele is set. 83 starts charging,
		// and 20, 30 and 40 use skills once t1–t3 reach max1–max3. Any other value keeps the
		// current velocity.
		int a = Random.Range (1, 150);
		if (hurt == false) {
			if (a >= 1 && a <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}

			}
			if (a >= 50 && a <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5f*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5f*speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (a > 10 && a < 15&& ground) {
				mybody.velocity = new Vector2 (0, (mybody.velocity.y));
			}
			if (a == 80) {
				Jumpp ();
			}
			if (a == 83 && att==false) {
				HoiSkil ();
			}
			if (a == 20 && t1 >= max1) {
				// ngung di chuyen
				mybody.velocity = new Vector2 (0, (mybody.velocity.y));
				Skill1 ();
			}
			if (a == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (a == 40 && t3 >= max3) {
				// ngung di chuyen
				mybody.velocity = new Vector2 (0, (mybody.velocity.y));
				Skill3 ();
			}
		}
	}
	// ba hoi skill
	public void HoiSkil(){
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}
	// jump
	public void Jumpp() {
		// On the ground both branches run in one call, so a grounded jump also spends the air
		// jump. An air jump is left only after leaving the ground without jumping.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		} 
		if (doubleJump == false) {
			// double jump
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	// attack1
	public void Attackk() {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	// skill1
	public void Skill1(){
		if (hurt == false && sk2 == false && hoi == false && ground==true) {
			t1 = 0;
			sk1 = true;
		}
	}
	// skill2
	public void Skill2() {
		if (hurt == false && sk1 == false && hoi == false && ground==true) {
			t2 = 0;
			sk2 = true;
		}
	}
	// skill3
	public void Skill3() {
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground==true) {
			t3 = 0;
			sk3 = true;
		}
	}
	// skill STrL
	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh") {
			this.GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// These are the same hit rules as the player. a is 1 to 8, so 1 hit in 8 knocks down
			// and launches away from the hitter.
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}

		// skill STrNN
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}

		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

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
	/// This is reapplied on every physics step of overlap, and for "cau" the 1-in-8 roll repeats
	/// each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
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
		// skill STrNN
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
	}
}
