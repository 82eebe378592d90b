/*
 * Runs a networked 2D fighter. Input methods such as Left, Right, Thooi, JuMp, ATTACKK, Skill1-3
 * and HoiSkil/ThoiHoi set flags and velocities, and Update advances the timers that later clear
 * those flags. Trigger and collision callbacks set hurt, die and dinh and push the body back,
 * while hurt1 and hurt2 drain mau until hu1 or hu2 seconds pass. Each frame Mauu is sent to all
 * peers to scale MMa. The owning instance also sends Aniim, so every copy's Animator shows the
 * same state. Holding hoi for over 2 s enters SS, which changes which skill RPCs and coroutines
 * run.
 */
using UnityEngine;
using System.Collections;

public class KilBeHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left or Right and cleared only by Thooi; while set, Update pushes the body at speed
	/// each frame.
	/// </summary>
	private bool R;
	private bool L;
	/// <summary>
	/// Recomputed every Update from a circle of radius 0.1 at ce on layers las.
	/// </summary>
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;
	public Transform bb;
	public Transform ca;
	public Transform ban;
	public GameObject kiem;
	public GameObject bom;
	public GameObject bomNho;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public float St;
	public float HetS;


	/// <summary>
	/// Each is zeroed when its skill fires. Update advances them by deltaTime only once plaa is
	/// found, and by a further 2 × deltaTime while hoi is set.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;


	/// <summary>
	/// hurt and die block movement. hurt1 drains 1.5 mau/s and hurt2 drains 2.5 mau/s, each on its
	/// own timer ht1 or ht2.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	private GameObject plaa;
	public GameObject MMa;

	/// <summary>
	/// c counts Left/Right taps and a times the gap; a second tap within b seconds triggers a dash.
	/// </summary>
	private int c;
	private float a;
	private float b = 0.5f;
	/// <summary>
	/// Snapshots taken in Start that restore speed and jumpHigh after the SS skill 3 lock.
	/// </summary>
	private float speedGoc;
	private float jumpHighGoc;
	// Use this for initialization
	void  Start ()
	{
		// Must run before any sk3 in SS overwrites speed and jumpHigh, or the snapshots would hold
		// the locked values.
		mau = MauMax;
		speedGoc = speed;
		jumpHighGoc = jumpHigh;


		t1 = 0f;
		t2 = 0f;
		t3 = 0f;

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	void Update(){
		// Keeps x within [-8.4, 8.4].
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// Searches by tag every frame until an "ene" object exists, so the skill timers stay
		// frozen until then.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {

			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}

		if (St > 2) {
			SS = true;
		}
		if (SS) {
			HetS += Time.deltaTime;
			// SS outlives 10 s if hoi or any skill is still active, and ends on the first frame
			// after that with none set.
			if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false) {
				SS = false;
				HetS = 0f;
			}
		}
		// Zeroing HetS while hoi keeps SS from expiring during charging. Zeroing St otherwise
		// means only an unbroken hold over 2 s enters SS.
		if (hoi) {
			HetS = 0f;
			St += Time.deltaTime;
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			St = 0f;
		}
		if (mau <= 0f) {
			chet = true;
		}
		// Sent by every instance each frame, not only the owner.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		if (GetComponent<NetworkView> ().isMine) {

			// Argument order must match the Aniim parameters. ground here is still last frame's
			// value, since it is recomputed below.
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
			
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// dinh stops walking into a wall while airborne.
		if (hurt == false && dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		// Landing re-arms the air jump used by JuMp.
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
		// Example with speed 4: two taps under 0.5 s apart reach this check with c = 2, setting x
		// velocity to ±60 for one frame; a single tap just expires after b.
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
		//sk1
		if (sk1 == true) {
			// sk1 and sk2 last 1.5 s; counters are zeroed while inactive so each use starts from
			// 0.
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		//sk3
		if (sk3 == true) {
			// Outside SS, skill 3 ends after 2 s.
			demSkil3 += Time.deltaTime;
			if (SS == false) {
				if (demSkil3 > 2f) {
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				// In super mode, skill 3 locks speed to 5 and jumpHigh to 0 for 10 s. When it ends
				// it restores the values the fighter had at Start.
				speed = 5;
				jumpHigh = 0;
				if (demSkil3 > 10f) {
					speed = speedGoc;
					jumpHigh = jumpHighGoc;
					demSkil3 = 0;
					sk3 = false;
				}
			}
		} else {
			demSkil3 = 0;
		}
		//khi bi giu player
		if (hurt1 == true) {
			// Being held cancels hoi every frame. With hu1 = 2, hurt1 drains 3 mau; hurt1 and
			// hurt2 together drain 4 mau/s.
			hoi = false;
			
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				// Expiry clears die and hurt together, whatever set them.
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
			// Example: mau 30 of MauMax 100 gives x scale 0.3; non-positive mau gives 0.
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1f, 1f);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1f, 1f);
		}
	}
	[RPC]
	void Aniim(bool gr, bool at,bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su){
		// Runs on every peer with the owner's values.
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
		myanim.SetBool ("SS", su);
	}

	public void Left(){
		// Ignored during sk2. The scale sign sets facing, which ATTACKK and the skill coroutines
		// read for direction.
		if (sk2 == false) {
			transform.localScale = new Vector3 (-3.4f, 3.4f, 1f);
			L = true;
			if (hurt == false && die == false && chet == false) {
				// Taps while hurt, die or chet do not count toward a dash.
				c++;
			}
		}
	}
	public void Right(){
		if (sk2 == false) {
			transform.localScale = new Vector3 (3.4f, 3.4f, 1f);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c++;
			}
		}
	}

	public void Thooi(){
		// Zeroes horizontal velocity at once, so releasing input stops the fighter.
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

	public void JuMp(){
		
		// On the ground only the first branch runs. In the air, one extra jump is allowed until
		// Update sees ground again.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		att = true;
		// Short lunge at a quarter of speed in the facing direction; Update clears att after
		// MaxAttTimer.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	public void Skill1(){
		// The normal path needs ground and no other skill or hoi. In SS it sets sk1 without the
		// dash RPC.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true ) {
			t1 = 0f;
			sk1 = true;
			if (SS == false) {
				GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.All);
			}
		}
		// Excludes the first branch, since that needs sk3 false. During the SS skill 3 lock it
		// fires SK11K regardless of ground, hurt or hoi.
		if (SS == true && sk3 == true) {
			t1 = 0f;
			sk1 = true;
			GetComponent<NetworkView> ().RPC ("SK11K", RPCMode.All);
		}
	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1K ());
	}
	IEnumerator SKK1K(){
		yield return new WaitForSeconds (0.2f);
		
		// Applied 0.2 s after the RPC on each peer: a dash at 4 × speed toward the facing side.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed * 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed * 4, mybody.velocity.y);
		}
	}
	[RPC]
	void SK11K(){
		StartCoroutine (SKK11K ());
	}
	IEnumerator SKK11K(){
		yield return new WaitForSeconds (0.2f);
		
		// Checked after the delay, so a hit in those 0.2 s cancels the spawn.
		if( die == false && hurt == false){

		GameObject BanC = (GameObject)Instantiate (bom, ban.transform.position, Quaternion.identity);
		// Mirrors the spawned object when the fighter faces left; the same pattern follows every
		// Instantiate below.
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1f);
		}
			}
	}
	public void Skill2(){
			// Picks SK2K or SK22K by SS; during the SS skill 3 lock the second branch only sets
			// sk2 with no RPC.
			if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
				t2 = 0f;
				sk2 = true;
				if (SS == false) {
					GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.All);
				} else {
					GetComponent<NetworkView> ().RPC ("SK22K", RPCMode.All);
				}
			}
			if (SS == true && sk3 == true) {
				t2 = 0f;
				sk2 = true;
			}
	}
	[RPC]
	void SK2K(){
		StartCoroutine (SKK2K ());
	}
	IEnumerator SKK2K(){
		yield return new WaitForSeconds (0.3f);
		
		// Four kiem spawn 0.3, 0.5, 0.7 and 0.9 s after the RPC, each at ca's position at that
		// moment.
		GameObject BanC = (GameObject)Instantiate (kiem, ca.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1f);
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC1 = (GameObject)Instantiate (kiem, ca.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3 (t, BanC1.transform.localScale.y, 1f);
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC2 = (GameObject)Instantiate (kiem, ca.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC2.transform.localScale.x;
			t = -t;
			BanC2.transform.localScale = new Vector3 (t, BanC2.transform.localScale.y, 1f);
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC3 = (GameObject)Instantiate (kiem, ca.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC3.transform.localScale.x;
			t = -t;
			BanC3.transform.localScale = new Vector3 (t, BanC3.transform.localScale.y, 1f);
		}
	}
	[RPC]
	void SK22K(){
		StartCoroutine (SKK22K ());
	}
	IEnumerator SKK22K(){
		yield return new WaitForSeconds (0.3f);
		
		// SS variant: a single bomNho at bb after 0.3 s.
		GameObject BanC = (GameObject)Instantiate (bomNho, bb.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1f);
		}
	}

	public void Skill3(){
		// Outside SS this starts the dash. The SS branch only sets sk3, which makes Update apply
		// the speed lock.
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false ) {
			t3 = 0f;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.All);

		}
		if (SS == true && ground == true) {
			t3 = 0f;
			sk3 = true;

		}
	}
	[RPC]
	void SK3K(){
		StartCoroutine (SKK3 ());
	}
	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.2f);

		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed * 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed * 4, mybody.velocity.y);
		}
	}
	[RPC]
	void SK3KK(){
		StartCoroutine (SKK3K ());
	}
	IEnumerator SKK3K(){
		yield return new WaitForSeconds (0.6f);
		
		// Waits 0.6 s, then dashes at 3 × speed toward the facing side.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed * 3, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed * 3, mybody.velocity.y);
		}
	}
	[RPC]
	void AudiDau(){
		// Plays on all peers; the owner sends it when hit by "danh".
		GetComponent<AudioSource> ().Play ();
	}

	//va cham
	void OnTriggerEnter2D(Collider2D col){
		// "danh" and "da": Random.Range(1, 9) yields 1-8, so 1 in 8 hits sets die and launches the
		// body away from col at (speed, jumpHigh); others push at speed/2 and zero vertical
		// velocity.
		if (col.tag == "danh") {
			if (GetComponent<NetworkView> ().isMine) {
				GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.All);
			}
			hurt = true;
			hurt1 = true;
			int e = Random.Range (1, 9);
			if (e == 1) {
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
			int g = Random.Range (1, 9);
			if (g == 1) {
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
		// "cau" drains at the hurt2 rate without die.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}

		}

		// "box" sets die without any knockback.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always set die and launch away, differing only in drain rate.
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
	/// Runs every frame of overlap, so flags cleared by the hurt timers are set again at once and
	/// draining goes on while touching.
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
			// "len" sets upward velocity to 2 × jumpHigh each overlapping frame.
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
		// With several contacts, whichever callback runs last in the frame decides dinh.
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
		
	}
	void OnCollisionExit2D(Collision2D col){
		// Leaving the wall clears dinh.
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
