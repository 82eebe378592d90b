/*
 * Runs one enemy in a 2D Unity fight. Each frame Update picks or refreshes a target among objects
 * tagged "pla" and turns to face it. It then rolls random moves and skills through Movve and
 * passes its state flags to the Animator through Aniim. Charging (hoi) builds up St until the
 * empowered mode SS turns on, and SS swaps each skill's coroutine for another one. Trigger
 * callbacks set hurt flags and knockback, and Update clears those flags on timers; most actions
 * are gated on the skill and hurt flags.
 */
using UnityEngine;
using System.Collections;

public class SasukkEn : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Candidate targets; target indexes into this array and is re-rolled whenever the array is
	/// rebuilt.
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
	public bool SS;
	public Transform ba;
	public Transform ban;
	public GameObject lua;
	public GameObject ManeLu;
	public GameObject Ran;
	public GameObject Arow;
	public GameObject khoiL;
	//Skill
	public bool sk1;
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Elapsed time of the active skill, matching sk1 to sk3, zeroed while that skill is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// St is the length of the current unbroken charge, and above 1.7 it turns SS on; HetS is the
	/// time spent in SS.
	/// </summary>
	public float St;
	public float HetS;
	/// <summary>
	/// Cooldown clocks, checked against max1 to max3 before Movve may start the matching skill.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	//Hurt
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	/// <summary>
	/// hu1 and hu2 are the lengths of the hurt1 and hurt2 states; ht1 and ht2 count up toward them.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// Start-up clock: Movve stays off until it passes 3 seconds.
	/// </summary>
	public float demm;
	public bool hoi;
	public float Hoii;
	/// <summary>
	/// Length of the current charge, rolled in HoiSkil.
	/// </summary>
	float hho;
	//Attack
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// tele locks out a second dash until teleTimer passes teleDuration.
	/// </summary>
	public bool tele;
	float teleTimer;
	int target;
	float teleDuration = 1.5f;

	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		if (plaa.Length > 1) {
			// The integer Random.Range excludes its upper bound, so target falls in 0 to Length-1.
			target = UnityEngine.Random.Range (0, plaa.Length);
		} else {
			target = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
	}
	

	void Update () {
		// Unity's null check is also true for a destroyed object, so losing the target triggers a
		// rescan.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa [target] == null) {
			plaa = GameObject.FindGameObjectsWithTag ("pla");
			if (plaa.Length > 1) {
				target = UnityEngine.Random.Range (0, plaa.Length);
			} else {
				target = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// St only grows while hoi is set and is zeroed otherwise, so SS needs one charge longer
		// than 1.7s; with hho = 1.2 the charge ends first and St resets.
		if (St > 1.7f) {
			SS = true;
		}
		if (SS) {
			HetS += Time.deltaTime;
			// SS ends only after more than 10s with no charge or skill running, and any charge
			// pushes HetS back to 0.
			if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3) {
				SS = false;
				HetS = 0;
			}
		}

		if (hoi) {			
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			HetS = 0;
			St += Time.deltaTime;
			// Together with the lines above, the clocks advance three times as fast during a
			// charge, so 1s of charging takes 3s off each cooldown.
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		else {
			Hoii = 0;
			St = 0;
		}
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		Aniim ();

		if (HealthEne.Mau <= 0) {
			chet = true;
		}
		// Random actions are blocked for the first 3s, while hurt, dead or charging, and during
		// sk2.
		if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi) {
			Movve ();
		}
		//checkground
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		//trueface
		if (plaa.Length > 0 && transform.position.x > plaa[target].transform.position.x) {
			StartCoroutine (XOOay1 ());
		} else if (plaa.Length > 0) {
			StartCoroutine (XOOay2 ());
		}
		//setJumppp
		if (ground) {
			doubleJump = false;
		}
		// sightAtt is refreshed only when the enemy is not hurt and no skill runs; otherwise it
		// keeps its last value.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		if (sightAtt) {
			Attackk ();
			// Attacking cancels any charge.
			hoi = false;
		} else {
			att = false;
		}
		if (tele) {
			teleTimer += Time.deltaTime;
			if (teleTimer > teleDuration) {
				tele = false;
				teleTimer = 0;
			}
		}

		//False of all skill
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		// sk2 lasts 1s normally and 2s in SS.
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (!SS) {
				if (demSkil2 > 1) {
					demSkil2 = 0;
					sk2 = false;
				}
			}
			else {
				if (demSkil2 > 2) {
					demSkil2 = 0;
					sk2 = false;
				}
			}
		} else {
			demSkil2 = 0;
		}
		// In SS, sk3 lasts 10s at speed 5 with no jump height, and each frame there is a 1-in-9
		// chance of Attackk (Range(1,10) gives 1 to 9). When it ends, speed and jumpHigh are set
		// to 10 and 12, whatever they were before.
		if (sk3) {
			demSkil3 += Time.deltaTime;
			if (!SS) {
				if (demSkil3 > 1.5f) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				int d = UnityEngine.Random.Range (1, 10);
				if (d == 3 && !sk1 && !sk2) {
					Attackk ();
				}
				speed = 5;
				jumpHigh = 0;
				if (demSkil3 > 10) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
		} else {
			demSkil3 = 0;
		}

		// While hurt1 is set, HealthEne.TruMau is called every frame until ht1 exceeds hu1; then
		// hurt and die are cleared.
		if (hurt1) {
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


		// Works like hurt1 but calls HealthEne.TruNhiuMau and times out on hu2.
		if (hurt2) {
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

	IEnumerator XOOay1(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-3, 3, 1);
	}
	IEnumerator XOOay2(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (3, 3, 1);
	}

	/// <summary>
	/// The parameter names must match those in the Animator controller.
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
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
		myanim.SetBool ("SS", SS);
	}

	//move
	void Movve(){
		// Roll is 1 to 149 and each value fits at most one band. 1-10 walks in the facing
		// direction (10 in 149), 50-60 dashes at 5x speed, and 11-14 stops if grounded. 80 jumps,
		// 83 charges, and 20, 30 and 40 start a skill once its cooldown is ready.
		int roll = UnityEngine.Random.Range (1, 150);
		if (!hurt) {
			if (roll >= 1 && roll <= 10 ) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (roll >= 50 && roll <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5 * speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5 * speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (roll > 10 && roll < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (roll == 80) {
				Jumpp ();			
			}
			if (roll == 83 && !att) {
				HoiSkil ();
			}
			if (roll == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (roll == 30 && t2 >= max2) {				
				Skill2 ();
			}
			if (roll == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	public void HoiSkil(){
		// The float Random.Range includes both ends, so a charge lasts 1 to 3.5s; only rolls above
		// 1.7 can reach SS.
		hho = UnityEngine.Random.Range (1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// Update clears doubleJump on ground. If the enemy has walked off a ledge and doubleJump is
	/// still false, the second branch gives one jump in the air and then blocks more.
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
	/// Drifts forward at a quarter of speed in the facing direction.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}		
	}
	//skill
	public void Skill1(){
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
			if (SS) {				
				StartCoroutine (SKK1 ());
			}
		}
		if (SS && sk3) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1K ());
		}		
	}
		
	/// <summary>
	/// Leaps at 1.5x jumpHigh, then after 0.2s spawns lua at ba. Each spawn is skipped if the enemy
	/// was hurt or knocked down meanwhile; when facing left it is tilted 25 degrees and mirrored.
	/// </summary>
	IEnumerator SKK1(){
		mybody.velocity = new Vector2 (mybody.velocity.x, 1.5f * jumpHigh);
		yield return new WaitForSeconds (0.2f);
		if (!die && !hurt) {
			GameObject BanC;
			BanC = Instantiate (lua, ba.transform.position, lua.transform.rotation) as GameObject;
			if (transform.localScale.x < 0) {
				BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 25));
				var scale2 = BanC.transform.localScale.x;
				scale2 *= -1;
				BanC.transform.localScale = new Vector3 (scale2, BanC.transform.localScale.y, 1);
			}
		}
		if (!die && !hurt) {
			GameObject BanC;
			BanC = Instantiate (lua, ba.transform.position, lua.transform.rotation) as GameObject;
			if (transform.localScale.x < 0) {
				BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 25));
				var scale2 = BanC.transform.localScale.x;
				scale2 *= -1;
				BanC.transform.localScale = new Vector3 (scale2, BanC.transform.localScale.y, 1);
			}
		}
		if (!die && !hurt) {
			GameObject BanC;
			BanC = Instantiate (lua, ba.transform.position, lua.transform.rotation) as GameObject;
			if (transform.localScale.x < 0) {
				BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 25));
				var scale2 = BanC.transform.localScale.x;
				scale2 *= -1;
				BanC.transform.localScale = new Vector3 (scale2, BanC.transform.localScale.y, 1);
			}
		}
	}


	/// <summary>
	/// Fires one Arow from ban after 0.2s, tilted 14 degrees and mirrored when facing left.
	/// </summary>
	IEnumerator SKK1K(){
		yield return new WaitForSeconds (0.2f);
		if (!die && !hurt) {
			GameObject BanC;
			BanC = Instantiate (Arow, ban.transform.position, Arow.transform.rotation) as GameObject;
			if (transform.localScale.x < 0) {
				BanC.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 14));
				var scale2 = BanC.transform.localScale.x;
				scale2 *= -1;
				BanC.transform.localScale = new Vector3 (scale2, BanC.transform.localScale.y, 1);
			}
		}
	}

	/// <summary>
	/// Normally it spawns smoke and Ran; in SS it spawns ManeLu. If SS and sk3 are set, only the
	/// flag and cooldown change.
	/// </summary>
	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
			if (!SS) {
				StartCoroutine (SKK2 ());
			} else {
				StartCoroutine (SKK2K ());
			}
		}
		if (SS && sk3) {
			t2 = 0;
			sk2 = true;
		}
	}

	/// <summary>
	/// Smoke appears at the enemy's position, then after 0.2s Ran spawns at the ground-check point,
	/// mirrored to the facing side.
	/// </summary>
	IEnumerator SKK2(){
		Instantiate (khoiL, this.transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.2f);
		GameObject BanC;
		BanC = Instantiate (Ran, ce.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			var scale2 = BanC.transform.localScale.x;
			scale2 *= -1;
			BanC.transform.localScale = new Vector3 (scale2, BanC.transform.localScale.y, 1);
		}

	}

	IEnumerator SKK2K(){
		yield return new WaitForSeconds (0.1f);
		GameObject BanC;
		BanC = Instantiate (ManeLu, ce.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			var scale2 = BanC.transform.localScale.x;
			scale2 *= -1;
			BanC.transform.localScale = new Vector3 (scale2, BanC.transform.localScale.y, 1);
		}
	}

	/// <summary>
	/// In SS only being grounded is needed, so sk3 can start during other skills or while hurt.
	/// </summary>
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && !SS && ground) {
			t3 = 0;
			sk3 = true;
		}
		if (SS && ground) {
			t3 = 0;
			sk3 = true;
		}
	}
			
	/// <summary>
	/// Knockback points away from the collider by comparing x positions. A 1-in-8 roll (Range(1,9)
	/// gives 1 to 8) sets die and launches the enemy at jumpHigh; otherwise it is pushed at half
	/// speed with vertical speed zeroed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int roll = UnityEngine.Random.Range (1, 9);
			if (roll == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int roll = UnityEngine.Random.Range (1, 9);
			if (roll == 1) {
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
			int roll = UnityEngine.Random.Range (1, 9);
			if (roll == 1) {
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
		// Knocks down without changing velocity.
		if (col.tag == "box" ) {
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
	/// Runs on every physics step while overlapping, so "cau" re-rolls its 1-in-8 chance each step,
	/// and "len" keeps launching straight up at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box" ) {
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
			int roll = UnityEngine.Random.Range (1, 9);
			if (roll == 1) {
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
