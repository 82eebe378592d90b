/*
 * Runs one networked fighter. The button methods only set flags or velocity. Update then advances
 * every timer and applies movement, the double-tap dash, skill durations and hurt drain, and it
 * sends the fighter's state over the network. Only the NetworkView owner sends Aniim, so the
 * Animator on every peer follows the owner's flags, while Mauu, SK1K and AudiDau run on all peers.
 * Trigger and collision callbacks turn tagged hits into hurt, die and knockback, and Update later
 * times these out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class SasukeSHo : MonoBehaviour {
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
public bool SS;
public bool sk1;
public bool sk2;
public bool sk3;
public float demSkil1;
public float demSkil2;
public float demSkil3;
public float St;
public float HetS;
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
GameObject plaa;
public GameObject MMa;
private int tapCount;
private float tapTimer;
private float tapWindow=0.5f;
// Use this for initialization
void Start () {
mau = MauMax;
t1 = 0 ;
t2 = 0 ;
t3 = 0;
mybody = GetComponent<Rigidbody2D>();
myanim = GetComponent<Animator>();
MMa = GameObject.FindGameObjectWithTag ("Mau");
}

// Update is called once per frame
void Update ()
{
	// Clamps x each frame. For example, x = 9.1 becomes 8.4, while y and z are kept.
	transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
	// The skill counters t1–t3 only advance once an object tagged "ene" has been found. Until then
	// they stay at the 0 set in Start.
	if(plaa == null){
		plaa = GameObject.FindGameObjectWithTag ("ene");
	}
	else{	
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
	}
	
	// St grows only while hoi is held, so SS turns on the frame after more than 2 seconds of
	// holding it without a break.
	if(St >2){
		SS = true;
	}
	
	// SS ends once HetS passes 10 seconds, but hoi keeps setting HetS back to 0. The end also
	// waits until no skill flag is set, so SS stays on while sk3 is still running at 10.5 s.
	if(SS){
		HetS += Time.deltaTime;
		if(HetS > 10 && !hoi && !sk1 && !sk2 && !sk3){
			SS = false;
			HetS = 0;
		}
	}
	
	// Holding hoi adds 2×deltaTime on top of the normal growth. One second held adds 3 to each
	// counter when an "ene" object exists, or 2 when it does not.
	if(hoi){
		HetS = 0;
		St += Time.deltaTime;
		t1 += 2*Time.deltaTime;
		t2 += 2*Time.deltaTime;
		t3 += 2*Time.deltaTime;
	}

	else{
		St = 0;
	}
	// chet is never cleared in this class, so once mau reaches 0 this fighter's taps stop counting
	// for good.
	if(mau <= 0){
		chet = true;
	}
	
	// Mauu is sent from every copy every frame. The owner alone sends Aniim with its own flags and
	// horizontal speed, so remote Animators follow the owner.
	GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
	if (GetComponent<NetworkView>().isMine) {
		GetComponent<NetworkView>().RPC ("Aniim",
			RPCMode.All,
			ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
	}
	
	// ground is measured after Aniim is sent, so the Animator gets the previous frame's value.
	ground = (Physics2D.OverlapCircle (ce.transform.position, .1f, las)) ? true:false;
	
	// Walking is skipped while hurt, while dinh (pressed against a wall in the air) or while die.
	// If both L and R are set, R wins.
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
			
		if(attTimer > MaxAttTimer){
			
			attTimer = 0;
			att = false;

		}
	}
	
	// Left and Right each add 1 to tapCount. A second press within tapWindow (0.5 s) makes it 2,
	// and the velocity becomes 15×speed in the held direction, so speed 10 gives 150. On the next
	// frame, walking sets it back to ±speed while the direction is still held.
	if(tapCount == 1){
		tapTimer += Time.deltaTime;
		
			
			if(tapTimer > tapWindow){
			tapCount = 0;
			tapTimer = 0;
		}
	}
	
	else if(tapCount >= 2){
		if(L){
		mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
	}
	if(R){
		mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
	}
		tapTimer = 0;
		tapCount = 0;
		
	}
	
	
	
	// sk1 lasts just over 1 second, or just over 3 seconds while sk3 is active. Its counter is
	// kept at 0 whenever sk1 is off.
	if(sk1){
			demSkil1 += Time.deltaTime;
		if(!sk3){
				if(demSkil1 >1){
				demSkil1 = 0;
				sk1 = false;
				}
				}
		else{
				if(demSkil1 >3){
				demSkil1 = 0;
				sk1 = false;
					}
			}
		}
		else{
			demSkil1 =0;
			
		}
		
		// sk2 lasts just over 1 second, or just over 2 seconds under SS.
		if(sk2){
			demSkil2 += Time.deltaTime;
			if(!SS){
				if(demSkil2 >1){
				demSkil2 = 0;
				sk2= false;
				}
				}
			else{
				if(demSkil2 >2){
				demSkil2 = 0;
				sk2= false;
				}
				}
			
		}
		else{
			demSkil2 = 0;
			
		}
		
		// Without SS, sk3 ends after 2 seconds. Under SS it forces speed 5 and jumpHigh 0 every
		// frame for 10 seconds. Either way it ends by writing the fixed values 10 and 12, not the
		// Inspector values.
		if(sk3){
			demSkil3 += Time.deltaTime;
		
			if(!SS){
				if(demSkil3 >2){
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
				}
			
			
			else{
				speed =5;
				jumpHigh = 0;
			
				if(demSkil3 >10){
					speed =10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
			
			
			
		}
		else{
			demSkil3 = 0;
			
		}
		// hurt1 cancels hoi and drains mau at 1.5 per second until ht1 passes hu1, so hu1 = 2
		// costs about 3. A new hit does not restart ht1.
		if(hurt1){

				hoi = false;
				mau -= 1.5f*Time.deltaTime;
				ht1 += Time.deltaTime;
				if(ht1 > hu1){
					die = false;
					ht1 = 0 ;
					hurt =false;
					hurt1 = false;
				}

		}
		
		
		// hurt2 works the same way at 2.5 per second over hu2. Ending either one clears hurt and
		// die for both.
		if(hurt2){
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			
				if(ht2 > hu2){
					die = false;
					ht2 = 0 ;
					hurt =false;
					hurt2 = false;
				}
			}


		 
			
		
		
		
}

/// <summary>
/// Each peer scales MMa from its own copy of mau, since mau is not sent: mau 30 of MauMax 100 gives
/// an x-scale of 0.3, and anything at 0 or below gives 0.
/// </summary>
[RPC]
void Mauu(){
	if(mau >0){
	MMa.transform.localScale = new Vector3(mau/MauMax, 1,1);
	}
	else{
		MMa.transform.localScale = new Vector3(0, 1,1);
	}
}
/// <summary>
/// Copies the owner's flags into Animator parameters. Every name used here must exist in the
/// Animator controller.
/// </summary>
[RPC]
void Aniim(bool gr,bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su){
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
	myanim.SetBool ("SS", su);
}
/// <summary>
/// A negative x-scale faces left, and ATTACKK and SKK1 read that sign. L stays set until Thooi.
/// </summary>
public void Left(){
	transform.localScale = new Vector3 (-3, 3, 1);
		L = true;
	if(!hurt && !die && !chet){
		tapCount += 1;
	}
	
	}
public void Right(){
	transform.localScale = new Vector3 (3, 3, 1);
		R = true;
		if(!hurt && !die && !chet){
				tapCount += 1;
			}
	}
/// <summary>
/// Clears both directions and stops horizontal motion, but keeps the vertical speed.
/// </summary>
public void Thooi(){
		R =false;
		L = false;
		
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	
public void HoiSkil(){
		hoi =true;
		
	}
	
public void ThoiHoi(){
		hoi =false;
	}
	
	
/// <summary>
/// When grounded, only the first branch runs. In the air, one extra jump is allowed until Update
/// sees ground again.
/// </summary>
public void JuMp(){
		if(ground){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if(!ground && !doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	
	/// <summary>
	/// Nudges the fighter a quarter of speed in the direction it faces.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if(transform.localScale.x >0){
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}
		else{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	
	/// <summary>
	/// t1 is not compared with max1 here. In the shown code, the only cooldown gate is DK35 hiding
	/// b1.
	/// </summary>
	public void Skill1(){
		if(!hurt && !sk2 && !hoi && ground){
			t1 = 0;
		 	sk1 = true;
			if(!SS){
			// Outside SS, every peer runs SKK1. After 0.5 s it lunges 3×speed the way the fighter
			// faces, so speed 10 gives 30.
			GetComponent<NetworkView>().RPC("SK1K",RPCMode.AllBuffered);
			}
		}
	
	}
	[RPC]
 void SK1K (){
	 StartCoroutine(SKK1());
}
 IEnumerator SKK1() {
            yield return new WaitForSeconds(0.5f);
            if(transform.localScale.x >0){
				mybody.velocity = new Vector2(speed*3, mybody.velocity.y);
			}
			else{
				mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);
			}
        }
 public void Skill2()
	{
		if(!hurt && !sk1 && !hoi && ground){
			t2 = 0;
		 	sk2 = true;

		}
	}
	/// <summary>
	/// Skill3 also needs sk1 off. Skill1 does not check sk3, which lets sk1 stretch to 3 seconds.
	/// </summary>
	public void Skill3()
	{
		if(!hurt && !sk1 && !sk2 && !hoi && ground){
			t3 = 0;
		 	sk3 = true;
			
		}
	}
[RPC]
void AudiDau(){
gameObject.GetComponent<AudioSource>().Play();
}

/// <summary>
/// Random.Range(1,9) returns 1–8, so a "danh" or "da" hit gives a 1-in-8 chance of die with a
/// launch away from the hitter at (speed, jumpHigh). Otherwise it is a flat push at speed/2. When
/// both x values are equal, the knockback goes left.
/// </summary>
void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh" ){
			gameObject.GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 = true;
			int tiAn = UnityEngine.Random.Range(1,9);
			
			if(tiAn == 1){
				die = true;
				
			if(transform.position.x >col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
			else{
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
			}

		}
		
		if(col.tag == "da" ){
			hurt = true;
			hurt1 = true;
			int tiAn = UnityEngine.Random.Range(1,9);
			if(tiAn == 1){
				die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
			else{
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
			}
		}
		
		// "cau", "box", "bay" and "kik" always hurt. Only "danh" also plays the hit sound on all
		// peers.
		if(col.tag == "cau" ){
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}
		if(col.tag == "box" ){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "bay" ){
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if(col.tag == "kik" ){
			hurt = true;
			hurt2 = true;
			die = true;
			
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		
	   }
	
	

/// <summary>
/// These checks run again on every physics step while the overlap lasts, so hurt flags and drain
/// keep renewing. "len" launches the fighter straight up at twice jumpHigh.
/// </summary>
void OnTriggerStay2D(Collider2D col)
{
	if(col.tag == "box" ){
			hurt = true;
			hurt2 = true;
			die = true;
		}
	
	if(col.tag == "giu" ){
		hurt = true;
			hurt1 = true;
		
	 }
	  

   
	if(col.tag == "len" ){
		hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0, jumpHigh*2);
		
	 }
	
	if(col.tag == "cau" ){
		hurt = true;
		
		hurt2 = true;
		if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2, 0);
			}
			else{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		
	 }
   
}

/// <summary>
/// dinh is set only while touching a "wall" in the air. A stay callback from any other collider
/// clears it.
/// </summary>
void OnCollisionStay2D(Collision2D col)
{
 if(col.gameObject.tag == "wall"  && !ground)
   {
 dinh = true;

    }
 else{
       dinh = false;
    }
}

 void OnCollisionExit2D(Collision2D col)
{
     if(col.gameObject.tag == "wall")
   {
     dinh = false;

    }
}

}
