/*
 * Controls a single local 2D character whose actions come from Control16's buttons. Input methods
 * only set flags or start a coroutine. Update then advances the cooldown timers t1–t3, applies
 * movement and a double-tap dash, and counts down skill, attack and hurt durations. At the end it
 * pushes the resulting state to the Animator. Health is held in HealthPla, which Update reads for
 * death and calls every frame while the character is hurt. Trigger and collision callbacks set
 * hurt, die and dinh from the tags of what is touched.
 */
using UnityEngine;
using System.Collections;

public class Hidann : MonoBehaviour {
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
	public GameObject chemm;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Seconds since each skill was last used, counting up from zero. Control16 compares these with
	/// max1–max3 to show its indicators, and Skill1–Skill3 reset them.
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
	/// Length in seconds of a hurt1 or hurt2 episode; ht1 and ht2 count toward these limits.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Counts Left/Right presses for the double-tap dash within tapWindow seconds.
	/// </summary>
	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;

	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// With the extra 2×deltaTime the timers run three times faster while hoi is set. For
		// example, a max2 of 9 s is reached after 3 s.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		// chet is set only when HealthPla.Mau is strictly below zero, and this class never clears
		// it.
		if (HealthPla.Mau < 0) {
			chet = true;
		}
		// Runs before ground is resampled, so the Animator gets the previous frame's ground value.
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Input is ignored while hurt, pinned to a wall or knocked back. If both L and R are set,
		// R wins.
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

		// Every skill freezes movement and jumping by zeroing speed and jumpHigh. When it ends,
		// they are set to the constants 10 and 12, replacing any inspector values: a speed of 8
		// becomes 10 after the first skill.
		if (sk1) {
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
		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 0.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		// sk3 lasts 2 s, while sk1 and sk2 last 0.5 s.
		if (sk3) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2f) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// HealthPla.TruMau is called once per frame for as long as hurt1 lasts, so the number of
		// calls depends on frame rate.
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
		// Ending either hurt state clears hurt and die, even if the other state is still active.
		if (hurt2) {
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2=0;
				hurt = false;
				hurt2 = false;
			}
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
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	/// <summary>
	/// Ignored entirely during sk2 or sk3, so facing cannot flip mid-skill; sk1 does not block it.
	/// </summary>
	public void Left(){
		if (!sk2 && !sk3) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}
	public void Right(){
		if (!sk2 && !sk3) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}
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
	/// One air jump is allowed. It is re-armed on landing, and it does nothing during a skill
	/// because jumpHigh is 0 then.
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
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Only sets sk1 and resets t1; the freeze and the animation come from Update.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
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
	/// After 0.3 s, spawns chemm at ban using the prefab's own rotation. It is mirrored on x if the
	/// character is facing left at that moment.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (chemm, ban.transform.position, chemm.transform.rotation);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
		}

	}

	/// <summary>
	/// Knockback points away from the collider by comparing x. Because skills zero speed and
	/// jumpHigh, a hit during a skill produces no push. For "danh", "da" and "cau",
	/// Random.Range(1,9) gives 1..8, so one hit in eight sets die and launches the character.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int sss = Random.Range (1, 9);
			if (sss == 1) {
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
			int sss = Random.Range (1, 9);
			if (sss == 1) {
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
			int sss = Random.Range (1, 9);
			if (sss == 1) {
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
				mybody.velocity = new Vector2 (speed , jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed , jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}
	}
	/// <summary>
	/// Runs every physics step while overlapping. The "cau" roll therefore repeats each step,
	/// making a launch likely during a long contact.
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
			mybody.velocity = new Vector2 (0,jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int sss = Random.Range (1, 9);
			if (sss == 1) {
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
	/// <summary>
	/// Each contact's callback overwrites dinh, so the last callback processed in a step decides
	/// its value.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && !ground) {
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
