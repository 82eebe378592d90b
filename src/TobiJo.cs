/*
 * Controls the second player's networked fighter. Input methods only set flags or velocities, and
 * Update turns them each frame into steering, dashes, skill timing and health drain, while RPCs
 * keep the health bar, animator and skill effects the same on every peer. It binds to the bar
 * tagged "Mau1" and counts its skill timers from the first frame, without waiting for an opponent.
 * Hazard triggers set the hurt and die flags that Update later clears.
 */
using UnityEngine;
using System.Collections;

public class TobiJo : MonoBehaviour {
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
		// This fighter's bar is the object tagged "Mau1", which Mauu rescales on every peer.
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
	
			// Timers t1 to t3 count the seconds since each skill last started; Skill1 to Skill3
			// reset them to 0.
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;

	
		
		
		// hoi triples their pace: after 1 second of boost each has gained 3.
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
			
		}
		
		// Zero or less health sets chet, which Left and Right check before counting taps.
		if (mau <= 0) {
			chet = true;
		}
		
		
		
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		
		// Only the owning peer broadcasts its flags; the ground value sent is from the previous
		// frame, since the overlap test comes after.
		if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC("Aniim",RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}
		
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		
		
		
		// A held direction sets horizontal velocity only when no hurt, die or wall-contact flag is
		// set, so knockback is left untouched.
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
		// att is cleared once attTimer passes MaxAttTimer, so the animator sees the attack for
		// that long.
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
		// A second press within 0.5 seconds of the first sets fifteen times speed, 150 for speed
		// 10; steering next frame brings it back to speed while the key is held.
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
		
		
		// Skill 1 zeroes speed and jumpHigh for 0.5 seconds and then writes 10 and 12 back.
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
		
		// Each frame of the 2.5 second skill 2 has a 1 in 14 chance (values 1 to 14) to spawn bua
		// on every peer.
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
		
		
		
		// Skill 3 roots the fighter for 1.5 seconds, longer than the 0.5 seconds SKK3 takes for
		// its spawns.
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
		
		
		
		// hurt1 drains 1.5 per second for hu1 seconds, about 3 health with hu1 at 2, and turns off
		// hoi; expiry clears hurt and die too.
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
		// hurt2 drains 2.5 per second over hu2; a fighter with both flags set loses 4 per second.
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
	[RPC]
	void Mauu(){
		// Width is mau divided by MauMax, 0.5 for 50 of 100; non-positive health gives 0.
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
	/// While skill 2 or 3 runs, presses are ignored entirely; otherwise the sign of the x scale
	/// records facing.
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
	/// <summary>
	/// Stops horizontal motion but keeps vertical velocity, so a jump keeps rising.
	/// </summary>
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
	/// The first branch handles grounded jumps; the second spends the single air jump.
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
	/// <summary>
	/// Lunges forward by a quarter of speed, 2.5 for speed 10.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else 
		{mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);}
	}
	
	/// <summary>
	/// Needs no hurt, no other active skill and no hoi; the buffered RPC runs SKK1 on every peer,
	/// including this one.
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
	/// <summary>
	/// After 0.3 seconds, spawns luaC at ba and flips its x scale when the fighter faces left.
	/// </summary>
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
	/// Spawns nen, xoayy and Dapda at 0.1, 0.3 and 0.5 seconds; Dapda is placed at x 0.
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
	/// Knockback points away from the collider: a fighter at x 2 hit from x 3 goes to -x. "danh"
	/// and "da" launch with die set in 1 of 8 cases (values 1 to 8) and shove at half speed
	/// otherwise; only "danh" plays the sound.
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
		// "kik" always launches the fighter and uses the faster hurt2 drain.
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
	/// Called each physics step while overlapping, so hurt flags are set again after expiry and the
	/// drain continues; "box" keeps die on, and "len" lifts the fighter at twice jumpHigh.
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
	/// In the air against a wall, dinh stops steering; any other contact clears it.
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
