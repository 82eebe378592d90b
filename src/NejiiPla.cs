/*
 * Runs a self-driven fighter with the same logic as its "pla"-targeting counterpart, but it faces
 * a random object tagged "ene" and damages through HealthPla. Update keeps the target list fresh,
 * advances the skill timers, and feeds the Animator. It runs a random Movve action only when hurt,
 * die, chet, sk1, sk2 and hoi are all clear and about 3 seconds have passed. Trigger callbacks
 * raise the hurt and die flags with knockback, and Update ticks HealthPla damage until the hu1 or
 * hu2 window ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NejiiPla : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Candidate targets from tag "ene"; m selects the one this object turns toward.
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
	public Transform ban;
	public GameObject daa;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Elapsed seconds per skill; reaching max1–max3 makes the skill eligible in Movve.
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
	/// Durations in seconds of the hurt1 and hurt2 states, counted by ht1 and ht2.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// Delay counter that keeps Movve off until it exceeds 3.
	/// </summary>
	public float demm;
	public bool hoi;
	public float Hoii;
	/// <summary>
	/// Length of the current hoi, drawn in HoiSkil.
	/// </summary>
	float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// Blocks another dash until a has counted past b (1.5 s).
	/// </summary>
	public bool tele;
	float a;
	float b = 1.5f;
	int m;

	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if(plaa.Length >1)
		{
			m = UnityEngine.Random.Range(0,plaa.Length);
		}else{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	// Update is called once per frame
	void Update () {
		// && binds before ||: refresh when empty or when plaa[m] was destroyed; the int Range
		// upper bound is exclusive, so m < plaa.Length.
		if(plaa.Length==0|| plaa.Length >0 && plaa[m]==null)
		{
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if(plaa.Length >1)
			{
				m = UnityEngine.Random.Range(0,plaa.Length);
			}else{
				m = 0;
			}
		}
	
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// hoi adds an extra 2× deltaTime, so timers run three times as fast, e.g. 0.05 s per frame
		// adds 0.15.
		if (hoi == true) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			Hoii = 0;
		}
		// Caps the counting near 3 so the Movve gate opens after roughly three seconds.
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		Aniim ();
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		if (hurt == false && demm > 3 && chet == false && die == false && sk1 == false && sk2 == false && hoi==false) {
			Movve ();
		}
		// Ground is sampled after Movve, so Jumpp sees last frame's ground state.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// With no "ene" objects neither branch runs, so plaa[m] is never read on an empty array.
		if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) {
			StartCoroutine (XOOay1 ());		
		} else if (plaa.Length > 0) {			
			StartCoroutine (XOOay2 ());
		}
		if (ground == true) {
			doubleJump = false;
		}
		// Not re-cast during hurt or a skill, leaving sightAtt at its previous result.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		if (sightAtt == true) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		if (tele == true) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
		}
		// Speed and jumpHigh are pinned to 0 while a skill runs, then set to 10 and 12 after 1,
		// 2.5 or 3 seconds.
		if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil2= 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// HealthPla.TruMau runs once per frame for as long as hurt1 holds, about hu1 seconds.
		if (hurt1 == true) {
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// Turns left after 0.5 s; a skill started later does not stop the flip.
	/// </summary>
	IEnumerator XOOay1()
	{
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}
	IEnumerator XOOay2()
	{
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);

		}
	}
	/// <summary>
	/// The string keys must exist in the Animator; the speed value is never negative.
	/// </summary>
	void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1",sk1);
		myanim.SetBool ("skil2",sk2);
		myanim.SetBool ("skil3",sk3);
		myanim.SetBool ("hurt",hurt);
		myanim.SetBool ("die",die);
		myanim.SetBool ("hoi",hoi);
		myanim.SetBool ("chet",chet);
		myanim.SetFloat ("speed",Mathf.Abs(mybody.velocity.x));


	}
	void Movve()
	{
		// Range(1, 150) gives 1–149. 1–10 walk, 11–14 halt if grounded, 50–60 dash (5× speed)
		// unless tele, 80 jump, 83 hoi when not attacking, 20/30/40 try skills whose timer reached
		// its max.
		int i = UnityEngine.Random.Range (1, 150);

		if (hurt == false) {
			if (i >= 1 && i <= 10)
		{

				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}

			}
			if (i >= 50 && i <= 60 && tele == false) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5 * speed, mybody.velocity.y);
				}
				tele = true;

			}
			if(i>10 && i<15 && ground ==true)
			{
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (i == 80)//nhay
		{
				Jumpp ();
			}
			if (i == 83 && att == false) {//hoi skill
				HoiSkil ();
			}
			if (i == 20 && t1 >= max1) {//Skill1
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (i == 30 && t2 >= max2) {//Skill2
				Skill2 ();
			}
			if (i == 40 && t3 >=max3) {//Skill3
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}

	}
	//hoi skill
	public void HoiSkil()
	{
		// Both bounds are inclusive for floats: 1 to 3.5 seconds.
		hho = UnityEngine.Random.Range (1, 3.5f);
		hoi = true;
	}
	//jum
	public void Jumpp()
	{		
		// A grounded call spends doubleJump too; Update restores it whenever ground is true,
		// leaving one air jump.
		if(ground==true)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	//attackk
	public void Attackk()
	{
		// Moves at speed/4 toward the facing side on each frame sightAtt holds.
		att = true;

		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	//Skill1
	public void Skill1()
	{
		// Needs ground and no hurt, hoi or other skill; t1 restarts from 0 on success.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1 ());
		}
	}
	/// <summary>
	/// The spawned daa is flipped on x when this object's scale x is negative.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds (0.4f);
		GameObject BanC =(GameObject) Instantiate (daa, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}
	//Skill2
	public void Skill2()
	{
		if (hurt == false  && sk3 == false && sk1 == false && hoi == false && ground == true) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (hurt == false && sk1 == false && sk2 == false &&hoi == false && ground == true) {
			t3 = 0;
			sk3 = true;
		}
	}
	/// <summary>
	/// danh, da and cau roll 1–8; a 1 sets die and throws this object away at (±speed, jumpHigh),
	/// otherwise it slides back at speed/2. Only danh plays the AudioSource.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		// box forces die and hurt2 with no velocity change.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}
	/// <summary>
	/// Fires every physics step during overlap, so cau can roll its launch repeatedly and giu keeps
	/// hurt1 running.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
	}
}
