/*
 * Runs one networked 2D fighter. Public action methods set direction, jump, attack and skill
 * flags, and Update turns those flags into Rigidbody2D velocity while advancing the skill, hurt
 * and t1 to t3 timers. Collider callbacks set hurt, knockdown and wall flags from tags.
 * NetworkView RPCs push the health bar and animator state to peers and make each peer spawn skill
 * prefabs after short coroutine delays. While a skill runs, speed and jumpHigh are zeroed and then
 * reset to 10 and 12.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class KakasiJo : MonoBehaviour {
	//di chuyen binh thuong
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


	//attack thuong
	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	//skillll

	public Transform ba;
	public Transform dat;
	public Transform bb;


	public GameObject daCho;
	public GameObject Rong;
	public GameObject Xoay;
	public GameObject Set;

	//bien cho trong skilll
	//bien dem thoi gian skill

	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	//thoi gian cho cua skill
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;

	//bien cho hurtt thooi bay am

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



	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1=0;
		t2=0;
		t3=0;

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator>();

		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}


	//move
	//right, left 1 loc
	//2 loc dbclick


	private int c;
	private float a;
	private float b = 0.5f;

	// Update is called once per frame
	void Update () {
		//ko cho chay ra man hinh
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y , transform.position.z);

		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		


		// While hoi is on, each timer gains 3 seconds per real second: 1 above plus 2 here.
		if (hoi == true) {
			t1+=2*Time.deltaTime;
			t2+=2*Time.deltaTime;
			t3+=2*Time.deltaTime;

		}



		// Nothing in this class clears chet, so it stays true once health reaches 0.
		if (mau<=0) {
			
			chet = true;
		}

		GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);


		//cho nhan vat di chuyen
		if (GetComponent<NetworkView> ().isMine == true) {
			// Only the owning copy broadcasts animator state. The argument order must match
			// Aniim's parameters, and speed is sent as an absolute value.
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		ground = (bool)Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// Vertical velocity is kept. If both L and R are set, R wins because it is applied last.
		if (hurt == false && dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}

			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		if (ground == true) {

			doubleJump = false;

		}

		//attack
		if (att == true) {
			attTimer += Time.deltaTime;
			if ((attTimer) > (MaxAttTimer)) {
				attTimer = 0;
				att = false;
			}
		}





		// DOUBLE CLICK
		// danh dau 1 lan nhan vao, cong
		if (c == 1) {
			// If no second press comes within b seconds, the count and the timer reset.
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		}

		// Presses of either direction count together. The dash sets 15 times speed (150 at speed
		// 10), and the next Update overwrites it with ±speed while a direction is held.
		if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}

			if (R == true) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}


		//heo bao cho skill

		if (sk1 == true) {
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
		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// Drains 1.5 health per second for hu1 seconds, e.g. 3 points when hu1 is 2, and forces
		// hoi off every frame.
		if (hurt1 == true) {
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die=false;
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
				die=false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}

	}


	[RPC]
	void Mauu()
	{		
		if (mau > 0) {	
			// Bar width is the health fraction, e.g. mau 30 of MauMax 100 gives 0.3. Zero or
			// negative health shows an empty bar.
			MMa.transform.localScale = new Vector3 (mau/MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}	


	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
	{
		myanim.SetBool("ground", gr);
		myanim.SetBool("att", at);
		myanim.SetBool("skil1", s1s);
		myanim.SetBool("skil2", s2s);
		myanim.SetBool("skil3", s3s);
		myanim.SetBool("hurt", hurtt);
		myanim.SetBool("die", diee);
		myanim.SetBool("hoi", hhoh);
		myanim.SetBool("chet", chett);
		myanim.SetFloat("speed", sp);
	}



	
	public void Left(){
		
		// Ignored during sk2 or sk3 but not during sk1. A negative x scale faces left. Presses
		// made while hurt, die or chet still turn the character but don't count toward a dash.
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (-3.7f, 3.7f, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c += 1;
			}
		}
	}
	
	public void Right(){
		
	
		if (sk2 == false && sk3 == false) {
			transform.localScale = new Vector3 (3.7f, 3.7f, 1);
			R = true;
			
			if (hurt == false && die == false && chet == false) {
				c += 1;
			}
		}

	}
	
	public void Thooi(){
		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
		
	}

	public void HoiSkil(){
		hoi=true;

	}
	public void ThoiHoi(){
		
		hoi=false;

	}
	
	
	
	
	public void JuMp(){
		
		// A jump from the ground leaves doubleJump false, so one air jump remains. ground holds
		// the value from the last Update.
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
		// Lunges at a quarter of speed toward the facing side, e.g. 2.5 at speed 10. There is no
		// lunge during a skill, since speed is 0 then.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
		
	}
	
	
	
	//Skill
	public void Skill1(){

		// Allowed only when not hurt, with no other skill active and hoi off. It restarts t1 and
		// has every peer run SK1K.
		if (hurt == false) {
			if (sk3 == false) {
				if (sk2 == false) {
					if (hoi == false) {
						t1 = 0;
						sk1 = true;
						GetComponent<NetworkView>().RPC ("SK1K", RPCMode.All);
					}
				}
			}
		}
		
	}


	[RPC]

	void SK1K()
	{

		StartCoroutine (SKK1 ());

	}

	IEnumerator SKK1()
	{

		yield return new WaitForSeconds (0.1f);
		// After 0.1 s, spawns daCho at dat's x and y with the prefab's own z, mirrored when the
		// character faces left.
		GameObject BanC =  (GameObject)Instantiate (daCho, new Vector3 (dat.transform.position.x, dat.transform.position.y, daCho.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float x = BanC.transform.localScale.x;
			x = -x;
			BanC.transform.localScale = new Vector3 (x, BanC.transform.localScale.y, 1);
		}
	}



	public void Skill2(){
		if (hurt == false) {
			if (sk3 == false) {
				if (sk1 == false) {
					if (hoi == false) {
						t2 = 0;
						sk2 = true;// khoi hiem
						// AllBuffered, unlike SK1K's All, also replays this call to peers that
						// join later.
						GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);
					}
				}
			}
		}
	
	}

	[RPC]

	void SK2K()
	{

		StartCoroutine (SKK2 ());

	}

	IEnumerator SKK2()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject BanC = (GameObject)Instantiate (Rong, new Vector3 (bb.transform.position.x, bb.transform.position.y,Rong.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float x = BanC.transform.localScale.x;
			x = -x;
			BanC.transform.localScale = new Vector3 (x, BanC.transform.localScale.y, 1);
		}
	}
	
	public void Skill3(){
		if (hurt == false) {
			if (sk1 == false) {
				if (sk2 == false) {
					if (hoi == false) {
						t3 = 0;
						sk3 = true;
						GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
					}
				}
			}
		}
	
	}
	[RPC]

	void SK3K()
	{

		StartCoroutine (SKK3 ());

	}

	IEnumerator SKK3()
	{
		yield return new WaitForSeconds (0.2f);
		// Spawns Xoay, then moves the character straight to (0, 4), since a step of 100 reaches
		// any nearer target, then spawns Set at x 0. The steps span 0.6 s of the 3 s sk3 lock.
		Instantiate (Xoay, ba.transform.position, Quaternion.identity);


		yield return new WaitForSeconds (0.2f);
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (0, 4, transform.position.z), 100);

		yield return new WaitForSeconds (0.2f);
		Instantiate (Set, new Vector3(0,Set.transform.position.y,Set.transform.position.z), Quaternion.identity);
	}



	[RPC]
	void AudiDau()
	{
		// OnTriggerEnter2D calls this directly, so the sound plays only on this copy.
		GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter2D(Collider2D col){

		// An integer Range(1, 9) yields 1 to 8, so one hit in eight knocks the character down and
		// launches it away from the collider. Otherwise it is pushed away at half speed.
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int dd = UnityEngine.Random.Range (1, 9);
			if (dd == 1) {
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed , jumpHigh);
				}else{
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			} else {
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed /2, 0);
				}else{
					mybody.velocity = new Vector2 (-speed /2, 0);
				}
			}
		}

		if (col.tag == "da") {
			hurt= true;
			hurt1= true;
			int dd = UnityEngine.Random.Range (1, 9);
			if (dd == 1) {
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed , jumpHigh);
				}else{
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			} else {
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2 (speed /2, 0);
				}else{
					mybody.velocity = new Vector2 (-speed /2, 0);
				}
			}
		}

		if (col.tag == "cau") {
			hurt= true;
			hurt2= true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed /2, 0);
			}else{
				mybody.velocity = new Vector2 (-speed /2, 0);
			}
		}

		if (col.tag == "box") {
			hurt= true;
			hurt2= true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt= true;
			hurt1= true;
			die = true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed , jumpHigh);
			}else{
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt= true;
			hurt2= true;
			die = true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed , jumpHigh);
			}else{
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}

	} 

	/// <summary>
	/// Runs every physics step during an overlap, so these tags keep re-arming the hurt flags and
	/// the drain lasts at least as long as the overlap.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){

		if (col.tag == "box") {
			hurt= true;
			hurt2= true;
			die = true;
		}
		if (col.tag == "giu") {
			hurt= true;
			hurt1= true;
		}
		if (col.tag == "len") {
			hurt= true;
			hurt1= true;
			die=true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}

		if (col.tag == "cau") {
			hurt= true;
			hurt2= true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2 (speed /2, 0);
			}else{
				mybody.velocity = new Vector2 (-speed /2, 0);
			}
		}



	} 
	void OnCollisionStay2D(Collision2D col)
	{
		// A wall touched in the air sets dinh, and contact with any other object clears it. With
		// several contacts, the last callback of the step decides.
		if (col.gameObject.tag == "wall" ) {

			if(ground){
				dinh = false;

			}else{
				dinh = true;

			}
		}else{
			dinh = false;
		}


	} 



	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" ) {
			dinh = false;
		}
	} 
}
