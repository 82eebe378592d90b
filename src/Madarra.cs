/*
 * Drives one fighter from button calls and physics callbacks. The public methods such as Left,
 * JuMp and the Skill calls only set flags, set velocity or start coroutines. Update then advances
 * every timer each frame, applies held movement, and expires attacks, skills and hurt states.
 * Aniim pushes all the flags to the Animator. The trigger and collision callbacks set hurt, die
 * and dinh, which Update reads to block movement and later clears.
 */
using UnityEngine;
using System.Collections;

public class Madarra : MonoBehaviour {
	Rigidbody2D mybody; Animator myanim;
	public float speed, jumpHigh;
	/// <summary>
	/// Held-direction flags. Left and Right set them, and only Thooi clears them; while one is set,
	/// Update pushes the body every frame.
	/// </summary>
	bool R, L;
	/// <summary>
	/// ground comes from a circle check at ce against the layers in las. doubleJump records that
	/// the air jump has been used.
	/// </summary>
	public bool ground, doubleJump; public Transform ce; public LayerMask las;
	public bool att; public float attTimer, MaxAttTimer;
	public Transform doi, ban; public GameObject CaLu, ChemM, Da;
	public bool sk1, sk2, sk3;
	/// <summary>
	/// Seconds each skill has been active. Each is held at zero while its skill flag is off.
	/// </summary>
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// Seconds since each skill was last started. Nothing in this class compares them with max1 to
	/// max3.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;
	/// <summary>
	/// hurt blocks movement and skills. hurt1 and hurt2 choose which health call repeats each
	/// frame, and which duration, hu1 or hu2, ends it.
	/// </summary>
	public bool hurt, hurt1, hurt2; public float hu1, hu2; float ht1, ht2;
	public bool die;
	public bool chet; public bool hoi;
	/// <summary>
	/// dinh is set while touching a wall in the air. c counts direction presses for the double-tap
	/// dash, and a times the gap since the first press.
	/// </summary>
	public bool dinh; int c; float a;
	
	/// <summary>
	/// Window in seconds for the second press of a dash.
	/// </summary>
	float b = 0.5f;
	void Start() {
		t1 = 0; 
		t2 = 0; t3 = 0; mybody = GetComponent<Rigidbody2D> (); myanim = GetComponent<Animator> ();
	}
	void Update () {
		t1 += Time.deltaTime; 
		t2 += Time.deltaTime; t3 += Time.deltaTime;
		// Recharge mode adds twice the frame time on top of the normal step, so cooldowns fill
		// three times as fast: one second of hoi adds 3 to each timer.
		if (hoi == true){
			t1 += 2 * Time.deltaTime; 
			t2 += 2 * Time.deltaTime; 
			t3 += 2 * Time.deltaTime;
		}
		// Once health drops below zero, chet is set; nothing in this class clears it.
		if (HealthPla.Mau < 0){
			chet = true;
		}
		// Aniim runs before the ground check, so the animator sees the previous frame's ground
		// value.
		Aniim ();
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Held direction moves the body only when the character is not hurt, not against a wall in
		// the air and not knocked down. Vertical velocity is kept.
		if (hurt == false && dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground == true){
			doubleJump = false;
		}
		if (att == true) {
			attTimer += Time.deltaTime; 
			if (attTimer > MaxAttTimer) {
				attTimer = 0; att = false; 
			} 
		}
		// After a first press, the code waits up to b (0.5 s) for a second one and then forgets
		// the first. If the second press comes in time, the held direction gets 15 times speed for
		// this single frame (150 with speed 10), and then the counter resets.
		if (c == 1) { 
			a += Time.deltaTime; if (a > b) {c = 0; a = 0; }
		} else if (c >=2) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			if (R == true) { 
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0; c = 0;
		}

		if (sk1 == true) {
			demSkil1 += Time.deltaTime; 
			if (demSkil1 > 1.5f) {
				demSkil1 = 0; sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		// Skill two freezes running and jumping for 2 s. It then restores speed 10 and jump 12, or
		// the skill-three values 5 and 0 if skill three is still running. These literals overwrite
		// whatever values were set in the Inspector.
		if (sk2 == true) {
			speed = 0; jumpHigh = 0;
			demSkil2 += Time.deltaTime; 
			if (demSkil2 > 2) {
				if (sk3 == false){
					speed = 10; jumpHigh = 12;
				} else {
					speed = 5; jumpHigh = 0;
				}
				demSkil2 = 0; sk2 = false;
			}
		} else {
			demSkil2 = 0;
		} 

		// Skill three holds speed at 5 with no jumping for 10 s. This block runs after skill
		// two's, so while both are active, speed ends each frame at 5.
		if (sk3 == true) {
			speed = 5; jumpHigh = 0;
			demSkil3 += Time.deltaTime; 
			if (demSkil3 > 10) {
				speed = 10f; jumpHigh = 12;
				demSkil3 = 0; sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// While hurt1 is set, the health call repeats every frame and recharge mode is cancelled.
		// After hu1 seconds, hurt, hurt1 and die all clear together.
		if (hurt1 == true) {
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime; 
			if (ht1 > hu1) {
				die = false;
				ht1 = 0; hurt = false; hurt1 = false; 
			}
		}
		// Works like the hurt1 block, but with the other health call and the duration hu2.
		if (hurt2 == true) {
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime; 
			if (ht2 > hu2) {
				die = false;
				ht2 = 0; hurt = false; hurt2 = false; 
			}
		}
	}
	/// <summary>
	/// Speed uses the absolute horizontal velocity, so both facings drive the same run parameter.
	/// </summary>
	void Aniim (){
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil2", sk2);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("hoi", hoi);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x)); 
	}
	/// <summary>
	/// Ignored during skill two. Faces left by setting the x scale to -3, and counts a press toward
	/// a dash unless hurt, die or chet is set.
	/// </summary>
	public void Left(){
		if (sk2 == false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c += 1;
			}
		}
	}
	public void Right(){
		if (sk2 == false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c += 1;
			}
		}
	}
	/// <summary>
	/// Releasing a direction stops horizontal motion at once but keeps the vertical speed.
	/// </summary>
	public void Thooi(){
		R = false; L = false; mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	/// <summary>
	/// On the ground, the vertical speed becomes jumpHigh. In the air, one extra jump is allowed
	/// until landing clears doubleJump. A single call never takes both branches, because ground
	/// does not change between them.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false){
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Sets att, which Update clears after MaxAttTimer, and lunges at a quarter of speed in the
	/// facing direction (2.5 with speed 10).
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Starts only when the character is grounded and not hurt, recharging or in skill two. It
	/// resets t1 without checking it against max1. The projectile is spawned only while skill three
	/// is active.
	/// </summary>
	public void Skill1()
	{
		if (hurt == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0; sk1 = true;
			if (sk3 == true) {
				StartCoroutine(SKK1 ()); 
			}
		}
	}
	/// <summary>
	/// Attacks, waits 0.3 s, then spawns ChemM at the body and mirrors its scale if the character
	/// faces left.
	/// </summary>
	IEnumerator SKK1 (){
		ATTACKK ();
		yield return new WaitForSeconds(0.3f);
		GameObject BanC = (GameObject)Instantiate (ChemM, transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float Quay = BanC.transform.localScale.x; Quay = -Quay;
			BanC.transform.localScale = new Vector3 (Quay, BanC.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// Uses the same gates as Skill1, except that skill one blocks it instead of skill two. Shots
	/// also need skill three.
	/// </summary>
	public void Skill2(){
		if (hurt == false && sk1 == false && hoi == false && ground == true) {
			t2 = 0; sk2 = true;
			if (sk3 == true) {
				StartCoroutine(SKK2 ());
			}
		}
	}
	/// <summary>
	/// Spawns four CaLu at ban 0.2, 0.3, 0.4 and 0.5 s after the call. Each one is mirrored if the
	/// character faces left at that moment.
	/// </summary>
	IEnumerator SKK2 (){
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float Quay = BanC.transform.localScale.x; Quay = -Quay;
			BanC.transform.localScale = new Vector3 (Quay, BanC.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanC1 = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float Quay = BanC1.transform.localScale.x; Quay = -Quay;
			BanC1.transform.localScale = new Vector3 (Quay, BanC1.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanC2 = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float Quay = BanC2.transform.localScale.x; Quay = -Quay;
			BanC2.transform.localScale = new Vector3 (Quay, BanC2.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanC3 = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float Quay = BanC3.transform.localScale.x; Quay = -Quay;
			BanC3.transform.localScale = new Vector3 (Quay, BanC3.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// Needs neither skill one nor skill two active. When allowed, it spawns Da at doi after 0.2 s.
	/// </summary>
	public void Skill3(){
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
			t3 = 0; sk3 = true;
			StartCoroutine(SKK3 ());
		}
	}
	IEnumerator SKK3 (){
		yield return new WaitForSeconds (0.2f);
		Instantiate (Da, doi.transform.position, Quaternion.identity);
	}
	/// <summary>
	/// A danh trigger plays the sound and starts a hurt1 stun. Integer Random.Range excludes 9, so
	/// m is 1 to 8. One hit in eight sets die and launches the character away from the hitter. The
	/// other hits push it back at half speed with vertical motion zeroed. During skill three
	/// jumpHigh is 0, so the launch is flat.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play ();
			hurt = true; hurt1 = true;
			int m = Random.Range (1, 9);
			if (m == 1){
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
		// Handled the same as danh, without the sound.
		if (col.tag == "da") {
			hurt = true; hurt1 = true;
			int m = Random.Range (1, 9);
			if (m == 1){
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
		// Handled like danh, but with the hurt2 stun.
		if (col.tag == "cau") {
			hurt = true; hurt2 = true;
			int m = Random.Range (1, 9);
			if (m == 1){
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
		// Knocks the character down with the hurt2 stun and no push.
		if (col.tag == "box") {
			hurt = true; hurt2 = true;
			die = true;
		}
		// Always launches the character away with the hurt1 stun; kik below does the same with
		// hurt2.
		if (col.tag == "bay") {
			hurt = true; hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true; hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}
	/// <summary>
	/// These checks run every physics step while overlapping. hurt stays set, and the cau check
	/// rolls its 1 in 8 launch again on each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true; hurt2 = true;
			die = true;
		}
		if (col.tag == "giu"){
			hurt = true; hurt1 = true;
		}
		// Throws the character straight up at twice the jump speed, 24 with jumpHigh 12.
		if (col.tag == "len"){
			hurt = true; hurt1 = true; die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true; hurt2 = true;
			int m = Random.Range (1, 9);
			if (m == 1){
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
	}
	/// <summary>
	/// dinh is true only while touching a wall off the ground, and Update then ignores held
	/// direction.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) 
	{
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	/// <summary>
	/// Leaving a wall clears dinh even if the character is still in the air.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag == "wall") 
		{
			dinh = false;
		}
	}
}
