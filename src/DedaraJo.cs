/*
 * Runs a networked 2D character over Unity's legacy NetworkView RPC system. Public input methods
 * set movement, jump, attack and skill flags. Update consumes those flags each frame along with
 * the cooldown timers t1–t3, the skill and hurt durations and the health value mau. The owner
 * pushes its animation state to every peer through the Aniim RPC, and every instance redraws the
 * bar through Mauu. Skill projectiles are spawned by buffered RPCs, so each peer instantiates its
 * own copy. Trigger and collision callbacks set the hurt, die and dinh flags, which Update later
 * clears.
 */
using UnityEngine;
using System.Collections;

public class DedaraJo : MonoBehaviour {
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
	public Transform po;
	public GameObject chyKu;
	public GameObject chymTo;
	public GameObject nhen;
	public GameObject bom;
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
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// Counts Left/Right presses for the double-tap dash. A lone press is forgotten once tapTimer
	/// passes tapWindow (0.5 s) without a second press.
	/// </summary>
	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;

	void Start () {
		// MauMax must be nonzero, because Mauu divides by it.
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		// The tag lookup replaces any inspector value of MMa, and Mauu then rescales that object.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	void Update () {
		// Clamps x to ±8.4 before anything else runs, so velocity set in the previous frame,
		// including a dash, cannot carry the character past that range.
		transform.position = new Vector3 (Mathf.Clamp(transform.position.x,-8.4f,8.4f),transform.position.y,transform.position.z);
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// The extra 2×deltaTime makes the timers run at three times the normal rate while hoi is
		// set. For example, a max1 of 6 s is reached after 2 s.
		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		// chet latches once mau reaches zero or below; nothing in this class sets it back to
		// false.
		if (mau <= 0) {
			chet = true;
		}
		// Every instance sends Mauu to all peers each frame, not just the owner. Each receiver
		// scales MMa from its own local mau.
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
		if (GetComponent<NetworkView>().isMine) {
			// The parameter order must match Aniim's signature. Because ground is sampled on the
			// next line, this frame's message carries last frame's ground value.
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Input is ignored while hurt, pinned to a wall (dinh) or knocked back (die). If both L
		// and R are set, R wins because it is written last.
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
		// A second press inside the window gives a single frame of velocity at 15 times speed in
		// the held direction. For example, speed 5 gives 75 before friction and the next frame's
		// input take over.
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

		// sk1 and sk2 clear themselves after 0.5 s. The else branches keep their counters at zero
		// between uses.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 0.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			// The integer Random.Range(1,10) returns 1..9, so roughly one frame in nine broadcasts
			// ATTACKK3 while sk3 lasts.
			int tt = Random.Range(1,10);
			if(tt == 3){
				GetComponent<NetworkView>().RPC("ATTACKK3",RPCMode.AllBuffered);
			}

			// Gravity is switched off and y is pinned to 0.5 for the 7 s of sk3. Afterward gravity
			// becomes the fixed value 3, not whatever the Rigidbody had before.
			mybody.gravityScale = 0;
			transform.position = new Vector3 (transform.position.x,0.5f,transform.position.z);

			demSkil3 += Time.deltaTime;
			if (demSkil3 > 7) {
				mybody.gravityScale = 3;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 drains mau at 1.5 per second and blocks hoi until ht1 passes hu1; hu1 = 2 costs
		// about 3 health. Ending either hurt state clears hurt and die, even if the other state is
		// still running.
		if (hurt1) {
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
		if (hurt2) {
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2=0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// Sets MMa's x scale to the health fraction, for example mau 30 of MauMax 100 gives 0.3. At
	/// zero or below the scale is pinned to 0.
	/// </summary>
	[RPC]
	void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	/// <summary>
	/// Runs on every peer and copies the owner's flags and horizontal speed into this instance's
	/// Animator.
	/// </summary>
	[RPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp){

		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);

	}
	/// <summary>
	/// The sign of the x scale (±3) records facing, which ATTACKK and the skill coroutines read.
	/// Left does not clear R, so both stay set until Thooi runs.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3 (-3, 3, 1);
		L = true;
		if (!hurt && !die && !chet) {
			tapCount++;
		}
	}
	public void Right(){
		transform.localScale = new Vector3 (3, 3, 1);
		R = true;
		if (!hurt && !die && !chet) {
			tapCount++;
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
	/// Allows one air jump; landing re-arms it through the ground check in Update.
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
	/// <summary>
	/// Because the call is buffered with AllBuffered, peers that connect later also receive it and
	/// spawn nhen.
	/// </summary>
	[RPC]
	void ATTACKK3(){
		Instantiate (nhen, po.transform.position, Quaternion.identity);
	}
	/// <summary>
	/// Nudges the character forward at a quarter of speed in the direction given by the x scale
	/// sign.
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
	/// While sk3 is active, Skill1 sends SKK1K instead and leaves sk1 unset. Unlike Skill2 and
	/// Skill3, it does not require ground.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk2 && !hoi) {
			t1 = 0;
			if (!sk3) {
				sk1 = true;
				GetComponent<NetworkView>().RPC("SK1K",RPCMode.AllBuffered);
			} else {
				GetComponent<NetworkView>().RPC("SKK1K",RPCMode.AllBuffered);
			}
		}

	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1 ());
	}
	/// <summary>
	/// Facing is read after the 0.3 s wait, so a turn during the delay changes which way the three
	/// chyKu copies face.
	/// </summary>
	IEnumerator SKK1(){
		
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (chyKu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
		GameObject BanC1 = (GameObject)Instantiate (chyKu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3 (t, BanC1.transform.localScale.y, 1);
		}
		GameObject BanC2 = (GameObject)Instantiate (chyKu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC2.transform.localScale.x;
			t = -t;
			BanC2.transform.localScale = new Vector3 (t, BanC2.transform.localScale.y, 1);
		}
	}
	[RPC]
	void SKK1K(){
		StartCoroutine (SKK1KK ());
	}
	IEnumerator SKK1KK(){
		yield return new WaitForSeconds (0.3f);
		Instantiate(bom,po.transform.position,Quaternion.identity);
	}
	/// <summary>
	/// Requires ground and no other active skill. It then resets t2 and has every peer spawn
	/// chymTo.
	/// </summary>
	public void Skill2(){
		if (!hurt && !sk1 && !sk3 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView>().RPC("SK2K",RPCMode.AllBuffered);
		}

	}
	[RPC]
	void SK2K(){
		StartCoroutine (SKK2());
	}
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (chymTo, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// sk3 is set only locally. Peers see it through the Aniim parameters and the ATTACKK3 calls it
	/// triggers.
	/// </summary>
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
			mybody.velocity = new Vector2 (0, jumpHigh);
		}

	}
	/// <summary>
	/// OnTriggerEnter2D calls this directly, so the sound plays only on the instance whose trigger
	/// fired.
	/// </summary>
	[RPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Each tag sets hurt plus hurt1 or hurt2. Knockback points away from the collider by comparing
	/// x. For "danh" and "da", Random.Range(1,9) returns 1..8, so one hit in eight sets die and
	/// launches at (±speed, jumpHigh). Other hits push at speed/2 and zero the vertical speed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			AudiDau();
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
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		// "box" sets die but changes no velocity.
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
	/// These run every physics step while overlapping, so the flags are set again right after
	/// Update clears them. "len" keeps pushing upward at twice jumpHigh.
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
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
	}
	/// <summary>
	/// Each contact's callback overwrites dinh, so touching a wall and another collider in the same
	/// step can leave it false.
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
