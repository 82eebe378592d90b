using UnityEngine;

/// <summary>
/// Player fighter. The public methods are button callbacks. Update runs the skill, hurt and charge
/// timers and pushes every flag to the Animator each frame.
/// </summary>
public class NarutoHo : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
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
	public bool sk1 ;
	public bool sk2;
	public bool sk3;
	public float demSkil1 ;
	public float demSkil2;
	public float demSkil3 ;
	public float St;
	public float HetS;
	public float t1 ;
	public float t2 ;
	public float t3 ;
	public float max1;
	public float max2 ;
	public float max3 ;
	public bool hurt ;
	public bool hurt1;
	public bool hurt2;
	public float hu1 ;
	public float hu2 ;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh; 
	// combo
	float b = 0.5f;
	private float a;
	int c = 0;


	// Use this for initialization
	void Start () {
		t1 = 0;
		t2 =0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// song than 
		if (St > 2f) {
			SS = true;
		}
		// SS ends only after 10 s with no charging and no skill running. Charging holds HetS at 0,
		// so the count starts when charging stops.
		if (SS == true) {
			HetS += Time.deltaTime;
			if (HetS > 10f&& hoi == false && sk1 == false && sk2 == false && sk3 == false) {
				SS = false;
				HetS = 0;
			}
		}
		// Together with the lines above, cooldown timers gain 3 × deltaTime while charging, so 1 s
		// of charging adds 3 s to t1, t2 and t3.
		if (hoi == true) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			St = 0;
		}

		// chet
		if (HealthPla.Mau < 0) {
			chet = true;
		}

		// goi anim
		Aniim ();

		// tinh chinh
		ground = (Physics2D.OverlapCircle (ce.transform.position, 0.1f, las));

		// di chuyen
		if (hurt == false&& dinh == false&& die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		// double jump
		if (ground == true) {
			doubleJump = false;
		}
		// anim att
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// combo
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15f*speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (15f*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}


		// skill1 anim
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		}else {
			demSkil1 = 0f;
		}

		// skill2 anim
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			if (sk3 == false) {
				if (demSkil2 > 1.5f) {
					demSkil2 = 0;
					sk2 = false;
				}
			} else if (demSkil2 > 3f) {
				demSkil2 = 0;
				sk2 = false;
			}
		}else {
			demSkil2 = 0f;
		}
		// skill3 anim

		if (sk3 == true) {
			demSkil3 += Time.deltaTime;
			if (SS == false) {
				speed = 0;
				jumpHigh = 0;
				if (demSkil3 > 2f) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				speed = 5;
				jumpHigh = 0;
				if (demSkil3 > 10f) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
		}else {
			demSkil3 = 0;
		}

		// skill STrL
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

		// skill STrNN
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

	// Goi Anim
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
		myanim.SetBool ("SS", SS);
	}

	// ############################
	// dieu khien
	// ############################

	public void Left() {
		// Ignored during skill 2. The ±3 x-scale sets facing, which ATTACKK reads. Presses count
		// toward the dash only while the fighter can act.
		if (sk2 == false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c++;
			}
		}
	}
	public void Right() {
		if (sk2 == false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c++;
			}
		}
	}
	// thoi di chuyen
	public void Thooi() {
		// Releasing either button clears both directions and zeroes horizontal speed.
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, (mybody.velocity.y));
	}
	// ba hoi skill
	public void HoiSkil(){
		hoi = true;
	}
	// stop ba hoi
	public void ThoiHoi(){
		hoi = false;
	}
	// jump
	public void JuMp() {
		// The ground value comes from the last Update, so on the ground only the first branch
		// runs. In the air one extra jump is allowed until landing resets doubleJump.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		} 
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	// attack1
	public void ATTACKK() {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	// skill1
	public void Skill1(){
		if (hurt == false&& sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
		}
	}
	// skill2
	public void Skill2() {
		if (hurt == false && sk1 == false && hoi == false && ground == true) {
			t2 = 0;
			sk2 = true;
		}
	}
	// skill3
	public void Skill3() {
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
			t3 = 0;
			sk3 = true;
		}
	}
	// skill STrL
	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh") {
			this.GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// The integer Range excludes 9, so a is 1 to 8. That gives a 1-in-8 knockdown with a
			// launch away from the hitter at (speed, jumpHigh). Otherwise the push is speed / 2
			// away, with vertical speed zeroed.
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
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}

		// skill STrNN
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
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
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
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}

		// "box" knocks down without changing velocity. "bay" and "kik" always knock down and
		// launch away.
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
	/// This runs on every physics step of overlap, so these states are reapplied until the fighter
	/// leaves. For "cau" the 1-in-8 roll repeats each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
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
		// skill STrNN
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
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
	}
	/// <summary>
	/// Stay contact with any non-wall body clears dinh, as does touching a wall while grounded.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		if (col.gameObject.tag == "wall" && ground==false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
