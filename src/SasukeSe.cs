/*
 * Runs the locally controlled fighter that Control35 buttons drive. Public input methods set flags
 * or velocities, and Update times them out: attack, three skills whose durations depend on SS and
 * sk3, hurt periods, cooldown clocks t1 to t3, and the charge that enters SS. Damage and the death
 * check go through static HealthPla members. Trigger and collision callbacks turn tagged hits into
 * hurt flags and knockback. Aniim copies the state into the Animator each frame with no
 * networking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasukeSe : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;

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
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	private int tapCount = 0;
	private float tapTimer = 0;
	private float doubleTapWindow = 0.5f;

	// Use this for initialization
	void Start ()
	{
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Control35 shows a skill button once tN reaches maxN, and each Skill method resets its
		// clock to 0.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (St > 2f) {
			SS = true;
		}
		if (SS) {
			HetS += Time.deltaTime;
			// SS lasts at least 10 seconds after the last charge and ends only on a frame with no
			// charge or skill running.
			if (HetS > 10f) {
				if (!hoi && !sk1 && !sk2 && !sk3) {
					SS = false;
					HetS = 0f;	
				}
			}
		}
		// Charging adds 2x deltaTime more, so cooldowns fill three times as fast. Holding it for
		// over 2 seconds of St enters SS, and releasing zeroes St.
		if (hoi) {
			HetS = 0f;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			St = 0f;
		}
		// Strict less-than, so a HealthPla.Mau of exactly 0 does not set chet.
		if (HealthPla.Mau < 0f) {
			chet = true;
		}

		// Runs before ground is refreshed, so the Animator gets last frame's ground.
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}

			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		if (ground) {
			doubleJump = false;
		}

		if(att==true){
			attTimer+= Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}

		// One tap waits up to doubleTapWindow seconds. A second Left or Right tap in time sets
		// velocity to 15 times speed toward the held direction once, then the count resets.
		if (tapCount == 1) {
			tapTimer += Time.deltaTime;

			if (tapTimer > doubleTapWindow) {
				tapCount = 0;
				tapTimer = 0;
			}
		} else if (tapCount >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15f * speed, mybody.velocity.y);
			}

			if (R) {
				mybody.velocity = new Vector2 (15f * speed, mybody.velocity.y);
			}
			tapTimer = 0;
			tapCount = 0;
		}


		if (sk1) {
			demSkil1 += Time.deltaTime;
			// sk1 lasts 1 second, or 3 while sk3 is active.
			if (!sk3) {
				if (demSkil1 > 1f) {
					demSkil1 = 0;
					sk1 = false;
				}
			} else {
				if (demSkil1 > 3f) {
					demSkil1 = 0;
					sk1 = false;
				}
			}		
		} else {
			demSkil1 = 0;
		}

		if (sk2) {
			demSkil2 += Time.deltaTime;
			// sk2 lasts 1 second, or 2 in SS.
			if (!SS) {
				if (demSkil2 > 1f) {
					demSkil2 = 0;
					sk2 = false;
				}
			} else {
				if (demSkil2 > 2f) {
					demSkil2 = 0;
					sk2 = false;
				}

			}
		} else {
			demSkil2 = 0;
		}

		if (sk3) {
			demSkil3 += Time.deltaTime;
			// Outside SS, sk3 keeps current speed for 2 seconds; in SS it sets speed 5 and blocks
			// jumping for 10 seconds. Both end by setting speed 10 and jumpHigh 12.
			if (!SS) {
				if (demSkil3 > 2f) {
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				speed = 5f;
				jumpHigh = 0f;
				if (demSkil3 > 10f) {
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0;
					sk3 = false;
				}
			}

		} else {
			demSkil3 = 0;
		}

		// Calls HealthPla.TruMau every frame while hurt1 holds and cancels charging. After hu1
		// seconds hurt1 ends, and the hurt and knockdown flags clear unless hurt2 still runs;
		// hurt2 does the same with TruNhiuMau and hu2.
		if(hurt1 == true){
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = die && hurt2;
				ht1 = 0;
				hurt = hurt2;
				hurt1 = false;
			}
		}

		if(hurt2 == true){
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = die && hurt1;
				ht2 = 0;
				hurt = hurt1;
				hurt2 = false;
			}
		}
	}

	private void Aniim()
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
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool("SS", SS);
	}


	/// <summary>
	/// Facing is the x scale sign, which ATTACKK and SKK1 read; taps count toward the dash only
	/// when not hurt, knocked down or chet.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3 (-3, 3, 1);
		L = true;
		if (!hurt && !die && !chet) {
			tapCount++;
		}
	}

	public void Right(){
		transform.localScale = new Vector3 (3, 3, 1);
		R = true;
		if (!hurt && !die && !chet) {
			tapCount++;
		}
	}

	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil(){
		hoi = true;

	}

	public void ThoiHoi(){
		hoi = false;
	}

	/// <summary>
	/// Uses last Update's ground: grounded presses jump, and one further jump is allowed in the air
	/// until landing clears doubleJump.
	/// </summary>
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);	
		}

		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Starts only when grounded, not hurt, not charging and not in sk2, with no comparison of t1
	/// against max1. Outside SS it also schedules the SKK1 lunge.
	/// </summary>
	public void Skill1(){
		if (!hurt) {
			if (!sk2) {
				if (!hoi) {
					if (ground) {
						t1 = 0;
						sk1 = true;
						if (!SS) {
							StartCoroutine (SKK1 ());
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// After half a second, unless hurt, sets velocity to three times speed toward the facing at that moment.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.5f);
		if (hurt) yield break;
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed * 3, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed * 3, mybody.velocity.y);
			}
	}

	public void Skill2(){
		if (!hurt) {
			if (!sk1) {
				if (!hoi) {
					if (ground) {
						t2 = 0;
						sk2 = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Blocked while sk1 or sk2 runs; Skill2 checks only sk1, so it can still start during sk3.
	/// </summary>
	public void Skill3(){
		if (!hurt) {
			if (!sk1) {
				if (!sk2) {
					if (!hoi) {
						if (ground) {
							t3 = 0;
							sk3 = true;
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// Tagged triggers set hurt plus a damage flag and push away from the collider's x. danh, da
	/// and cau roll Random.Range(1, 9), giving 1 to 8, so 1 hit in 8 knocks down and launches at
	/// speed and jumpHigh; the rest push level at half speed.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh"){
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int r = UnityEngine.Random.Range(1, 9);
			if (r == 1) {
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
		if(col.tag == "da"){
			hurt = true;
			hurt1 = true;
			int r = UnityEngine.Random.Range(1, 9);
			if (r == 1) {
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
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int r = UnityEngine.Random.Range(1, 9);
			if (r == 1) {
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

		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);

			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

		if(col.tag == "kik"){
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
	/// Runs every physics step while overlapping, re-setting the hurt flags so damage continues for
	/// as long as contact lasts; len launches straight up at twice jumpHigh.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col){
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
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int r = UnityEngine.Random.Range(1, 9);
			if (r == 1) {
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
	}

	private void OnCollisionStay2D(Collision2D col) {
		// Airborne wall contact sets dinh, which blocks held movement; any other contact reported
		// in the same step clears it.
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}

	}

	private void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}

	}

}
