/*
 * Drives an AI fighter that picks a random object tagged "pla" as its target, turns to face it,
 * and each frame rolls a random number in Movve to walk, dash, stop, jump, rest or start one of
 * three timed skills. Update reselects the target, advances cooldown and state timers, checks the
 * ground, casts a line to decide when to attack, and winds down skills and hurt states. Trigger
 * callbacks set hurt, hurt1, hurt2 and die by collider tag and apply knockback. Update then calls
 * HealthEne while a hurt flag lasts and sets chet once HealthEne.Mau reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerumEn : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Candidate targets, filled by tag in Start and refilled in Update; m indexes the one being
	/// faced.
	/// </summary>
	public GameObject [] plaa;

	public float speed;
	public float jumpHigh;

	bool R;
	bool L;

	public bool ground;
	public bool doubleJump;

	/// <summary>
	/// Centre of the 0.1-radius ground check; its x is also where both skill prefabs spawn.
	/// </summary>
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public GameObject nham;
	public GameObject dung;

	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Each tN counts up every frame; a skill can be rolled only once tN reaches maxN, and starting
	/// it resets tN to zero.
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
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;

	public bool die;
	public bool chet;

	/// <summary>
	/// Seconds since start, counted up to about 3; Movve is held off until it passes 3.
	/// </summary>
	public float demm;

	/// <summary>
	/// While hoi holds, Hoii counts up to the random length hho picked in HoiSkil.
	/// </summary>
	public bool hoi;
	public float Hoii;
	float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	/// <summary>
	/// After a dash, tele stays true for maxTele seconds and blocks another dash.
	/// </summary>
	public bool tele;
	float teleTimer;
	float maxTele=1.5f;

	int m;

	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag("pla");
		if (plaa.Length > 1) {
			// Integer Random.Range excludes its upper bound, so m is always a valid index.
			m = Random.Range (0, plaa.Length);
		} else {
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

		// && binds tighter than ||, so the list is refreshed when it is empty or the chosen target
		// has been destroyed, which Unity's == reports as null.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
		{
			plaa = GameObject.FindGameObjectsWithTag("pla");
			if (plaa.Length > 1)
			{
				m = Random.Range(0, plaa.Length);
			}
			else
			{
				m = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			// During hoi each cooldown gains an extra 2×deltaTime, so it runs three times as fast:
			// at deltaTime 0.02, t1 rises by 0.06 per frame.
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			Hoii = 0;
		}

		if (demm < 3) {
			demm += Time.deltaTime;
		}

		// Runs before the ground check and state updates below, so the Animator gets the flags as
		// the previous frame left them.
		Aniim ();
		// chet is only ever set here, so once health reaches zero, Movve and attacks stop.
		if (HealthEne.Mau <= 0) {
			chet = true;
		}
		if (!hurt && demm>3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi) {
			Movve ();
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A new facing coroutine starts every frame, and each one flips the scale 0.5 s later, so
		// turning trails the target by half a second.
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

		// While hurt or in a skill, sightAtt keeps its last result.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}

		if (sightAtt && !hurt && !chet) {
			Attackk ();
			// Attacking ends a rest at once.
			hoi = false;
		} else {
			att = false;
		}
		if (tele) {
			teleTimer += Time.deltaTime;
			if (teleTimer > maxTele) {
				tele = false;
				teleTimer = 0;

			}
		}

		// Each skill zeroes speed and jumpHigh for its length (2 s for sk1, 1 s for sk2 and sk3),
		// then sets them to 10 and 12.
		if (sk1) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 2) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 calls HealthEne.TruMau every frame until ht1 passes hu1, then clears hurt, die and
		// hurt1; hurt2 does the same with TruNhiuMau and hu2.
		if (hurt1) {
			hoi = false;
			HealthEne.TruMau ();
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
			HealthEne.TruNhiuMau ();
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
	{
		// sk2 and sk3 are checked only when the coroutine starts. A scale x of -3 faces left and 3
		// faces right.
		if (!sk2 && !sk3) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}
	IEnumerator XOOay2()
	{
		if (!sk2 && !sk3) {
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
		myanim.SetBool ("hoi",hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}  
	void Movve()
	{
		// over is 1 to 149: 1–10 walk forward, 11–14 stop if grounded, 20/30/40 try a skill once
		// its cooldown is up, 50–60 dash at 5×speed unless tele, 80 jump, 83 rest unless
		// attacking. Forward is the sign of localScale.x.
		int over = Random.Range (1, 150);
		if (!hurt) {
			if (over >= 1 && over <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (over >= 50 && over <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5 * speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5 * speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (over > 10 && over < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (over == 80) {
				Jumpp ();
			}
			if (over == 83 && !att) {
				HoiSkil ();
			}
			if (over == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (over == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (over == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	public void HoiSkil()
	{
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// On the ground both branches set the same upward speed; in the air it jumps only while
	/// doubleJump is false, which Update clears whenever the ground check hits.
	/// </summary>
	public void Jumpp()
	{  
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Moves toward the facing side at a quarter of speed, e.g. 2.5 for speed 10.
	/// </summary>
	public void Attackk()
	{
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{   
		// If not grounded, nothing starts and t1 keeps its value, so the skill can be rolled again
		// later.
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{   
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2());
		}
	}
	/// <summary>
	/// After 0.2 s, spawns nham at ce's x with the prefab's own y and z, and mirrors its x scale
	/// when this fighter faces left.
	/// </summary>
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = Instantiate (nham, new Vector3 (ce.transform.position.x, nham.transform.position.y, nham.transform.position.z), Quaternion.identity)as GameObject;
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}
	public void Skill3()
	{   
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
			StartCoroutine (SKK3());
		}
	}
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(0.2f);
		Instantiate (dung, new Vector3 (ce.transform.position.x, nham.transform.position.y, nham.transform.position.z), Quaternion.identity);
	}
	/// <summary>
	/// For danh, da and cau, Random.Range(1, 9) gives 1–8, so 1 in 8 hits sets die and launches the
	/// fighter away from the collider at (±speed, jumpHigh). Other hits push it at speed/2 with no
	/// vertical speed. During a skill speed is 0, so knockback is zero too.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// This local m hides the field m, so the target index is untouched.
			int m = Random.Range (1, 9);
			if (m == 1) {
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
			int m = Random.Range (1, 9);
			if (m == 1) {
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
			int m = Random.Range (1, 9);
			if (m == 1) {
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
		// box, bay and kik always set die; box applies no knockback.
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
	/// Runs every physics step while overlapping, so these tags keep renewing the hurt state and
	/// cau rerolls its 1-in-8 launch each step.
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
			// Straight up at twice jumpHigh, e.g. 24 for 12.
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int m = Random.Range (1, 9);
			if (m == 1) {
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
