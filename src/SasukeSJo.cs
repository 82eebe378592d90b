/*
 * Runs one networked fighter, like SasukeSHo but with a health bar tagged "Mau1" and skill
 * counters that always advance. Button methods set flags or velocity, and Update advances timers,
 * applies movement, the dash, skill durations and hurt drain, and sends state. Only the
 * NetworkView owner sends Aniim, while Mauu, SK1K and AudiDau run on all peers. Trigger and
 * collision callbacks turn tagged hits into hurt, die and knockback that Update later times out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class SasukeSJo : MonoBehaviour {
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
// A different tag from SasukeSHo, so each fighter drives its own bar.
MMa = GameObject.FindGameObjectWithTag ("Mau1");
}

// Update is called once per frame
void Update ()
{
	// Clamps x to the range −8.4 to 8.4, so −9 becomes −8.4.
	transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

	// There is no "ene" wait here, so the skill counters grow from the first frame.
	t1 += Time.deltaTime;
	t2 += Time.deltaTime;
	t3 += Time.deltaTime;

	// SS turns on after more than 2 seconds of holding hoi without a break. Letting go sets St
	// back to 0.
	if(St >2){
		SS = true;
	}
	
	// SS runs out 10 seconds after hoi stops, and only while no skill flag is set.
	if(SS){
		HetS += Time.deltaTime;
		if(HetS > 10 && !hoi && !sk1 && !sk2 && !sk3){
			SS = false;
			HetS = 0;
		}
	}
	
	// Holding hoi makes each counter grow at 3×deltaTime in total, so one second adds 3.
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
	if(mau <= 0){
		chet = true;
	}
	
	// Every copy refreshes its bar each frame, and only the owner sends the Animator flags and
	// |velocity.x|.
	GetComponent<NetworkView>().RPC("Mauu",RPCMode.All);
	if (GetComponent<NetworkView>().isMine) {
		GetComponent<NetworkView>().RPC ("Aniim",
			RPCMode.All,
			ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
	}
	
	// ground is measured after Aniim is sent, so the Animator is one frame behind.
	ground = (Physics2D.OverlapCircle (ce.transform.position, .1f, las)) ? true:false;
	
	// Walking stops while hurt, while dinh or while die. R overrides L if both are held.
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
	
	// A second Left or Right press within 0.5 s sets the velocity to 15×speed for one frame. A
	// lone tap is forgotten after 0.5 s.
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
	
	
	
	// sk1 lasts just over 1 second, or just over 3 seconds while sk3 runs.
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
		
		// sk2 lasts just over 1 second, or just over 2 seconds while SS is on.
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
		
		// Under SS, sk3 holds speed 5 and jumpHigh 0 for 10 seconds. Otherwise it lasts 2 seconds.
		// Both cases end by writing the fixed values 10 and 12.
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
		
		// hurt1 cancels hoi and takes 1.5 mau per second for hu1 seconds. hurt2 below takes 2.5
		// per second for hu2 seconds.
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
/// Sets the bar's x-scale to mau/MauMax from this peer's own mau, so 50 of 100 gives 0.5. Values at
/// 0 or below give 0.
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
/// Every parameter name here must exist in the Animator controller.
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
/// Flipping the x-scale to −3 faces left, and the attack and lunge directions are read from it.
/// Taps do not count while hurt, die or chet.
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
/// Grounded jumps skip the second branch. One more jump is allowed in the air until ground is seen
/// again.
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
	/// Sets t1 back to 0 and starts sk1. The SK1K lunge is sent to all peers only outside SS.
	/// </summary>
	public void Skill1(){
		if(!hurt && !sk2 && !hoi && ground){
			t1 = 0;
		 	sk1 = true;
			if(!SS){
			GetComponent<NetworkView>().RPC("SK1K",RPCMode.AllBuffered);
			}
		}
	
	}
	[RPC]
 void SK1K (){
	 StartCoroutine(SKK1());
}
 /// <summary>
 /// The lunge fires 0.5 s later at 3×speed in the current facing, which may have changed during the
 /// wait.
 /// </summary>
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
	/// Skill3 needs both sk1 and sk2 off. Skill1 and Skill2 check only each other.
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
 /// Random.Range(1,9) gives 1–8, so a "danh" or "da" hit has a 1-in-8 chance of die with a launch
 /// at (speed, jumpHigh). Otherwise the push is speed/2 away from the hitter.
 /// </summary>
 void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh" ){
			AudiDau();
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
		// A "box" hit sets hurt2 and die but gives no push.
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
/// These run on every physics step during an overlap. "len" gives an upward launch of jumpHigh×2,
/// and "giu" renews hurt1 with no push.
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
 /// dinh holds only while touching a "wall" in the air. Any other collider in contact clears it.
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
