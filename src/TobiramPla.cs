/*
 * Runs a computer-controlled fighter. Update picks a random target among objects tagged "ene",
 * advances the skill counters and state timers, and passes flags to the Animator. Movve rolls a
 * random number each frame to walk, dash, jump, start hoi or fire a ready skill, and a Linecast
 * from stat to attt triggers Attackk. Trigger callbacks set hurt, hurt1 or hurt2 and die from
 * collider tags and push the body away. Update then calls HealthPla each frame until hu1 or hu2
 * seconds pass.
 */
using UnityEngine;
using System.Collections;

public class TobiramPla : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim; 
	/// <summary>
	/// These are the candidate targets; m indexes the chosen one, and both are refreshed when the
	/// list is empty or the target is destroyed.
	/// </summary>
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;
	/// <summary>
	/// Set each frame by an OverlapCircle under ce; being grounded also re-arms doubleJump.
	/// </summary>
	public bool ground;
	public bool doubleJump;


	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;


	public GameObject Rong;

	public GameObject nuoc;

	public bool sk1;
	public bool sk2;
	public bool sk3;

	/// <summary>
	/// Seconds spent in each skill. sk1 and sk2 end after 1 s and sk3 after 3 s, each restoring
	/// speed to 10 and jumpHigh to 12.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Cooldown counters with no upper bound. A skill may fire once its counter reaches its max
	/// value.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;


	/// <summary>
	/// hurt1 or hurt2 decides which HealthPla call runs every frame and whether hu1 or hu2 ends the
	/// state.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;

	public float hu1;
	public float hu2;

	private float ht1;
	private float ht2;

	public bool die;
	/// <summary>
	/// chet is set once HealthPla.Mau is zero or below, and nothing here clears it.
	/// </summary>
	public bool chet;
	/// <summary>
	/// Counts up to 3 s from Start; Movve waits until it exceeds 3.
	/// </summary>
	public float demm;

	public bool hoi;
	public float Hoii;

	private float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	/// <summary>
	/// While tele is set, a counts toward b (1.5 s), which blocks another dash.
	/// </summary>
	public bool tele;
	private float a;
	private float b = 1.5f;
	private int m;
	// Use this for initialization
	void Start () {
		demm = 0;

		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if (plaa.Length > 1) {
			// Random.Range with int bounds excludes its maximum, so m is always a valid index.
			m = Random.Range (0, plaa.Length);
		} else {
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
		// The short-circuit means plaa[m] is read only when the array is non-empty; a destroyed
		// target compares equal to null and forces a re-pick.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa [m] == null)) {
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

		// While hoi lasts, the counters gain three times deltaTime, so a 0.1 s frame adds 0.3.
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

		if (demm < 3) {
			demm += Time.deltaTime;
		}

		// Aniim runs before ground, att and the skill flags are updated below, so those reach the
		// Animator one frame late.
		Aniim ();
		if (HealthPla.Mau <= 0) {
			chet = true;
		}

		// Random movement runs only outside these states; sk3 does not block it.
		if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !hoi) {
			Movve ();
		}

		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// Facing follows the target with a 0.5 s lag. The sign of localScale.x set here is the
		// direction that Movve, Attackk and SKK2 read.
		if (plaa.Length > 0) {
			if (transform.position.x > plaa [m].transform.position.x) {
				StartCoroutine (XOOay1 ());
			} else {
				StartCoroutine (XOOay2 ());
			}
		}


		if (ground) {
			doubleJump = false;
		}
		// Outside hurt and skills sightAtt is refreshed; otherwise it keeps its last value.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// Attacking cancels hoi.
		if (sightAtt && !hurt && !chet) {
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

		// Speed and jump are held at zero for just over 1 s, then set to fixed values, which
		// replace any inspector values.
		if (sk1) {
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
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}


		//---hurt
		if (hurt1) {
			hoi = false;
			// TruMau is called on every frame of the hurt1 state, not once per hit, so its total
			// effect grows with hu1 and with frame rate.
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;

			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				// Ending either hurt state clears hurt and die, even if the other hurt state is
				// still running.
				hurt = false;
				hurt1 = false;
			}
		}

		if (hurt2) {
			hoi = false;
			// TruNhiuMau likewise runs every frame until hu2 passes.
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

	IEnumerator XOOay1(){
		// sk2 is checked only before the wait; the flip still applies if sk2 starts during it.
		if (!sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3, 3, 1);
		}
	}

	IEnumerator XOOay2(){
		if (!sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3, 3, 1);
		}
	}

	/// <summary>
	/// These parameter names must match the Animator controller.
	/// </summary>
	void Aniim() {
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}

	void Movve() {
		// The roll gives 1 to 149. 1–10 walks, 11–14 stops on ground, 50–60 dashes and 80 jumps.
		// 83 starts hoi, and 20, 30 and 40 fire skills whose counters are ready. For example, a
		// roll of 55 with speed 10 and tele false sets velocity x to ±50 and locks dashes for 1.5
		// s.
		int a = Random.Range (1, 150);
		if (!hurt) {
			if (a >= 1 && a <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (a >= 50 && a <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5 * speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5 * speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (a > 10 && a < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (a == 80) {
				Jumpp ();
			}
			if (a == 83 && !att) {
				HoiSkil ();
			}
			if (a == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (a == 30 && t2 >= max2) {
				Skill2 ();

			}
			if (a == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	public void HoiSkil(){
		// The float overload gives a duration between 1 and 3.5 seconds.
		hho = Random.Range (1f, 3.5f);	
		hoi = true;
	}
		
	public void Jumpp(){
		// From the ground both branches run, so doubleJump becomes true but is reset by Update
		// next frame. In the air, only one extra jump is possible until landing.
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}


	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			// Advances at a quarter of speed, for example 2.5 when speed is 10.
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}

	public void Skill1(){
		// Skills and hoi exclude each other, and each skill needs ground. Resetting the counter
		// restarts the cooldown.
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
		}
	}

	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2 ());
		}
	}

	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		// Spawns at ce's x but keeps the prefab's own y and z. When facing left, the x scale is
		// negated and z is forced to 1.
		GameObject BanC = Instantiate (Rong, new Vector3 (ce.transform.position.x, Rong.transform.position.y, Rong.transform.position.z), Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {
			float x = BanC.transform.localScale.x;
			x = -x;
			BanC.transform.localScale = new Vector3 (x, BanC.transform.localScale.y, 1);
		}
	}

	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
			StartCoroutine (SKK3 ());
		}
	}

	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.2f);
		// nuoc spawns at its own prefab position, regardless of where this body is.
		Instantiate (nuoc, nuoc.transform.position, Quaternion.identity);
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// The local ce hides the Transform field here. Values 1 to 8 give a 1-in-8 chance of
			// die with a launch away from the collider. Otherwise there is a horizontal push of
			// speed/2 with vertical velocity zeroed.
			int ce = Random.Range (1, 9);
			if (ce == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "da") {
			
			hurt = true;
			hurt1 = true;
			int ce = Random.Range (1, 9);
			if (ce == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int ce = Random.Range (1, 9);
			if (ce == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// box, bay and kik always set die, but box applies no velocity.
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
	/// Runs every physics step while overlapping, so cau rerolls its 1-in-8 chance each step. len
	/// launches straight up at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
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
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int ce = Random.Range (1, 9);
			if (ce == 1) {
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
