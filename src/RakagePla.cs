/*
 * Runs a fighter that picks its actions at random, aimed at a target chosen among objects tagged
 * "ene". Each Update refreshes the target, advances the three skill counters, rolls a random
 * action in Movve, and turns to face the target after a half-second delay. It attacks when a
 * linecast hits the mas layers and times out the skill, hurt and tele states. It then copies its
 * flags to the Animator. Trigger callbacks set the hurt and die flags and apply knockback, and
 * Update turns those flags into per-frame HealthPla calls.
 */
using UnityEngine;
using System.Collections;

public class RakagePla : MonoBehaviour 
{
	private Rigidbody2D mybody;
	private Animator myanim;
	public GameObject[] plaa;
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
	public GameObject set;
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
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public float demm; 
	public bool hoi;
	public float Hoii;
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	public bool tele;
	private float a;
	private int m;
	/// <summary>
	/// Seconds that tele stays set after a dash, which blocks another dash until it clears.
	/// </summary>
	private float b = 1.5f;

	void Start ()
	{
		demm = 0;

		// With more than one target a random index is picked; with one or none, m is 0.
		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if (plaa.Length > 1) {
			m = UnityEngine.Random.Range (0, plaa.Length);
		} else {
			m = 0;
		}

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent <Rigidbody2D> ();
		myanim = GetComponent <Animator> ();
	}
	

	void Update () 
	{
		// The short-circuit avoids indexing an empty array, and Unity's null check also catches a
		// destroyed target, which triggers a new pick.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa [m] == null)) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if (plaa.Length > 1) {
				m = UnityEngine.Random.Range (0, plaa.Length);
			} else {
				m = 0;
			}
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// hoi lasts hho seconds, between 1 and 3.5, set by HoiSkil. While it lasts the counters
		// gain 3 × deltaTime per frame, so 1 s of hoi adds 3 s to t1.
		if (hoi) {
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

		// Movve needs demm above 3, so random movement begins about three seconds after Start.
		if (demm < 3) {
			demm += Time.deltaTime;	
		}


		Aniim ();

		// chet is only ever set true in this class, and it permanently blocks Movve.
		if (HealthPla.Mau <= 0) {
			chet = true;
		}

		if (!hurt && demm>3 && !chet && !die && !sk2 && !hoi) 
		{
			Movve ();
		}
			

		// Ground test: a 0.1-radius circle at ce against the las layers.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// A coroutine starts every frame. Each one flips localScale 0.5 s later, so facing lags
		// the target. The sign of localScale.x is the facing that movement and skills use.
		if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) 
		{
			StartCoroutine (XOOay1 ());
		}
		else if (plaa.Length > 0)
		{
			StartCoroutine (XOOay2 ());
		}




		if (ground) 
		{
			doubleJump = false;
		}

		// While hurt or using a skill, sightAtt keeps its last value instead of being recomputed.
		if (!hurt && !sk1 && !sk2 && !sk3) 
		{
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}

		// Seeing a target cancels hoi, so Skill1 to Skill3 are no longer blocked by it.
		if (sightAtt == true) 
		{
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}

		if (tele) 
		{
			a += Time.deltaTime;
			if (a > b){ 
				tele = false;
				a = 0;
			}
		}

		if (sk1) 
		{
		// While sk1 is on and grounded, a Giat coroutine starts every frame. sk1 ends after 1.5 s,
		// and gravityScale is then forced to 3.
		if (ground) { StartCoroutine (Giat ()); }
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				mybody.gravityScale = 3;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		if (sk2) 
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}

		// sk3 freezes movement for 3 s. It then sets speed to 10 and jumpHigh to 12, whatever
		// values they had before.
		if (sk3) 
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3f) 
			{
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// HealthPla.TruMau is called every frame until ht1 passes hu1. hurt stays true if hurt2 is
		// still running.
		if (hurt1) 
		{ 
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) 
			{
				// Ending the hurt state also clears die, unless the other hurt state is still running.
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}

		if (hurt2) 
		{ 	
			hoi = false;
			// HealthPla.TruNhiuMau is called every frame until ht2 passes hu2.
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) 
			{
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}


	}

	/// <summary>
	/// The sk2/sk3 check happens before the wait, so a skill that starts during the 0.5 s does not
	/// stop the flip.
	/// </summary>
	IEnumerator XOOay1()
	{
		if (!sk2 && !sk3) 
		{
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}

	IEnumerator XOOay2()
	{
		if (!sk2 && !sk3) 
		{
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}

	void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed" , Mathf.Abs (mybody.velocity.x));
	}

	void Movve()
	{
		// The int maximum is exclusive, so the roll is 1 to 149. Values 1 to 10 walk and 11 to 14
		// stop. Values 50 to 60 dash at five times speed. The single values 20, 30, 40, 80 and 83
		// trigger Skill1, Skill2, Skill3, Jumpp and HoiSkil.
		int PluSSS = Random.Range (1, 150);

		if (!hurt) 
		{
				if (PluSSS >= 1 && PluSSS <= 10) 
				{
					if (transform.localScale.x > 0) 
					{
						mybody.velocity = new Vector2 (speed, mybody.velocity.y);
					} else {
						mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
					}
				}

				if (PluSSS >= 50 && PluSSS <= 60 && !tele) 
				{
					if (transform.localScale.x > 0) 
					{
					mybody.velocity = new Vector2 (5 * speed, mybody.velocity.y);
					} else {
					mybody.velocity = new Vector2 (-5 * speed, mybody.velocity.y);
					}
					tele = true;
				}

			if (PluSSS > 10 && PluSSS < 15 && ground) 
				{
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
				}
				if (PluSSS == 80) 
				{
					Jumpp ();
				}
			if (PluSSS == 83 && !att) 
				{
					HoiSkil ();
				}
		
				if (PluSSS == 20 && t1 >= max1) 
				{
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
					Skill1 ();
				}

				if (PluSSS == 30 && t2 >= max2) 
				{
					Skill2 ();
				}

				if (PluSSS == 40 && t3 >= max3) {
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
					Skill3 ();
				}

		}
	}

	public void HoiSkil() 
	{
		
		hho = UnityEngine.Random.Range (1f, 3.5f);	
		hoi = true;
		
	}
	

	/// <summary>
	/// On the ground both branches set the same velocity. In the air, one extra jump is allowed
	/// until landing clears doubleJump in Update.
	/// </summary>
	public void Jumpp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}

		if (!doubleJump)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Attacking nudges the body forward at a quarter of speed in the facing direction.
	/// </summary>
	public void Attackk()
	{
		att = true;
		if (transform.localScale.x > 0) 
		{
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// t1 resets only when the skill actually starts. SKK1 launches at 1.5 × jumpHigh (12 gives 18)
	/// and sets sk1 0.2 s later.
	/// </summary>
	public void Skill1()
	{
		if (!hurt && !sk3 && !sk2 && !hoi && ground) 
		{
			t1 = 0;
			StartCoroutine(SKK1());
		}
	}

	IEnumerator SKK1()
	{
		mybody.velocity = new Vector2 (mybody.velocity.x ,jumpHigh*1.5f);
		yield return new WaitForSeconds(0.2f);
		sk1 = true;
	}

	IEnumerator Giat()
	{
		yield return new WaitForSeconds (0.2f);
		Instantiate (set, new Vector3 (ce.transform.position.x, set.transform.position.y, set.transform.position.z), Quaternion.identity);
	}

	/// <summary>
	/// sk2 is set at once, which blocks Movve and facing flips. The dash at four times speed
	/// follows 0.2 s later, and Update clears sk2 after 1 s.
	/// </summary>
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground) 
		{
			t2 = 0;
			sk2 = true;
			StartCoroutine(SKK2());
		}
	}

	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.2f);
		if (transform.localScale.x > 0) 
		{
			mybody.velocity = new Vector2 (speed * 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed * 4, mybody.velocity.y);
		}

	}

	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && ground) 
		{
			t3 = 0;
			sk3 = true;

		}
	}
	
	/// <summary>
	/// Random.Range(1, 9) yields 1 to 8. A 1-in-8 roll sets die and knocks the body up and away at
	/// (speed, jumpHigh). Otherwise it is pushed away horizontally at speed / 2 with vertical
	/// velocity zeroed. Direction comes from comparing x positions.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) 
	{
		if(col.tag == "danh")
		{
			GetComponent<AudioSource> ().Play ();

			hurt = true;
			hurt1 = true;
			int oh = UnityEngine.Random.Range (1, 9);
			if (oh == 1) {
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

		if (col.tag == "da") 
		{
			
			hurt = true;
			hurt1 = true; 
			int oh = UnityEngine.Random.Range (1, 9);
			if (oh == 1) 
			{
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

		if (col.tag == "cau") 
		{
				hurt = true; 
				hurt2 = true;

				int oh = UnityEngine.Random.Range (1, 9);
				if (oh == 1) 
				{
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

		// box, bay and kik always set die. box leaves velocity unchanged.
		if (col.tag == "box") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "bay") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

		if (col.tag == "kik") 
		{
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
	/// This runs every physics step while overlapping, so "cau" re-rolls its 1-in-8 die chance each
	/// step, and "len" keeps launching straight up at 2 × jumpHigh.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) 
	{
		if (col.tag == "box") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "giu") 
		{
			hurt = true;
			hurt1 = true;
		}
			
		if (col.tag == "len") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}


		if (col.tag == "cau") 
		{
				hurt = true;
				hurt2 = true; 
				
				int oh = UnityEngine.Random.Range (1, 9);
				if (oh == 1) 
				{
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
