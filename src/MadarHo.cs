/*
 * Drives one fighter. Update clamps its position, checks the ground, steers, runs a double-tap
 * dash, times attacks and skills, and drains health while hurt. The public input methods only set
 * flags or velocities that Update acts on later. Every frame the health bar RPC goes to all peers,
 * and the owning instance also broadcasts the animation flags so each copy's Animator matches.
 * Skill spawns are coroutines started by RPC on every peer, so each client creates its own effect
 * objects. Trigger and collision callbacks set hurt, die and wall flags that Update later times
 * out.
 */
using UnityEngine;
using System.Collections;

public class MadarHo : MonoBehaviour {
	Rigidbody2D mybody ;//RIgi
	Animator myanim;
	/// <summary>
	/// Skill2 and Skill3 overwrite this with 0 or 5, and their ends restore a fixed 10 (and
	/// jumpHigh a fixed 12), so an inspector value only lasts until the first such skill.
	/// </summary>
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;
	/// <summary>
	/// Refreshed every Update by an overlap circle of radius 0.1 at ce against las; JuMp and the
	/// wall check read it.
	/// </summary>
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;//dat

	public bool att;//tan cong
	public float attTimer;
	public float MaxAttTimer;

	public Transform doi;//vi tri skill cua skill 3
	public Transform ban;//vi tri phat skill cua sk2
	public GameObject CaLu;
	public GameObject ChemM;
	public GameObject Da;

	public bool sk1;//bien skill
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Elapsed time of each active skill; each is zeroed on every frame its flag is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Time since each skill was last used. The Skill methods reset these, and Update only advances
	/// them once an object tagged "ene" has been found.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;

	public bool hurt;//bien bi thuong
	public bool hurt1;
	public bool hurt2;
	/// <summary>
	/// Length in seconds of a hurt1 or hurt2 spell, counted by ht1 and ht2.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	/// <summary>
	/// Set once mau reaches 0 and never cleared in this class; while it is set, Left and Right stop
	/// counting toward a dash.
	/// </summary>
	public bool chet;
	//khai bao
	public float MauMax;
	public float mau;//mau
	public bool hoi;//butong
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	//khai bao

	int c;
	/// <summary>
	/// c counts direction presses for the double-tap dash, a times the window since the first
	/// press, and b is that window's length.
	/// </summary>
	float a;
	private float b = 0.5f;

	void Start () {
		mau = MauMax;
		t1 = 0;t2= 0;t3= 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag("Mau");

	}
	void Update () {
		
		// Keeps x within -8.4 to 8.4 whatever physics or a dash did.
		this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x,-8.4f,8.4f), this.transform.position.y,this.transform.position.z);
	
		// The cooldown counters only start running once an object tagged "ene" exists.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}

		// While hoi is on, the counters run 2x faster on top of the line above, so 3x in total
		// once plaa is found.
		if (hoi == true) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		if (mau <= 0f) {
			chet = true;
		}
		// Sent by every instance, not just the owner, so the bar is refreshed on all peers each
		// frame.
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);

		// Only the owner sends its flags and absolute horizontal speed, so remote copies play the
		// owner's animations.
		if (GetComponent<NetworkView>().isMine){
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position,0.1f,las);

		// Steering is held back while hurt, knocked down (die) or pinned against a wall in the air
		// (dinh). If both L and R are set, R wins because it is applied second.
		if (hurt == false && dinh == false && die == false) {
			if(L){
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground == true) {
			doubleJump = false;  
		} 
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;att = false;
			}
		}


		// Dash example: a first Left at time 0 makes c 1. A second press at 0.3s makes c 2, and
		// the next frame sets x velocity to -15*speed once and resets. If no second press comes
		// within b (0.5s), c returns to 0.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0; a = 0;
			}
		}
		else if (c >= 2) {
			if(L){
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		//Skill1
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
			}

		//Skill2
		if (sk2 == true) {
			// Freezes movement for 2 seconds. When sk3 is also on, the Skill3 block below sets
			// speed back to 5 in the same frame.
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				// The values restored depend on whether Skill3 is still running, so its slowed
				// state carries on.
				if (sk3 == false) {
					speed = 10;
					jumpHigh = 12f;
				} else {
					speed = 5;
					jumpHigh = 0;
				}
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
			}

		//Skill3
		if (sk3 == true) {
			// Skill3 slows the fighter to 5 and blocks jumping for 10 seconds.
			speed = 5;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10) {
				speed = 10;
				jumpHigh = 12f;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
			}
		//bi thuong 
		if (hurt1 == true) {
			hoi = false;
			// Example: hu1 = 2 drains about 3 health over the spell, and hurt2 with hu2 = 2 drains
			// about 5. Any heal-like hoi state is cancelled each frame.
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				// Ending either spell also clears die and hurt, even if the other spell is still
				// running.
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
		// Example: mau 30 with MauMax 100 scales the bar to 0.3 wide; anything at or below 0 shows
		// an empty bar.
		if(mau > 0){
			MMa.transform.localScale = new Vector3(mau /MauMax, 1f, 1f);
		}else MMa.transform.localScale = new Vector3(0f, 1f, 1f);
	}
	[RPC]
	void Aniim(bool gr,bool at, bool s1s, bool s2s, bool s3s,bool hurtt,bool diee, bool hhoh, bool chett, float sp){
		// Argument order must match the Aniim RPC call in Update.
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
	public void Left(){//Ve phia Ben trai
		// Ignored during Skill2. The sign of localScale.x is the facing that ATTACKK and the skill
		// spawns read.
		if (sk2 == false) {
			this.transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false){
				// Each press counts toward the double tap that Update turns into a dash.
				c++;
			}
		}
	}
	public void Right(){//Ve phia ben phai
		if (sk2 == false) {
			this.transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false){
				c++;
			}
		}
	}
	public void Thooi(){//Dung lai
		R = false;
		L = false;
		// Keeps vertical velocity so releasing a direction does not stop a fall or jump.
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil(){//Bat dau hoi
		hoi = true;
	}
	public void ThoiHoi(){//Ket thuc hoi
		hoi = false;
	}
	public void JuMp(){//Nhay
		// The first branch handles the ground jump; the second allows one more jump in the air
		// until ground is touched again.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){//Ham TAn Cong
		att = true;
		// Lunges a quarter of speed in the facing direction; Update clears att after MaxAttTimer.
		if (this.transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		}
		else mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
	}
	//skill Khai Bao
	//Skill1 Chem
	public void Skill1(){
		if (hurt == false && sk2 == false && hoi == false) {
			t1 = 0;
			sk1 = true;
			// The projectile only spawns while Skill3 is active; otherwise only sk1 is set for the
			// animation.
			if (sk3 == true) {
				GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.All);
			}
		}
	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1());
	}
	IEnumerator SKK1(){
		ATTACKK ();
		yield return new WaitForSeconds (0.3f);
		// Spawned 0.3s after the lunge at the fighter's position and mirrored when facing left.
		GameObject BanC = (GameObject)Instantiate (ChemM, this.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1f);
		}
	}
	//Skill2 Caloer
	public void Skill2(){
		if (hurt == false && sk1 == false && hoi == false) {
			t2 = 0;
			sk2 = true;
			if (sk3 == true) {
				GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.All);
			}
		}
	}
	[RPC]
	void SK2K(){
		StartCoroutine(SKK2());
	}
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		// Four CaLu shots come from ban at 0.2, 0.3, 0.4 and 0.5 seconds. Each one takes the
		// facing at its own spawn time.
		GameObject BanC = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1f);
		}
		yield return new WaitForSeconds (0.1f);
		GameObject BanC1 = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3 (t, BanC1.transform.localScale.y, 1f);
		}
		yield return new WaitForSeconds (0.1f);
		GameObject BanC2 = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC2.transform.localScale.x;
			t = -t;
			BanC2.transform.localScale = new Vector3 (t, BanC2.transform.localScale.y, 1f);
		}
		yield return new WaitForSeconds (0.1f);
		GameObject BanC3 = (GameObject)Instantiate (CaLu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC3.transform.localScale.x;
			t = -t;
			BanC3.transform.localScale = new Vector3 (t, BanC3.transform.localScale.y, 1f);
		}

	}
	//Skill3 Sack da
	public void Skill3(){
		if (hurt == false && sk1 == false && sk2 == false && hoi == false) {
			t3 = 0;
			sk3 = true;
			// Skill3 always sends its spawn to all peers, unlike Skill1 and Skill2.
			GetComponent <NetworkView>().RPC ("SK3K",RPCMode.All);
		}
	}
	[RPC]
	void SK3K(){
		StartCoroutine(SKK3());
	}
	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.2f);
		Instantiate (Da, doi.transform.position, Quaternion.identity);
	}

	[RPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	void OnTriggerEnter2D(Collider2D col){//Bi Thuong
		if (col.tag == "danh") {
			GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 = true;
			// Random.Range with ints excludes 9, so e is 1 to 8 and the knockdown launch happens
			// about 1 time in 8.
			int e = Random.Range (1, 9);
			if (e == 1) {
				die = true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else
					mybody.velocity = new Vector2 (-speed, jumpHigh);
			} else
			if (this.transform.position.x > col.transform.position.x) {
				// Pushed away from the hitter at half speed. Knockback scales with the current
				// speed, so while Skill2 holds speed at 0 there is none.
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else
				mybody.velocity = new Vector2 (-speed / 2, 0);
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int e = Random.Range (1, 9);
			if (e == 1) {
				die = true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else
					mybody.velocity = new Vector2 (-speed, jumpHigh);
			} else 
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else
				mybody.velocity = new Vector2 (-speed / 2, 0);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else
				mybody.velocity = new Vector2 (-speed / 2, 0);
		}
		// No knockback here; the stay callback below keeps reapplying the flags while touching.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else
				mybody.velocity = new Vector2 (-speed, jumpHigh);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else
				mybody.velocity = new Vector2 (-speed, jumpHigh);
		}
	}
	/// <summary>
	/// Runs every physics step while overlapping, so flags are set again and the drain continues
	/// for as long as contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){//Bi Thuong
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
			// Launches straight up at twice jumpHigh on each step inside, which is nothing while a
			// skill has jumpHigh at 0.
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else
				mybody.velocity = new Vector2 (-speed / 2, 0);
		}
	}
	void OnCollisionStay2D (Collision2D col)
	{
		// Any other contact's stay callback, or touching ground, sets dinh false again.
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else dinh = false;
	}
	void OnCollisionExit2D (Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
