/*
 * Drives a networked 2D fighter. Public input methods (Left, Right, Thooi, JuMp, ATTACKK, HoiSkil,
 * ThoiHoi and Skill1 to Skill3) only set flags or velocities. Update then turns those flags into
 * movement, timers and resets each frame. The trigger and collision callbacks set the hurt, die
 * and dinh flags, which Update counts down and clears. The owning instance sends its state to all
 * peers through the Aniim RPC every frame, and skill effects are spawned through RPCs, some
 * buffered and some delayed by coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaiiHo : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// R and L are set by Right and Left and cleared only by Thooi, so movement lasts while a
	/// direction is held.
	/// </summary>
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
	public Transform ban;
	public Transform baan;
	public GameObject ruaa;
	public GameObject khoi;
	public GameObject satX;
	public GameObject satD;
	public GameObject Cop;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public float St;
	public float HetS;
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
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// tapCount counts direction presses, and two presses within tapWindow seconds trigger a dash
	/// in Update.
	/// </summary>
	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;

	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}

	void Update () {
		// Keeps x inside [-8.4, 8.4] every frame and leaves y and z unchanged.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// t1 to t3 advance only once an object tagged "ene" has been found, and not on the frame
		// it is first found.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
			} else {
				t1 += Time.deltaTime;
				t2 += Time.deltaTime;
				t3 += Time.deltaTime;
		}
		// St grows only while hoi is held and is zeroed otherwise, so SS needs more than 2 seconds
		// of continuous hoi.
		if (St > 2f) {
			SS = true;
		}
		// SS ends once HetS passes 10 seconds with hoi off and no skill running, and hoi keeps
		// resetting HetS. For example, SS lasts until at least 10 seconds after hoi is released.
		if (SS) {
			HetS += Time.deltaTime;
			if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3) {
				SS = false;
				HetS = 0;
			}
		}
		// While hoi is held, the skill timers gain an extra 2x, so they run at 3x when plaa is
		// set.
		if (hoi) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			St = 0;
		}
		if (mau <= 0) {
			chet = true;
		}

		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);

		if (GetComponent<NetworkView> ().isMine) {
			// Sends the absolute x velocity so the "speed" parameter does not depend on direction.
			// ground is sampled below, so it holds the previous frame's value here.
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Held input is ignored while hurt, while dinh is set (pinned against a wall in the air)
		// or while die is set. If both L and R are set, R wins because it is applied last.
		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground) {
			doubleJump = false;
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// After one tap, a second tap must come within tapWindow (0.5 s), or the count resets.
		if (tapCount == 1) {
			tapTimer += Time.deltaTime;
			if (tapTimer > tapWindow) {
				tapCount = 0;
				tapTimer = 0;
			}
		} else if (tapCount >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			tapTimer = 0;
			tapCount = 0;
		}
		// sk1 clears after just over 1 second, and demSkil1 is zeroed whenever sk1 is off.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		// While sk2 runs, each frame has a 1-in-5 chance (Random.Range over the ints 1 to 5) to
		// spawn a projectile: SK22 normally, SKK2 in SS. Over 1.5 seconds at 60 fps, that is about
		// 18 spawns.
		if (sk2) {
			if (SS == false) {
				int so = Random.Range (1, 6);
				if (so == 3) {
					GetComponent<NetworkView> ().RPC ("SK22", RPCMode.All);
				}
			} else {
				int so = Random.Range (1, 6);
				if (so == 3) {
					GetComponent<NetworkView> ().RPC ("SKK2", RPCMode.All);
				}
			}
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		// Outside SS, sk3 roots the player by zeroing speed and jumpHigh for about 1 second, then
		// sets them to 10 and 12 whatever they were before. In SS, it only runs 2 seconds with no
		// root.
		if (sk3) {
			demSkil3 += Time.deltaTime;
			if (SS == false) {
				speed = 0;
				jumpHigh = 0;
				if (demSkil3 > 1f) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				if (demSkil3 > 2f) {
					demSkil3 = 0;
					sk3 = false;
				}
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 cancels hoi and drains mau at 1.5 per second until ht1 passes hu1. For example,
		// hu1 = 2 costs about 3 mau. Ending it clears hurt and die even if hurt2 is still active.
		if (hurt1) {
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		// hurt2 is the heavier drain, at 2.5 per second, timed by hu2.
		if (hurt2) {
			hoi = false;
			mau -= 2.5f * Time.deltaTime;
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
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
			} else {
				MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su){
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed",sp);
		myanim.SetBool ("SS", su);
	}
	/// <summary>
	/// Faces left by flipping the x scale. The call does nothing during sk3, so direction is locked
	/// while that skill runs.
	/// </summary>
	public void Left (){
		if (sk3 == false) {
			transform.localScale = new Vector3 (-3.2f, 3f, 1);
			L = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}
	public void Right (){
		if (sk3 == false) {
			transform.localScale = new Vector3 (3.2f, 3f, 1);
			R = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}
	/// <summary>
	/// Releasing a direction clears both flags and stops horizontal motion but keeps vertical
	/// velocity.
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
	/// A grounded jump leaves doubleJump false. The first airborne press sets it, blocking further
	/// jumps until Update sees ground again.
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
	/// Lunges at a quarter of speed in the facing direction, which is read from the sign of the x
	/// scale.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4f, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4f, mybody.velocity.y);
		}
	}
	public void Skill1(){
		// Needs the player grounded, not hurt, not in hoi, and with no other skill active. In SS,
		// only the flag is set and nothing is spawned.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
			if (SS == false) {
				GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.AllBuffered);
			}
		}
	}

	[RPC]
	void SK1K(){
		StartCoroutine (SKK1K ());
	}

	/// <summary>
	/// Spawns khoi at once and ruaa 0.3 seconds later, mirroring ruaa when the player faces left at
	/// that later moment.
	/// </summary>
	IEnumerator SKK1K(){
		Instantiate (khoi, transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (ruaa, transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float so = BanC.transform.localScale.x;
			so = -so;
			BanC.transform.localScale = new Vector3 (so, BanC.transform.localScale.y, 1);
		}
	}

	/// <summary>
	/// Only sets the flag, and Update's random roll does the spawning.
	/// </summary>
	public void Skill2(){
		if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
			t2 = 0;
			sk2 = true;
		}
	}
	[RPC]
	void SK22(){
		GameObject BanC = (GameObject)Instantiate (satX, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float so = BanC.transform.localScale.x;
			so = -so;
			BanC.transform.localScale = new Vector3 (so, BanC.transform.localScale.y, 1);
		}
	}
	[RPC]
	void SKK2(){
		GameObject BanC = (GameObject)Instantiate (satD, baan.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float so = BanC.transform.localScale.x;
			so = -so;
			BanC.transform.localScale = new Vector3 (so, BanC.transform.localScale.y, 1);
		}
	}

	public void Skill3(){
		// Uses the normal branch outside SS. In SS, only ground is checked, and the SK3KK dash
		// replaces the spawn. Both RPCs are buffered, so later-joining peers also receive them.
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true && SS == false) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
		}
		if (SS == true && ground == true) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3KK", RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK3K(){
		StartCoroutine (SKK3 ());
	}

	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.5f);
		// Places Cop at ce's x but keeps the prefab's own y and z.
		GameObject BanC = (GameObject)Instantiate (Cop, new Vector3 (ce.transform.position.x, Cop.transform.position.y, Cop.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float so = BanC.transform.localScale.x;
			so = -so;
			BanC.transform.localScale = new Vector3 (so, BanC.transform.localScale.y, 1);
		}
	}
	[RPC]
	void SK3KK(){
		StartCoroutine (SKK3K ());
	}

	/// <summary>
	/// After 0.6 seconds, dashes at 3 times speed in the current facing direction.
	/// </summary>
	IEnumerator SKK3K(){
		yield return new WaitForSeconds (0.6f);
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed * 3f, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed * 3f, mybody.velocity.y);
		}
	}
	[RPC]
	void AudiDau () {
		GetComponent<AudioSource> ().Play ();
	}

	void OnTriggerEnter2D(Collider2D col){
		// "danh" and "da" both start hurt1. A 1-in-8 roll (ints 1 to 8) adds die and launches the
		// player away from the collider at (speed, jumpHigh). Otherwise the player is pushed
		// speed/2 away with vertical velocity zeroed. Only "danh" plays the sound.
		if (col.tag == "danh") {
			AudiDau ();
			hurt = true;
			hurt1 = true;
			int x = Random.Range (1, 9);
			if (x == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0f);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int x = Random.Range (1, 9);
			if (x == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0f);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0f);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0f);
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
	/// These run every physics step while overlapping. Because a stay re-sets hurt1 or hurt2 after
	/// Update clears them, the drain continues for as long as the overlap lasts.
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
			// "len" launches straight up at twice jumpHigh, with horizontal velocity zeroed.
			mybody.velocity = new Vector2 (0f, jumpHigh * 2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0f);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0f);
			}
		}
	}
	void OnCollisionStay2D(Collision2D col){
		// dinh is set only while touching a wall in the air, and Update then ignores held input.
		// Landing or leaving the wall clears it.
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
