/*
 * Drives one networked 2D fighter whose input methods set flags and velocities, while Update
 * clamps x, checks ground, advances attack, skill, dash and hurt timers, drains health while hurt,
 * and broadcasts health-bar and animator state over RPC each frame. Skills 1 and 2 send buffered
 * RPCs that, after 0.3 seconds, spawn projectiles or dash on every peer, with a different variant
 * while skill 3 is active. Trigger and collision callbacks read other objects' tags to set hurt,
 * knockdown, knockback and wall-stick state that Update then consumes. Facing is the sign of
 * localScale.x, which the attack lunge, dashes and spawns read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ItachHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;

	/// <summary>
	/// Set by Left/Right and cleared only by Thooi; if both are true, R wins because its velocity
	/// is applied second.
	/// </summary>
	bool R;
	bool L;
	public bool ground;

	public bool doubleJump;
	public Transform ce;
	public LayerMask 	las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform ban;
	public GameObject kunai;

	public GameObject Mane;
	public GameObject Cau;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;

	/// <summary>
	/// Time since each skill was last used, reset in Skill1-3; Update advances them only once an
	/// "ene" object is found, and hoi adds twice deltaTime on top.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;

	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die, chet;

	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// c counts Left/Right presses, a is time since the first one, b is the window; two presses
	/// within 0.5 s trigger a dash.
	/// </summary>
	int c;
	float a;
	float b = 0.5f;

	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1=0;
		t2=0;
		t3=0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}

	// Update is called once per frame
	void Update () {
		// Keeps x within -8.4 to 8.4; y and z are untouched.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f,8.4f),transform.position.y ,transform.position.z);

		// The tag search repeats every frame until an "ene" object exists.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		if (hoi) {
			t1 += 2.0f*Time.deltaTime;
			t2 += 2.0f*Time.deltaTime;
			t3 += 2.0f*Time.deltaTime;
		}

		if (mau <= 0) {
			chet = true;
		}
		// Every instance sends Mauu each frame, but only the owner sends Aniim, so remote copies
		// animate from the owner's flags.
		GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
		if (GetComponent<NetworkView>().isMine) {
			GetComponent<NetworkView>().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		// Ground is updated after the broadcast, so Aniim carries the previous frame's value.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Held movement is blocked while hurt, stuck on a wall (dinh) or knocked down (die).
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

		// After one press, c returns to 0 once a exceeds 0.5 s; a second press before that sets
		// velocity once to 15 times speed in the held direction, e.g. speed 10 gives 150.
		if(c==1){
			a += Time.deltaTime;
			if(a>b){
				c=0;
				a=0;
			}
		}
		else if(c>=2){
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a=0;
			c=0;
		}


		// sk1 lasts 1.5 s and sk2 1 s; Skill1 and Skill2 each refuse while the other is active.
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
		
		// During the 10 s of sk3, speed is 5 and jumping is disabled; afterwards speed and
		// jumpHigh are set to the fixed values 10 and 12.
		if (sk3) {
			speed = 5;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10f) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}


		// hurt1 drains 1.5 health per second for hu1 seconds, e.g. hu1 = 2 removes 3; hurt2 drains
		// 2.5 per second for hu2. Both can run at once, and either one ending clears hurt and die.
		if (hurt1) {
			hoi=false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die=false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}

		if (hurt2) {
			hoi=false;
			mau -= 2.5f * Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die=false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	
	/// <summary>
	/// Bar width is health over maximum, e.g. 50/100 gives 0.5, and stays at 0 once health reaches
	/// 0 or below.
	/// </summary>
	[RPC]		void Mauu()
	{
		if(mau>0){
			MMa.transform.localScale = new Vector3(mau/MauMax,1,1);
		}else{
			MMa.transform.localScale = new Vector3(0,1,1);
		}
	}
	
	
	[RPC]
	
	void Aniim(bool gr, bool at, bool s1s, bool s2s,  bool s3s, bool hurtt, bool diee, bool hhoh, bool chett,float sp)
	{
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2",s2s );
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);

		myanim.SetFloat ("speed", sp);
	}

	/// <summary>
	/// Ignored during sk2 so a dash keeps its direction; a scale of -3 or 3 sets facing, and
	/// presses count toward a dash only while not hurt, down or dead.
	/// </summary>
	public void Left(){
		if (!sk2) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}

	}
	public void Right(){
		if (!sk2) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	} 
	
	/// <summary>
	/// Stops horizontal motion at once and releases both directions.
	/// </summary>
	public void Thooi(){
		R=false;
		L=false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	} 

	public void  HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}

	/// <summary>
	/// A grounded jump is free; one more is allowed in the air, and Update re-arms it on landing.
	/// </summary>
	public void JuMp(){

		if (ground) {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}

		if (!ground && !doubleJump) {
		
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump=true;	
		}
		
	}

	/// <summary>
	/// Lunges at a quarter of speed in the facing direction; Update clears att after MaxAttTimer.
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
	/// AllBuffered makes the RPC replay for players who connect later.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk2 && !hoi) {
			t1=0;
			sk1 = true;
			if(!sk3){
				GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
			}else
			{
				GetComponent<NetworkView>().RPC("SK1KK", RPCMode.AllBuffered);
			}
		}

	}
	[RPC]
	void SK1K(){
		StartCoroutine (SKK1 ());
	}
	/// <summary>
	/// Five kunai spawn at ban after the delay, each mirrored if the character faces left at that
	/// moment.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds(0.3f);
		GameObject BanC = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1);
		}
		GameObject BanC1 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3(t,BanC1.transform.localScale.y,1);
		}
		GameObject BanC2 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC2.transform.localScale.x;
			t = -t;
			BanC2.transform.localScale = new Vector3(t,BanC2.transform.localScale.y,1);
		}
		GameObject BanC3 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC3.transform.localScale.x;
			t = -t;
			BanC3.transform.localScale = new Vector3(t,BanC3.transform.localScale.y,1);
		}
		GameObject BanC4 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC4.transform.localScale.x;
			t = -t;
			BanC4.transform.localScale = new Vector3(t,BanC4.transform.localScale.y,1);
		}
	}
	[RPC]
	void SK1KK(){
		StartCoroutine (SKK1K ());
	}
	/// <summary>
	/// While sk3 is active a single Cau replaces the kunai volley.
	/// </summary>
	IEnumerator SKK1K(){
		yield return new WaitForSeconds(0.3f);
		GameObject BanC = Instantiate (Cau, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1);
		}

	}



	public void Skill2(){
		if (!hurt && !sk1 && !hoi) {
			t2=0;
			sk2=true;
			if(!sk3){
				GetComponent<NetworkView>().RPC ("SK2K", RPCMode.AllBuffered);
			}else
			{
				GetComponent<NetworkView>().RPC ("SK2KK", RPCMode.AllBuffered);
			}
		}
	}

	[RPC]
	void SK2K(){
		StartCoroutine (SKK2 ());
	}

	/// <summary>
	/// The sound plays at once on ce's AudioSource; after 0.3 s the body dashes at four times speed
	/// in the facing direction.
	/// </summary>
	IEnumerator SKK2(){
		ce.gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds (0.3f);
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed*4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed*4, mybody.velocity.y);
		}
	}


	[RPC]
	void SK2KK(){
		StartCoroutine (SKK2K ());
	}
	
	/// <summary>
	/// Mane spawns at the character's own position, not at ban.
	/// </summary>
	IEnumerator SKK2K(){
		yield return new WaitForSeconds(0.3f);
		GameObject BanC = Instantiate (Mane, transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1);
		}


		
	}


	/// <summary>
	/// No RPC is sent; other peers learn of sk3 only through Aniim and through which skill RPCs
	/// this instance chooses.
	/// </summary>
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi) {
			t3=0;
			sk3=true;
		}
		
	}





	/// <summary>
	/// OnTriggerEnter2D calls it directly, so there it plays only locally.
	/// </summary>
	[RPC]
	void AudiDau (){
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Random.Range(1,9) yields 1 to 8, so "danh" and "da" have a 1 in 8 chance of a knockdown
	/// launch away from the hitter; otherwise the push is half speed with no lift.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int e = Random.Range(1,9);
			if(e==1){
				die=true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed , jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			}else{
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
			int f = Random.Range(1,9);
			if(f==1){
				die=true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed*1, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed*1, jumpHigh);
				}
			}else{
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
		
		// A knockdown using the faster hurt2 drain, with no push.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die=true;
		}
		
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die=true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed , jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die=true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed , jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}
	/// <summary>
	/// Runs every physics step while overlapping, so hurt flags are re-set after their timers end
	/// and the drain continues until contact stops; "len" launches straight up at twice jump
	/// height.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die=true;
		}
		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die=true;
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
	/// Touching a wall while airborne sticks the character; a stay callback from any non-wall
	/// collider clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && ! ground) {
			dinh=true;		
		} else {
			dinh=false;
		}
		
	}

	/// <summary>
	/// Leaving a wall always releases the stick.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh=false;		
		} 
	}

}
