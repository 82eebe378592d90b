/*
 * Drives the player character from button-style calls and physics callbacks. Public methods such
 * as Left, Right, JuMp, ATTACKK and Skill1–3 set flags and velocities, and Update turns those
 * flags into movement, dashes, timed skill windows and hurt timers each frame. Skills 1 and 2
 * spawn projectiles through coroutines, while skill 3 fires at random from Update through Attack3.
 * Trigger and collision callbacks set hurt, hurt1/hurt2, die and dinh, and Update reads these to
 * block steering and to run damage. Aniim copies the state into Animator parameters every frame,
 * so the animation always follows these fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hiruz : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left/Right and cleared only by Thooi; while either is set, Update overwrites
	/// horizontal velocity every frame.
	/// </summary>
	private bool R, L;
	/// <summary>
	/// Recomputed every Update by an overlap circle of radius 0.1 at ce against las.
	/// </summary>
	public bool ground;
	/// <summary>
	/// Marks that the one air jump is spent; Update clears it whenever ground is true.
	/// </summary>
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	/// <summary>
	/// att stays true until attTimer, counting up in Update, exceeds this value.
	/// </summary>
	public float MaxAttTimer;

	public Transform ba;
	public GameObject khoii,khi,phi,danL;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	/// <summary>
	/// Each grows by deltaTime every frame, three times as fast while hoi is set, and Skill1–3
	/// reset their counter to 0 on use.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;

	public bool hurt; //Mắc kẹt
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	/// <summary>
	/// Hurt timers compared against hu1 and hu2.
	/// </summary>
	float ht1, ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Counts Left/Right presses: one press starts a b-second window, and a second press inside it
	/// triggers a dash in Update.
	/// </summary>
	int c;
	private float a;
	private float b = 0.5f;
	// Use this for initialization
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// This adds 2×deltaTime on top of the base 1×, so with hoi each counter advances
		// 3×deltaTime, e.g. 0.05 s per frame at 60 fps.
		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		// Only ever sets chet; nothing in this class clears it.
		if (HealthPla.Mau < 0)
		{
			chet=true;
		}
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Steering is skipped while hurt, wall-stuck or knocked down, so knockback velocities set
		// by triggers are not overwritten.
		if (!hurt && !dinh && !die) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		if (ground == true) {
			doubleJump = false;
		}

		//---TAN COOOOOOO
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// Example: Right at 0 s makes c 1; Right again at 0.3 s makes c 2 before a exceeds 0.5, so
		// the next Update dashes. Without a second press, c and a reset after 0.5 s.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y); 
			}
			if (R == true) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		//-------SKIL------
		if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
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
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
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
			// After the first 0.5 s, each frame has a 1-in-5 chance (Random.Range(1,6) returns
			// 1–5) of calling Attack3, so the shot count depends on frame rate.
			if (demSkil3 > 0.5f) {
				int r3 = Random.Range(1, 6);
				if (r3 == 3) {

					Attack3();
				}
			}
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;

			}
		} else {
			demSkil3 = 0;
		}
		//------HURT-------
		if (hurt1 == true) {
			hoi = false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;	
			}	
		}
		if (hurt2 == true) {
			hoi = false;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
			    die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;	
			}		
		}
	}

	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2",sk2);
		myanim.SetBool ("skil3",sk3);
		myanim.SetBool ("hurt",hurt);
		myanim.SetBool ("die",die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet",chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}

	public void Left(){
		// Facing flips through a localScale x of ±3; turning is blocked during skills 2 and 3.
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c+=1;
			}
		}
	}

	public void Right(){
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c+=1;
			}
		}
	}

	/// <summary>
	/// Clears both directions and zeroes horizontal velocity, ending any steering.
	/// </summary>
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil(){
		hoi = true;
	}

	public void ThoiHoi(){
		hoi = false;
	}

	/// <summary>
	/// A grounded jump leaves doubleJump false, so one further jump is allowed in the air until
	/// ground is seen again.
	/// </summary>
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}		
	}

//--------ATTACK
	public void ATTACKK(){
		att = true;
		
		// Lunges at a quarter of speed in the facing direction, read from the sign of localScale
		// x.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} 
		else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	public void Skill1(){ 
		// Needs ground and no hurt state, no hoi and no other active skill.
		if ( hurt == false && sk3 == false && sk2 == false && hoi == false && ground) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1 ());
		}
	}
	/// <summary>
	/// Spawns khoii at the body, then four phi projectiles at ba 0.2 s apart, mirroring each one
	/// when facing left; the last spawns at 0.8 s, inside the 1 s that sk1 freezes movement.
	/// </summary>
	IEnumerator SKK1(){
		Instantiate (khoii, transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.2f);
		GameObject BanC= Instantiate (phi, ba.transform.position, Quaternion.identity )as GameObject;

		if (transform.localScale.x < 0) {
			float xScale = BanC.transform.localScale.x;
			xScale = -xScale;
			BanC.transform.localScale = new Vector3 (xScale, BanC.transform.localScale.y, 1); 
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC1= Instantiate (phi, ba.transform.position, Quaternion.identity )as GameObject;

		if (transform.localScale.x < 0) {
			float xScale = BanC1.transform.localScale.x;
			xScale = -xScale;
			BanC1.transform.localScale = new Vector3 (xScale, BanC1.transform.localScale.y, 1); 
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC2= Instantiate (phi, ba.transform.position, Quaternion.identity )as GameObject;

		if (transform.localScale.x < 0) {
			float xScale = BanC2.transform.localScale.x;
			xScale = -xScale;
			BanC2.transform.localScale = new Vector3 (xScale, BanC2.transform.localScale.y, 1); 
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC3= Instantiate (phi, ba.transform.position, Quaternion.identity )as GameObject;

		if (transform.localScale.x < 0) {
			float xScale = BanC3.transform.localScale.x;
			xScale = -xScale;
			BanC3.transform.localScale = new Vector3 (xScale, BanC3.transform.localScale.y, 1); 
		}
	}
	public void Skill2(){ 
		if ( hurt == false && sk3 == false && sk1 == false && hoi == false && ground) {
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2 ());
		}
	}
	/// <summary>
	/// Spawns khoii, then after 0.2 s one khi at ce, mirrored when facing left.
	/// </summary>
	IEnumerator SKK2(){
		Instantiate (khoii, transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.2f);
		GameObject BanC = Instantiate (khi, ce.transform.position, Quaternion.identity )as GameObject;

		if (transform.localScale.x < 0) {
			float xScale = BanC.transform.localScale.x;
			xScale = -xScale;
			BanC.transform.localScale = new Vector3 (xScale, BanC.transform.localScale.y, 1); 
		}
	}

	/// <summary>
	/// No coroutine here; Update fires Attack3 at random for the 3 s that sk3 lasts.
	/// </summary>
	public void Skill3(){ 
		if ( hurt == false && sk1 == false && sk2 == false && hoi == false && ground) {
			t3 = 0;
			sk3 = true;
		}
	}
	public void Attack3(){
		GameObject BanC = Instantiate (danL, ba.transform.position, Quaternion.identity )as GameObject;

		if (transform.localScale.x < 0) {
			float xScale = BanC.transform.localScale.x;
			xScale = -xScale;
			BanC.transform.localScale = new Vector3 (xScale, BanC.transform.localScale.y, 1); 
		}
	}

	//Quái
	void OnTriggerEnter2D (Collider2D col){
		// For danh, da and cau there is a 1-in-8 chance (Random.Range(1,9) returns 1–8) of
		// knockdown, with die set and a launch away from the collider at speed and jumpHigh;
		// otherwise a flat push of speed/2 away.
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int r = Random.Range (1, 9);
			if (r == 1) {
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

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int r2 = Random.Range (1, 9);
			if (r2 == 1) {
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
			int r = Random.Range (1, 9);
			if (r == 1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}else{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// box, bay and kik always set die; box adds no velocity.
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
	/// Runs every physics step while overlapping, so these tags keep setting the hurt flags, and
	/// cau rolls its 1-in-8 knockdown again on each step.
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

		// Launches straight up at twice jumpHigh.
		if(col.tag == "len"){
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = Random.Range (1, 9);
			if (r == 1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}else{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}

	}
		
	/// <summary>
	/// Each contact sets dinh again, so while several contacts last, the last callback decides its
	/// value.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}

	/// <summary>
	/// Leaving a wall releases the stick, even if the next Stay call has not yet run.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
