/*
 * Runs a computer-controlled fighter that tracks a random object tagged "ene" and picks again when
 * that target is gone. Each frame Update advances the cooldowns t1 to t3, refreshes ground
 * contact, facing and the line-of-sight attack check, lets Movve roll a random action after a
 * 3-second start delay, and counts down the skill, charge (hoi), dash and hurt states. These
 * booleans gate one another: skills need the fighter grounded and free of hurt, charge and the
 * other skills. Trigger hits set the hurt flags, and Aniim mirrors every flag to the Animator.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class TobiiPla : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;

	/// <summary>
	/// Candidate targets; m indexes the one currently tracked.
	/// </summary>
	public GameObject[] plaa;

	public float speed, jumpHigh;
	private bool R, L;
	public bool ground, doubleJump;

	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ba, dat, cc;
	public GameObject luaC, bua, nen, xoayy, Dapda;

	private int m;

	public bool sk1, sk2, sk3;
	public  float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldowns that grow every frame and reset to 0 when their skill starts; Movve can pick a
	/// skill only once its timer reaches the matching max.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;

	/// <summary>
	/// hurt1 and hurt2 pick which HealthPla drain runs each frame, lasting hu1 and hu2 seconds
	/// respectively.
	/// </summary>
	public bool hurt,hurt1,hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// Seconds since Start; movement stays off until this passes 3.
	/// </summary>
	public float demm;


	//THoi
	public bool hoi;
	/// <summary>
	/// Hoii times the current charge, and hho is its random length set by HoiSkil.
	/// </summary>
	public float Hoii;
	private float hho;

	//AI
	public Transform stat, attt;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// tele blocks another dash in Movve until teleTimer passes teleTime (1.5 s).
	/// </summary>
	private float teleTimer;
	private float teleTime = 1.5f;
	public bool tele;

	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if (plaa.Length > 1) {
			// Integer Random.Range excludes the upper bound, so m falls in 0 to Length-1.
			m= Random.Range (0, plaa.Length);
		} else {
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}

	void Update () {
		// Re-scans when the list is empty or the tracked object was destroyed; an empty array
		// short-circuits before plaa[m] is read.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa [m] == null)) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if (plaa.Length > 1) {
				m = Random.Range (0, plaa.Length);
			} else {
				m = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		//THoi
		if (hoi == true) {
			// While charging, the timers grow by three times deltaTime in total, so a 2-second
			// charge adds 6 seconds of cooldown progress.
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
		// Movement AI runs only when not hurt, after the start delay, with chet and die false, and
		// outside skill 2 and charging.
		if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false) {
			Movve ();
		}
		// Grounded when any collider on las overlaps a 0.1-radius circle at ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A facing coroutine starts every frame and flips scale 0.5 s later, so facing follows the
		// target with that lag.
		if (plaa.Length > 0 && plaa [m] != null) {
			if (transform.position.x > plaa [m].transform.position.x) {
				StartCoroutine (XOOay1());
			} else {
				StartCoroutine (XOOay2());
			}
		}
		if (ground) {
			doubleJump = false; 
		}

		//AI
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
			Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
			// Refreshed only outside hurt and skills; otherwise sightAtt keeps its last value, and
			// while true the fighter attacks and stops charging.
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);

		}
		if (sightAtt == true) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
	
		if (tele == true) {
			teleTimer += Time.deltaTime;
			if (teleTimer > teleTime) {
				tele = false;
				teleTimer = 0;
			}
			
		}



		//SKill 1: lun.
		if (sk1 == true) {
			// Skill 1 roots the fighter for 0.5 s, then sets speed to 10 and jumpHigh to 12
			// whatever they were before.
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		//Skill 2: danh luon mua.
		if (sk2 == true) {
			// q falls in 1 to 14, so each frame of the 2.5-second skill has a 1 in 14 chance to
			// spawn bua.
			int q = Random.Range (1,15);
			if (q == 2) {
				Attack2 ();
			}
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}

		//Skill 3: dap dat phong cast
		if (sk3 == true) {
			// Skill 3 roots the fighter for 1.5 s before setting speed 10 and jumpHigh 12.
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// TruMau runs every frame until ht1 passes hu1, then hurt and die clear; hurt2 does the
		// same with TruNhiuMau and hu2.
		if (hurt1 == true) {
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			hoi = false;
			HealthPla.TruNhiuMau ();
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

	IEnumerator XOOay1() {
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}

	IEnumerator XOOay2() {
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}

	void Aniim () {
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1",sk1);
		myanim.SetBool ("skil2",sk2);
		myanim.SetBool ("skil3",sk3);
		myanim.SetBool ("hurt",hurt);
		myanim.SetBool ("die",die);
		myanim.SetBool ("hoi",hoi);
		myanim.SetBool ("chet",chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}

	/// <summary>
	/// Rolls q from 1 to 149 each frame: 1–10 walk forward, 11–14 stop on ground, 50–60 dash at 5×
	/// speed unless tele, 80 jump, 83 charge unless attacking, and 20, 30 or 40 try a ready skill.
	/// For example, q = 100 does nothing.
	/// </summary>
	void Movve () {
		int q = Random.Range (1, 150);
		if (hurt == false) {
			
			if (q >= 1 && q <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			} 

			if (q >= 50 && q <= 60 && tele == false) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
				}
				tele = true;
			}

			if (q > 10 && q < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
				
			if (q == 80) {
				Jumpp ();
			}
			if (q == 83 && att == false) {
				HoiSkil ();
			}

			if (q == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}

			if (q == 30 && t2 >= max2) {
				Skill2 ();
			}

			if (q == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	public void HoiSkil() {
		// The float overload of Random.Range gives a charge lasting between 1 and 3.5 seconds.
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// Grounded calls always set vertical speed to jumpHigh; an airborne call does so only while
	/// doubleJump is false, and landing clears that flag in Update.
	/// </summary>
	public void Jumpp() {
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		} 
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void Attackk() {
		att = true;
		if (transform.localScale.x > 0) {
				mybody.velocity =new Vector2(speed/4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
			}
	}

	/// <summary>
	/// Starting a skill requires ground and no hurt, charge or other skill, and resets its
	/// cooldown.
	/// </summary>
	public void Skill1() {
		if (hurt == false && sk3 == false && sk2 ==false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1 ());
		}
	}

	/// <summary>
	/// Spawns luaC at ba after 0.3 s, mirroring its x scale when the fighter faces left.
	/// </summary>
	IEnumerator SKK1() {
        yield return new WaitForSeconds (0.3f);

		GameObject BanC = Instantiate (luaC, ba.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1);
		}
	}

	public void Skill2() {
		if (hurt == false && sk3 == false && sk1 ==false && hoi == false && ground == true) {
			t2 = 0;
			sk2= true;
			StartCoroutine (SKK2() );
		}
	}
		
	IEnumerator SKK2() {
        yield return new WaitForSeconds (0.3f);

		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed, mybody.velocity.y);
		}
	}

	public void Attack2() {
		Instantiate (bua, dat.transform.position, Quaternion.identity);
	}

	public void Skill3() {
		if (hurt == false && sk1 == false && sk2 ==false && hoi == false && ground == true) {
			t3=0;
			sk3= true;
			StartCoroutine (SKK3());
		}
	}

	/// <summary>
	/// Spawns nen at its own prefab position, xoayy at cc, then Dapda at x = 0 with the prefab's y
	/// and z, at 0.1, 0.3 and 0.5 s.
	/// </summary>
	IEnumerator SKK3() {
        yield return new WaitForSeconds (0.1f);
		Instantiate (nen, nen.transform.position, Quaternion.identity);
        yield return new WaitForSeconds (0.2f);
		Instantiate (xoayy, cc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds (0.2f);
		Instantiate (Dapda, new Vector3(0,Dapda.transform.position.y,Dapda.transform.position.z), Quaternion.identity);
	}


	/// <summary>
	/// Each tag sets hurt plus hurt1 or hurt2. For "danh", "da" and "cau", a 1-in-8 roll sets die
	/// and launches the fighter away at speed and jumpHigh; otherwise it is pushed away at half
	/// speed with no lift. "bay" and "kik" always launch, while "box" sets die without knockback.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh"){
			GetComponent<AudioSource>().Play ();
			hurt = true;
			hurt1 = true;
			int q = Random.Range (1, 9);
			if (q == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed/2, 0);
				} else {
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		} 
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int q = Random.Range (1, 9);
			if (q == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed/2, 0);
				} else {
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}

		if (col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int q = Random.Range (1, 9);
			if (q == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed/2, 0);
				} else {
					mybody.velocity = new Vector2(-speed/2, 0);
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
				mybody.velocity = new Vector2(speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}	
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Repeats every physics step while overlapping, so "cau" rerolls knockback and "len" keeps
	/// launching at twice jumpHigh.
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
			mybody.velocity = new Vector2(0, jumpHigh*2);
		}
		if (col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int q = Random.Range (1, 9);
			if (q == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed/2, 0);
				} else {
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		} 
	}
}
