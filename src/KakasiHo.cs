/*
 * Runs one networked fighter. Panel button methods set intent flags, and Update turns them into
 * Rigidbody2D velocity, ticks the attack, dash, skill and hurt timers, and drains health. Every
 * frame the owner broadcasts its flags through the Aniim RPC so each peer's Animator matches.
 * Every copy also redraws the shared health bar via Mauu. Skills send buffered RPCs that spawn
 * effects on all peers after a short delay. Tagged trigger contacts set hurt flags and knockback,
 * and the hurt timers later clear them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class KakasiHo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags. Left and Right set them, only Thooi clears them, and Update applies
	/// speed while they are set.
	/// </summary>
	bool R; bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
    public Transform ba;
    public Transform dat;
    public Transform bb;
    public GameObject daCho;
    public GameObject Rong;
    public GameObject Xoay;
    public GameObject Set;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown timers that the panel compares against max1–max3. Each one is reset to 0 when its
    /// skill fires.
    /// </summary>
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
	public bool dinh;
	public GameObject MMa;
	float a;
	/// <summary>
	/// Length of the double-tap window for a dash, in seconds.
	/// </summary>
	float b = 0.5f;
	/// <summary>
	/// Count of direction presses used by the dash logic in Update.
	/// </summary>
	int c;
	GameObject plaa;
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the fighter horizontally inside x from -8.4 to 8.4.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// Cooldowns only advance once an opponent tagged "ene" exists.
		if(plaa == null){
			plaa = GameObject.FindGameObjectWithTag("ene");
		}
		else{
			t1+= Time.deltaTime;
			t2+= Time.deltaTime;		
			t3+= Time.deltaTime;
		}
		// Charging adds twice the frame time on top of the normal tick. With an opponent present,
		// one second of charging therefore fills three seconds of cooldown.
		if(hoi){
			t1+= 2*Time.deltaTime;
			t2+= 2*Time.deltaTime;		
			t3+= 2*Time.deltaTime;
		}
		if(mau<=0){
			chet = true;
		}
		GetComponent <NetworkView> ().RPC ("Mauu", RPCMode.All);
		// Only the owner sends animation state. The speed parameter is sent as an absolute value,
		// so facing direction does not affect it.
		if(GetComponent<NetworkView>().isMine){
			GetComponent <NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
		ground=(bool)Physics2D.OverlapCircle(ce.transform.position,0.1F, las);
		// Walking is ignored while hurt, pinned to a wall in mid-air (dinh), or knocked down.
		if(!hurt && !dinh && !die){
			if(L){
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if(R){
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}
		if(ground){
			doubleJump=false;
		}
		if(att){
			attTimer += Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer=0;
				att=false;
			}
		}
		// Dash: the first press sets c to 1 and opens a 0.5 s window. A second press inside that
		// window makes c 2, and the next frame applies a one-off burst of 15×speed (150 at speed
		// 10). If the window expires first, c resets to 0.
		if(c==1){
			a+=Time.deltaTime;
			if(a>b){
				c=0;
				a=0;
			}
		}
		else if(c>=2){
			if(L){
				mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
			}
			if(R){
				mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
			}
			a=0;
			c=0;
		}
		// SKIL 1
		if(sk1){
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1){
				speed = 10;
				jumpHigh = 12;
				demSkil1=0;
				sk1 = false;
			}
		}
		else {
			demSkil1 = 0;
		}
		// SKIL 2
		if(sk2){
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 1){
				speed = 10;
				jumpHigh = 12;
				demSkil2=0;
				sk2 = false;
			}
		}
		else {
			demSkil2 = 0;
		}
		// SKIL 3
		if(sk3){
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			// Skill 3 holds the freeze for 3 s instead of 1 s.
			if(demSkil3 > 3){
				speed = 10;
				jumpHigh = 12;
				demSkil3=0;
				sk3 = false;
			}
		}
		else {
			demSkil3 = 0;
		}
		// A light hit drains 1.5 health per second until ht1 passes hu1 (with hu1 = 1, about 1.5
		// health is lost). It also cancels charging, then clears the hurt and knockdown flags
		// unless a heavy hit is still running.
		if(hurt1){
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if(ht1>hu1){
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}
		// A heavy hit drains 2.5 health per second for hu2 seconds.
		if(hurt2){
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if(ht2>hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	[RPC]
	void Mauu(){
		if(mau>0){
			MMa.transform.localScale = new Vector3 (mau/MauMax, 1,1);
		}
		else{
			MMa.transform.localScale=new Vector3(0,1,1);
		}
	}
	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp){
		myanim.SetBool("ground", gr);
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
	/// Blocked during skills 2 and 3. A negative x-scale flips the sprite, and that sign is the
	/// facing that attacks and skill spawns read. A press counts toward a dash only when the
	/// fighter is not hurt or down.
	/// </summary>
	public void Left(){
		if(sk2 == false && sk3 == false){
			transform.localScale = new Vector3 (-3.7f, 3.7f, 1);
			L = true;
			if(!hurt && !die && !chet){
				c++;
			}
		}
	}
	public void Right(){
		if(sk2 == false && sk3 == false){
			transform.localScale = new Vector3 (3.7f, 3.7f, 1);
			R = true;
			if(!hurt && !die && !chet){
				c++;
			}
		}
	}
	/// <summary>
	/// Clears both direction flags and zeroes horizontal velocity while keeping the vertical
	/// velocity.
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
	/// A grounded jump is always allowed. One extra jump is allowed in the air, and Update
	/// re-enables it on landing.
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
	/// Lunges a quarter of speed toward the facing direction, for example 2.5 at speed 10.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}
		else{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Only one skill can run at a time, and none can start while hurt or charging. This method
	/// does not compare t1 with max1; readiness is gated by the panel's button visibility.
	/// </summary>
	public void Skill1(){
		if(hurt == false && sk3 == false && sk2 == false && hoi == false){
			t1 = 0;
			sk1 = true;
			// A buffered RPC makes every peer, including ones that join later, spawn the effect.
			GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
		}
	}
	[RPC]		
	void SK1K(){
		StartCoroutine(SKK1());
	}
	/// <summary>
	/// After 0.1 s, daCho spawns at dat while keeping the prefab's z, and is mirrored when the
	/// fighter faces left.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds(0.1f);
		GameObject BanC = (GameObject)Instantiate(daCho, new Vector3(dat.transform.position.x, dat.transform.position.y, daCho.transform.position.z), Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
		}
	}
	public void Skill2(){
		if(hurt == false && sk3 == false && sk1 == false && hoi == false){
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK2K(){
		StartCoroutine(SKK2());
	}
	IEnumerator SKK2(){
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)Instantiate(Rong, new Vector3(bb.transform.position.x, bb.transform.position.y, Rong.transform.position.z), Quaternion.identity);
		if(transform.localScale.x < 0){
		float t = BanC.transform.localScale.x; 
			t = -t;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
		}
	}
	public void Skill3(){
		if(hurt == false && sk1 == false && sk2 == false && hoi == false){
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);
		}
	}
	[RPC]
	void SK3K(){
		StartCoroutine(SKK3());
	}
	/// <summary>
	/// Spawns Xoay at ba, then moves the fighter to (0, 4), which is within one step of distance
	/// 100 anywhere on the clamped stage. Finally it spawns Set at x = 0.
	/// </summary>
	IEnumerator SKK3(){
		yield return new WaitForSeconds(0.2f);
		Instantiate(Xoay, ba.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 4, transform.position.z), 100);
		yield return new WaitForSeconds(0.2f);
		Instantiate(Set, new Vector3 (0, Set.transform.position.y, Set.transform.position.z), Quaternion.identity);
	}
	[RPC]
	void AudiDau(){
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// The hitbox tag picks a light (hurt1) or heavy (hurt2) drain. A knockdown launches the
	/// fighter away from the collider at (speed, jumpHigh), and other hits push it by speed/2.
	/// Random.Range(1,9) yields 1–8, so a "danh" or "da" hit knocks down with a 1 in 8 chance.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh"){
			if(GetComponent<NetworkView>().isMine){
				GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
			}
			hurt = true;
			hurt1 = true;
			int rr = Random.Range(1,9);
			// die
			if(rr == 1){
				die = true;
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else {
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// Handled the same as "danh", but without the hit sound.
		if(col.tag == "da"){
			hurt = true;
			hurt1 = true;
			int rr = Random.Range(1,9);
			// die
			if(rr == 1){
				die = true;
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else {
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2 (speed/2, 0);
			}
			else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
		// Knocks the fighter down with heavy drain but applies no velocity change.
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2 (speed, jumpHigh);
			}
			else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if(col.tag == "kik"){
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2 (speed, jumpHigh);
			}
			else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}
	/// <summary>
	/// Re-applied every physics step while overlapping. The hurt flags are re-set each time their
	/// timers clear, so the drain keeps going for as long as the contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "giu"){
			hurt = true;
			hurt1 = true;
		}
		// Launches the fighter straight up at twice jump strength.
		if(col.tag == "len"){
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else {
				mybody.velocity=new Vector2(-speed/2, 0);
			}
		}
	}
	void OnCollisionStay2D(Collision2D col){
		// dinh is set while touching a wall off the ground, which stops walking into it.
		if(col.gameObject.tag == "wall" && !ground){
			dinh = true;
		}
		else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
