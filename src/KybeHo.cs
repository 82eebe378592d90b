/*
 * Runs one networked fighter. Each frame Update keeps x within -8.4 to 8.4, advances the skill
 * cooldowns and turns the held direction flags into velocity. It also counts down the attack,
 * skill and hurt states. The public methods only set flags or velocity, and Update applies their
 * lasting effects. Trigger and collision callbacks put the fighter into hurt states that drain mau
 * over time. The owning copy sends its flags to every copy through Aniim, and every copy
 * sends Mauu so the others resize the bar tagged "Mau".
 */
using UnityEngine;
using System.Collections;

public class KybeHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed ;
	public float jumpHigh ;
	// HuongDiChuyen
	bool R;
	bool L;

	// KhiNhanVatNhayLen
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	// BienCheckChanNV
	// Danh
	public bool att;
	// HetThoiGianDanh
	public float attTimer;
	// TimeDanh
	public float MaxAttTimer;

	//Ban
	public Transform ban;
	public GameObject daan;
	// SKILL
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Seconds since each skill last started; Skill1 to Skill3 reset them to 0 and Update counts
	/// them up.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;

	// Hurt
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	/// <summary>
	/// How long, in seconds, each hurt state lasts; ht1 and ht2 time it.
	/// </summary>
	public float hu1; 
	public float hu2;
	private float ht1;
	private float ht2;
	// Die
	public bool die;
	public bool chet;
	// Mau
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;

	GameObject plaa;
	public GameObject MMa;


	// lippen
	int c;
	float a;
	float b = 0.5f;
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	
	// Update này dùng để cho Nhân vật di chuyển ln trái, sang phải
	void Update () {
		// Nhân vật
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f),
		                                  transform.position.y, transform.position.z);
		// Cooldowns only advance once an object tagged "ene" exists; until then the search repeats
		// every frame.
		if(plaa == null){
			plaa = GameObject.FindGameObjectWithTag ("ene");
		}else{
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// Hồi skill
		if (hoi) {
			// This is added on top of the normal rate, so with the enemy present cooldowns run
			// three times as fast while hoi is set: 1 s of holding advances t1 by 3.
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		// Chet
		if (mau <= 0) {
			chet = true;
		}
		// Mau
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.Others);
		// Animation
		if (GetComponent<NetworkView> ().isMine) {
			// Animation
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All,
			                                  ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}



		// Kiem tra xem Nhan vat dang đung dat hat chua
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Dieu khien di chuyen
		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		// Nếu đang đứng đất thì:
		if (ground) {
			doubleJump = false;		// Ngăn ko cho nhảy 2 lần
		}

		// Attack
		if (att) {
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}
		// Long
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
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}
		// SKILL
		if (sk1) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1){
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}
		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 0.5f){
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if (sk3) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 3){
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		// Hurt, nguoi choi ne
		if (hurt1) {
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if(ht1 > hu1){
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
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// Runs on the receiving copy and uses that copy's own mau. For example, mau 75 of MauMax 100
	/// gives an x scale of 0.75, and zero or below gives an empty bar.
	/// </summary>
	[RPC]void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau/MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	[RPC]void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp){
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
	}
	/// <summary>
	/// Ignored during skills 2 and 3. The dash counter only grows while none of hurt, die or chet
	/// is set.
	/// </summary>
	public void Left (){
		if (!sk2 && !sk3) {
			// The sign of scale x is the facing that ATTACKK and SKK2 read.
			transform.localScale = new Vector3 (-4, 4, 1);
			L = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}
	public void Right(){
		if (!sk2 && !sk3) {	
			transform.localScale = new Vector3 (4, 4, 1);
			R = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}
	/// <summary>
	/// Clears both direction flags and stops horizontal motion at once.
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
	/// On the ground the first branch jumps and the second is skipped. In the air, one more jump is
	/// allowed until Update sees ground again.
	/// </summary>
	public void JuMp(){
		if (ground){
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Lunges at a quarter of speed in the facing direction (2.5 with speed 10); Update clears att
	/// after MaxAttTimer.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Skills exclude each other and cannot start while hurt or while hoi is set.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk3 && !sk2 && !hoi) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi) {
			t2 = 0;
			sk2 = true;
			// Every copy runs SK2K and spawns the projectile.
			GetComponent<NetworkView>().RPC("SK2K",RPCMode.All);
		}
	}
	[RPC]void SK2K(){
		StartCoroutine (SKK2());
	}
	/// <summary>
	/// After 0.3 s, spawns daan at ban and mirrors its x scale when this fighter faces left.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (daan, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1);
		}
	}
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi) {
			t3 = 0;
			sk3 = true;
		}
	}
	[RPC]void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Knockback points away from the collider's x and uses the current speed and jumpHigh, so
	/// during a skill both are 0 and there is no push.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<NetworkView> ().RPC("AudiDau",RPCMode.Others);
			hurt = true;
			hurt1 = true;
			// The integer Random.Range excludes 9, so values run from 1 to 8. That gives a 1 in 8
			// chance of a launch with die set; otherwise the fighter gets a flat push at half
			// speed.
			int e = Random.Range (1, 9);
			if(e == 1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}				
			}else{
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
			int f = Random.Range (1, 9);
			if(f == 1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}				
			}else{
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
		// box, bay and kik always set die. bay and kik also launch the fighter away, while box
		// leaves velocity alone.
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
				mybody.velocity = new Vector2(speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
	}
	/// <summary>
	/// Runs every physics step while overlapping, so these hazards keep renewing their hurt state;
	/// len throws the fighter up at twice jumpHigh on each step.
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
			mybody.velocity = new Vector2(0,jumpHigh*2);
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
	/// dinh blocks steering in Update while the fighter touches a wall in the air; any other
	/// contact reported in the same step clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		}else{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
