/*
 * Drives one networked 2D fighter. The public input methods only set flags and velocities. Update
 * then advances the timers, applies walking and double-tap dashes, and ends attacks, skills and
 * hurt states. It also sends the health bar and animator state to other peers through NetworkView
 * RPCs. Skill projectiles are spawned by RPC coroutines after a short delay and mirrored to the
 * facing, which is the sign of localScale.x. Trigger and collision callbacks from tagged objects
 * set the hurt flags, knockback and wall state that Update reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasoriJo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed ;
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
	public Transform ban;
	public Transform dat;
	public Transform cau;
	public GameObject satV;
	public GameObject satDa;
	public GameObject pu;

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
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;

	public bool hoi;

	public bool dinh;
	GameObject plaa;

	public GameObject MMa;

	int c;
	/// <summary>
	/// Only b gets 0.5; a starts at 0. Together with c they detect a double tap: c counts direction
	/// presses and a times the gap after the first press.
	/// </summary>
	float a,b = 0.5f;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		
		t1 = 0;
		t2 = 0;
		t3 = 0;
		
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		// This overrides any Inspector value. Mauu scales the bar's x by mau / MauMax, so 30 of
		// 100 health gives a width of 0.3.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the fighter horizontally inside x from -8.4 to 8.4, whatever velocity was applied.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		
		// t1..t3 count seconds since Skill1..Skill3 last reset them. They are never capped, and
		// the skill methods do not compare them with max1..max3.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// St only grows while hoi is held, so power mode SS starts after more than 2 s of unbroken
		// charging.
		if (St > 2) {
			SS = true;
		} 
		
		// The hoi branch below resets HetS in the same frame, so SS ends only after more than 10 s
		// with no charging and no active skill.
		if (SS) {
			HetS += Time.deltaTime;
			if(HetS > 10 && !hoi && !sk1 && !sk2 && !sk3){
				SS = false;
				HetS = 0;
			}
		} 
	
		// Charging adds two extra deltaTime, so the timers run at triple speed: 1 s of charging
		// adds 3 s to each. Releasing zeroes St, so the 2 s for SS must be continuous.
		if ((hoi)) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			St = 0;
		}
		// Nothing in this class clears chet once it is set.
		if (mau <= 0) {
			chet = true;
		}

		// Mauu is sent to the other peers only; this instance never calls it for itself.
		GetComponent<NetworkView>().RPC ("Mauu", RPCMode.Others);

		// Only the owning instance sends animator state and applies it locally; the other copies
		// receive it through the Aniim RPC.
		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC ("Aniim", RPCMode.Others, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
			Aniim (ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
		}


		// This runs after the animator send, so animators get the previous frame's ground value,
		// while JuMp and the skills see this one.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		
		
		
		//di chuyen
		if (!hurt && !dinh && !die && !chet) {
			// Left and Right never clear each other's flag, so if both are set R wins because it
			// is applied last.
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
		
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		
		
		
		// One press sets c to 1 and a window of b = 0.5 s starts. A second press inside it makes c
		// 2, and the next frame sets a 15× speed dash. If no second press comes, a exceeds b and
		// the count is dropped.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			// The dash is not guarded by hurt or dinh. Its velocity lasts only until the next
			// frame's normal movement sets ±speed again.
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			} 
			a = 0;
			c = 0;
		}
		
		// Skill1 stays active for 1.5 s and skill2 for 1 s. The counter is zeroed whenever its
		// skill is inactive.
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
			if (demSkil2 > 1f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		
		// While skill3 runs, movement and jumping are frozen. When it ends after 1 s (2 s in power
		// mode), speed and jumpHigh are set to 10 and 12, replacing any Inspector values.
		if (sk3) {
			demSkil3 += Time.deltaTime;
			speed = 0;
			jumpHigh = 0;
			if(!SS){
				if (demSkil3 > 1f) {
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0;
					sk3 = false;
				}
			}else{
				if (demSkil3 > 2f) {
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0;
					sk3 = false;
					// Only the power-mode ending tells the other peers to pause the audio on ce,
					// which SKK3K started.
					GetComponent<NetworkView>().RPC ("AudiRoiTat", RPCMode.Others);
				}
			}
			
		} else {
			demSkil3 = 0;
		}
		
		//hurt
		
		//di thuong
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
		
		//nang
		
		if (hurt2) {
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
	
	void Mauu () {
		
		// mau can drop below zero from hurt drain, so the bar width is held at 0 rather than going
		// negative.
		if (mau > 0) {
			
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
			
		} else {

			MMa.transform.localScale = new Vector3 (0, 1, 1);

		}
	}


	/// <summary>
	/// The values are copied one-to-one into Animator parameters. sp is the absolute horizontal
	/// speed, so facing does not affect it.
	/// </summary>
	[RPC]
	void Aniim (bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su) {
		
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
	
	/// <summary>
	/// Ignored during skill2. A negative scale x faces left; ATTACKK and the spawn coroutines read
	/// that sign. Presses count toward a dash only when not hurt, knocked down or dead.
	/// </summary>
	public void Left () {
		if (!(sk2)) {
			transform.localScale = new Vector3 (-3f, 3f, 1);
			L = true;
			if (!(hurt) && !(die) && !(chet)) {
				c++;
			}
		}
		
	}
	
	public void Right () {
		if (!(sk2)) {
			transform.localScale = new Vector3 (3f, 3f, 1);
			R = true;
			if (!(hurt) && !(die) && !(chet)) {
				c++;
			}
		}
		
	}
	
	/// <summary>
	/// This stops horizontal motion at once and clears both direction flags; vertical velocity is
	/// kept.
	/// </summary>
	public void Thooi () {
		
		R = false;
		L = false;
		
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
		
		
	}
	
	public void HoiSkil () {
		
		hoi = true;
		
	}
	
	public void ThoiHoi () {
		hoi = false;
	}
	
	
	
	/// <summary>
	/// On the ground the first branch jumps and the second is skipped, because both read the same
	/// ground value. In the air, one extra jump is allowed until ground is detected again.
	/// </summary>
	public void JuMp() {
		if (chet) return;
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
		
	}
	
	
	/// <summary>
	/// Outside power mode an attack stops horizontal motion. In SS it drifts forward at a quarter
	/// of speed in the facing direction, for example 2.5 when speed is 10.
	/// </summary>
	public void ATTACKK () {
		if (chet) return;
		att = true;
		if (!SS) {
			mybody.velocity = new Vector2 (0, mybody.velocity.y);
		} else {
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
			}
		}

	}
	
	
	/// <summary>
	/// Needs ground and none of hurt, chet, hoi, sk2 or sk3. t1 is reset to start its count again.
	/// </summary>
	public void Skill1 () {
		
		if (!hurt && !chet && !sk3 && !sk2 && !hoi) {
			if (ground) {
				t1 = 0;
				sk1 = true;
				
			}
			
		}
	}
	
	
	/// <summary>
	/// RPCMode.All runs SK2K on this peer as well, and the projectile is spawned only outside power
	/// mode.
	/// </summary>
	public void Skill2 () {
		
		
		
		if (!hurt && !chet && !sk3 && !sk1 && !hoi) {
			if (ground) {
				t2 = 0;
				sk2 = true;
				if(!SS){
				GetComponent<NetworkView>().RPC ("SK2K", RPCMode.All);
				}
					
			}
		}
		
	}

	[RPC]
	void SK2K () {

		StartCoroutine (SKK2 ());
		
	}

	/// <summary>
	/// The facing is read when the projectile spawns, 0.2 s after the cast, not when the skill was
	/// cast.
	/// </summary>
	IEnumerator SKK2 () {

		yield return new WaitForSeconds (0.2f);
		
		GameObject BanC = (GameObject)Instantiate (satV, cau.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t,BanC.transform.localScale.y,1);
				
		}
	}
	
	/// <summary>
	/// The normal cast requires SS to be off and the power cast requires it on, so at most one
	/// branch fires per call.
	/// </summary>
	public void Skill3 () {
		if (!hurt && !chet && !sk1 && !sk2 && !hoi && !SS) {
			if (ground) {
				t3 = 0;
				sk3 = true;
				GetComponent<NetworkView>().RPC ("SK3K", RPCMode.All);
				
			}
		}
		// In power mode only ground and death are checked; hurt, charging and other skills do not
		// block skill3.
		if (SS && !chet) {
			if (ground) {
				t3 = 0;
				sk3 = true;
				GetComponent<NetworkView>().RPC ("SK3KK", RPCMode.All);
				
			}
		}

	}
	[RPC]
	void SK3K () {
		
		StartCoroutine (SKK3 ());
		
	}
	
	/// <summary>
	/// Spawns one satDa at dat 0.2 s after the cast, mirrored for a left-facing fighter.
	/// </summary>
	IEnumerator SKK3 () {
		
		yield return new WaitForSeconds (0.2f);
		
		GameObject BanC = (GameObject)Instantiate (satDa, dat.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t,BanC.transform.localScale.y,1);
			
		}
	}

	[RPC]
	void SK3KK () {

		StartCoroutine (SKK3K ());
		
	}
	
	/// <summary>
	/// Starts the audio on ce on the other peers, then spawns pu at ban six times, 0.2 s apart,
	/// about 1.2 s in all. Each one reads the facing at the moment it spawns.
	/// </summary>
	IEnumerator SKK3K () {
		yield return new WaitForSeconds (0.2f);
		GetComponent<NetworkView>().RPC ("AudiRoiBat", RPCMode.Others);
		GameObject BanC = (GameObject)Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t,BanC.transform.localScale.y,1);
			
		}
		yield return new WaitForSeconds (0.2f);
		GameObject BanC1 = (GameObject)Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3 (t,BanC1.transform.localScale.y,1);
			
		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC2 = (GameObject)Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC2.transform.localScale.x;
			t = -t;
			BanC2.transform.localScale = new Vector3 (t,BanC2.transform.localScale.y,1);
			
		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC3 = (GameObject)Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC3.transform.localScale.x;
			t = -t;
			BanC3.transform.localScale = new Vector3 (t,BanC3.transform.localScale.y,1);
			
		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC4 = (GameObject)Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC4.transform.localScale.x;
			t = -t;
			BanC4.transform.localScale = new Vector3 (t,BanC4.transform.localScale.y,1);
			
		}

		yield return new WaitForSeconds (0.2f);
		GameObject BanC5 = (GameObject)Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0){
			float t = BanC5.transform.localScale.x;
			t = -t;
			BanC5.transform.localScale = new Vector3 (t,BanC5.transform.localScale.y,1);
			
		}
	}

	/// <summary>
	/// These three RPCs control sound only: the first plays and the second pauses ce's AudioSource,
	/// and the third plays the fighter's own AudioSource on a hit.
	/// </summary>
	[RPC]
	void AudiRoiBat () {

		ce.GetComponent <AudioSource> ().Play ();
	}

	[RPC]
	void AudiRoiTat () {
		
		ce.GetComponent <AudioSource> ().Pause ();
	}

	[RPC]
	void AudiDau () {
		
		GetComponent <AudioSource> ().Play ();
	}
	/// <summary>
	/// For danh and da, Random.Range(1,9) yields 1 to 8, so a knockdown launch has a 1-in-8 chance.
	/// Otherwise the fighter is pushed at half speed with vertical velocity zeroed. Away means the
	/// side of the collider's x position, and equal x pushes left. Only danh plays the hit sound.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		//danh
		
		if (col.tag == "danh") {

			GetComponent<NetworkView>().RPC ("AudiDau", RPCMode.Others);

			hurt = true;
			hurt1 = true;
			int x = Random.Range(1,9);
			if (x == 1) {
				die = true;
				
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed, jumpHigh);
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
			int x = Random.Range(1,9);
			if (x == 1) {
				die = true;
				
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
				
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
				
			}
			
		}
		
		if (col.tag == "cau") {
			
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			
		}

		// A box hit sets heavy hurt and knockdown without changing velocity.
		if (col.tag == "box") {
			
			hurt = true;
			hurt2 = true;
			die = true;
			
		}
		
		
		// bay and kik always launch the fighter; bay starts a light hurt and kik a heavy one.
		if (col.tag == "bay") {
			
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}

		}
		
		if (col.tag == "kik") {
			
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		
	
		
	}
	
	
	
	/// <summary>
	/// These run on every physics step of the overlap, so the hurt flags keep being set and each
	/// hurt timer restarts after it expires. len throws the fighter straight up at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
		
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
			mybody.velocity = new Vector2(0, jumpHigh*2);
		}
		
		
		if (col.tag == "cau") {
			
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			
		}
		
		
		
	}
	
	/// <summary>
	/// dinh is set only while touching a wall in the air, and it blocks normal walking in Update.
	/// Each contact's callback overwrites it, so with several contacts the last one processed
	/// decides.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		
		if (col.gameObject.tag =="wall"&&!ground) {
			
			dinh = true;
		} else {
			
			dinh = false;
		}
		
	}
	
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
		
	}
	
}
