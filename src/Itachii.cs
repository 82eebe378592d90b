/*
 * Runs a touch-driven 2D fighter. On-screen buttons call the public methods, which set input and
 * skill flags; each frame, Update turns those flags into Rigidbody2D velocity, timers and Animator
 * parameters. Left and Right hold a direction until Thooi clears it, and two direction presses
 * within half a second give a one-frame dash. The skill methods start coroutines that spawn
 * objects or lunge after a 0.3 s delay, and Update times out the skill states. Trigger callbacks
 * set the shared hurt, hurt1, hurt2 and die flags, which Update clears when the hurt timers run
 * out.
 */
using UnityEngine;
using System.Collections;

public class Itachii : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags that only Thooi clears. While one is set, Update applies walking speed
	/// every frame; R is applied after L, so R wins if both are set.
	/// </summary>
	bool R;
	bool L;

	public bool ground;
	/// <summary>
	/// Set by an airborne JuMp and cleared whenever ground is true, so the fighter gets one extra
	/// jump per airtime.
	/// </summary>
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform ban;
	public GameObject kunai;
	public GameObject Mane;
	public GameObject Cau; 

	/// <summary>
	/// Active-skill flags: sk1 lasts 1.5 s, sk2 1 s and sk3 10 s, counted in demSkil1 to demSkil3.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Time since each skill was last cast. Skill1 to Skill3 reset these to 0, and Update adds
	/// elapsed time to them.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;

	/// <summary>
	/// hurt blocks walking and casting. hurt1 or hurt2 picks the health call made each frame and
	/// whether hu1 or hu2 ends the phase.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;

	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;

	public bool  die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Dash detector: c counts direction presses, a times the gap after the first press, and b is
	/// the 0.5 s window for the second.
	/// </summary>
	private int c;
	private float a;
	private float b=0.5f;
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// Charge mode adds 2×deltaTime on top of the normal tick, so the timers run three times as
		// fast: 2 s of charging advances each one by 6.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}

			if (HealthPla.Mau < 0) {
				chet = true;
			}
			// Aniim runs before ground is recomputed, so the Animator gets the previous frame's
			// ground value.
			Aniim ();
			ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
			if (hurt == false) {

				if (dinh == false) {
					if (die == false) {
						if (L) {
							mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
						}
						if (R) {
							mybody.velocity = new Vector2 (speed, mybody.velocity.y);
						}
					}
				}
			}
			if (ground) {
				doubleJump = false;
			}
			if (att) {
				attTimer += Time.deltaTime;
				if (attTimer > MaxAttTimer) {
					attTimer = 0;
					att = false;
				}
			}

			// After one press, wait up to b seconds for another; if none comes, the count resets.
			if (c == 1) {
				a += Time.deltaTime;
				if (a > b) {
					c = 0;
					a = 0;
				}

			} else if (c >= 2) {
				// A second press within the window sets 15 times walking speed for this one frame
				// (speed 10 gives 150). On the next frame the held-direction code sets the
				// velocity back.
				if (L) {
					mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
				}
				if (R) {
					mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
				}
				a = 0;
				c = 0;
			}

			if (sk1) {
				demSkil1 += Time.deltaTime;
				if (demSkil1 > 1.5f) {
					demSkil1 = 0;
					sk1 = false;
				}
			} else {
				demSkil1 = 0;
			}

			if (sk2) {
				demSkil2 += Time.deltaTime;
				if (demSkil2 > 1) {
					demSkil2 = 0;
					sk2 = false;
				}
			} else {
				demSkil2 = 0;
			}
			if (sk3) {
				// While sk3 is on, speed and jump height are forced to 5 and 0 every frame. After
				// 10 s they are set to the fixed values 10 and 12, whatever the Inspector held.
				speed = 5;
				jumpHigh = 0;
				demSkil3 += Time.deltaTime;
				if (demSkil3 > 10) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				demSkil3 = 0;
			}

			if (hurt1) {
				// Any hurt cancels charge mode, and HealthPla.TruMau is called on every frame of
				// the hurt1 phase, not once per hit.
				hoi = false;
				HealthPla.TruMau ();
				ht1 += Time.deltaTime;
				if (ht1 > hu1) {
					// hurt and die are shared with the hurt2 phase, so whichever timer finishes
					// first clears them.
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

	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);	
		myanim.SetBool ("hoi",hoi);
		myanim.SetBool ("chet",chet);
		myanim.SetFloat ("speed",Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Ignored while sk2 is active. Otherwise faces left by setting x scale to -3, and counts
	/// toward a dash only when not hurt, die or chet.
	/// </summary>
	public void Left(){
		if (sk2 == false) {
			transform.localScale = new Vector3	(-3, 3, 1);
			L = true;
			if (hurt == false) {
				if (die == false) {
					if (chet == false) {
						c += 1;
					}
				}
			}
		}
	}
	public void Right(){
		if (sk2 == false) {
			transform.localScale = new Vector3	(3, 3, 1);
			R = true;
			if (hurt == false) {
				if (die == false) {
					if (chet == false) {
						c += 1;
					}
				}
			}
		}
	}

	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	/// <summary>
	/// On the ground a jump always fires; in the air it fires once until ground is seen again.
	/// During sk3, jumpHigh is 0, so jumps give no lift.
	/// </summary>
	public void JuMp(){
		
			if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			}
			if (ground == false) {
				if (doubleJump == false) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
				}
			}
		
	}

	/// <summary>
	/// Nudges the fighter at a quarter of speed toward the side its x scale faces.
	/// </summary>
	public void ATTACKK(){
		
			att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
		
	}
	/// <summary>
	/// Needs ground and no hurt, hoi or sk2. Resets t1 and spawns kunai, or a single Cau while sk3
	/// is active.
	/// </summary>
	public void Skill1(){
		if (hurt == false) {
			if (sk2 == false) {
				if (hoi == false) {
					if (ground == true) {
						t1 = 0;
						sk1 = true;
						if (sk3 == false) {
							StartCoroutine (SKK1 ());
						} else {
							StartCoroutine (SKK1K ());
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// After 0.3 s, spawns five kunai at ban's position, each mirrored on x when the fighter faces
	/// left.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3	(t, BanC.transform.localScale.y, 1);
		}
		GameObject BanC1 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3	(t, BanC1.transform.localScale.y, 1);
		}
		GameObject BanC2 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC2.transform.localScale.x;
			t = -t;
			BanC2.transform.localScale = new Vector3	(t, BanC2.transform.localScale.y, 1);
		}
		GameObject BanC3 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC3.transform.localScale.x;
			t = -t;
			BanC3.transform.localScale = new Vector3	(t, BanC3.transform.localScale.y, 1);
		}
		GameObject BanC4 = Instantiate (kunai, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC4.transform.localScale.x;
			t = -t;
			BanC4.transform.localScale = new Vector3	(t, BanC4.transform.localScale.y, 1);
		}
	}

	IEnumerator SKK1K(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = Instantiate (Cau, ban.transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3	(t, BanC.transform.localScale.y, 1);
		}
	}
	public void Skill2(){
		if (hurt == false) {
			if (sk1 == false) {
				if (hoi == false) {
					if (ground == true) {
						
							t2 = 0;
							sk2  = true;
							if (sk3 == false) {
								StartCoroutine (SKK2 ());
							} else {
								StartCoroutine (SKK2K ());
							}
						
					}
				}
			}
		}
	}
	/// <summary>
	/// Plays ce's AudioSource at once, then after 0.3 s lunges at four times speed in the facing
	/// direction.
	/// </summary>
	IEnumerator SKK2(){
		ce.gameObject.GetComponent <AudioSource> ().Play ();
		yield return new WaitForSeconds (0.3f);
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed * 4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed * 4, mybody.velocity.y);
			}


	}
	IEnumerator SKK2K(){
		yield return new WaitForSeconds (0.3f);
		// Spawned at the fighter's own position rather than at ban.
		GameObject BanC = Instantiate (Mane, transform.position, Quaternion.identity) as GameObject;
		if (transform.localScale.x < 0) {			
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3	(t, BanC.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// Blocked by either other active skill. It only starts the sk3 state, which Update applies and
	/// which switches Skill1 and Skill2 to spawning Cau and Mane.
	/// </summary>
	public void Skill3(){
		if (hurt == false) {
			if (sk1 == false) {
				if (sk2 == false) {
					if (hoi == false) {
						if (ground == true) {	
							t3 = 0;
							sk3  = true;
						}
					}
				}
			}
		}
	}
		void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent <AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// With int bounds Range excludes 9, so i is 1 to 8. There is a 1 in 8 chance of die
			// plus a launch away at (speed, jumpHigh); otherwise the fighter slides away at half
			// speed with no vertical velocity.
			int i = UnityEngine.Random.Range (1, 9);
			if (i == 1) {
				die = true;
				// A fighter to the right of the hazard is pushed right.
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
			int i = UnityEngine.Random.Range (1, 9);
			if (i == 1) {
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
			int i = UnityEngine.Random.Range (1, 9);
			if (i == 1) {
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

		// Sets die with no knock-back velocity.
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
	/// Stay callbacks repeat while overlapping. This keeps the hurt state alive, and for cau it
	/// rerolls the 1 in 8 launch each time.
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
			// Launches straight up at twice jumpHigh.
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int i = UnityEngine.Random.Range (1, 9);
			if (i == 1) {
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
	/// <summary>
	/// dinh is set only while touching a wall in the air; any other contact, or a wall while
	/// grounded, clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall" ) {
			dinh = false;

		}
	}
}
