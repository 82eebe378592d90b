/*
 * Drives a networked 2D side-scroller fighter: button handlers (Left, Right, Thooi, JuMp, ATTACKK,
 * Skill1-3, HoiSkil, ThoiHoi) only set flags or velocities, and Update turns those flags into
 * movement, timers and spawns each frame. Skill spawns and sounds go through NetworkView RPCs to
 * all peers, so every instance instantiates the same projectiles. The owning instance also
 * broadcasts its state flags each frame to drive the Animator everywhere. Trigger callbacks set
 * the hurt, hurt1, hurt2 and die flags, and Update drains mau while hurt1 or hurt2 is on, clearing
 * them when their own timers run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DedaraHo : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left and Right and cleared only by Thooi; if both are true, Update applies R last, so
	/// rightward movement wins.
	/// </summary>
	private bool R;
	private bool L;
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
	/// <summary>
	/// Elapsed time in the current hurt1 and hurt2 spells, compared against hu1 and hu2 in Update.
	/// </summary>
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Stays null until an object tagged "ene" exists; until then the t1, t2 and t3 counters do not
	/// advance.
	/// </summary>
	private GameObject plaa;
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
	/// <summary>
	/// Double-tap state: c counts Left/Right presses, a is time since the first press, and b is the
	/// window in seconds.
	/// </summary>
	int c;
	float a;
	float b = 0.5f;
	// Update is called once per frame
	void Update () {
		// Pins x to the range -8.4 to 8.4 each frame, whatever velocity was applied.
		transform.position = new Vector3 (Mathf.Clamp(transform.position.x,-8.4f,8.4f),transform.position.y,transform.position.z);
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// While hoi is on, the counters run 2x extra on top of the normal rate, so 3x in total
		// once plaa is found.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		// chet is never cleared in this class once mau reaches zero.
		if (mau <= 0) {
			chet = true;
		}
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		// Only the owning instance sends its flags, so every peer's Animator follows the owner's
		// state rather than its local copy.
		if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);//Check Ground
		// Horizontal input is ignored while hurt, stuck to a wall in the air (dinh) or in the die
		// state.
		if (hurt == false && dinh == false && die == false) {
			//Left
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			//Right
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		//Auto Reset Double Jump
		if (ground == true) {
			doubleJump = false;
		}
		//Atioan
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// One press opens a 0.5 s window; a second press inside it reaches the c >= 2 branch. With
		// speed 5, that branch sets x velocity to 75 for this frame, and the next Update sets it
		// back to plus or minus speed while the button is held.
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
		// sk1 and sk2 each stay on for 0.5 s after their skill starts; their counters are zeroed
		// whenever the flag is off.
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 0.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3 == true) {
			// Random.Range with ints excludes the upper bound, giving 1 to 9, so about one frame
			// in nine spawns nhen on all peers.
			int i = Random.Range (1, 10);
			if (i == 3) {
				GetComponent<NetworkView> ().RPC ("ATTACKK3", RPCMode.All);
			}
			// For the 7 s that sk3 lasts, gravity is off and y is forced to 0.5 every frame, then
			// gravityScale is set to 3.
			mybody.gravityScale = 0;
			transform.position = new Vector3 (transform.position.x, 0.5f, transform.position.z);
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 7f) {
				mybody.gravityScale = 3;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// Drains mau at 1.5 per second until ht1 passes hu1; with hu1 = 2 that removes about 3.
		// The hurt2 branch drains 2.5 per second against hu2. Each branch clears hurt and die when
		// it ends, even if the other is still running.
		if (hurt1 == true) {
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
		if (hurt2 == true) {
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
			// Shrinks the bar's x scale in proportion, for example mau 30 of MauMax 100 gives 0.3,
			// and holds it at 0 once mau is not positive.
			MMa.transform.localScale = new Vector3 (mau/MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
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

	public void Left(){
		// The sign of the x scale is the facing direction that ATTACKK and the skill coroutines
		// read.
		transform.localScale = new Vector3 (-3,3,1);
		L = true;
		if (hurt == false && die == false && chet == false) {
			c += 1;
		}
	}
	public void Right(){
		transform.localScale = new Vector3 (3, 3, 1);
		R = true;
		if (hurt == false && die == false && chet == false) {
			c+=1;
		}
	}
	public void Thooi(){
		R = false;
		L = false;
		// Zeroes only horizontal velocity so a jump or fall keeps going.
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	//JuMp
	public void JuMp(){
		// On the ground this jumps; in the air it allows one more jump, which Update re-arms once
		// ground is true again.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		//DoubleJump
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	[RPC]
	void ATTACKK3(){
		Instantiate (nhen, po.transform.position, Quaternion.identity);
	}
	//Attack
	public void ATTACKK(){
		att = true;
		// Gives a small lunge of speed/4 in the facing direction.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	public void Skill1(){
		if (hurt == false && sk2 == false && hoi == false) {
			// t1 is reset in both branches. While sk3 is active, the skill spawns one bom from po
			// instead of three chyKu from ban, and sk1 stays off.
			t1 = 0;
			if (sk3 == false) {
				sk1 = true;
				GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.All);
			} else {
				GetComponent<NetworkView> ().RPC ("SKK1K", RPCMode.All);
			}
		}
	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1());
	}
	IEnumerator SKK1(){
		// The 0.3 s delay runs on each peer after the RPC arrives; all three shots start at the
		// same point and are mirrored when facing left.
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (chyKu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y,1);
		}
		GameObject BanC1 = (GameObject)Instantiate (chyKu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC1.transform.localScale.x;
			a = -a;
			BanC1.transform.localScale = new Vector3 (a, BanC1.transform.localScale.y,1);
		}
		GameObject BanC2 = (GameObject)Instantiate (chyKu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float a = BanC2.transform.localScale.x;
			a = -a;
			BanC2.transform.localScale = new Vector3 (a, BanC2.transform.localScale.y,1);
		}
	}
	[RPC]
	void SKK1K(){
		StartCoroutine (SKK1KK());
	}
	IEnumerator SKK1KK(){
		yield return new WaitForSeconds (0.3f);
		Instantiate (bom, po.transform.position, Quaternion.identity);

	}
	//Skill2
	public void Skill2(){
		// Skill2 and Skill3 require being grounded with no other skill or hoi active; Skill3 is
		// not sent by RPC, and its effect is shared through the sk3 flag and the ATTACKK3 calls
		// from Update.
		if (hurt == false && sk1 == false && sk3 == false && hoi == false && ground == true) {
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.All);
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
			float a = BanC.transform.localScale.x;
			a = -a;
			BanC.transform.localScale = new Vector3 (a, BanC.transform.localScale.y,1);
		}
	}
	//Skill3
	public void Skill3(){
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
			t3 = 0;
			sk3 = true;
			// This upward velocity has little visible effect, because Update pins y to 0.5 while
			// sk3 is on.
			mybody.velocity = new Vector2 (0, jumpHigh);
		}
	}
	//AuDau
	[RPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	//Hurt
	void OnTriggerEnter2D(Collider2D col){
		// Bị đánh Đa Ra thường
		if (col.tag == "danh") {
			GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.All);
			hurt = true;
			hurt1 = true;
			// Range(1, 9) gives 1 to 8, so one hit in eight sets die and throws the fighter up and
			// away from the attacker; otherwise it only slides back at speed/2.
			int i = Random.Range (1, 9);
			if (i ==1) {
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
		// Bị đánh Đa Ra cấp 3
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int i = Random.Range (1, 9);
			if (i ==1) {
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
		// Bị đánh Đa Ra Heo
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		//Bị đánh Kunai
		if (col.tag == "box") {
			// Unlike the other tags, box leaves velocity unchanged.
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
	// Hai bên đánh
	void OnTriggerStay2D(Collider2D col){
		// Stay fires every physics step during overlap, so these flags are set again after the
		// hurt timers clear them, and the mau drain lasts as long as the contact.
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
			// Launches straight up at twice jumpHigh on every step of the overlap.
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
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
	void OnCollisionStay2D(Collision2D col){
		// dinh is set only when touching a wall in the air. A stay callback from any other
		// collider clears it, as does leaving the wall.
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
