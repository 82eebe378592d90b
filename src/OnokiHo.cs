/*
 * Runs one fighter: button methods set flags, and Update turns those flags into velocity, timers
 * and health loss. Update also keeps x inside ±8.4 and counts skill cooldowns. Trigger and
 * collision callbacks set the hurt, die and dinh flags, which block movement. Every frame the
 * health bar and the animator flags are sent by RPC to all peers, so remote copies match the
 * owner. Skills set speed and jumpHigh to zero and later set them to fixed values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnokiHo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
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
	public Transform an1;
	public Transform an2;
	public Transform an3;
	public GameObject daa;
	public GameObject DaM;
	public GameObject Xoay;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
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
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	float a;
	/// <summary>
	/// c counts Left/Right presses, a times them, and b is the 0.5 second window in which a second
	/// press makes a dash.
	/// </summary>
	float b = 0.5f;
	int c;
	GameObject plaa;
	public bool dinh;
	public GameObject MMa;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	// Update is called once per frame
	void Update () {
		// For example, an x of 9.0 becomes 8.4; y and z are not changed.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4F), transform.position.y, transform.position.z);

		// The cooldowns t1 to t3 only advance after an "ene"-tagged object has been found.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// hoi adds twice deltaTime on top of the normal count, so a 3 second cooldown fills in 1
		// second once the opponent exists.
		if (hoi) {
			t1 += 2f*Time.deltaTime;
			t2 += 2f*Time.deltaTime;
			t3 += 2f*Time.deltaTime;
		}
			
		if (mau <= 0) {
			chet = true;
		}
		// Only the owner sends Aniim, so remote animators show the owner's state; the speed
		// parameter is the absolute horizontal velocity.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		if (GetComponent<NetworkView>().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));	
		}

		// ground is measured after Aniim has gone out, so the animator receives the value from the
		// previous frame.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// If L and R are both set, R is applied second and wins.
		if (hurt == false && dinh == false && die == false) {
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
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// With one press, a counts up and resets c after 0.5 seconds. A second press inside that
		// window gives c == 2.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		}
		// The dash sets 15 times speed for a single frame, for example 150 when speed is 10, and
		// then the counter is cleared.
		if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}

			if (R == true) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		// Each skill holds speed and jumpHigh at zero for 1, 2 or 3 seconds and then sets them to
		// 10 and 12, whatever their values were before.
		if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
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
			if (demSkil2 > 2f) {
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
		// A hurt1 hit drains 1.5 mau per second for hu1 seconds, for example 3 mau when hu1 is 2.
		// It also cancels hoi and clears hurt and die when it ends.
		if (hurt1 == true) {
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		// A hurt2 hit drains faster, at 2.5 per second for hu2 seconds; if hurt1 is active too,
		// both drains add up.
		if (hurt2 == true) {
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	[RPC]
	void Mauu(){
		// The bar's x scale is mau/MauMax, for example 50/100 gives 0.5; at zero or below it is
		// held at 0 instead of going negative.
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau/MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp){
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);

		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);

		myanim.SetBool ("hurt",hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);

		myanim.SetFloat ("speed", sp);
	}
	/// <summary>
	/// The sprite faces left through a negative x scale, which ATTACKK reads back. A press counts
	/// toward a dash only while the fighter is not hurt, die or chet.
	/// </summary>
	public void Left(){
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (-3.5f, 3.5f, 1f);
			L = true; 
			if (hurt == false && die == false && chet == false) {
				c += 1;
			}
		}
	}
	public void Right(){
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (3.5f, 3.5f, 1f);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c += 1;
			}
		}
	}
	/// <summary>
	/// Clears both direction flags and the horizontal speed, which stops the fighter until the next
	/// Left or Right.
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
	/// Only one branch can run per press because they test ground in opposite ways. The air jump is
	/// allowed once, and doubleJump is reset when Update finds the fighter on the ground.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}

		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// A small push of speed/4 in the facing direction; att stays set until attTimer passes
	/// MaxAttTimer.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4f, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4f, mybody.velocity.y);
		}
	}
	/// <summary>
	/// No skill can start while another skill is active, while hurt or while hoi is set. This
	/// method does not check t1 against max1; the control panel only shows b1 once t1 reaches max1.
	/// </summary>
	public void Skill1(){
		if (hurt == false && sk3 == false && sk2 == false && hoi == false) {
			t1 = 0;
			sk1 = true;
			GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.All);

		}
	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1 ());
	}
	/// <summary>
	/// Runs on every peer because it is started by RPC. It drops daa at the x of an1, an2 and an3
	/// at 0.2, 0.3 and 0.4 seconds, using the prefab's own y and z.
	/// </summary>
	IEnumerator SKK1() {  
		yield return new WaitForSeconds(0.2f);
		Instantiate(daa, new Vector3(an1.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(daa, new Vector3(an2.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(daa, new Vector3(an3.transform.position.x, daa.transform.position.y, daa.transform.position.z), Quaternion.identity);
	}
	public void Skill2(){
		if (hurt == false && sk3 == false && sk1 == false && hoi == false) {
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.All);
		}
	}
	[RPC]
	void SK2K(){
		StartCoroutine (SKK2 ());
	}
	/// <summary>
	/// The same drop with DaM, then Xoay at ban's position after 0.6 seconds in total.
	/// </summary>
	IEnumerator SKK2() {  
		yield return new WaitForSeconds(0.2f);
		Instantiate(DaM, new Vector3(an1.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(DaM, new Vector3(an2.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Instantiate(DaM, new Vector3(an3.transform.position.x, DaM.transform.position.y, DaM.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate(Xoay, ban.transform.position, Quaternion.identity);

	}
	/// <summary>
	/// Skill3 sends no RPC and spawns nothing; it only locks movement for 3 seconds and resets t3.
	/// </summary>
	public void Skill3(){
		if (hurt == false && sk1 == false && sk2 == false && hoi == false) {
			t3 = 0;
			sk3 = true;
		}
	}

	[RPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Random.Range with ints returns 1 to 8, so one hit in eight sets die and launches the fighter
	/// away from the collider at (speed, jumpHigh). Other hits push at speed/2 with no lift. Only
	/// "danh" plays the sound on all peers.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.All);
			hurt = true;
			hurt1 = true;
			int d = Random.Range(1,9);
			if (d == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}

			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2f, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0);
				}

			}
		}


		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int d = Random.Range(1,9);
			if (d == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}

			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2f, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0);
				}
			}
		}


		// "cau" uses the faster hurt2 drain and always gives the small push away from the
		// collider.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2f, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2f, 0);
			}

		}
		// "box" sets hurt2 and die without changing velocity.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		// "bay" and "kik" always launch the fighter; they differ only in which drain they start.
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
	/// These checks run on every physics step while the overlap lasts, so the hurt flags keep being
	/// set again after their timers clear. "giu" sets hurt1 with no push, and "len" keeps lifting
	/// at twice jumpHigh.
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
			mybody.velocity = new Vector2 (0, jumpHigh*2f);
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2f, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2f, 0);
			}

		}
	}

	/// <summary>
	/// dinh is true only while the fighter touches a wall in the air, and it blocks L/R movement in
	/// Update. Any other contact clears it, and so does leaving the wall.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){

		if (col.gameObject.tag == "wall" && ground == false) {

			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){

		if (col.gameObject.tag == "wall") {

			dinh = false;

		} 
	
	}
}
