/*
 * Runs a player-controlled 2D fighter. Public methods such as Left, Right, Thooi, JuMp, ATTACKK
 * and Skill1 to Skill3 only set flags or velocities. Update turns those flags into Rigidbody2D
 * velocity, timers and Animator parameters every frame. Trigger and collision callbacks set hurt,
 * die and dinh and apply knockback, and Update counts the hurt states down again using hu1 and
 * hu2. Each skill starts a coroutine that spawns prefabs after short delays. Skill flags sk1 to
 * sk3 exclude one another and block turning and other skills while active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Tobii : MonoBehaviour {

private Rigidbody2D mybody;
private Animator myanim;
public float speed;
public float jumpHigh;
/// <summary>
/// Held-direction flags: Left or Right sets one, and only Thooi clears them, so Update keeps
/// reapplying the run velocity each frame until then.
/// </summary>
bool R;
bool L;

public bool ground;
public bool doubleJump;
public Transform ce;
public LayerMask las;

public bool att;
/// <summary>
/// att is cleared by Update once attTimer exceeds MaxAttTimer, so each ATTACKK keeps the "att"
/// animator flag up for about MaxAttTimer seconds.
/// </summary>
public float attTimer;
public float MaxAttTimer;
public Transform ba;
public Transform dat;
public Transform cc;
public GameObject luaC;
public GameObject bua;
public GameObject nen;
public GameObject xoayy;
public GameObject Dapda;

public bool sk1;
public bool sk2;
public bool sk3;
public float demSkil1;
public float demSkil2;
public float demSkil3;
/// <summary>
/// Seconds since each skill last started: Update raises them and Skill1 to Skill3 reset them to
/// zero.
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
/// <summary>
/// How many seconds the hurt1 and hurt2 states last; ht1 and ht2 count up toward them.
/// </summary>
public float hu1;
public float hu2;
float ht1;
float ht2;
public bool die;

public bool chet;
public bool hoi;
public bool dinh;
void Start () {
		t1=0;
		t2=0;
		t3=0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		
	}
	void Update () {
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		// While hoi is set the skill timers grow three times as fast, since 1 plus 2 times
		// deltaTime is added each frame.
		if(hoi){
			t1+=2*Time.deltaTime;
			t2+=2*Time.deltaTime;
			t3+=2*Time.deltaTime;
		}
		if(HealthPla.Mau<0f){
			chet=true;
		}
		Aniim();
		// A Collider2D converts to true when one is found, so ground is true when any collider on
		// layers las lies within 0.1 units of ce.
		ground =(bool)Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// Skipped while hurt, dinh or die is set, so knockback set by the trigger handlers is not
		// overwritten by held input.
		if(!hurt&&!dinh&&!die){
				if(L){
				mybody.velocity=new Vector2(-speed,mybody.velocity.y);
			}
			if(R){
				mybody.velocity=new Vector2(speed,mybody.velocity.y);
			}
		}
		if(ground){
			doubleJump=false;
		}
		
		if(att){
			attTimer+=Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer=0;
				att=false;
			}
		}
		// Double-tap detection: a first tap (c == 1) opens a b = 0.5 s window, and a second tap
		// inside it reaches the dash branch. For example, with speed 10, two Right taps 0.3 s
		// apart give an x velocity of 150 for that frame.
		if(c==1){
			
			a+=Time.deltaTime;
			if(a>b){
				c=0;
				a=0;
			}
		}
		else if(c>=2){
			if(L){
				mybody.velocity=new Vector2(-15*speed,mybody.velocity.y);
			}
			if(R){
				mybody.velocity=new Vector2(15*speed,mybody.velocity.y);
			}
				a=0;
				c=0;
		}
		// sk1 roots the character for 0.5 s by zeroing speed and jumpHigh, then sets them to 10
		// and 12 whatever they were before the skill.
		if(sk1){
			speed=0;
			jumpHigh=0;
			demSkil1+=Time.deltaTime;
			if(demSkil1>0.5f){
			speed=10;
			jumpHigh=12;
			demSkil1=0;
			sk1=false;
			}
			
		}else
		{
		demSkil1=0;
		}
		// Random.Range(1,15) returns 1 to 14, so Attack2 fires in about one frame out of 14 during
		// the 2.5 s of sk2.
		if(sk2){
			int enem=Random.Range(1,15);
				if(enem==2){
					Attack2();
				}
			demSkil2+=Time.deltaTime;
			if(demSkil2>2.5f){
				
				demSkil2=0;
				sk2=false;
				
				}
		}else 
		{
		demSkil2=0;
		}
		if(sk3){
			speed=0;
			jumpHigh=0;
			demSkil3+=Time.deltaTime;
			if(demSkil3>1.5f){
				speed=10;
				jumpHigh=12;
				demSkil3=0;
				sk3=false;
				
				}
		}else 
		{
		demSkil3=0;
		}
		// HealthPla.TruMau is called on every frame that hurt1 stays set, not once per hit. hurt1
		// and hurt2 both clear the shared hurt flag when they end.
		if(hurt1){
			hoi=false;
			HealthPla.TruMau();
			ht1+=Time.deltaTime;
			if(ht1>hu1){
				die=false;
				ht1=0;
				hurt=false;
				hurt1=false;
			}
		}
		if(hurt2){
			hoi=false;
			HealthPla.TruNhiuMau();
			ht2+=Time.deltaTime;
			if(ht2>hu2){
				die=false;
				ht2=0;
				hurt=false;
				hurt2=false;
			}

		}
		
	}

	/// <summary>
	/// Called before ground is recomputed, so the Animator gets the previous frame's ground value.
	/// </summary>
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("hoi",hoi);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Tap state used by Update: c counts Left and Right taps, and a times the gap against b.
	/// </summary>
	float a;
	float b=0.5f;
	int c;
	/// <summary>
	/// Turning sets the x scale to a fixed -3 and is blocked during sk2 and sk3. The tap is counted
	/// only when the character is not hurt, die or chet.
	/// </summary>
	public void Left(){
		if(!sk2 && !sk3){
				transform.localScale=new Vector3(-3f,3f,1f);
		L=true;
			if(!hurt&&!die&&!chet){
				c++;
				}
			}
	}
	public void Right(){
		if(!sk2 && !sk3){
				transform.localScale=new Vector3(3f,3f,1f);
				R=true;
			if(!hurt&&!die&&!chet){
				c++;
			}
			}
	}
	/// <summary>
	/// Stops horizontal motion immediately and keeps the vertical velocity.
	/// </summary>
	public void Thooi(){
		R=false;
		L=false;
		mybody.velocity=new Vector2(0,mybody.velocity.y);
		
	}
	public void HoiSkil(){
		hoi=true;
	}
	public void ThoiHoi(){
		hoi=false;
	}
	/// <summary>
	/// On the ground only the first branch runs. In the air, one extra jump is allowed until Update
	/// sees ground and clears doubleJump.
	/// </summary>
	public void JuMp(){
		if(ground){
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
			
			}
			
		if(!ground&& !doubleJump){
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;
		}
	}
	/// <summary>
	/// Gives a short lunge at a quarter of speed in the facing direction, taken from the sign of
	/// the x scale.
	/// </summary>
	public void ATTACKK(){
		att=true;

		if(transform.localScale.x>0){
			mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
		}else	{
			mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	/// <summary>
	/// Needs ground, no other skill, not hurt and not hoi.
	/// </summary>
	public void Skill1(){
			if(!hurt&&!sk3&&!sk2&&!hoi && ground){
			t1=0;
			sk1=true;
			StartCoroutine(SKK1());


			}
	}
	/// <summary>
	/// After 0.3 s spawns luaC at ba, and mirrors its x scale when the character faces left.
	/// </summary>
	IEnumerator SKK1(){
		yield return  new WaitForSeconds(0.3f);
		
		GameObject BanC=Instantiate(luaC,ba.transform.position,Quaternion.identity)as GameObject;
		 if(transform.localScale.x<0f){
              float scaleX=BanC.transform.localScale.x;
              scaleX*=-1;
              BanC.transform.localScale=new Vector3(scaleX,BanC.transform.localScale.y,1);
          }
		
	}
	public void Skill2(){
		if(!hurt&&!sk3&&!sk1&&!hoi && ground){
			t2=0;
			sk2=true;
			StartCoroutine(SKK2());
			

		}
	}
	/// <summary>
	/// sk2 does not zero speed, so this push moves at the full speed value.
	/// </summary>
	IEnumerator SKK2(){
		yield return  new WaitForSeconds(0.3f);
			
		if(transform.localScale.x>0f){
			mybody.velocity=new Vector2(speed,mybody.velocity.y);
			}
			else{
			mybody.velocity=new Vector2(-speed,mybody.velocity.y);
		}
	}
	public void Attack2(){
		Instantiate(bua,dat.transform.position,Quaternion.identity);
	}
	public void Skill3(){
		if(!hurt&&!sk1&&!sk2&&!hoi && ground){
			t3=0;
			sk3=true;
			StartCoroutine(SKK3());
			
			
		}
	}
	/// <summary>
	/// Staggered spawns at 0.1, 0.3 and 0.5 s. nen appears at the prefab's own position, and Dapda
	/// at x = 0 with the prefab's y and z.
	/// </summary>
	IEnumerator SKK3(){
		yield return  new WaitForSeconds(0.1f);

		Instantiate(nen,nen.transform.position,Quaternion.identity);
		yield return  new WaitForSeconds(0.2f);

			Instantiate(xoayy,cc.transform.position,Quaternion.identity);
			yield return  new WaitForSeconds(0.2f);
				Instantiate(Dapda,new Vector3(0,Dapda.transform.position.y,Dapda.transform.position.z), Quaternion.identity);
	}
	/// <summary>
	/// Knockback always points away from the collider. At equal x the push goes left.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="danh"){
				GetComponent<AudioSource>().Play();
				hurt=true;
				hurt1=true;
			// Range(1,9) returns 1 to 8. A 1 in 8 roll sets die and launches the character at
			// (±speed, jumpHigh); otherwise it gets a ±speed/2 shove with zero vertical speed.
			int enem=Random.Range(1,9);
				if(enem==1){
					die=true;
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed,jumpHigh);
					
				}
				else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}	
					}else
			{
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed/2,0);
					
				}
				else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
			}
		if(col.tag=="da"){
			
			hurt=true;
			hurt1=true;
			int enem=Random.Range(1,9);
				if(enem==1){
					die=true;
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed,jumpHigh);
					
				}
				else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}	
					}else
			{
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed/2,0);
					
				}
				else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
			}
			if(col.tag=="cau"){
				hurt=true;
				hurt2=true;
				int enem=Random.Range(1,9);
				if(enem==1){
					die=true;
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed,jumpHigh);
					
				}
				else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}	
					}else
			{
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed/2,0);
					
				}
				else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}	
			
			}
			// box sets die without any knockback; bay and kik always set die and launch.
			if(col.tag=="box"){
				hurt=true;
				hurt2=true;
				die=true;
				
			}
			if(col.tag=="bay"){
				hurt=true;
				hurt1=true;
				die=true;
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed,jumpHigh);
					
				}
				else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}	
			}
				if(col.tag=="kik"){
				hurt=true;
				hurt2=true;
				die=true;
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed,jumpHigh);
					
				}
				else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}	
			}
	}
	
	/// <summary>
	/// Runs on every physics step while overlapping, so these states are re-set for as long as
	/// contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		
		if(col.tag=="box"){
			hurt=true;
			hurt2=true;
			die=true;
		
		}
		if(col.tag=="giu"){
			hurt=true;
			hurt1=true;
			
		}
		// Launches the character straight up at twice jumpHigh, with no horizontal speed.
		if(col.tag=="len"){
			hurt=true;
			hurt1=true;
			die=true;
			mybody.velocity=new Vector2(0,jumpHigh*2f);
			
		}
		// The die roll repeats on each step of contact, so staying inside "cau" makes the launch
		// ever more likely.
		if(col.tag=="cau"){
				hurt=true;
				hurt2=true;
				int enem=Random.Range(1,9);
				if(enem==1){
					die=true;
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed,jumpHigh);
					
				}
				else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}	
					}else
			{
				if(transform.position.x>col.transform.position.x){
				mybody.velocity=new Vector2(speed/2,0);
					
				}
				else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}	
			
			}
	}
	/// <summary>
	/// Called once per touching collider, so contact with any non-wall collider in the same step
	/// can reset dinh to false.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag=="wall"&& !ground){
			dinh=true;
		}else
		{
			dinh=false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag=="wall"){
			dinh=false;
		}
	}
}
