/*
 * Runs a self-driven opponent that uses the same skill, timer and damage handling as the
 * player-controlled class. It picks a target among objects tagged "pla" and turns toward it. It
 * attacks when a linecast finds layer mas. After a 3 s start delay, Movve rolls a random action
 * each frame. Damage goes through HealthEne. hoi ends on its own after a random duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TobiiEn : MonoBehaviour {
private Rigidbody2D mybody;
private Animator myanim;
/// <summary>
/// Target candidates; m indexes the chosen one.
/// </summary>
public GameObject[] plaa;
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
public GameObject Dapda;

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
float ht1;
float ht2;
public bool die;
public bool chet;
/// <summary>
/// Start-up delay counter. It stops rising at the first value of 3 or more, and Movve runs only
/// once it is above 3.
/// </summary>
public float demm;
public Transform stat;
public Transform attt;
/// <summary>
/// Result of the stat-to-attt linecast. It keeps its last value while hurt or during a skill,
/// because the cast is skipped then.
/// </summary>
public bool sightAtt;
public LayerMask mas;

public bool hoi;
/// <summary>
/// Hoii counts time in hoi toward hho, the random limit set by HoiSkil.
/// </summary>
public float Hoii;
float hho;

/// <summary>
/// Cooldown for the 5x dash: it blocks Movve's dash until a exceeds b = 1.5 s.
/// </summary>
public bool tele;

float a;
int m;
float b=1.5f;
	void Start () {
		demm=0;
		// With more than one candidate the target is random; with one or none, m is 0.
		plaa=GameObject.FindGameObjectsWithTag("pla");
			if(plaa.Length>1){
			m=Random.Range(0,plaa.Length);
			}else
			{
				m=0;
			}
		t1=0;
		t2=0;
		t3=0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		
	}
	void Update () {
		// Unity's == null is true for destroyed objects, so a killed target triggers a fresh
		// search. When none is found, plaa stays empty and the Length > 0 guards below skip
		// targeting.
		if(plaa.Length==0||(plaa.Length>0 && plaa[m]==null)){
			plaa=GameObject.FindGameObjectsWithTag("pla");
			if(plaa.Length>1){
			m=Random.Range(0,plaa.Length);
			}else
			{
				m=0;
			}
			
		}
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		// hoi lasts hho seconds (1 to 3.5). It also triples skill-timer growth, as in the player
		// class.
		if(hoi){
			Hoii+=Time.deltaTime;
			if(Hoii>=hho){
				hoi=false;
				Hoii=0;
			}
			t1+=2*Time.deltaTime;
			t2+=2*Time.deltaTime;
			t3+=2*Time.deltaTime;
		}else
		{
			Hoii=0;
		}
		if(demm<3){
			demm+=Time.deltaTime;
		}
		Aniim();
		// Unlike the player's < 0 test, chet is set here at zero health or below.
		if(HealthEne.Mau<=0){
			chet=true;
		}
		
		if(!hurt && demm >3 && !chet && !die&& !sk2 && !hoi){
		Movve();
		}
		
		
		ground =(bool)Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// A new facing coroutine starts every frame. Each one applies its scale 0.5 s later, so
		// turning toward the target lags by half a second.
		if(plaa.Length>0 && transform.position.x>plaa[m].transform.position.x){
			
		StartCoroutine(XOOay1());
		}else if(plaa.Length>0)
		{
		StartCoroutine(XOOay2());
		}
		if(ground){
			doubleJump=false;
		}
		if(!hurt && !sk1 && !sk2 && !sk3){
			Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
			sightAtt=Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
		}
		// While the target layer is in line, Attackk runs every frame, keeping att set and lunging
		// forward, and any hoi is cancelled.
		if(sightAtt){
			Attackk();
			hoi=false;
		}else
		{
			att=false;	
		}
		

		if(tele){
			
			a+=Time.deltaTime;
			if(a>b){
				tele=false;
				a=0;
			}
		}
		// Same 0.5 s root for sk1 as in the player class, with speed and jumpHigh restored to 10
		// and 12.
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
		// Random.Range(1,15) gives 1 to 14, so during sk2 Attack2 fires in about one frame out of
		// 14.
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
		// HealthEne.TruMau is called each frame that hurt1 stays set, until ht1 passes hu1.
		if(hurt1){
			hoi=false;
			HealthEne.TruMau();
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
			HealthEne.TruNhiuMau();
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
	/// The sk2 and sk3 check happens before the wait, so a skill that starts during the 0.5 s does
	/// not stop the turn.
	/// </summary>
	IEnumerator XOOay1(){
		
		if(!sk2 && !sk3){
		yield return  new WaitForSeconds(0.5f);
				transform.localScale=new Vector3(-3f,3f,1f);
		}
		
	}

	IEnumerator XOOay2(){
		
		if(!sk2 && !sk3){
		yield return  new WaitForSeconds(0.5f);
			transform.localScale=new Vector3(3f,3f,1f);
		}
	}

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
	/// mv is 1 to 149. Bands: 1 to 10 walk forward, 11 to 14 stop when grounded, 50 to 60 dash, and
	/// single values 20, 30, 40, 80 and 83 for skills, jump and hoi. For example, once t1 ≥ max1, a
	/// Skill1 attempt happens on about 1 frame in 149.
	/// </summary>
	void Movve(){
		int mv=Random.Range(1,150);
		if(!hurt){
			if(mv>=1&&mv<=10){
				if(transform.localScale.x>0f){
				mybody.velocity=new Vector2(speed,mybody.velocity.y);
				}
				else{
					mybody.velocity=new Vector2(-speed,mybody.velocity.y);
				}
			}
			// The 5x dash sets tele, so further dashes wait for the tele timer in Update.
			if(mv>=50&&mv<=60 && !tele){
				if(transform.localScale.x>0f){
				mybody.velocity=new Vector2(5*speed,mybody.velocity.y);
				}
				else{
					mybody.velocity=new Vector2(-5*speed,mybody.velocity.y);
				}
				tele=true;
			}
			if(mv>10 &&mv<15&& ground){
				mybody.velocity=new Vector2(0,mybody.velocity.y); 
			}
			if(mv==80 ){
				Jumpp();
			}
			if(mv==83&& !att){
				HoiSkil();
			}
			// Horizontal motion is stopped before the rooted skills 1 and 3. The skill may still
			// refuse if it is not grounded, or if the character is hurt or in hoi.
			if(mv==20&& t1>=max1){
				mybody.velocity=new Vector2(0,mybody.velocity.y); 
				Skill1();
			}
			if(mv==30 && t2>=max2){
				Skill2();
			}
			if(mv==40 && t3>=max3){
				mybody.velocity=new Vector2(0,mybody.velocity.y); 
				Skill3();
			}
		}
	}
	/// <summary>
	/// Random.Range with float bounds gives a duration from 1 to 3.5 s.
	/// </summary>
	public void HoiSkil(){
		hho=Random.Range(1f,3.5f);
		hoi=true;
	}
	
	/// <summary>
	/// On the ground both branches run and set the same vertical velocity. That marks doubleJump,
	/// so an air jump is possible only after Update sees ground again.
	/// </summary>
	public void Jumpp(){
		if(ground){
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
			
			}
			
		if(!doubleJump){
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;
		}
	}

	/// <summary>
	/// Lunges at a quarter of speed in the facing direction.
	/// </summary>
	public void Attackk(){
		att=true;

		if(transform.localScale.x>0){
			mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
		}else	{
			mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
		}
	}

	/// <summary>
	/// Same guards as the player's Skill1: grounded, not hurt, not in hoi and no other skill.
	/// </summary>
	public void Skill1(){
			if(!hurt&&!sk3&&!sk2&&!hoi && ground){
			t1=0;
			sk1=true;
			StartCoroutine(SKK1());
			}
	}

	/// <summary>
	/// luaC is mirrored when facing left, so it matches the facing direction.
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

	IEnumerator SKK2(){
		yield return new WaitForSeconds(0.3f);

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
	
	public	void Skill3(){
		if(!hurt&&!sk1&&!sk2&&!hoi && ground){
			t3=0;
			sk3=true;
			StartCoroutine(SKK3());
			
			
		}
	}

	/// <summary>
	/// Staggered spawns at 0.1, 0.3 and 0.5 s. Dapda is placed at x = 0.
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
	/// Same hit rules as the player class. hurt1 or hurt2 chooses which HealthEne method Update
	/// calls and which duration applies.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="danh"){
				GetComponent<AudioSource>().Play();
				
				hurt=true;
				hurt1=true;
			// A roll of 1 out of 1 to 8 sets die and launches the character away from the
			// collider; otherwise it gets a ±speed/2 shove.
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
	/// Re-applied on every physics step of overlap. For "cau" the 1 in 8 die roll repeats each
	/// step.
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
		if(col.tag=="len"){
			hurt=true;
			hurt1=true;
			die=true;
			mybody.velocity=new Vector2(0,jumpHigh*2f);
			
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
	}
}
