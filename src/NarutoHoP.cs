/*
 * Drives a computer-controlled fighter that picks a target among objects tagged "ene", turns to
 * face it and chooses random moves. Update advances cooldowns t1 to t3 and the state timers. Movve
 * then rolls a number that picks walking, dashing, jumping, hoi or a skill. Skill1 to Skill3 and
 * HoiSkil set flags that the timer blocks in Update clear again. The trigger callbacks set hurt
 * flags and knockback by collider tag, health is read from the static HealthPla, and Aniim copies
 * every flag into the Animator each frame.
 */
using UnityEngine;
using System.Collections;

public class NarutoHoP : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	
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
	float ht1;
	float ht2;

	public bool die;
	public bool chet;

	public float demm;

	public bool hoi;
	public float Hoii;
	float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	public bool tele;
	float a;
	float b=1.5f;

	int m;
	void Start () {
		demm = 0;
		// m is drawn from 0 to Length-1 when there are several targets; with one or none it is 0.
		plaa=GameObject.FindGameObjectsWithTag("ene");
		if(plaa.Length>1)
		{
			m = Random.Range(0,plaa.Length);
		}
		else
		{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	void Update () {
		// The list is fetched again when it is empty or the chosen target was destroyed, since
		// Unity's == null is true for destroyed objects.
		if(plaa.Length==0||plaa.Length>0&&plaa[m]==null)
		{
			plaa=GameObject.FindGameObjectsWithTag("ene");
			if(plaa.Length>1)
			{
				m = Random.Range(0,plaa.Length);
			}
			else
			{
				m = 0;
			}
		}


			// Cooldowns grow with frame time; once they reach max1, max2 or max3, Movve can start
			// the matching skill.
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;

		// St only grows while hoi holds and is reset to 0 otherwise, so SS turns on after hoi has
		// lasted more than 1.7 seconds.
		if (St > 1.7f) {
			SS = true;
		}

		if (SS) {
			HetS += Time.deltaTime;
			// While hoi holds, HetS is zeroed below, so SS ends only after more than 10 seconds
			// without hoi, checked at a moment when no skill is active.
			if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false) {
				SS = false;
				HetS = 0;
			}
		}

		if (hoi == true) {
			Hoii += Time.deltaTime;
			// hoi ends after hho seconds, a random length from 1 to 3.5 set by HoiSkil; meanwhile
			// cooldowns run three times as fast (1 above plus 2 here).
			if(Hoii>=hho)
			{
				hoi = false;
				Hoii = 0;
			}
			HetS = 0;
			St +=Time.deltaTime;
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			Hoii = 0;
			St = 0;
		}
		// demm counts the first 3 seconds after Start, and Movve is not called before it passes 3.
		if (demm < 3f) {
			demm += Time.deltaTime;

		} 

		Aniim ();
		if(HealthPla.Mau <=0)
		{
			chet = true;
		}
		if(hurt ==false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false) {
			Movve ();

		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A coroutine is started every frame, and each waits 0.5 seconds before setting
		// localScale.x to face plaa[m], so turning lags the target by half a second.
		if (plaa.Length > 0) {
			if (transform.position.x > plaa[m].transform.position.x) {
				StartCoroutine (XOOay1 ());
			} else {
				
				
				StartCoroutine (XOOay2 ());
			}
		}


		if (ground) {
			doubleJump = false;
		}

		// sightAtt is refreshed only outside hurt and skills; during those it keeps its last
		// value, so Attackk may keep firing.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}

		if ((sightAtt)) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		if (tele) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
		}
		if (sk1) {
			demSkil1 +=Time.deltaTime;
			if(demSkil1>1.5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}
		// sk2 holds speed at 0 for 1.5 seconds, or 3 seconds if sk3 is also active, then sets
		// speed to 10 whatever it was before.
		if (sk2) {
			speed = 0;
			demSkil2 +=Time.deltaTime;
			if(sk3==false)
			{
				if(demSkil2>1.5f)
				{
					speed = 10;
					demSkil2 = 0;
					sk2 = false;
				}
			}

			else
			{
				if(demSkil2>3f)
				{
					speed = 10;
					demSkil2 = 0;
					sk2 = false;
				}
			}
		}
		else
		{
			demSkil2 = 0f;
		}
		// Without SS, sk3 freezes speed and jumpHigh for 2 seconds. With SS it lasts 8 seconds at
		// speed 5, and y from 1 to 9 gives each frame a 1 in 9 chance of Attackk. Both paths end
		// with speed 10 and jumpHigh 12.
		if (sk3) {
			demSkil3 +=Time.deltaTime;
			if(SS==false)
			{
				speed=0;
				jumpHigh = 0;
				if(demSkil3>2)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3=0;
					sk3 = false;
				}
			}
			else
			{
				int y = Random.Range (1, 10);
				if(y==3&&sk1==false&&sk2==false)
				{
					Attackk();
				}
				speed = 5;
				jumpHigh = 0;
				if(demSkil3>8)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3=0;
					sk3 = false;
				}
			}

		}
		else
		{
			demSkil3=0;
		}

		// While hurt1 holds, HealthPla.TruMau is called every frame until ht1 passes hu1 seconds,
		// which also clears hurt and die; hurt2 does the same with TruNhiuMau and hu2.
		if (hurt1) {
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
		if (hurt2) {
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

	IEnumerator XOOay1()
	{ if(sk2==false)
		{
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}
	IEnumerator XOOay2()
	{if(sk2==false)
		{
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}

	void Aniim()
	{
		myanim.SetBool ("ground",ground);
		myanim.SetBool ("att",att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("SS", SS);

	}

	/// <summary>
	/// z runs from 1 to 149, so each band is a per-call chance. 1 to 10 walks forward (10 in 149),
	/// 11 to 14 stops if grounded, and 50 to 60 dashes at 5x speed unless tele. The single values
	/// 20, 30, 40, 80 and 83 pick Skill1, Skill2, Skill3, a jump and HoiSkil.
	/// </summary>
	void Movve()
	{
		int z = Random.Range (1, 150);

			if(hurt==false)
			{	
				if(z>=1&&z<=10)
				{
				if(transform.localScale.x>0)
				{
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
				}
				if(z>=50&&z<=60&&tele==false)
				{
					if(transform.localScale.x>0)
					{
						mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
					}
					else
					{
						mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
					}
					tele = true;
				}
					if (z >10&&z<15) {
						if(ground)
						mybody.velocity = new Vector2 (0, mybody.velocity.y);
					}
				if(z==80)
				{
						Jumpp ();
				}
				if(z==83)
				{
				if(att==false)
					HoiSkil ();
				}
				if(z==20)
				{
					if(t1>=max1)
					{
						mybody.velocity = new Vector2 (0, mybody.velocity.y);
					Skill1 ();
					}
				}
				if(z==30)
				{
					if(t2>=max2)
					{
					Skill2 ();
					}
				}
				if(z==40)
				{
					if(t3>=max3)
					{
						mybody.velocity = new Vector2 (0, mybody.velocity.y);
					Skill3 ();
					}
				}

			}

		}
	public void HoiSkil()
	{
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}

		public void Jumpp()
		{
			// When grounded with doubleJump false, both branches run and doubleJump becomes true;
			// Update clears it while ground holds, and in the air the second branch gives one
			// extra jump.
			if (ground) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			}
			if (doubleJump == false) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
			}	
		}
	public void Attackk()
	{	
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}

	}
	public void Skill1()
	{	
		// Skills start only on the ground and outside hurt and hoi. Skill1 and Skill2 exclude each
		// other, Skill3 needs both inactive, and starting one resets its cooldown to 0.
		if (hurt == false && sk2 ==false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{	
		if (hurt == false && sk1 ==false && hoi == false && ground == true) {
			t2 = 0;
			sk2 = true;

		}
	}
	public void Skill3()
	{	
		if (hurt == false && sk1 ==false && sk2 ==false && hoi == false && ground == true) {
			t3 = 0;
			sk3 = true;
		}
	}
		void OnTriggerEnter2D(Collider2D col)
		{
			// Every hit sets hurt plus hurt1 or hurt2. For "danh", "da" and "cau", h runs from 1
			// to 8, giving a 1 in 8 chance of die with a knockback of speed and jumpHigh away from
			// the collider; otherwise the push is speed/2 with vertical velocity 0.
			if(col.tag == "danh")
			{
				GetComponent<AudioSource>().Play();
				hurt = true;
			hurt1 = true;
			int h = Random.Range(1,9);
			if(h==1)
			{
				die = true;
			if(transform.position.x >col.transform.position.x)
			{
					mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else
			{
					mybody.velocity = new Vector2(-speed,jumpHigh);
			}
			}
			else
			{
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
			}
			if(col.tag == "da")
			{
				hurt = true;
				hurt1 = true;
				int h = Random.Range(1,9);
				if(h==1)
				{
					die = true;
					if(transform.position.x >col.transform.position.x)
					{
						mybody.velocity = new Vector2(speed,jumpHigh);
					}
					else
					{
						mybody.velocity = new Vector2(-speed,jumpHigh);
					}
				}
				else
				{
						if(transform.position.x >col.transform.position.x)
						{
							mybody.velocity = new Vector2(speed/2,0);
						}
						else
						{
							mybody.velocity = new Vector2(-speed/2,0);
						}
				}
			}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int h =Random.Range(1,9);
			if(h==1)
			{
				die = true;
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
			// box, bay and kik always set die; box applies no knockback, while bay and kik launch
			// away from the collider.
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
			if(transform.position.x >col.transform.position.x)
			{
					mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else
			{
					mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
			if(col.tag == "kik")
			{
				hurt = true;
				hurt2 = true;
				die = true;
			if(transform.position.x >col.transform.position.x)
			{
					mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else
			{
					mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
	}
	/// <summary>
	/// These tags reapply every physics step while the colliders overlap, so for "cau" the 1 in 8
	/// roll repeats, and len launches straight up at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "giu")
		{
			hurt = true;
			hurt1 = true;
		}
		if(col.tag == "len")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0,jumpHigh*2);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int h= Random.Range(1,9);
			if(h==1)
			{
				die = true;
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
	}
}
