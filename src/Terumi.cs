/*
 * Drives the fighter each frame from flags that the public input methods set. Update advances the
 * skill cooldown counters, pushes state to the Animator, checks ground and applies held movement,
 * then runs the attack, dash, skill-lock and hurt timers in that order. Input methods such as
 * Left, JuMp or Skill1 only flip flags or set velocity once, and the timed effects and their
 * resets happen later in Update. Trigger and collision callbacks set the hurt, die and dinh flags
 * and knock the body back, and those flags block movement until their timers clear them.
 */
using UnityEngine;
using System.Collections;

public class Terumi : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;

	public float speed;
	public float jumpHigh;

	/// <summary>
	/// Held direction flags: Left and Right set them, and only Thooi clears both.
	/// </summary>
	bool R,L;

	public bool ground;
	public bool doubleJump;

	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public GameObject nham;
	public GameObject dung;

	public bool sk1,
				sk2,
				sk3;

	public float demSkil1,demSkil2,demSkil3;
	/// <summary>
	/// Cooldown counters that are compared against max1..max3; each skill resets its own counter to
	/// zero when it starts.
	/// </summary>
	public float t1,
				 t2,
				 t3;
	public float max1,max2,max3;

	public bool hurt,hurt1,hurt2;
	public float hu1,hu2;
	private float ht1,ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// c counts direction presses for the dash, a is the window timer, and b is its 0.5 s limit.
	/// </summary>
	int c;
	float a,b=0.5f;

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
		// While hoi is set, the counters rise three times as fast: one second adds 3 instead of 1.
		if(hoi){
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		if(HealthPla.Mau < 0){
			chet = true;
		}
		// Aniim runs before the ground check below, so the Animator sees the previous frame's
		// ground value.
		Aniim ();
		// Grounded when any collider on las overlaps a 0.1-unit circle at ce; this also re-arms
		// the double jump further down.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las); // check jump
		if (!hurt&&!dinh&&!die) {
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
		// attack
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// The first press opens a 0.5 s window, and if no second press arrives, c and a return to
		// zero. A second press makes c 2, and the next frame applies a one-frame burst of 15 times
		// speed, for example 150 when speed is 10.
		if(c==1){
			a = a + Time.deltaTime;
			if(a>b){
				c = 0;
				a=0;
			}
		}
		else if(c==2){
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		// Each skill locks movement and jumping by zeroing speed and jumpHigh. Once its timer
		// passes 2 s for skill 1 or 1 s for skills 2 and 3, it restores them to the fixed values
		// 10 and 12, not to their inspector values.
		if(sk1){
			speed=0;
			jumpHigh = 0;
			demSkil1 = demSkil1 + Time.deltaTime;
			if(demSkil1>2){
				speed= 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 =false;
			}
		}else{
			demSkil1 = 0;
		}
		if(sk2){
			speed=0;
			jumpHigh = 0;
			demSkil2 = demSkil2 + Time.deltaTime;
			if(demSkil2>1){
				speed=10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 =false;
			}
		}else{
			demSkil2 = 0;
		}
		if(sk3){
			speed=0;
			jumpHigh = 0;
			demSkil3 = demSkil3 + Time.deltaTime;
			if(demSkil3>1){
				speed=10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 =false;
			}
		}else{
			demSkil3 = 0;
		}
		// The hurt timers also cancel hoi. When ht1 passes hu1, clearing hurt and die together
		// gives movement back.
		if(hurt1){
			hoi = false;
			HealthPla.TruMau();
			ht1 = ht1 + Time.deltaTime;
			if(ht1>hu1){
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if(hurt2){
			hoi = false;
			HealthPla.TruNhiuMau();
			ht2 = ht2 + Time.deltaTime;
			if(ht2>hu2){
				die = false;
				ht2 = 0;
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
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}
	public void Left(){
		// Turning is ignored during skills 2 and 3. The sign of the scale is what ATTACKK and SKK2
		// read as facing.
		if (!sk2 && !sk3) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if(!hurt && !die && !chet){
				c = c+1;
			}
		}
	}
	public void Right(){
		if (!sk2 && !sk3) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if(!hurt && !die && !chet){
				c = c+1;
			}
		}
	}
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	//Hoi
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	//jump
	public void JuMp(){
		// On ground the first branch jumps. In the air a second jump is allowed once, and
		// doubleJump stays set until Update sees ground again.
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	//attack
	public void ATTACKK(){
		att = true;
		// Lunges at a quarter of speed toward the facing side; att then stays true until attTimer
		// passes MaxAttTimer.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	// skill1
	public void Skill1(){
		// A skill starts only on ground, outside hurt and hoi, and while no other skill is
		// running; starting it zeroes its cooldown counter.
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1=0;
			sk1 = true;
		}
	}
	// skill2
	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2=0;
			sk2 = true;
			StartCoroutine (SKK2());
		}
	}
	IEnumerator SKK2(){
		// The nham instance appears 0.2 s after the press, at ce's x but with the prefab's own y
		// and z, and is mirrored when the fighter faces left.
		yield return new WaitForSeconds (0.2f);
		GameObject BanC = Instantiate (nham, new Vector3(ce.transform.position.x,nham.transform.position.y,nham.transform.position.z), Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t,BanC.transform.localScale.y,1);
		}
	}

	// skill3
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3=0;
			sk3 = true;
			StartCoroutine (SKK3());
		}
	}
	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.2f);
		// Spawns dung at ce's x using nham's y and z, without mirroring.
		Instantiate (dung, new Vector3(ce.transform.position.x,nham.transform.position.y,nham.transform.position.z), Quaternion.identity);
	}

	// hu
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// Random.Range with int bounds excludes the upper one, so a is 1 to 8 and the launch
			// case has a 1-in-8 chance. Otherwise the body slides away at half speed with no
			// vertical velocity. Both push away from the collider's x and use the current speed,
			// which is 0 while a skill runs.
			int a = Random.Range (1, 9);
			if(a==1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				}
				else{
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if(a==1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				}
				else{
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if(a==1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				}
				else{
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		// box, bay and kik always set die, and box applies no knockback.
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
			}
			else{
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// Stay callbacks repeat every physics step while overlapping, so len keeps launching
		// upward at twice jumpHigh and cau rerolls on each step.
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
			int a = Random.Range (1, 9);
			if(a==1){
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else{
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				}
				else{
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col){
		// While set, dinh blocks horizontal input against a wall in the air; it clears on any
		// grounded or non-wall contact, or on leaving the wall.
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
