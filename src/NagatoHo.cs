/*
 * Runs one networked fighter in a 2D arena: input methods set movement, jump, attack and skill
 * flags, and Update advances those flags with per-frame timers. Update then clears each flag when
 * its timer expires and drains health while a hurt state lasts. Trigger and collision callbacks
 * turn hits from tagged objects into hurt, knockdown and knockback. The owning peer sends its
 * state to all copies every frame through Aniim, and Mauu scales the health bar on every peer.
 * Skill methods set local state and send buffered RPCs, so each peer runs the same coroutines and
 * spawns its own copies of the skill effects.
 */
using UnityEngine;
using System.Collections;

public class NagatoHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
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
	public Transform dat;

	public GameObject khoii;
	public GameObject dau;
	public GameObject boo;
	public GameObject dann;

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

	/// <summary>
	/// hurt blocks steering and skills; hurt1 and hurt2 pick the drain rate and the duration limit
	/// (hu1 or hu2); ht1 and ht2 count time inside each.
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

	/// <summary>
	/// Set to the first object tagged "ene"; the skill counters t1 to t3 only advance once one
	/// exists.
	/// </summary>
	private GameObject plaa;

	public GameObject MMa;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	/// <summary>
	/// Dash state: c counts direction presses, a times the window since the first press, and b is
	/// that window in seconds.
	/// </summary>
	int c = 0;
	float a=0;
	float b=0.5f;
	// Update is called once per frame
	void Update () {
		// Keeps the fighter inside the arena: x is clamped to the range -8.4 to 8.4, and y and z
		// are left unchanged.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
	
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}



		// While hoi is set, the counters run three times as fast: 1x from the block above plus 2x
		// here.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}

		if (mau <= 0) {
			chet = true;
		}
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);

		// Only the owning peer sends its state, so remote copies animate from the owner's values
		// and not from their own.
		if (GetComponent<NetworkView>().isMine){
		GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}

		// Counts as grounded when a circle of radius 0.1 at ce overlaps any collider on the las
		// layers.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Being hurt, knocked down or stuck to a wall in the air (dinh) leaves the current
		// velocity alone instead of steering.
		if (hurt == false && dinh==false && die == false) {
			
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

		// A second press of Left or Right within b seconds makes c reach 2. For one frame the
		// fighter then moves at 15 times speed, for example 150 when speed is 10. After that frame
		// the counter resets.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L) {

				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {

				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		// Each skill freezes movement and jumping for its duration: 0.5s for skill 1, 1.5s for
		// skill 2, 3s for skill 3. When the time is up it writes back the fixed values 10 and 12,
		// whatever values speed and jumpHigh had before.
		if (sk1) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.5f) {
				speed = 10f;
				jumpHigh = 12f;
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
			if (demSkil2 > 1.5f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			speed = 0;
			jumpHigh = 0; 
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}


		// Damage is dealt over time. With hu1 = 2, the light hurt state drains about 1.5 × 2 = 3
		// health, then clears hurt and die together.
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
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett, float sp) {
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat("speed",sp);
	}

	public void Left(){
		// Facing and movement are locked while skill 2 or 3 runs; the sign of the x scale is the
		// facing that attacks and effects read.
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c = c + 1;
			}
		}
	}
	public void Right(){
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c = c + 1;
			}
		}
	}
	/// <summary>
	/// Releasing direction input clears both flags and stops horizontal motion, while keeping
	/// vertical velocity so jumps and falls go on.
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
	/// On the ground the first branch jumps. In the air, one extra jump is allowed until Update
	/// sees the ground again and clears doubleJump.
	/// </summary>
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if ( ground== false && doubleJump == false) { 
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	
	/// <summary>
	/// Marks the attack for MaxAttTimer seconds and lunges at a quarter of speed in the facing
	/// direction.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if(transform.localScale.x>0 ){

			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);

		}else{

			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}

	public void Skill1(){
		if (hurt == false && sk3 == false && sk2 == false && hoi == false) {
			t1 = 0;
			sk1 = true;
			GetComponent<NetworkView>().RPC("SK1K",RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1 ());
	}
	/// <summary>
	/// Runs on every peer: after 0.2s it spawns khoii at the fighter's x and the prefab's own y and
	/// z. After another 0.3s it spawns boo, mirrored when the fighter faces left.
	/// </summary>
	IEnumerator SKK1(){

		yield return new WaitForSeconds(0.2f);
		Instantiate(khoii,new Vector3(transform.position.x,khoii.transform.position.y,khoii.transform.position.z),Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		var BanC = Instantiate (boo, new Vector3 (transform.position.x, boo.transform.position.y, boo.transform.position.z), Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float wW = BanC.transform.localScale.x;
			wW = -wW;
			BanC.transform.localScale = new Vector3 (wW, BanC.transform.localScale.y, 1);
		}

	}

	public void Skill2(){
		if (hurt == false && sk3 == false && sk1 == false && hoi == false) {
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView>().RPC("SK2K",RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK2K(){
		StartCoroutine (SKK2 ());
	}
	/// <summary>
	/// After 0.2s it spawns dau at dat's x. After one more second it spawns three dann at ban, each
	/// one mirrored to match the facing.
	/// </summary>
	IEnumerator SKK2(){
		
		yield return new WaitForSeconds(0.2f);
		var BanC = Instantiate (dau, new Vector3 (dat.transform.position.x, dau.transform.position.y, dau.transform.position.z), Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float wW = BanC.transform.localScale.x;
			wW = -wW;
			BanC.transform.localScale = new Vector3 (wW, BanC.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(1f);

		var BanC1 = Instantiate (dann, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float wW = BanC1.transform.localScale.x;
			wW = -wW;
			BanC1.transform.localScale = new Vector3 (wW, BanC1.transform.localScale.y, 1);
		}

		var BanC2 = Instantiate (dann, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float wW = BanC2.transform.localScale.x;
			wW = -wW;
			BanC2.transform.localScale = new Vector3 (wW, BanC2.transform.localScale.y, 1);
		}

		var BanC3 = Instantiate (dann, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float wW = BanC3.transform.localScale.x;
			wW = -wW;
			BanC3.transform.localScale = new Vector3 (wW, BanC3.transform.localScale.y, 1);
		}

	}


	/// <summary>
	/// Sets only local skill state and timers; unlike the other two skills, it sends no RPC.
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
	/// Each tag picks a hurt level. A knockback pushes away from the hitter's x, at speed and
	/// jumpHigh on a knockdown, or at half speed and flat otherwise.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			if (GetComponent<NetworkView>().isMine) {
				GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			}
			hurt = true;
			hurt1 = true;
			// Random.Range with ints excludes the upper bound, so the value is 1 to 8 and a
			// knockdown happens one time in eight.
			int dd = Random.Range (1,9);
			if (dd == 1) {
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
			int dd = Random.Range (1,9);
			if (dd == 1) {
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
	/// These run every frame the overlap lasts, so the hurt state and its timer stay on until
	/// contact ends. While overlapping, "len" relaunches upward at twice jumpHigh.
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
			mybody.velocity = new Vector2 (0, jumpHigh*2);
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
	/// Sets dinh only while touching a wall and airborne. Any other contact clears it, as does
	/// leaving the wall.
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
