/*
 * Drives a player character from public input methods and per-frame state. Left, Right, Thooi,
 * JuMp, ATTACKK and Skill1–3 only set flags or velocities, or start coroutines, and Update turns
 * those flags into movement, dash, skill timers and health ticks each frame. Trigger and collision
 * callbacks set hurt, hurt1/hurt2, die and dinh, which Update reads to block movement and to call
 * HealthPla. Aniim copies the same booleans to the Animator every frame, so animation follows the
 * flags that gate control.
 */
using UnityEngine;
using System.Collections;

public class Orochim : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// The skill timers start at zero and are reset again whenever their skill starts.
		t1 = 0;
		t2 = 0;
		t3 = 0;
		//đây là code nhân vật
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	/// <summary>
	/// Cached in Start, so every method that touches mybody or myanim needs Start to have run
	/// first.
	/// </summary>
	Rigidbody2D mybody;
	Animator myanim;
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
	//đây là skill
	public Transform dat;

	public Transform bb;
	public Transform bb1;
	public Transform bb2;
	public Transform bb3;
	public Transform bb4;
	public Transform bb5;
	public Transform bb6;
	public Transform ban;
	public GameObject cong;
	public GameObject ran;
	public GameObject rannL;
	public GameObject bom;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// t1..t3 count seconds since each skill last started; nothing shown here compares them with
	/// max1..max3.
	/// </summary>
	public float t1,t2,t3,max1,max2,max3;
	public bool hurt;
	/// <summary>
	/// hurt1 and hurt2 choose which HealthPla drain Update calls each frame; hu1 and hu2 are how
	/// long each drain lasts, in seconds.
	/// </summary>
	public bool hurt1,hurt2;
	public float hu1,hu2;
	private float ht1,ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Dash state: c counts direction presses, a times the window since the first press, and b is
	/// that window, 0.5 seconds.
	/// </summary>
	private float b = 0.5f;
	private int c;
	private float a;
	// Update is called once per frame
	void Update ()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// With hoi set, each timer gains three times the frame time in total, so one real second
		// adds 3 to t1.
		if(hoi){
			t1 += Time.deltaTime*2;
			t2 += Time.deltaTime*2;
			t3 += Time.deltaTime*2;
		}
		// chet is set here but never cleared anywhere in this class.
		if(HealthPla.Mau<0){
			chet=true;
		}
		Aniim ();
		// Grounded means any collider on the las layers lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			// If both L and R are set, R is applied last and wins.
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground) {
			doubleJump = false;
		}
			if (att) {
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}
		// One press opens a 0.5 s window. If a second press lands in time, c becomes 2 and the
		// next frame applies the dash.
		if(c == 1){
			a += Time.deltaTime;
			if(a>b){
				c=0;
				a=0;
			}
		}else if (c >= 2){
			
			// Dash is 15 times speed (10 gives 150) for one frame only, since normal movement
			// resets x velocity on the next frame while a direction is held.
			if (L) {
				mybody.velocity = new Vector2 (-15f*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15f*speed, mybody.velocity.y);
			}
			a=0;
			c=0;
		}
		//SKIL
		if(sk1){
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1.5){
				// Restores fixed values of 10 and 12, not the values set in the inspector.
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}
		if(sk2){
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 1.5){
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if(sk3){
			// This local shadows the dash timer field a. Range(1,10) gives 1–9, so Attack3 fires
			// on about one frame in nine while sk3 lasts.
			int a = Random.Range(1,10);
			if(a == 1){
				Attack3 ();
			}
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
		
		// The drain runs once per frame, so the total damage depends on the frame rate as well as
		// on hu1.
		if(hurt1){
			hoi = false;
			HealthPla.TruMau();
			
			ht1 += Time.deltaTime;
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
			
			ht2 += Time.deltaTime;
			if(ht2>hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}	
	}
	void Aniim(){
		//đây là animtor
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("hoi",hoi);
		myanim.SetBool("chet",chet);
		// Uses the absolute value, so the run animation ignores facing.
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	public void Left(){
		// Blocked during sk2 and sk3 but not sk1. The scale sign set here is the facing that the
		// attack and skills read.
		if(!sk2 && !sk3){
		transform.localScale = new Vector3(-3, 3, 1);
		L = true;
		if(!hurt && !die && !chet){
		c +=1;
		}}
	}
	public void Right(){
		if(!sk2 && !sk3){
		transform.localScale = new Vector3(3, 3, 1);
		R = true;
		if(!hurt && !die && !chet){
		c +=1;
		}}
	}
	public void Thooi(){
		R = false;
		L = false;
		// Keeps vertical velocity so a jump or fall goes on.
		mybody.velocity=new Vector2(0, mybody.velocity.y);
		
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	public void JuMp(){
		// On the ground only the first branch runs. In the air one extra jump is allowed until
		// ground clears doubleJump in Update.
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK (){
		att = true;
		if(transform.localScale.x>0){
			// Lunges a quarter of speed in the facing direction; att then stays set for
			// MaxAttTimer seconds.
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
		
		
	}
	//SKILL
	
	public void Skill1(){
		if(!hurt && !sk3 && !sk2 && !hoi && ground){
				t1 = 0;
			sk1 = true;
			StartCoroutine(SKK1());
		}

	}
	IEnumerator SKK1(){
		yield return new WaitForSeconds(0.1f);
		// Uses dat's x but the prefab's own y and z, so the effect keeps its authored height.
		GameObject BanC = (GameObject) Instantiate(cong,new Vector3(dat.transform.position.x,cong.transform.position.y,cong.transform.position.z),Quaternion.identity);
		// Facing is read when the object spawns, not when the skill starts, so turning during the
		// delay changes the direction.
		if (transform.localScale.x < 0){
			float sca = BanC.transform.localScale.x;
			sca = -sca;
			BanC.transform.localScale = new Vector3(sca,BanC.transform.localScale.y,1);
		}
		yield return new WaitForSeconds(0.3f);
		// Spawns 0.4 s after the skill starts, at the ground check point ce.
		GameObject BanC1 = (GameObject) Instantiate(ran,new Vector3(ce.transform.position.x,ce.transform.position.y,ran.transform.position.z),Quaternion.identity);
		if (transform.localScale.x < 0){
			float sca = BanC1.transform.localScale.x;
			sca = -sca;
			BanC1.transform.localScale = new Vector3(sca,BanC1.transform.localScale.y,1);
		}
	}
	public void Skill2(){
		if(!hurt && !sk3 && !sk1 && !hoi && ground){
				t2 = 0;
			sk2 = true;
			StartCoroutine(SKK2());
		}
	}
	IEnumerator SKK2(){
		yield return new WaitForSeconds(0.4f);
		GameObject BanC = (GameObject) Instantiate(rannL,ban.transform.position,Quaternion.identity);
		if (transform.localScale.x < 0){
			float sca = BanC.transform.localScale.x;
			sca = -sca;
			BanC.transform.localScale = new Vector3(sca,BanC.transform.localScale.y,1);
		}
	}
	/// <summary>
	/// Starts no coroutine. The random volleys fire from Update while sk3 lasts.
	/// </summary>
	public void Skill3(){
		if(!hurt && !sk1 && !sk2 && !hoi && ground){
				t3 = 0;
			sk3 = true;
		}
	}
	public void Attack3 () {

		// Seven bombs, one at each of bb to bb6, each mirrored when facing left.
		GameObject BanC = (GameObject)Instantiate(bom,bb.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC.transform.localScale.x;
			t=-t;
			BanC.transform.localScale= new Vector3(t,BanC.transform.localScale.y,1);
		}
		GameObject BanC1 = (GameObject)Instantiate(bom,bb1.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC1.transform.localScale.x;
			t=-t;
			BanC1.transform.localScale= new Vector3(t,BanC1.transform.localScale.y,1);
		}
		GameObject BanC2 = (GameObject)Instantiate(bom,bb2.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC2.transform.localScale.x;
			t=-t;
			BanC2.transform.localScale= new Vector3(t,BanC2.transform.localScale.y,1);
		}
			GameObject BanC3 = (GameObject)Instantiate(bom,bb3.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC3.transform.localScale.x;
			t=-t;
			BanC3.transform.localScale= new Vector3(t,BanC3.transform.localScale.y,1);
		}
			GameObject BanC4 = (GameObject)Instantiate(bom,bb4.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC4.transform.localScale.x;
			t=-t;
			BanC4.transform.localScale= new Vector3(t,BanC4.transform.localScale.y,1);
		}
			GameObject BanC5 = (GameObject)Instantiate(bom,bb5.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC5.transform.localScale.x;
			t=-t;
			BanC5.transform.localScale= new Vector3(t,BanC5.transform.localScale.y,1);
		}
			GameObject BanC6 = (GameObject)Instantiate(bom,bb6.transform.position,Quaternion.identity);
		if(transform.localScale.x<0){
			float t=BanC6.transform.localScale.x;
			t=-t;
			BanC6.transform.localScale= new Vector3(t,BanC6.transform.localScale.y,1);
		}

	}
	
	void OnTriggerEnter2D(Collider2D col){
		//đây là đòn chém
		if(col.tag =="danh"){
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Range(1,9) gives 1–8, so one hit in eight knocks down and launches the character
			// away from the collider. Otherwise it pushes away at half speed. While a skill holds
			// speed and jumpHigh at zero, both give no movement.
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed/2, 0);
				}else{
					mybody.velocity=new Vector2(-speed/2, 0);
				
			}
		}
	}
		//đây là đòn đạn
		if(col.tag == "da"){
			hurt = true;
			hurt1 = true;
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed/2, 0);
				}else{
					mybody.velocity=new Vector2(-speed/2, 0);
			}
		}
	}
		//đây là đòn bắn rắn
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed/2, 0);
				}else{
					mybody.velocity=new Vector2(-speed/2, 0);
			}
		}
	}
		//đây là bắn rắn bóp chết
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		//đây là đòn bay bom
		if(col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed, jumpHigh);
			}else{
					mybody.velocity=new Vector2(-speed, jumpHigh);
			}
		}
			if(col.tag == "kik"){
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed, jumpHigh);
			}else{
					mybody.velocity=new Vector2(-speed, jumpHigh);
			}
		}
	}
	/// <summary>
	/// Runs on every physics step of overlap, so each effect here is applied again for as long as
	/// the contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		//đây là bụi độc
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		//độc
		if(col.tag == "giu"){
			hurt = true;
			hurt1 = true;
			
		}
		//Lên không
		if(col.tag == "len"){
			// Each step sets upward velocity to twice jumpHigh, so the character keeps rising
			// while inside.
			hurt = true;
			hurt1 = true;
		
					die = true;
					mybody.velocity=new Vector2(0, jumpHigh*2);
			

		}
		//Rắn Đuổi
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			// Rolled again on every step, so a long overlap is very likely to end in a knock-down.
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity=new Vector2(speed/2, 0);
				}else{
					mybody.velocity=new Vector2(-speed/2, 0);
			}
		}
	}
	}
	void OnCollisionStay2D(Collision2D col){
		// Touching a wall in the air sets dinh, which stops Update from applying movement input.
		// Landing or leaving the wall clears it.
		if(col.gameObject.tag == "wall" && ground == false){
			dinh = true;
		}else{
			dinh = false;
		}


	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
