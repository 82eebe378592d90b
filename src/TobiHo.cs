/*
 * Drives one networked fighter. Input methods such as Left, Right, JuMp and Skill1 to Skill3 only
 * set flags or velocities, and Update turns those flags into steering, dashes, skill timing and
 * health drain each frame. Skill effects, hit sounds, bar width and animator state go out as
 * buffered NetworkView RPCs to all peers, so every copy runs the same coroutines. Trigger and
 * collision callbacks set hurt, die and dinh, which Update reads to block steering until the hurt
 * timers run out.
 */
using UnityEngine;
using System.Collections;

public class TobiHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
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
	public Transform ba;
	public Transform dat;
	public Transform cc;
	public GameObject luaC;
	public GameObject bua;
	public GameObject nen;
	public GameObject xoayy;
	public GameObject Dapda ;
	public bool  sk1;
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
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;

	public bool hoi;
	public bool dinh ;

	GameObject plaa;

	public GameObject MMa;

	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag("Mau");
	}
		
	// Update is called once per frame
	void Update () {
		// Keeps x inside the arena: 9 becomes 8.4 and -10 becomes -8.4.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

		// Skill timers t1 to t3 stay still until an object tagged "ene" is found and stored in
		// plaa.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		
		}


		// While hoi is set the timers gain 2 extra per second, 3 in all, so a 6 second count takes
		// 2 seconds.
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;

		}

		if (mau <= 0) {
			chet = true;
		}



		// Every instance, owned or not, rescales the bar on all peers each frame.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);

	// Only the owner broadcasts animation flags, so remote copies follow it; the ground value sent
	// here is last frame's, because the overlap test runs below.
	if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC("Aniim",RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die,hoi,chet,Mathf.Abs(mybody.velocity.x));
	}

		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
	


	// Steering is skipped while hurt, die or dinh is set, so knockback is not overwritten; with
	// both L and R set, R wins because it is applied last.
	if(hurt==false && dinh == false && die == false ){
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
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		if (tapCount == 1) {	
			tapTimer+=Time.deltaTime;
			if(tapTimer > tapWindow){ 
				tapCount =0;
				tapTimer=0;}
			
		}
		// Two counted presses within 0.5 seconds set fifteen times speed in the held direction,
		// 150 with speed 10; next frame's steering brings it back to speed while the key is held.
		if(tapCount >= 2){
				if (L == true) {
						mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
				}
				if (R == true) {
						mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
				}	
			tapTimer=0;
			tapCount = 0;
		}


		// Roots the fighter for 0.5 seconds, then sets speed and jumpHigh to 10 and 12 whatever
		// they were before.
		if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil1+=Time.deltaTime;
			if(demSkil1 > 0.5f){
				speed = 10;
				jumpHigh = 12;
				demSkil1=0;
				sk1 = false;
			}
		} else {
			demSkil1 =0;
		}

		// For 2.5 seconds each frame has a 1 in 14 chance (Random.Range gives 1 to 14) to spawn
		// bua on all peers, so the spawn count grows with frame rate.
		if (sk2 == true) {
			int x = Random.Range (1, 15);
			if(x==2){
				GetComponent<NetworkView>().RPC("Attack2", RPCMode.AllBuffered);}

			demSkil2 += Time.deltaTime;
			if(demSkil2 > 2.5f){
				demSkil2=0;			
				sk2=false;	
			}
		}	 else{
			demSkil2 =0;}



		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil3+=Time.deltaTime;
			if(demSkil3 > 1.5f){
				speed = 10;
				jumpHigh = 12;
				demSkil3=0;
				sk3 = false;
			}
		} else {
			demSkil3 =0;
		}

	

		// Drains 1.5 health per second and cancels hoi; with hu1 at 2 a hit costs about 3. Expiry
		// also clears hurt and die, even if hurt2 is still running.
		if (hurt1 == true) {
			hoi=false;
			 mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			
			if(ht1 > hu1){
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1=false;	

			}
		}
		// Faster drain of 2.5 per second over hu2; both drains add up when both flags are on.
		if (hurt2 == true) {
				hoi=false;
			 mau -= 2.5f * Time.deltaTime;
			ht2 += Time.deltaTime;
			
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2=false;	
				
			}
		}
		}
	/// <summary>
	/// Bar width is mau over MauMax: 30 of 120 gives 0.25, and zero or negative health pins it at
	/// 0.
	/// </summary>
	[RPC]
	void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3(0,1,1);
		}
	}
	[RPC]
	void Aniim (bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee,bool hhoh, bool chett,float sp){
		myanim.SetBool("ground", gr);
		myanim.SetBool("att", at);
		myanim.SetBool("skil1", s1s);
		myanim.SetBool("skil2", s2s);
		myanim.SetBool("skil3", s3s);
		myanim.SetBool("hurt", hurtt);
		myanim.SetBool("die", diee);
		myanim.SetBool("hoi",hhoh);
		myanim.SetBool("chet",chett);
		myanim.SetFloat("speed", sp);
	}
	/// <summary>
	/// Ignored during skills 2 and 3. The sign of the x scale sets facing, which ATTACKK, SKK1 and
	/// SKK2 read, and no press is counted while hurt, die or chet is set.
	/// </summary>
	public void Left(){
		if ((sk2 == false) && (sk3 == false)) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				tapCount+=1;
			}	
		}
	}
	public void Right(){
		if ((sk2 == false) && (sk3 == false)) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false) {
				tapCount+=1;
			}		
		}
	}
	public void Thooi(){
		R=false;
		L=false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);

	}

	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}

	/// <summary>
	/// Grounded jumps use the first branch; the second allows one air jump until Update sees ground
	/// again.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity =  new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (ground == false  && doubleJump == false ) {
			mybody.velocity =  new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else 
		{mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);}
	}

	/// <summary>
	/// Starts only if the fighter is not hurt, no other skill runs and hoi is off; the buffered RPC
	/// makes every peer, this one included, run the delayed effect.
	/// </summary>
	public void Skill1(){
		if (hurt ==false && sk3 == false && sk2 == false && hoi == false) {
			t1=0;
			sk1 = true;
			GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
			}
	}
	[RPC]
	void SK1K(){
		StartCoroutine(SKK1());
	}
	IEnumerator SKK1(){

				yield return new WaitForSeconds (0.3f);
				GameObject BanC = (GameObject)Instantiate (luaC, ba.transform.position, Quaternion.identity);
				if (transform.localScale.x < 0) {
					float x = BanC.transform.localScale.x;
					x = -x;
					BanC.transform.localScale = new Vector3 (x, BanC.transform.localScale.y, 1);
				}
	}

	public void Skill2(){
		if (hurt ==false && sk3 == false && sk1 == false && hoi == false) {
			t2=0;
			sk2 = true;
			GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
			}
	}
	[RPC]
	void SK2K(){
		StartCoroutine(SKK2());
	}
	IEnumerator SKK2(){

				yield return new WaitForSeconds (0.3f);
				if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else 
				{mybody.velocity = new Vector2 (-speed, mybody.velocity.y);}
	}


	[RPC]
	void Attack2(){
				Instantiate (bua, dat.transform.position, Quaternion.identity);
	}


	public void Skill3(){
		if (hurt ==false && sk1 == false && sk2 == false && hoi == false) {
			t3=0;
			sk3 = true;
			GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);			
		}
	}
	[RPC]
	void SK3K(){
		StartCoroutine(SKK3());
	}
	/// <summary>
	/// Spawns at 0.1, 0.3 and 0.5 seconds: nen at its prefab position, xoayy at cc, and Dapda at x
	/// 0.
	/// </summary>
	IEnumerator SKK3(){

				yield return new WaitForSeconds (0.1f);
				Instantiate (nen, nen.transform.position, Quaternion.identity);
				yield return new WaitForSeconds (0.2f);
				Instantiate (xoayy, cc.transform.position, Quaternion.identity);
				yield return new WaitForSeconds (0.2f);
				Instantiate (Dapda, new Vector3(0,Dapda.transform.position.y,Dapda.transform.position.z), Quaternion.identity);
			
				

	
	}
	[RPC]
	void AudiDau(){
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// The push points away from the collider: a fighter at x 2 hit from x 1 goes to +x. "danh" and
	/// "da" give a 1 in 8 chance (Random.Range gives 1 to 8) of a launch with die set, and a
	/// half-speed shove otherwise.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int x = Random.Range(1,9);
			if(x == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int x = Random.Range(1,9);
			if(x == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
	

		
		if(col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		}
		
		if(col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
			
		}
		
		if(col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
	}

	/// <summary>
	/// Runs every physics step while overlapping, so a hurt flag is set again after its timer ends
	/// and the drain goes on until the fighter leaves; "len" lifts it straight up at twice
	/// jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
			
		}

		if(col.tag == "giu") {
			hurt = true;
			hurt1 = true;			
			
		}

		if(col.tag == "len") {
			hurt = true;
			hurt1 = true;	
			die = true;
			mybody.velocity = new Vector2(0,jumpHigh*2);
		}




		if(col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		}
	}
	/// <summary>
	/// dinh blocks steering while the fighter touches a wall in the air; any other contact, or
	/// being grounded, clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false) { 
						dinh = true;
				}
				 else { 
						dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall"){ 
			dinh = false;
		}
	}


}
