/*
 * Drives one fighter from input calls that only set flags, such as Left, Right, Thooi, JuMp,
 * ATTACKK, the Skill methods and HoiSkil. Update turns those flags into velocity, runs the attack,
 * skill and hurt timers, and drains health while hurt. Each skill sets its flag locally and sends
 * a buffered RPC, so every peer runs a coroutine that spawns its projectiles after a short delay.
 * Trigger and collision callbacks set the hurt, knockdown and wall flags and apply knockback.
 * Every frame the health bar is pushed to all peers, and the owning instance also pushes its
 * animator parameters.
 */
using UnityEngine;
using System.Collections;

public class SakuraJo : MonoBehaviour {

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

	public Transform an;
	public Transform an1;
	public Transform an2;
	public Transform an3;

	public GameObject daa;
	public GameObject DaM;
	public GameObject Xoay;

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
	/// Double-tap dash state: c counts direction presses, a is the time since the first press, and
	/// b is the 0.5 s window. A second press within the window makes c 2, and Update then applies
	/// 15 times speed for that frame.
	/// </summary>
	int c = 0;
	float a = 0;
	float b = 0.5f;
	// Use this for initialization
	void Start () {

		mau = MauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	// Update is called once per frame
	void Update () {

		// Keeps the character's x position between -8.4 and 8.4.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

		// t1 to t3 are reset by their Skill methods; while hoi is true they advance at three times
		// real time (1 plus 2).
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

		// chet is only ever set here, once health reaches zero, and nothing in this class clears
		// it.
		if(mau<=0)
		{
			chet = true;
		}

		//Dong bo mau
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);

		// Only the owning instance sends animator state, so remote copies mirror it instead of
		// using their own flags.
		if (GetComponent<NetworkView> ().isMine) {
			//dong bo Animtor
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi,chet, Mathf.Abs (mybody.velocity.x));
		}

		// Grounded means any collider in the las layers overlaps a circle of radius 0.1 at ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// Input is ignored while hurt, pinned to a wall (dinh) or knocked down (die); vertical
		// velocity is kept.
		if (hurt == false && dinh == false  && die==false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		// Landing re-arms the air jump.
		if (ground == true) {
			doubleJump = false;
		}

		// The attack flag lasts MaxAttTimer seconds and then clears itself.
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		//cham
		if (c == 1) {
			a += Time.deltaTime;

			// A single press that is not followed by a second one within b seconds expires, so a
			// later press starts a new count.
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

		//skil1
		if (sk1 == true) {
			// A skill roots the character by zeroing speed and jumpHigh for just over 1 s. It then
			// restores the fixed values 10 and 12, which replace any values set in the inspector.
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		//skil2
		if (sk2 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		//skil3
		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		//hurt1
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

		//hurt2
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

	//dong bo mau
	[RPC]
	void Mauu()
	{
		// The bar's x scale is the health fraction, so 30 of 100 gives 0.3; values at or below
		// zero show an empty bar.
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

	//dong bo Animator
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh,bool chett, float sp)
	{
		// These names must match the Animator controller's parameters.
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
	/// Facing is the sign of the x scale (3 or -3), and turning is blocked during skills 2 and 3.
	/// Presses made while hurt or down do not count toward a dash.
	/// </summary>
	public void Left ()
	{
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die==false && chet==false) {
				c += 1;
			}
		} 
	}

	public void Right()
	{
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false  && die==false  && chet==false) {
				c += 1;
			}
		} 
	}

	public void Thooi()
	{
		R = false;
		L = false;
		// Releasing a direction stops horizontal motion at once.
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil()
	{
		hoi = true;
	}

	public void ThoiHoi()
	{
		hoi = false;
	}

	public void JuMp()
	{
		// Only one branch can run per call, so a grounded jump never uses up the air jump.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}

	}

	public void ATTACKK()
	{
		att = true;
		// The lunge is a quarter of speed in the facing direction.
		if(transform.localScale.x>0)
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		else
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
	}

	public void Skill1()
	{
		// The skills exclude each other and cannot start while hurt or while hoi is held.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false) {
			t1 = 0;
			sk1 = true;
			GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.AllBuffered);
		}
	}

	[RPC]
	void SK1K()
	{
		StartCoroutine (SKK1 ());
	}

	IEnumerator SKK1()
	{
		yield return new WaitForSeconds (.2f);
		// Spawns after 0.2 s at the ground-check point ce.
		Instantiate (daa, ce.transform.position, Quaternion.identity);
	}

	public void Skill2()
	{
		if (hurt == false && sk3 == false && sk1 == false && hoi == false) {
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK2K()
	{
		StartCoroutine (SKK2 ());
	}
	IEnumerator SKK2()
	{
		// Four DaM spawns at an to an3, spaced 0.1 s apart, so the volley ends 0.5 s after the
		// RPC.
		yield return new WaitForSeconds (.2f);
		Instantiate (DaM, an.position, Quaternion.identity);
		yield return new WaitForSeconds (.1f);
		Instantiate (DaM, an1.position, Quaternion.identity);
		yield return new WaitForSeconds (.1f);
		Instantiate (DaM, an2.position, Quaternion.identity);
		yield return new WaitForSeconds (.1f);
		Instantiate (DaM, an3.position, Quaternion.identity);
	}

	public void Skill3()
	{
		if (hurt == false && sk1 == false && sk2 == false && hoi == false) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK3K()
	{
		StartCoroutine (SKK3 ());
	}
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds (.2f);
		GameObject BanC = (GameObject)Instantiate (Xoay, ce.transform.position, Quaternion.identity);

		// When facing left, the spawned object's x scale is mirrored.
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}

	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// Random.Range(1, 9) on ints returns 1 to 8, so a hit has a 1 in 8 chance to knock the
		// character down and launch it up and away. Otherwise it pushes the character back at half
		// speed. For example, a character at x = 2 hit from x = 1 moves in +x.
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;

			hurt1 = true;

			int i = Random.Range (1, 9);
			if (i == 1) {
				die = true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed,jumpHigh);
				}else{
					mybody.velocity = new Vector2 (-speed,jumpHigh);
				}
			} else {
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed/2,0);
				}else{
					mybody.velocity = new Vector2 (-speed/2,0);
				}
			}

		}
		// Same as danh, but without the hit sound.
		if (col.tag == "da") {
			hurt = true;

			hurt1 = true;
			int i = Random.Range (1, 9);
			if (i == 1) {
				die = true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed,jumpHigh);
				}else{
					mybody.velocity = new Vector2 (-speed,jumpHigh);
				}
			} else {
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed/2,0);
				}else{
					mybody.velocity = new Vector2 (-speed/2,0);
				}
			}
		}
		// Heavy drain with a push, but no knockdown.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed/2,0);
			}else{
				mybody.velocity = new Vector2 (-speed/2,0);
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
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
	}

	/// <summary>
	/// These hazards reapply their flags on every physics step of overlap, so drain and knockdown
	/// continue while inside them. len launches the character straight up at twice the jump height.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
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
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed/2,0);
			}else{
				mybody.velocity = new Vector2 (-speed/2,0);
			}
		}
	}

	void OnCollisionStay2D(Collision2D col)
	{
		// Touching a wall while airborne pins the character and blocks movement input; a stay with
		// any other collider clears the pin.
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}

	void OnCollisionExit2D(Collision2D col)
	{

		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
