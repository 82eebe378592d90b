/*
 * Drives a 2D player character whose public methods (Left, Right, Thooi, JuMp, ATTACKK, Skill1-3,
 * HoiSkil, ThoiHoi) only set flags, velocities or start delayed coroutines, while Update advances
 * timers, clears expired flags, applies held movement and hands every flag to the Animator through
 * Aniim. Holding the charge state hoi builds St until SS turns on, which swaps Skill1 and Skill2
 * for projectile variants and makes Skill3 a long slowed stance. Trigger and collision callbacks
 * set hurt, die and dinh and apply knockback; Update then drains health through HealthPla while
 * hurt1 or hurt2 is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KilBe : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Each stays true until Thooi clears both, so if both are set, R wins in Update because its
	/// velocity is written second.
	/// </summary>
	private bool R, L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;
	public Transform bb;
	public Transform ca;
	public Transform ban;
	public GameObject kiem;
	public GameObject bom;
	public GameObject bomNho;
	public bool sk1,sk2,sk3;
	public float demSkil1, demSkil2, demSkil3;
  /// <summary>
  /// St grows only while charging and SS turns on once it passes 2; HetS times SS; t1..t3 run every
  /// frame, three times as fast while charging, and are zeroed when the matching skill starts.
  /// </summary>
  public float St, HetS, t1, t2, t3, max1,max2,max3;
	public bool hurt,hurt1,hurt2;
	public float hu1, hu2;
	/// <summary>
	/// How long hurt1 and hurt2 have been draining health, compared against hu1 and hu2.
	/// </summary>
	float ht1, ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	void Start () {
    t1 = 0;
    t2 = 0;
    t3 = 0;
    mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
  /// <summary>
  /// c counts direction presses for the double-tap dash, a is time since the first press and b is
  /// the 0.5 s window.
  /// </summary>
  int c;
  float a;
  float b = 0.5f;
	void Update () {
    t1+=Time.deltaTime;
    t2+=Time.deltaTime;
    t3+=Time.deltaTime;
		// St is zeroed on every frame without hoi, so SS needs more than 2 s of unbroken charging.
		if(St>2){
      SS = true;
    }
    if(SS){
      HetS +=Time.deltaTime;
      // Expiry waits while charging or while any skill runs; HetS keeps growing meanwhile, so SS
      // ends on the first frame all of them are clear.
      if(HetS>10f && hoi == false && sk1==false && sk2==false && sk3==false){
        SS = false;
        HetS = 0;
      }
    }
    if(hoi){
      HetS = 0;
      St+=Time.deltaTime;
      t1+=2*Time.deltaTime;
      t2+=2*Time.deltaTime;
      t3+=2*Time.deltaTime;
    }else{
      St = 0;
    }
		if(HealthPla.Mau<0){
			chet=true;
		}
		Aniim();
		// Grounded when a 0.1-radius circle at ce overlaps any collider on the las layers.
		ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
    // Held input is skipped while hurt, pinned to a wall or in a die launch, so knockback velocity
    // is not overwritten.
    if(hurt==false && dinh==false &&die==false){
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
    if(att==true){
      attTimer+=Time.deltaTime;
      if(attTimer>MaxAttTimer){
        attTimer=0;
        att=false;
      }
    }
		// One press opens the window, which closes after 0.5 s; a second press inside it sets 15
		// times speed in the held direction, e.g. speed 10 gives 150, until the held-input step
		// rewrites it on the next frame.
		if(c==1){
			  a+=Time.deltaTime;
			  if(a>b){
          c=0;
          a=0;
        }
		} else if(c>=2){
      if(L){
        mybody.velocity=new Vector2(-15*speed,mybody.velocity.y);
      }
      if(R){
        mybody.velocity=new Vector2(15*speed,mybody.velocity.y);
      }
      a=0;
      c=0;
    }
    // sk1 and sk2 each last 1.5 s; the timers are held at zero while idle so the next use starts
    // fresh.
    if(sk1){
      demSkil1+=Time.deltaTime;
      if(demSkil1>1.5f){
        demSkil1 = 0;
        sk1 = false;
      }
    }else{
      demSkil1 = 0;
    }
    if(sk2){
      demSkil2+=Time.deltaTime;
      if(demSkil2>1.5f){
        demSkil2 = 0;
        sk2 = false;
      }
    }else{
      demSkil2 = 0;
    }
    // Outside SS, sk3 lasts 2 s; under SS it pins speed to 5 and jumpHigh to 0 for 10 s, then
    // writes 10 and 12, replacing whatever values were set before.
    if(sk3){
      demSkil3+=Time.deltaTime;
      if(SS==false){
        if(demSkil3>2){
          demSkil3 = 0;
          sk3 = false;
        }
      }else{
        speed=5;
        jumpHigh=0;
        if(demSkil3>10){
          speed=10;
          jumpHigh=12;
          demSkil3 = 0;
          sk3 = false;
        }
      }
    }else{
      demSkil3 = 0;
    }
    // Charging is cancelled and HealthPla.TruMau runs on every frame until ht1 passes hu1;
    // whichever drain finishes first clears hurt and die.
    if(hurt1){
      hoi = false;
      HealthPla.TruMau();
      ht1+=Time.deltaTime;
      if(ht1>hu1){
        die = false;
        ht1=0;
        hurt = false;
        hurt1 = false;
      }
    }
    if(hurt2){
      hoi = false;
      HealthPla.TruNhiuMau();
      ht2+=Time.deltaTime;
      if(ht2>hu2){
        die = false;
        ht2=0;
        hurt = false;
        hurt2 = false;
      }
    }
	}
	/// <summary>
	/// The speed parameter is the absolute horizontal velocity, so moving left and right both read
	/// as positive.
	/// </summary>
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
    myanim.SetBool("skil1",sk1);
    myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
    myanim.SetBool("hoi", hoi);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
		myanim.SetBool("SS",SS);
	}
	/// <summary>
	/// Ignored during sk2, which keeps facing fixed while its projectiles spawn; scale sign is the
	/// facing that attacks and skills read.
	/// </summary>
	public void Left(){//DiChuyen
    if(sk2 == false){
      transform.localScale=new Vector3(-3.4f,3.4f,1f);
      L=true;
			if(hurt==false &&die==false&&chet==false){
				c++;
			}
    }
	}
	public void Right(){
    if(sk2 == false){
      transform.localScale=new Vector3(3.4f,3.4f,1f);
      R=true;
			if(hurt==false&&die==false&&chet==false){
				c++;
			}
    }
	}
  /// <summary>
  /// Stops horizontal motion only; vertical velocity from jumps or falls is kept.
  /// </summary>
  public void Thooi(){
    R=false;
    L=false;
    mybody.velocity=new Vector2(0,mybody.velocity.y);
  }
  public void HoiSkil(){
    hoi = true;
  }
  public void ThoiHoi(){
    hoi = false;
  }
	/// <summary>
	/// A grounded jump is always allowed; one more is allowed in the air until landing clears
	/// doubleJump.
	/// </summary>
	public void JuMp(){
		if(ground){
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
		}
		if(ground==false && doubleJump==false){
			mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;
		}

	}
  /// <summary>
  /// att stays true for MaxAttTimer seconds; the lunge is a quarter of speed toward the facing
  /// side.
  /// </summary>
  public void ATTACKK(){
    att = true;
    if(transform.localScale.x>0){
      mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
    }else{
      mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
    }
  }
  /// <summary>
  /// The first branch needs sk3 off and the second needs sk3 on, so only one can run; under SS the
  /// first sets sk1 for animation only, while the second fires a bomb even when airborne.
  /// </summary>
  public void Skill1(){
    if (hurt==false && sk3==false && sk2 == false &&hoi==false&& ground == true){
			t1=0;
			sk1=true;
			if(SS==false){
				StartCoroutine(SKK1());
			}
    }
		if(SS==true && sk3==true){
			t1=0;
			sk1=true;
			StartCoroutine(SKK11());

		}
  }
  /// <summary>
  /// After 0.2 s, dashes at four times speed toward the current facing.
  /// </summary>
  private IEnumerator SKK1(){
		yield return new WaitForSeconds(0.2f);
      if(transform.localScale.x>0){
        mybody.velocity=new Vector2(speed*4,mybody.velocity.y);
      }else{
        mybody.velocity=new Vector2(-speed*4,mybody.velocity.y);
      }
  }
  /// <summary>
  /// Spawns nothing if hurt or knocked back by the time the delay ends; a prefab spawned while
  /// facing left gets its x scale negated.
  /// </summary>
  private IEnumerator SKK11(){
		yield return new WaitForSeconds(0.2f);
		if(die==false&&hurt==false){
			GameObject BanC;
      BanC=Instantiate(bom,ban.transform.position,Quaternion.identity)as GameObject;
      if(transform.localScale.x<0){
        float t;
        t=BanC.transform.localScale.x;
        t=-t;
        BanC.transform.localScale= new Vector3(t,BanC.transform.localScale.y,1f);
      }
		}

  }
  /// <summary>
  /// Without SS this fires four kiem projectiles, with SS one bomNho; the SS and sk3 branch only
  /// sets the animation flag.
  /// </summary>
  public void Skill2(){
    if (hurt==false && sk3==false && sk1 == false &&hoi==false&& ground == true){
			t2=0;
			sk2=true;
			if(SS==false){
      	StartCoroutine(SKK2());
			}else{
				StartCoroutine(SKK2K());
			}
    }
		if(SS==true && sk3==true){
			t2=0;
			sk2=true;

		}
  }
  /// <summary>
  /// Spawns at 0.3, 0.5, 0.7 and 0.9 s, all inside the 1.5 s sk2 window.
  /// </summary>
  private IEnumerator SKK2(){
		yield return new WaitForSeconds(0.3f);
		GameObject BanC;
    BanC=Instantiate(kiem,ca.transform.position,Quaternion.identity)as GameObject;
    if(transform.localScale.x<0){
      float t;
      t=BanC.transform.localScale.x;
      t=-t;
      BanC.transform.localScale= new Vector3(t,BanC.transform.localScale.y,1f);
    }
		yield return new WaitForSeconds(0.2f);
		GameObject BanC1;
    BanC1=Instantiate(kiem,ca.transform.position,Quaternion.identity)as GameObject;
    if(transform.localScale.x<0){
      float t;
      t=BanC1.transform.localScale.x;
      t=-t;
      BanC1.transform.localScale= new Vector3(t,BanC1.transform.localScale.y,1f);
    }
		yield return new WaitForSeconds(0.2f);
		GameObject BanC2;
    BanC2=Instantiate(kiem,ca.transform.position,Quaternion.identity)as GameObject;
    if(transform.localScale.x<0){
      float t;
      t=BanC2.transform.localScale.x;
      t=-t;
      BanC2.transform.localScale= new Vector3(t,BanC2.transform.localScale.y,1f);
    }
		yield return new WaitForSeconds(0.2f);
		GameObject BanC3;
    BanC3=Instantiate(kiem,ca.transform.position,Quaternion.identity)as GameObject;
    if(transform.localScale.x<0){
      float t;
      t=BanC3.transform.localScale.x;
      t=-t;
      BanC3.transform.localScale= new Vector3(t,BanC3.transform.localScale.y,1f);
    }

  }
  private IEnumerator SKK2K(){
		yield return new WaitForSeconds(0.3f);
		GameObject BanC;
    BanC=Instantiate(bomNho,bb.transform.position,Quaternion.identity)as GameObject;
    if(transform.localScale.x<0){
      float t;
      t=BanC.transform.localScale.x;
      t=-t;
      BanC.transform.localScale= new Vector3(t,BanC.transform.localScale.y,1f);
    }

  }
  /// <summary>
  /// Without SS it dashes via SKK3; under SS and grounded it only starts the 10 s slowed stance
  /// handled in Update.
  /// </summary>
  public void Skill3(){
    if (hurt==false && sk2==false && sk1 == false &&hoi==false&& SS == false){
			t3=0;
			sk3=true;
      StartCoroutine(SKK3());
    }
		if(SS==true && ground==true){
			t3=0;
			sk3=true;

		}

  }
  private IEnumerator SKK3(){
		yield return new WaitForSeconds(0.2f);
    if(transform.localScale.x>0){
      mybody.velocity=new Vector2(speed*4,mybody.velocity.y);
    }else{
      mybody.velocity=new Vector2(-speed*4,mybody.velocity.y);
    }
  }
	/// <summary>
	/// Random.Range with ints excludes 9, giving 1..8, so one hit in eight sets die and launches
	/// the body up and away from col; otherwise it is pushed away at half speed with vertical
	/// velocity zeroed.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="danh"){
      GetComponent<AudioSource>().Play();
			hurt=true;
			hurt1=true;
			int a;
			a = Random.Range (1,9);
			if(a==1){
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed/2,0);
				}else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		// Same as danh but silent; hurt1 selects the lighter drain and hurt2 the heavier one.
		if(col.tag=="da"){
			hurt=true;
			hurt1=true;
			int a;
			a = Random.Range (1,9);
			if(a==1){
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed/2,0);
				}else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		if(col.tag=="cau"){
			hurt=true;
			hurt2=true;
			int a;
			a = Random.Range (1,9);
			if(a==1){
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed/2,0);
				}else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}

		}
		// box, bay and kik always set die; box changes no velocity.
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
				}else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
		}
		if(col.tag =="kik"){
			hurt=true;
			hurt2=true;
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
		}
	}
	/// <summary>
	/// Runs every physics step while overlapping, so flags are set again after Update clears them
	/// and the cau roll repeats each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag =="box"){
			hurt=true;
			hurt2=true;
				die=true;
		}
		if(col.tag =="giu"){
			hurt=true;
			hurt1=true;
			}
		// Launches straight up at twice jumpHigh with horizontal velocity zeroed.
		if(col.tag =="len"){
			hurt=true;
			hurt1=true;
				die=true;
				mybody.velocity=new Vector2(0,jumpHigh*2);
		}

		if(col.tag=="cau"){
			hurt=true;
			hurt2=true;
			int a;
			a = Random.Range (1,9);
			if(a==1){
				die=true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed,jumpHigh);
				}else{
					mybody.velocity=new Vector2(-speed,jumpHigh);
				}
			}else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity=new Vector2(speed/2,0);
				}else{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
	}

	/// <summary>
	/// Called per touching collider, so the last contact processed decides dinh; it is set only
	/// against a wall while airborne.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag=="wall"  && ground == false){
			dinh=true;
		}else{
			dinh=false;
		}
	}
		/// <summary>
		/// Leaving the wall releases held movement even if no other contact has reset dinh.
		/// </summary>
		void OnCollisionExit2D(Collision2D col){
	if(col.gameObject.tag=="wall"){
		dinh=false;
	}
	}
}
