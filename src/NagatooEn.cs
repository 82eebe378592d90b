/*
 * Drives a computer-controlled fighter in a 2D scene. It picks one object tagged "pla" as its
 * target, turns toward it, wanders, dashes, jumps and fires skills at random, attacks when a line
 * cast hits something, and reacts to tagged triggers with hurt, knockback and die states. Update
 * is the hub: it advances cooldown and state timers, calls Movve only when no hurt, skill, hoi or
 * start-delay state blocks it, and feeds the flags to the Animator through Aniim. Skill methods
 * only set a flag, reset a cooldown and start spawn coroutines; Update's timers later clear the
 * flags. Health lives in the static HealthEne class, which this script polls and drains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NagatooEn : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	/// <summary>
	/// Candidate targets; m indexes the one being followed, and Update refills the array when it is
	/// empty or that target is destroyed.
	/// </summary>
	public GameObject[] plaa;

	public float speed;
	public float jumpHigh;
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform ban;
	public Transform dat;
	public  GameObject khoii;
	public GameObject dau;
	public GameObject boo;
	public GameObject dann;

	public bool sk1;
	public bool sk2;
	public bool sk3;

	/// <summary>
	/// Elapsed time of the active skill; it is reset to 0 whenever its sk flag is false.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Cooldown clocks compared against max1..max3 in Movve; each skill method resets its own clock
	/// to 0 when it fires.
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
	public float hu1;
	public float hu2;
	/// <summary>
	/// Elapsed time of the hurt1 and hurt2 states, ended once they pass hu1 and hu2.
	/// </summary>
	float ht1;
	float ht2;
	public bool die;

	public bool chet;

	/// <summary>
	/// Start-up delay: Movve is blocked until this passes 3 seconds.
	/// </summary>
	public float demm;
	public bool hoi;
	public float Hoii;
	/// <summary>
	/// Length of the current hoi state, rolled in HoiSkil between 1 and 3.5 seconds.
	/// </summary>
	float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	/// <summary>
	/// Dash cooldown: after a dash sets tele, a counts up and tele clears once it exceeds b, so
	/// dashes are at least 1.5 seconds apart.
	/// </summary>
	float a = 0;
	int m;
	public bool tele;
	float b = 1.5f;

	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		if (plaa.Length > 1) {
			// The int overload excludes the upper bound, so m is always a valid index from 0 to
			// Length-1.
			m = Random.Range (0, plaa.Length);
		} else {
			m = 0;
		}
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent <Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

	}

	// Update is called once per frame
	void Update () {
		// && binds tighter than ||, so plaa[m] is only read when the array is non-empty.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa [m] == null) {
			
			plaa = GameObject.FindGameObjectsWithTag ("pla");
			if (plaa.Length > 1) {
				m = Random.Range (0, plaa.Length);
			} else {
				m = 0;
			}

		}
		// While hoi is set the clocks gain an extra 2x deltaTime, so cooldowns recover three times
		// as fast.
		t1 = t1 + Time.deltaTime;
		t2 = t2 + Time.deltaTime;
		t3 = t3 + Time.deltaTime;
		if (hoi) {
			Hoii = Hoii + Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 = t1 + 2 * Time.deltaTime;
			t2 = t2 + 2 * Time.deltaTime;
			t3 = t3 + 2 * Time.deltaTime;
		} else {
			Hoii = 0;
		}
		if (demm < 3f) {
			demm = demm + Time.deltaTime;
		}
		Aniim ();
		// chet is only ever set here, never cleared, so once health reaches zero Movve stays
		// blocked for good.
		if (HealthEne.Mau <= 0f) {
			chet = true;
		}
		if (hurt == false && demm > 3f && chet == false && die == false && sk2 == false && hoi == false) {
			Movve ();
		}



		// Movve above still used the previous frame's ground value, since the check runs after it.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// A new coroutine starts every frame and flips the sprite 0.5 seconds later, so facing
		// follows the side the target was on half a second earlier.
		if (plaa.Length > 0) {
			if (transform.position.x > plaa [m].transform.position.x) {
				StartCoroutine (XOOay1 ());
			} else {
				StartCoroutine (XOOay2 ());
			}
		}
		if (ground) {
			doubleJump = false;
		}
		// While hurt or in a skill the line cast is skipped and sightAtt keeps its last value, so
		// an attack in progress continues.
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
			a = a + Time.deltaTime;

			if (a > b) {
				tele = false;
				a = 0;
			}
		}




		// Each skill freezes speed and jumpHigh for its duration (0.5, 1.5 and 3 seconds), then
		// sets them to 10 and 12 whatever they held before.
		if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;

			demSkil1 = demSkil1 + Time.deltaTime;
			if (demSkil1 > 0.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		if (sk2 == true) {
			speed = 0;
			jumpHigh = 0;

			demSkil2 = demSkil2 + Time.deltaTime;
			if (demSkil2 > 1.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}

		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;

			demSkil3 = demSkil3 + Time.deltaTime;
			if (demSkil3 > 3f) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}		
		// TruMau is called every frame while hurt1 is set, for roughly hu1 seconds; ending the
		// state also clears die and hurt.
		if (hurt1 == true) {
			hoi = false;
			HealthEne.TruMau ();
			ht1 = ht1 + Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			hoi = false;
			HealthEne.TruNhiuMau ();
			ht2 = ht2 + Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}

	}

	/// <summary>
	/// The sk2/sk3 check runs when the coroutine starts, not after the wait, so a skill begun
	/// during the half second does not stop the flip.
	/// </summary>
	IEnumerator XOOay1(){
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}

	}
	IEnumerator XOOay2(){
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}

	}
	/// <summary>
	/// Called before this frame's state changes, so the Animator sees flags from the end of the
	/// previous frame.
	/// </summary>
	void Aniim(){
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


	//Movemene nhan vat

	void Movve(){
		// Gives 1 to 149 and each band is a per-frame chance: 1-10 walk forward (10 in 149), 11-14
		// stop on the ground, 50-60 dash, and single values 80, 83, 20, 30 and 40 for jump, hoi
		// and the three skills.
		int a = Random.Range (1, 150);

		if (hurt == false) {
			if (a >= 1 && a <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			// A dash at 5x speed, e.g. 50 when speed is 10, in the facing direction.
			if (a >= 50 && a <= 60 && tele == false) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (a > 10 && a < 15 && ground == true) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}

			if (a == 80) {
				Jumpp ();
			}
			if (a == 83 && att == false) {
				
				HoiSkil ();
			}
			if (a == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);

				Skill1 ();
			}
			if (a == 30 && t2 >= max2) {

				Skill2 ();
			}
			if (a == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
		
				Skill3 ();
			}
		}
	}

	public void HoiSkil(){
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}
	/// <summary>
	/// From the ground both branches fire and doubleJump becomes true; in the air one more jump
	/// works until Update sees ground and clears the flag.
	/// </summary>
	public void Jumpp(){
		if (ground) {
			mybody.velocity = new Vector2  (mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2  (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Creeps forward at a quarter speed while the attack animation plays.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	public void Skill1(){
		if (!hurt && sk3 == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1 () );
		}
	}
	/// <summary>
	/// Spawns khoii at 0.2 s and boo at 0.5 s, at this object's x but the prefabs' own y and z.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.2f);
		Instantiate (khoii, new Vector3 (transform.position.x, khoii.transform.position.y, khoii.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (boo, new Vector3 (transform.position.x, boo.transform.position.y, boo.transform.position.z), Quaternion.identity);
		// Negating the spawned scale x mirrors the effect when this fighter faces left.
		if (transform.localScale.x < 0) {
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y, 1); 
		}
	}
	public void Skill2(){
		if (!hurt && sk3 == false && sk1 == false && hoi == false && ground == true) {
			t2 = 0;
			sk2 = true;	
			StartCoroutine (SKK2 ());
		}
	}
	/// <summary>
	/// Spawns dau at dat's x after 0.2 s, then three dann at ban 1 s later, each mirrored to the
	/// facing.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		GameObject BanC = (GameObject)Instantiate (dau, new Vector3 (dat.transform.position.x, dau.transform.position.y, dau.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y, 1); 
		}
		yield return new WaitForSeconds (1f);
		BanC = (GameObject)Instantiate (dann, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y, 1); 
		}
		BanC = (GameObject)Instantiate (dann, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y, 1); 
		}
		BanC = (GameObject)Instantiate (dann, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y, 1); 
		}
	}
	/// <summary>
	/// Only sets the flag and cooldown; the 3 second freeze in Update is the whole effect here.
	/// </summary>
	public void Skill3(){
		if (!hurt && sk1 == false && sk2 == false && hoi == false && ground == true) {
			t3 = 0;
			sk3 = true;	
		}
	}
	/// <summary>
	/// Tags pick damage type: hurt1 states call TruMau, hurt2 states call TruNhiuMau.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// 1 to 8, so one hit in eight sets die and knocks the fighter up and away; otherwise
			// it slides away at half speed with vertical velocity zeroed. Knockback uses the
			// current speed and jumpHigh, which are 0 during a skill, so a hit then moves nothing.
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2  (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2  (-speed / 2, 0);
				}
			}	


		}

		if (col.tag == "da") {	
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2  (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2  (-speed / 2, 0);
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
					mybody.velocity = new Vector2  (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2  (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2  (-speed / 2, 0);
				}
			}	


		}
		// Sets die with no knockback.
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
				mybody.velocity = new Vector2  (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2  (-speed, jumpHigh);
			}

		}

		if (col.tag == "kik") {	
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2  (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2  (-speed, jumpHigh);
			}

		}


	}
	/// <summary>
	/// Runs every physics step while overlapping, so "cau" re-rolls the one-in-eight die chance on
	/// each step.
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
			// Launches straight up at twice the current jump height, e.g. 24 when jumpHigh is 12.
			mybody.velocity = new Vector2  (0, jumpHigh*2);
		}
		if (col.tag == "cau") {	
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2  (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2  (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2  (-speed / 2, 0);
				}
			}	


		}
	}

}
