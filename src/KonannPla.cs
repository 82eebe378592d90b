/*
 * Drives a computer-controlled fighter that picks one "ene"-tagged object as its target and turns
 * to face it. Each frame, `Update` advances the skill cooldown timers, runs a random-choice move
 * routine, and checks for an attack with a line cast. It also counts down the skill, dash and hurt
 * phases. Triggers from tagged colliders set the `hurt`, `hurt1`, `hurt2` and `die` flags and
 * apply knockback. While `hurt1` or `hurt2` is set, health is drained through the static
 * `HealthPla` methods. `Aniim` mirrors these flags into the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KonannPla : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Candidate targets found by tag "ene"; `m` indexes the one currently being faced.
	/// </summary>
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	private bool R,L;

	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform ban;
	public Transform dat;
	public Transform c0;
	public Transform c1;
	public Transform c2;
	public Transform c3;

	public GameObject dan;
	public GameObject cuon;
	public GameObject lox;

	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	public float t1,t2,t3;
	public float max1;
	public float max2;
	public float max3;

	public bool hurt;
	public bool hurt1;
	public bool hurt2;

	public float hu1;
	public float hu2;
	private float ht1,ht2;

	public bool die;

	public bool chet;

	/// <summary>
	/// Seconds since start, capped just above 3; movement stays disabled until it passes 3.
	/// </summary>
	public float demm;

	public bool hoi;
	public float Hoii;

	/// <summary>
	/// Random length of the current `hoi` phase, between 1 and 3.5 seconds, chosen in `HoiSkil`.
	/// </summary>
	private float hho;

	/// <summary>
	/// Cooldown after a dash: `tele` clears once `a` passes this many seconds.
	/// </summary>
	private float b = 1.5f;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	public bool tele;
	private float a;
	private int m;

	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag("ene");
		if(plaa.Length > 1){
			// Random.Range with ints excludes the upper bound, so `m` is always a valid index, 0
			// to Length-1.
			m = Random.Range(0, plaa.Length);
		}else{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// The target list is rescanned when it is empty or when the chosen target has been
		// destroyed; Unity's null comparison is true for destroyed objects.
		if(plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null)){
			plaa = GameObject.FindGameObjectsWithTag("ene");
			if(plaa.Length > 1){
				m = Random.Range(0, plaa.Length);
			}else{
				m = 0;
			}
		}
		// Cooldown timers grow every frame and are compared against `max1`..`max3` before a skill
		// may fire.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// While `hoi` is active, the cooldowns gain an extra 2x deltaTime, so they fill three
		// times as fast; at 60 fps each timer gains about 0.05 per frame instead of 0.0167.
		if(hoi == true){
			Hoii += Time.deltaTime;
			if(Hoii >= hho){
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}else{
			Hoii = 0;
		}
		// A 3-second startup delay: `Movve` below is not called until `demm` exceeds 3.
		if(demm < 3)
		{
			demm += Time.deltaTime;
		}
		Aniim();
		// `chet` is set here once shared health runs out, and nothing in this class clears it, so
		// movement and `SKK1` projectiles stay blocked afterwards.
		if(HealthPla.Mau <= 0)
		{
			chet = true;
		}
		// Random movement runs only when the fighter is not hurt, not knocked down, alive, not in
		// skill 2 and not charging.
		if(hurt == false && demm > 3f && chet == false && die == false && sk2 == false && hoi == false)
		{
			Movve();
		}
		// The fighter counts as grounded when any collider on layer mask `las` lies within 0.1
		// units of `ce`.
		ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
		// A facing coroutine is started every frame; each one waits 0.5s before setting the scale,
		// so turning lags the target's position by half a second.
		if(plaa.Length > 0){
			if(transform.position.x > plaa[m].transform.position.x){
				StartCoroutine(XOOay1());
			}else{
				StartCoroutine(XOOay2());
			}
		}
		if(ground)
		{
			doubleJump = false;
		}
		// The attack line cast is refreshed only when the fighter is not hurt and no skill is
		// active; otherwise `sightAtt` keeps its last value.
		if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
		{
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
		sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// A hit on mask `mas` starts an attack and cancels charging, so attacks take priority over
		// `hoi`.
		if(sightAtt == true)
		{
			Attackk();
			hoi = false;
		}else{
			att = false;
		}
		// Dash cooldown: with `b` at 1.5, another dash is allowed about 1.5 seconds after the last
		// one.
		if(tele == true)
		{
			a += Time.deltaTime;
			if(a > b)
			{
				tele = false;
				a = 0;
			}
		}
		// Skill 1 freezes movement for 1.5 seconds. This window covers the 0.3s lead-in plus five
		// 0.2s gaps of the `SKK1` volleys, 1.3s in all.
		if(sk1 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1.5f)
			{
				// Speed and jump height are restored to the fixed values 10 and 12, not to
				// whatever they were before the skill.
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}
		if(sk2 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			// Skill 2 freezes movement for only 0.7 seconds.
			if(demSkil2 > .7f)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if(sk3 == true)
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 1.5f)
			{
				speed = 10;
				jumpHigh = 12;
				// At the end of skill 3 the fighter is launched straight up at 30 units/s.
				mybody.velocity = new Vector2(0, 30);
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		// While `hurt1` is set, `HealthPla.TruMau` runs once per frame for `hu1` seconds. After
		// that, `hurt`, `die` and `hurt1` clear together and movement resumes.
		if(hurt1 == true)
		{
			hoi = false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		// Same as above, but for `hurt2`: `HealthPla.TruNhiuMau` runs each frame for `hu2`
		// seconds.
		if(hurt2 == true)
		{
			hoi = false;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if(ht2 > hu2)
			{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// Flips to face left (x scale -3) after 0.5s; the skill-2/3 check happens only at start,
	/// before the wait.
	/// </summary>
	IEnumerator XOOay1(){
		if(sk2 == false && sk3 == false){
			yield return new WaitForSeconds(.5f);
			transform.localScale = new Vector3(-3,3,1);
		}
	}
	IEnumerator XOOay2(){
		if(sk2 == false && sk3 == false){
			yield return new WaitForSeconds(.5f);
			transform.localScale = new Vector3(3,3,1);
		}
	}

	/// <summary>
	/// Pushes the state flags and the absolute horizontal speed into the Animator parameters each
	/// frame.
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
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	/// <summary>
	/// Makes one random choice per call, so each result below has a fixed chance per frame. `c`
	/// runs from 1 to 149, with 150 excluded. Values outside the ranges below do nothing.
	/// </summary>
	void Movve(){
		int c = Random.Range(1, 150);
		if(hurt == false){
			// 1–10 (10 of 149 values): walk forward at `speed` in the direction the x scale
			// points.
			if(c >= 1 && c <= 10)
			{
				if(transform.localScale.x > 0)
				{
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			// 50–60 (11 values): dash at five times `speed`, allowed only when the dash cooldown
			// `tele` is clear.
			if(c >= 50 && c <= 60 && tele == false){
				if(transform.localScale.x > 0)
				{
					mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
				}
				tele = true;
			}
			// 11–14: stop horizontally, only when grounded.
			if(c > 10 && c < 15 && ground == true)
			{
				mybody.velocity = new Vector2(0, mybody.velocity.y);
			}
			// Single values trigger rare actions: 80 jumps, and 83 starts charging unless
			// attacking.
			if(c == 80)
			{
				Jumpp();
			}
			if(c == 83 && att == false)
			{
				HoiSkil();
			}
			// 20, 30 and 40 fire skills 1–3, each only if its cooldown timer has reached its
			// maximum.
			if(c == 20 && t1 >= max1)
			{
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if(c == 30 && t2 >= max2)
			{
				Skill2();
			}
			if(c == 40 && t3 >= max3)
			{
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill3();
			}
		}
	}
	/// <summary>
	/// Starts a charging phase of random length; `Update` ends it, and any attack or hurt state
	/// cancels it.
	/// </summary>
	public void HoiSkil(){
		hho = Random.Range(1f, 3.5f);
		hoi = true;
	}
	/// <summary>
	/// On the ground both branches fire, and the second marks `doubleJump`. In the air, the second
	/// branch allows one extra jump until `Update` sees the ground again and clears the flag.
	/// </summary>
	public void Jumpp(){
		if(ground == true)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if(doubleJump == false)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Attacking sets the Animator flag and drifts forward at a quarter of `speed`.
	/// </summary>
	public void Attackk(){
		att = true;
		if(transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Skill 1 needs the fighter to be grounded, unhurt, not charging and not in another skill.
	/// Starting it resets its cooldown to zero.
	/// </summary>
	public void Skill1(){
		if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
		{
			t1 = 0;
			sk1 = true;
			StartCoroutine(SKK1());
		}
	}
	/// <summary>
	/// After a 0.3s lead-in, fires six volleys of four `dan` projectiles from `c0`..`c3`, 0.2s
	/// apart, 24 in all. Each projectile is skipped if the fighter is hurt, knocked down or dead at
	/// that moment. When facing left, each projectile's x scale is mirrored.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds(.3f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c0.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c1.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c2.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
		if(hurt == false && die == false && chet == false)
		{
		GameObject BanC = Instantiate(dan, c3.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
			}
		}
	}
	/// <summary>
	/// Same entry rules as skill 1, with skill 2's own cooldown `t2`.
	/// </summary>
	public void Skill2(){
		if(hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
		{
			t2 = 0;
			sk2 = true;
			StartCoroutine(SKK2());
		}
	}
	/// <summary>
	/// Spawns a single `cuon` at `dat` after 0.3s, mirrored when facing left; unlike `SKK1` it does
	/// not check hurt state.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds(.3f);
		GameObject BanC = Instantiate(cuon, dat.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// Same entry rules, with cooldown `t3`.
	/// </summary>
	public void Skill3(){
		if(hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
		{
			t3 = 0;
			sk3 = true;
			StartCoroutine(SKK3());
		}
	}
	/// <summary>
	/// Spawns a single `lox` at `ban` after 0.3s, mirrored when facing left.
	/// </summary>
	IEnumerator SKK3(){
		yield return new WaitForSeconds(.3f);
		GameObject BanC = Instantiate(lox, ban.transform.position, Quaternion.identity);
		if(transform.localScale.x < 0){
			float t = BanC.transform.localScale.x;
			t *= -1;
			BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// Each tag sets a hurt flag. `hurt1` selects the `TruMau` drain and `hurt2` the `TruNhiuMau`
	/// drain. Knockback always pushes away from the collider's x position.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) yields 1–8, so there is a 1 in 8 chance of a knockdown with a
			// launch of (speed, jumpHigh). Otherwise the fighter is pushed at half speed and its
			// vertical velocity is zeroed.
			int die12 = Random.Range(1, 9);
			if(die12 == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// "da" behaves like "danh" without playing the sound.
		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int die12 = Random.Range(1, 9);
			if(die12 == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// "cau" uses the same roll but the heavier `hurt2` drain.
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int die12 = Random.Range(1, 9);
			if(die12 == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// "box", "bay" and "kik" always knock down. "box" applies no knockback velocity; the other
		// two launch at (speed, jumpHigh).
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
		}
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;

			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
		}
	}
	/// <summary>
	/// Runs on every physics step while overlapping, so these effects keep being reapplied and the
	/// hurt timers cannot finish while contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "giu" keeps the fighter in the light hurt state without knockback.
		if(col.tag == "giu")
		{
			hurt = true;
			hurt1 = true;
		}
		// "len" keeps launching the fighter straight up at twice `jumpHigh`.
		if(col.tag == "len")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0, jumpHigh * 2);
		}
		// "cau" re-rolls its 1 in 8 knockdown on every step of contact.
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int die12 = Random.Range(1, 9);
			if(die12 == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
	}
}
