/*
 * Runs a computer-controlled fighter. Each frame, Update picks or re-picks a random "ene"-tagged
 * target, advances three skill cooldown timers and turns toward the target. After a three-second
 * start delay, and while hurt, die, chet, sk2 and hoi are all false, it also rolls a random action
 * in Movve. Skills, attacks and damage are bool flags with elapsed-time counters that Update
 * clears when each window runs out, and Aniim copies the flags to the Animator. Trigger contacts
 * set hurt, die and one of hurt1 or hurt2 and apply knockback; the hurt windows then call into
 * HealthPla every frame until they expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NagatooPla : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Every object tagged "ene" at the last lookup; m indexes the current target.
	/// </summary>
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	private bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public Transform dat;
	public GameObject khoii;
	public GameObject dau;
	public GameObject boo;
	public GameObject dann;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	/// <summary>
	/// Cooldown timers: tN grows every frame, and skill N may start only once tN &gt;= maxN, which
	/// resets tN to 0.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt1 and hurt2 select which HealthPla call runs each frame, for hu1 or hu2 seconds, counted
	/// in ht1 and ht2.
	/// </summary>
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
	/// <summary>
	/// a counts seconds since the last dash, and b is how long tele blocks another one.
	/// </summary>
	private float a;
	private int m;
	private float b = 1.5f;
	
	// Use this for initialization
	void Start () {
		demm = 0f;
		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if (plaa.Length > 1) {
			// With ints, Random.Range excludes the upper bound, so with 3 targets m is 0, 1 or 2.
			m = Random.Range (0, plaa.Length);
		} else {
			m = 0;
		}
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = this.GetComponent<Rigidbody2D> ();
		myanim = this.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The Length test comes first, so plaa[m] is never read on an empty array.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa [m] == null) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if (plaa.Length > 1) {
				m = Random.Range (0, plaa.Length);
			} else {
				m = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// While hoi is set the timers gain an extra 2 × deltaTime, tripling cooldown speed: with
		// hho = 2 the window ends after 2 seconds, having added 6 seconds to each tN.
		if (hoi == true) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0f;
			}
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			Hoii = 0f;
		}
		if (demm < 3f) {
			demm += Time.deltaTime;
		}
		Aniim ();
		// Nothing in this class clears chet, and Movve stays blocked while it is set.
		if (HealthPla.Mau <= 0f) {
			chet = true;
		}
		if (hurt == false && demm > 3f && chet == false && die == false && sk2 == false && hoi == false) {
			Movve ();
		}
        // OverlapCircle returns a Collider2D, which converts to true when any collider on las lies
        // within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
		// A new facing coroutine starts every frame, so the sprite turns toward the target's side
		// about half a second after that side changes.
		if (plaa.Length > 0 && plaa [m] != null) {
			if (this.transform.position.x > plaa [m].transform.position.x) {
				StartCoroutine (XOOay1 ());
			} else {
				StartCoroutine (XOOay2 ());
			}
		}
        if (ground){
			doubleJump = false;
		}
		// sightAtt is refreshed only when no skill and no hurt state is active; otherwise the
		// previous result stays in force.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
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
				a = 0f;
			}
		}
		// Each skill freezes speed and jumpHigh, then after 0.5, 1.5 or 3 seconds restores them to
		// the fixed values 10 and 12, replacing any Inspector values; knockback received during a
		// skill is therefore zero.
		if (sk1 == true){
			speed = 0f;
			jumpHigh = 0f;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.5f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil1 = 0f;
				sk1 = false;
			}
		} else {
			demSkil1 = 0f;
		}
		if (sk2 == true){
			speed = 0f;
			jumpHigh = 0f;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil2 = 0f;
				sk2 = false;
			}
		} else {
			demSkil2 = 0f;
		}
		if (sk3 == true){
			speed = 0f;
			jumpHigh = 0f;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil3 = 0f;
				sk3 = false;
			}
		} else {
			demSkil3 = 0f;
		}
		// HealthPla.TruMau is called once per frame until ht1 passes hu1; then hurt, hurt1 and die
		// clear together.
		if (hurt1 == true) {
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0f;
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
				ht2 = 0f;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	/// <summary>
	/// sk2 and sk3 are checked only before the wait; XOOay2 does the same with a positive x scale.
	/// </summary>
	private IEnumerator XOOay1(){
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}
	private IEnumerator XOOay2(){
		if (sk2 == false && sk3 == false) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}

	/// <summary>
	/// The parameter names must match those in the Animator controller.
	/// </summary>
	void Aniim () {
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}

	/// <summary>
	/// Rolls 1 to 149 and acts on the value: 55 with tele false and speed 10 dashes at x velocity
	/// ±50, and 20 starts Skill1 only if t1 has reached max1. 119 of the 149 values match no branch
	/// and leave velocity as it is.
	/// </summary>
	void Movve (){
		int a = Random.Range (1, 150);
		if (hurt == false) {
			if (a >= 1 && a <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (a >= 50 && a <= 60 && tele == false) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (a > 10 && a < 15) {
				if (ground) {
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
				}
			}
			if (a == 80) {
				Jumpp ();
			}
			if (a == 83 && att == false) {
				HoiSkil ();
			}
			if (a == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill1 ();
			}
			if (a == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (a == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	public void HoiSkil(){
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// On the ground both branches set the same upward velocity, so one call makes one jump and
	/// sets doubleJump. In the air only the second branch can fire, once until Update sees ground
	/// again.
	/// </summary>
	public void Jumpp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Lunges in the facing direction at a quarter of speed: 2.5 with speed 10, and 0 during a
	/// skill because speed is frozen.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4f, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4f, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Requires ground and no hurt, hoi or other skill; Update ends sk1 after 0.5 seconds.
	/// </summary>
	public void Skill1(){
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0f;
			sk1 = true;
			StartCoroutine (SKK1 ());
		}
	}
	private IEnumerator SKK1(){
		yield return new WaitForSeconds (0.2f);
		// Both spawns take this character's x but keep the prefab's own y and z; the second is
		// mirrored when facing left, with its z scale forced to 1.
		Instantiate (khoii, new Vector3 (transform.position.x, khoii.transform.position.y, khoii.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (boo, new Vector3 (transform.position.x, boo.transform.position.y, boo.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float aa = BanC.transform.localScale.x;
			aa = -aa;
			BanC.transform.localScale = new Vector3 (aa, BanC.transform.localScale.y, 1f);
		}
	}

	public void Skill2(){
		if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
			t2 = 0f;
			sk2 = true;
			StartCoroutine (SKK2 ());
		}
	}
	private IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		// The spawns at 0.2 s and 1.2 s both fall inside the 1.5 s sk2 window; the three dann
		// copies share ban's position and are each mirrored when facing left.
		GameObject BanC = (GameObject)Instantiate (dau, new Vector3 (dat.transform.position.x, dau.transform.position.y, dau.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float aa = BanC.transform.localScale.x;
			aa = -aa;
			BanC.transform.localScale = new Vector3 (aa, BanC.transform.localScale.y, 1f);
		}
        yield return new WaitForSeconds(1f);
		GameObject BanC1 = (GameObject)Instantiate (dann, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float aa = BanC1.transform.localScale.x;
			aa = -aa;
			BanC1.transform.localScale = new Vector3 (aa, BanC1.transform.localScale.y, 1f);
		}
        GameObject BanC2 = (GameObject)Instantiate (dann, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float aa = BanC2.transform.localScale.x;
			aa = -aa;
			BanC2.transform.localScale = new Vector3 (aa, BanC2.transform.localScale.y, 1f);
		}
        GameObject BanC3 = (GameObject)Instantiate (dann, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float aa = BanC3.transform.localScale.x;
			aa = -aa;
			BanC3.transform.localScale = new Vector3 (aa, BanC3.transform.localScale.y, 1f);
		}
	}

	/// <summary>
	/// No coroutine runs here; the flag alone drives the animation and the 3-second freeze in
	/// Update.
	/// </summary>
	public void Skill3(){
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
			t3 = 0f;
			sk3 = true;
		}
	}

    /// <summary>
    /// "danh", "da" and "cau" roll 1 to 8. On a 1, the character gets die and is launched away at
    /// (±speed, jumpHigh); otherwise it slides away at half speed. The sign is positive when this
    /// character is right of the collider. "cau", "box" and "kik" use hurt2, and the others hurt1.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			this.GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed/2f, 0f);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}
        if (col.tag == "box")
        {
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
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
	}
	/// <summary>
	/// Runs on every physics step while overlapping, so "giu" and "box" re-arm the hurt flags right
	/// after Update clears them, and "cau" rolls its 1 in 8 knockdown again each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
        if (col.tag == "box")
        {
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
			// Launches straight up at twice jumpHigh, which is 24 with jumpHigh 12.
			mybody.velocity = new Vector2 (0f, jumpHigh*2f);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}
	}
}
