/*
 * Drives the hero each frame from button calls, physics triggers and timers, and passes its state
 * to an Animator. Input methods such as Left, Right, JuMp and the Skill calls only set flags or
 * velocities. Update then advances every timer, applies run and dash velocity, and clears flags
 * when their time runs out. Trigger and collision callbacks set the hurt flags and knockback, and
 * Update later counts them down. Holding hoi for more than 2 seconds turns on SS, which changes
 * what Skill1, Skill2 and Skill3 do.
 */
using UnityEngine;
using System.Collections;
public class Jiraya : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags, set by Left or Right and cleared only by Thooi; if both are set, the R
	/// line in Update runs second and wins.
	/// </summary>
	bool R;bool L;
	/// <summary>
	/// Rewritten every Update from a 0.1 radius overlap circle at ce against las; JuMp and the
	/// skill checks read the value from the last Update.
	/// </summary>
	public bool ground;
    public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
    /// <summary>
    /// Set once St passes 2; cleared by Update only after HetS passes 10 with hoi and all three
    /// skills off.
    /// </summary>
    public bool SS;
	public Transform ban;
    public GameObject khoiT;
	public GameObject dan;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Seconds each skill has been active; Update zeroes them whenever the matching flag is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
    public float St;
    public float HetS;
	/// <summary>
	/// Seconds since each skill last started; they rise by 1 per second, or by 3 per second while
	/// hoi is set.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt blocks running; hurt1 and hurt2 each run their own timer against hu1 and hu2, and
	/// either one ending clears hurt and die.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	/// <summary>
	/// Set while touching a "wall" in the air, which stops the run velocity in Update.
	/// </summary>
	public bool dinh;
    /// <summary>
    /// Dash state: c counts direction presses, and a is the time since the first press, with b as
    /// the window in seconds.
    /// </summary>
    int c;
    float a;
    float b=0.5f;
    void Start () {
		t1=0;t2=0;t3=0;
		mybody=GetComponent<Rigidbody2D>();
		myanim=GetComponent<Animator>();
	}
	/// <summary>
	/// Timers advance first so that the skill and hurt checks later in the frame see this frame's
	/// time.
	/// </summary>
	void Update () {
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;

        // St only grows while hoi is set and is zeroed otherwise, so SS needs hoi held without a
        // break for over 2 seconds.
        if (St>2) {SS=true; }
        if (SS) {HetS+=Time.deltaTime;
            if (HetS>10 && hoi==false && sk1==false && sk2==false && sk3==false) {SS=false; HetS=0; }
        }

        // HetS is kept at 0 while charging, so SS cannot run out during hoi.
        if (hoi==true) { HetS=0;St+=Time.deltaTime; t1+=2*Time.deltaTime;t2+=2*Time.deltaTime;t3+=2*Time.deltaTime; }
        else {St=0;}

        if (HealthPla.Mau<0) {chet=true;}
        
        // Aniim runs before the ground check, so the animator gets the ground value from the
        // previous frame.
        Aniim();
		ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// Running sets only the x velocity, so jumps and falls keep their y velocity.
		if (hurt==false && dinh==false && die==false){
		if (L) mybody.velocity=new Vector2(-speed,mybody.velocity.y);
		if (R) mybody.velocity=new Vector2(speed,mybody.velocity.y);

		}
		if (ground) {doubleJump=false;}
		if (att==true){attTimer+=Time.deltaTime;
			if (attTimer>MaxAttTimer){attTimer=0;att=false;}}
                    // First press opens a 0.5 second window, because b is 0.5; if no second press
                    // comes in time, c and a go back to 0.
                    if (c==1){a+=Time.deltaTime;
            if (a>b) {c=0;a=0;}
        }
        else if (c>=2){
            if (L) mybody.velocity=new Vector2(-15*speed,mybody.velocity.y);
            if (R) mybody.velocity=new Vector2(15*speed,mybody.velocity.y);
        a=0;c=0;}
		if (sk1){demSkil1+=Time.deltaTime;if(demSkil1>1.5f){demSkil1=0;sk1=false;}}else{demSkil1=0;}
		if (sk2){demSkil2+=Time.deltaTime;if(demSkil2>1.5f){demSkil2=0;sk2=false;}}else{demSkil2=0;}
		// While sk3 is on, the hero hangs with gravity off, y clamped to the range -4 to 1, and
		// speed and jumpHigh at 0, so knockbacks during it have no force.
		if (sk3){mybody.gravityScale=0;
			transform.position= new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, -4f, 1f),transform.position.z);
			demSkil3+=Time.deltaTime;
			speed=0;jumpHigh=0;
			// After 3.5 seconds, gravity, speed and jumpHigh are set to the fixed values 3, 10 and
			// 12, not to the values the object had before.
			if(demSkil3>3.5f){mybody.gravityScale=3;speed=10;jumpHigh=12;demSkil3=0;sk3=false;}}
		else{demSkil3=0;}

		
		// hurt1 cancels charging and calls HealthPla.TruMau on every frame until ht1 passes hu1.
		if (hurt1==true) {hoi=false;HealthPla.TruMau(); ht1+=Time.deltaTime;
			if (ht1>hu1){die=false;ht1=0;hurt=false;hurt1=false;}}

		// hurt2 works the same way with HealthPla.TruNhiuMau, ht2 and hu2.
		if (hurt2==true){hoi=false;HealthPla.TruNhiuMau();ht2+=Time.deltaTime;
			if (ht2>hu2){die=false;ht2=0;hurt=false;hurt2=false;}
		}
	}void Aniim(){myanim.SetBool("ground",ground);	
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("hoi",hoi);
		myanim.SetBool("chet",chet);
		// Uses the absolute x velocity, so running left and right feed the same positive speed
		// value.
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS",SS);

	}
	public void  Left () {
		// Direction changes are ignored during sk2 and sk3; facing is stored as the sign of
		// localScale.x, which ATTACKK, SKK2 and the projectile flip read.
		if (sk2==false && sk3==false){transform.localScale=new Vector3(-3,3,1);L=true;
        // Presses only count toward a dash when the hero is not hurt, knocked down or chet.
        if (hurt==false && die==false && chet==false){c++;}}}
	public void Right () {
		if (sk2==false && sk3==false){transform.localScale=new Vector3(3,3,1);R=true;
        if (hurt==false && die==false && chet==false){c++;}}}
	/// <summary>
	/// Called on release; clears both directions and stops horizontal motion at once, keeping the
	/// vertical velocity.
	/// </summary>
	public void Thooi () {R=false;L=false;mybody.velocity=new Vector2(0,mybody.velocity.y);}
	public void HoiSkil (){hoi=true;}
	public void ThoiHoi () {hoi=false;}
	/// <summary>
	/// On the ground the second branch cannot also fire, because ground is true; an air press uses
	/// up doubleJump until Update sees ground again.
	/// </summary>
	public void JuMp () {
        if(ground){mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);}
        if(ground==false && doubleJump==false)
        {mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh); doubleJump=true;}
        }
	/// <summary>
	/// Nudges the hero forward at a quarter of speed in the facing direction, for example 2.5 when
	/// speed is 10.
	/// </summary>
	public void ATTACKK () {att=true;
		if (transform.localScale.x>0){mybody.velocity =new Vector2(speed/4,mybody.velocity.y);}
        else { mybody.velocity =new Vector2(-speed/4,mybody.velocity.y);}}
    /// <summary>
    /// Normal use needs the hero grounded, unhurt, not charging and with no other skill active.
    /// </summary>
    public void Skill1(){if (hurt==false && sk3==false && sk2==false && hoi==false && ground==true) 
        {t1=0;sk1=true;}
        // With SS, Skill1 can also start during sk3, without the ground or hurt checks.
        if (SS==true && sk3==true){t1=0;sk1=true;}
    }
    /// <summary>
    /// Same checks as Skill1, but sk1 blocks this skill instead of sk2; the projectile volley only
    /// runs with SS.
    /// </summary>
    public void Skill2(){if (hurt==false && sk3==false && sk1==false && hoi==false && ground==true)
        {t2=0;sk2=true;
        if (SS==true)    
            {StartCoroutine(SKK2());}
        }
    }
    /// <summary>
    /// Fires 5 waves, 0.2 seconds apart, of 6 copies of dan at ban, which makes 30 copies over 1
    /// second, inside sk2's 1.5 seconds; a wave is skipped if the hero is hurt, knocked down or
    /// chet at that moment.
    /// </summary>
    IEnumerator SKK2(){
            // Each copy's x scale is negated when the hero faces left; a is a local here and does
            // not touch the dash timer field.
            yield return  new WaitForSeconds(0.2f);if (hurt==false && die==false && chet==false){GameObject BanC= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC.transform.localScale.x;a=-a;BanC.transform.localScale =new Vector3(a,BanC.transform.localScale.y,1);}
            GameObject BanC1= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC1.transform.localScale.x;a=-a;BanC1.transform.localScale =new Vector3(a,BanC1.transform.localScale.y,1);}
            GameObject BanC2= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC2.transform.localScale.x;a=-a;BanC2.transform.localScale =new Vector3(a,BanC2.transform.localScale.y,1);}
            GameObject BanC3= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC3.transform.localScale.x;a=-a;BanC3.transform.localScale =new Vector3(a,BanC3.transform.localScale.y,1);}
            GameObject BanC4= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC4.transform.localScale.x;a=-a;BanC4.transform.localScale =new Vector3(a,BanC4.transform.localScale.y,1);}
            GameObject BanC5= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC5.transform.localScale.x;a=-a;BanC5.transform.localScale =new Vector3(a,BanC5.transform.localScale.y,1);}}
            yield return new WaitForSeconds(0.2f);if (hurt==false && die==false && chet==false){GameObject BanC= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC.transform.localScale.x;a=-a;BanC.transform.localScale =new Vector3(a,BanC.transform.localScale.y,1);}
            GameObject BanC1= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC1.transform.localScale.x;a=-a;BanC1.transform.localScale =new Vector3(a,BanC1.transform.localScale.y,1);}
            GameObject BanC2= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC2.transform.localScale.x;a=-a;BanC2.transform.localScale =new Vector3(a,BanC2.transform.localScale.y,1);}
            GameObject BanC3= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC3.transform.localScale.x;a=-a;BanC3.transform.localScale =new Vector3(a,BanC3.transform.localScale.y,1);}
            GameObject BanC4= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC4.transform.localScale.x;a=-a;BanC4.transform.localScale =new Vector3(a,BanC4.transform.localScale.y,1);}
            GameObject BanC5= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC5.transform.localScale.x;a=-a;BanC5.transform.localScale =new Vector3(a,BanC5.transform.localScale.y,1);}}
            yield return new WaitForSeconds(0.2f);if (hurt==false && die==false && chet==false){GameObject BanC= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC.transform.localScale.x;a=-a;BanC.transform.localScale =new Vector3(a,BanC.transform.localScale.y,1);}
            GameObject BanC1= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC1.transform.localScale.x;a=-a;BanC1.transform.localScale =new Vector3(a,BanC1.transform.localScale.y,1);}
            GameObject BanC2= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC2.transform.localScale.x;a=-a;BanC2.transform.localScale =new Vector3(a,BanC2.transform.localScale.y,1);}
            GameObject BanC3= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC3.transform.localScale.x;a=-a;BanC3.transform.localScale =new Vector3(a,BanC3.transform.localScale.y,1);}
            GameObject BanC4= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC4.transform.localScale.x;a=-a;BanC4.transform.localScale =new Vector3(a,BanC4.transform.localScale.y,1);}
            GameObject BanC5= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC5.transform.localScale.x;a=-a;BanC5.transform.localScale =new Vector3(a,BanC5.transform.localScale.y,1);}}
            yield return new WaitForSeconds(0.2f);if (hurt==false && die==false && chet==false){GameObject BanC= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC.transform.localScale.x;a=-a;BanC.transform.localScale =new Vector3(a,BanC.transform.localScale.y,1);}
            GameObject BanC1= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC1.transform.localScale.x;a=-a;BanC1.transform.localScale =new Vector3(a,BanC1.transform.localScale.y,1);}
            GameObject BanC2= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC2.transform.localScale.x;a=-a;BanC2.transform.localScale =new Vector3(a,BanC2.transform.localScale.y,1);}
            GameObject BanC3= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC3.transform.localScale.x;a=-a;BanC3.transform.localScale =new Vector3(a,BanC3.transform.localScale.y,1);}
            GameObject BanC4= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC4.transform.localScale.x;a=-a;BanC4.transform.localScale =new Vector3(a,BanC4.transform.localScale.y,1);}
            GameObject BanC5= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC5.transform.localScale.x;a=-a;BanC5.transform.localScale =new Vector3(a,BanC5.transform.localScale.y,1);}}
            yield return new WaitForSeconds(0.2f);if (hurt==false && die==false && chet==false){GameObject BanC= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC.transform.localScale.x;a=-a;BanC.transform.localScale =new Vector3(a,BanC.transform.localScale.y,1);}
            GameObject BanC1= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC1.transform.localScale.x;a=-a;BanC1.transform.localScale =new Vector3(a,BanC1.transform.localScale.y,1);}
            GameObject BanC2= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC2.transform.localScale.x;a=-a;BanC2.transform.localScale =new Vector3(a,BanC2.transform.localScale.y,1);}
            GameObject BanC3= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC3.transform.localScale.x;a=-a;BanC3.transform.localScale =new Vector3(a,BanC3.transform.localScale.y,1);}
            GameObject BanC4= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC4.transform.localScale.x;a=-a;BanC4.transform.localScale =new Vector3(a,BanC4.transform.localScale.y,1);}
            GameObject BanC5= (GameObject)Instantiate(dan,ban.transform.position,Quaternion.identity); if (transform.localScale.x<0){float a=BanC5.transform.localScale.x;a=-a;BanC5.transform.localScale =new Vector3(a,BanC5.transform.localScale.y,1);}}
    }
    /// <summary>
    /// Without SS this spawns khoiT at the hero; with SS it launches the hero upward at 12, and
    /// since sk3 turns gravity off on the next Update, the hero keeps rising until the y clamp
    /// holds it at 1.
    /// </summary>
    public void Skill3(){if (hurt==false && sk1==false && sk2==false && hoi==false && ground==true) 
        {t3=0;sk3=true;
        if (SS==false)
            {Instantiate(khoiT,transform.position,Quaternion.identity);}
        else
            {mybody.velocity=new Vector2(0,12);}
        }
    }
	/// <summary>
	/// Random.Range with ints excludes 9, so e runs from 1 to 8 and gives a 1 in 8 chance of a
	/// knockdown; a knockdown throws the hero away from the hitter at (speed, jumpHigh), otherwise
	/// the hero slides away at half speed with y velocity 0.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		// Only the "danh" hit plays the AudioSource; "da" does the same without sound.
		if (col.tag=="danh"){GetComponent<AudioSource>().Play();	hurt=true;hurt1=true;	
			int e=Random.Range(1,9);
			if (e==1){die=true;
				if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed,jumpHigh);}
                else { mybody.velocity =new Vector2(-speed,jumpHigh);}}
			else {if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed/2,0);}
                else { mybody.velocity =new Vector2(-speed/2,0);}}
			}
		if (col.tag=="da"){hurt=true;hurt1=true;
			int e=Random.Range(1,9);
			if (e==1){die=true;
				if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed,jumpHigh);}
                else { mybody.velocity =new Vector2(-speed,jumpHigh);}}
			else {
			if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed/2,0);}
            else { mybody.velocity =new Vector2(-speed/2,0);}}
		}
	// "cau" uses the hurt2 timer; it is also handled in OnTriggerStay2D.
	if (col.tag=="cau"){hurt=true;hurt2=true;
		int e=Random.Range(1,9);
			if (e==1){die=true;
				if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed,jumpHigh);}
                else { mybody.velocity =new Vector2(-speed,jumpHigh);}}
			else {
			if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed/2,0);}
            else { mybody.velocity =new Vector2(-speed/2,0);}}
	}
	// Always a knockdown with no velocity change.
	if (col.tag=="box"){hurt=true;hurt2=true;die=true;
	}
	// "bay" and "kik" always knock the hero down and throw it away from the collider; they differ
	// only in which hurt timer they start.
	if (col.tag=="bay"){hurt=true;hurt1=true;die=true;
		if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed,jumpHigh);}
        else { mybody.velocity =new Vector2(-speed,jumpHigh);}
	}
	if (col.tag=="kik"){hurt=true;hurt2=true;die=true;
		if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed,jumpHigh);}
        else { mybody.velocity =new Vector2(-speed,jumpHigh);}
	}
}
/// <summary>
/// Runs on every physics step while the hero overlaps, so these effects renew for as long as the
/// contact lasts.
/// </summary>
void OnTriggerStay2D (Collider2D col) {
	if (col.tag=="box"){hurt=true;hurt2=true;die=true;
	}
	// Keeps the hurt1 timer going with no knockback or knockdown.
	if (col.tag=="giu"){hurt=true;hurt1=true;}
	// Launches the hero straight up at twice jumpHigh, 24 with the default of 12.
	if (col.tag=="len"){hurt=true;hurt1=true;die=true;
		mybody.velocity =new Vector2(0,jumpHigh*2);
		}
	// Rolls again on each step, so staying inside a "cau" keeps giving new 1 in 8 chances of a
	// knockdown.
	if (col.tag=="cau"){hurt=true;hurt2=true;
		int e=Random.Range(1,9);
		if (e==1){die=true;
			if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed,jumpHigh);}
            else { mybody.velocity =new Vector2(-speed,jumpHigh);}}
		else {
			if (transform.position.x>col.transform.position.x){mybody.velocity =new Vector2(speed/2,0);}
            else { mybody.velocity =new Vector2(-speed/2,0);}}
	}
}
/// <summary>
/// Any other collider in contact also clears dinh in its own stay callback, so the result depends
/// on which contact reports last.
/// </summary>
void OnCollisionStay2D(Collision2D col){if(col.gameObject.tag=="wall" && !ground){dinh=true;}else{dinh=false;}}
void OnCollisionExit2D(Collision2D col){if(col.gameObject.tag=="wall"){dinh=false;}}
}
