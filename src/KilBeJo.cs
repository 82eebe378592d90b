/*
 * Runs a networked 2D fighter character. Public methods, called from input, set flags such as L,
 * R, att, sk1–sk3 and hoi. Update then moves the Rigidbody2D, runs the timers that clear those
 * flags, drains mau while a hurt state lasts, and sends the health bar and Animator state to peers
 * by RPC each frame. Skills go out as buffered RPCs whose coroutines push the body or spawn
 * prefabs after short delays, taking the facing from the sign of localScale.x. Trigger and
 * collision callbacks turn collider tags into hurt states, knockback and wall contact. Start must
 * run first, because it fetches mybody and myanim.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class KilBeJo : MonoBehaviour
{
	/// <summary>
	/// Left and Right set these flags, and only Thooi clears them. If both are set, R wins, because
	/// Update applies it second.
	/// </summary>
	private bool R;
	private bool L;

	private Rigidbody2D mybody;
	private Animator myanim;


	public float speed;
	public float jumpHigh;

	public bool ground;
	public bool doubleJump;

	/// <summary>
	/// Update sets ground when a circle of radius 0.1 around this point overlaps the las layers.
	/// </summary>
	public Transform ce;

	public LayerMask las;



	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	/// <summary>
	/// SS is set once St passes 2, which takes more than two seconds of unbroken hoi. It switches
	/// Skill1–Skill3 to their alternate forms and ends when HetS passes 10 while no skill and no
	/// hoi is active.
	/// </summary>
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
	/// Each skill call resets its own counter. The counters grow by deltaTime every frame, or three
	/// times as fast while hoi is set.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;

	public bool hurt;

	/// <summary>
	/// These are damage-over-time states: hurt1 drains 1.5 mau per second for hu1 seconds and hurt2
	/// drains 2.5 per second for hu2 seconds, timed by ht1 and ht2.
	/// </summary>
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;


	private float ht1;
	private float ht2;
	/// <summary>
	/// die marks a knockdown and is cleared when a hurt timer ends. chet is set once mau reaches 0
	/// and is never cleared in this class.
	/// </summary>
	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;
	public bool hoi;

	public bool dinh;

	private GameObject plaa;

	public GameObject MMa;

	/// <summary>
	/// Double-tap dash state, counted by Left and Right and consumed in Update.
	/// </summary>
	private int tapCount;
	private float tapTimer;
	private float tapWindow = 0.5f;



	void Start ()
	{
		mau = MauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}

	void Update ()
	{

		// Keeps the character's x position inside the range -8.4 to 8.4.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);



		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (St > 2) {
			SS = true;
		}

		if (SS) {
			HetS += Time.deltaTime;
			if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3) {
				SS = false;
				HetS = 0;
			}
		}

		// St is zeroed on every frame without hoi, so St only builds up while hoi is held
		// continuously. Zeroing HetS also keeps SS from ending during hoi.
		if (hoi) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			St = 0;
		}

		if (mau <= 0) {
			chet = true;
		}


		// Every copy of this object, owned or not, asks all peers to run Mauu on every frame.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
	
		// Only the owner broadcasts, so the remote copies mirror the owner's flags and horizontal
		// speed. ground is sent before it is recomputed below, so the value sent is the previous
		// frame's.
		if (GetComponent<NetworkView> ().isMine) {
		GetComponent<NetworkView> ().RPC("Aniim",RPCMode.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x),SS);
	}

		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);


		// Input-driven horizontal movement is skipped while hurt, pinned to a wall, or knocked
		// down.
		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		// Touching the ground re-arms the air jump.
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
		// A single tap expires after tapWindow. Example: Left at t=0 and Left again at t=0.3 gives
		// tapCount 2, and the next frame sets velocity.x to -15*speed for one frame. If the second
		// tap comes at t=0.6, the count has already been reset.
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

		// Skill 1 and skill 2 each stay active for 1.5 seconds.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}

		if (sk3) {
			
			demSkil3 += Time.deltaTime;

			// Normal skill 3 lasts 2 seconds. In the SS form it lasts 10 seconds, holding speed at
			// 5 and jumpHigh at 0, then writes speed 10 and jumpHigh 12, which replaces whatever
			// the Inspector set.
			if (!SS) {
				if (demSkil3 > 2) {
					demSkil3 = 0;
					sk3 = false;

				}
			} else {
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

		// Each frame of a hurt state cancels hoi. Example: hu1 = 2 drains about 3 mau. When either
		// timer ends, it clears the shared hurt and die flags even if the other state is still
		// running.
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
	private void Mauu(){
	if (mau > 0) {
			// Scales the bar's width by the remaining fraction, for example mau 30 of MauMax 100
			// gives 0.3, and flattens it to 0 at or below zero.
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);


		}
	}
	[RPC]
	private void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp,bool su){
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
		myanim.SetBool("SS",su);
		}


	//// left
	public void Left(){
		// Facing is locked while sk2 is active. The negative x scale is what the skills read as
		// facing left.
		if (!sk2) {
			transform.localScale = new Vector3 (-3.4f, 3.4f, 1);
			L = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}

	//// right
	public void Right(){
		if (!sk2) {
			transform.localScale = new Vector3 (3.4f, 3.4f, 1);
			R = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}

	public void Thooi(){
		R = false;
		L = false;
		// Stops horizontal motion at once but keeps vertical velocity.
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}

	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// Allows one extra jump in the air, which is re-armed only by Update seeing ground.
		if(!ground&& doubleJump == false){
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);

			doubleJump = true;

		}
	}


	//// attack
	public void ATTACKK(){

		att = true;

		// Gives a small lunge of speed/4 in the facing direction.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}

	//// Skill1

	public void Skill1(){
		// The normal form needs ground and no hurt, hoi or other skill. Under SS it only sets sk1
		// and the cooldown. While both SS and sk3 are set, it fires the bomb instead, with no
		// ground or hurt check.
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
			if (!SS) {
				// AllBuffered keeps the call so that peers who connect later also replay it.
				GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.AllBuffered);
			}
		}
		if (SS && sk3) {
			t1 = 0;
			sk1 = true;
			GetComponent<NetworkView> ().RPC ("SK11K", RPCMode.AllBuffered);
		}

	}
	[RPC]
	private void SK1K(){
		StartCoroutine (SKK1K ());
	}

	IEnumerator SKK1K(){

		yield return new WaitForSeconds (0.2f);

		// After 0.2 seconds, dashes at 4*speed in the current facing direction.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed*4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed*4, mybody.velocity.y);
		}
	}
	[RPC]
	private void SK11K(){
		StartCoroutine (SKK11K ());
	}

	IEnumerator SKK11K(){
		
		yield return new WaitForSeconds (0.2f);

		// No bomb is spawned if the character is knocked down or hurt when the delay ends. When
		// facing left, the clone's x scale is negated.
		if (!die && !hurt) {

			GameObject BanC = (GameObject)Instantiate (bom, ban.transform.position, Quaternion.identity);

			if (transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}
	}

	//// Skill2

	public void Skill2(){
		// The normal branch picks the sword volley, or the small bomb under SS. In the SS plus sk3
		// case it only sets sk2 and spawns nothing.
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
			if (!SS) {
				GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);
			} else {
				GetComponent<NetworkView> ().RPC ("SK22K", RPCMode.AllBuffered);
			}

		}
		if (SS && sk3) {
			t2 = 0;
			sk2 = true;
		}
	}
	[RPC]
	private void SK2K(){
		StartCoroutine (SKK2K ());
	}

	IEnumerator SKK2K(){

		// Spawns four kiem clones at ca, at 0.3, 0.5, 0.7 and 0.9 seconds. All of them fall within
		// sk2's 1.5 seconds, during which Left and Right cannot change the facing.
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate(kiem,ca.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) {
			float t1 = BanC.transform.localScale.x;
			t1 = -t1;
			BanC.transform.localScale = new Vector3 (t1, BanC.transform.localScale.y, 1);

		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC1 = (GameObject)Instantiate(kiem,ca.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) {
			float t1 = BanC1.transform.localScale.x;
			t1 = -t1;
			BanC1.transform.localScale = new Vector3 (t1, BanC1.transform.localScale.y, 1);

		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC2 = (GameObject)Instantiate(kiem,ca.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) {
			float t1 = BanC2.transform.localScale.x;
			t1 = -t1;
			BanC2.transform.localScale = new Vector3 (t1, BanC2.transform.localScale.y, 1);

		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC3= (GameObject)Instantiate(kiem,ca.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) {
			float t1 = BanC3.transform.localScale.x;
			t1 = -t1;
			BanC3.transform.localScale = new Vector3 (t1, BanC3.transform.localScale.y, 1);

		}
	}
	[RPC]
	private void SK22K(){
		StartCoroutine (SKK22K ());
	}

	IEnumerator SKK22K(){

		yield return new WaitForSeconds (0.3f);

		GameObject BanC = (GameObject)Instantiate(bomNho,bb.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) {
			float t1 = BanC.transform.localScale.x;
			t1 = -t1;
			BanC.transform.localScale = new Vector3 (t1, BanC.transform.localScale.y, 1);

		}
	}
	//// Skill3
	public void Skill3(){
		// The normal form has no ground check. Under SS, any grounded call restarts sk3, which is
		// the 10-second slowed state in Update, without sending an RPC.
		if (!hurt && !sk1 && !sk2 && !hoi && !SS) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
		}
		if (SS && ground) {
			t3 = 0;
			sk3 = true;
		}
	}
	[RPC]
	private void SK3K(){
		StartCoroutine (SKK3 ());
	}

	IEnumerator SKK3(){
		
		yield return new WaitForSeconds (0.2f);

		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed*4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed*4, mybody.velocity.y);
		}
	}
	[RPC]
	private void SK3KK(){
		StartCoroutine (SKK3K ());
	}

	IEnumerator SKK3K(){

		// After 0.6 seconds, pushes at 3*speed in the facing direction.
		yield return new WaitForSeconds (0.6f);

		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed*3, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed*3, mybody.velocity.y);
		}
	}

	[RPC]
	private void AudiDau(){
		GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter2D(Collider2D col){
	

		// Only the owner plays the hit sound, and it does so on all peers.
		if (col.tag == "danh") {
			if (GetComponent<NetworkView> ().isMine) {
				GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.All);
			}
			hurt = true;
			hurt1 = true;
			// Random.Range with int bounds returns 1 to 8, so one hit in eight knocks the
			// character down with a launch of (speed, jumpHigh) away from the collider. Otherwise
			// it gets a flat push of speed/2.
			int ss = Random.Range (1,9);
			if (ss == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed,jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed,jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2,0);
				} else {
					mybody.velocity = new Vector2 (-speed/2,0);
				}
			}
		}

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;

			int ss1 = Random.Range (1,9);
			if (ss1 == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed,jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed,jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2,0);
				} else {
					mybody.velocity = new Vector2 (-speed/2,0);
				}
			}
		}
		// cau uses the heavier hurt2 drain with only the small push. box sets a knockdown without
		// changing velocity.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2,0);
			} else {
				mybody.velocity = new Vector2 (-speed/2,0);
			}
		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		// bay and kik always knock the character down and launch it away from the collider.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
	}
	/// <summary>
	/// These re-apply on every physics step of overlap, so a hurt state that ends is set again at
	/// once and the drain lasts as long as the contact. len launches straight up at twice jumpHigh.
	/// </summary>
	void	OnTriggerStay2D(Collider2D col){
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
				mybody.velocity = new Vector2 (speed/2,0);
			} else {
				mybody.velocity = new Vector2 (-speed/2,0);
			}
		}
	}


	void OnCollisionStay2D (Collision2D col){
		// Every contact overwrites dinh, so a non-wall contact in the same step can clear it.
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}

	}
	void OnCollisionExit2D (Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}

	}
}
