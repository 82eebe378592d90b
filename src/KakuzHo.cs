/*
 * Drives one networked fighter from button calls. Left, Right, JuMp, ATTACKK and the skill methods
 * set flags and velocities, and Update turns those flags into movement, a double-tap dash, timed
 * skill freezes, attack and hurt timers, and health drain. Touching tagged triggers starts a light
 * or heavy hurt state, sometimes with a launch away from the hazard, and health keeps falling
 * while that state lasts; chet is set once mau reaches zero. Every frame, all copies rescale their
 * health bar through Mauu, and the owning copy pushes its state flags to every copy's Animator
 * through Aniim.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class KakuzHo : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	public float speed;
	public float jumpHigh;
    
    

    /// <summary>
    /// Held-direction flags. Left and Right set them and only Thooi clears them, so Update
    /// reapplies speed on every frame while a direction is held.
    /// </summary>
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
	public GameObject lua;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Seconds since each skill was last used. Skill1, Skill2 and Skill3 reset them to zero, and
	/// Update advances them.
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
	/// Duration in seconds of the light (hurt1) and heavy (hurt2) hurt states; ht1 and ht2 count up
	/// toward these.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;

	public bool die;
	public bool chet;
	 
	public float MauMax;
	public float mau;
 
	public bool hoi;

	public bool dinh;
   GameObject plaa;
   public GameObject MMa;
   /// <summary>
   /// Double-tap dash state: c counts direction presses, a times the window after the first press,
   /// and b is that window (0.5 s).
   /// </summary>
   int c;
   float a;
   float b = 0.5f;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

       // Mauu rescales this object on every frame, so it has to be found here before Update first
       // runs.
       MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	
	void Update () {
		// Snaps the fighter back inside x = -8.4 to 8.4 each frame; y and z are left as they are.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4F, 8.4F), transform.position.y, transform.position.z);
        
       // The skill clocks only start running once an object tagged "ene" exists, and the search
       // repeats every frame until one is found.
       if(plaa == null)
       {
           plaa = GameObject.FindGameObjectWithTag("ene");
       }

		else
        {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
        }
		// Holding recharge adds twice the frame time on top of the normal rate, so the clocks run
		// three times as fast: a 3 s wait becomes 1 s. This block sits outside the else, so it
		// runs even before "ene" is found.
		if (hoi == true) {
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}

		///=======chết
		if (mau <= 0) {
			chet = true;
		}
     // Sent with no arguments, so each peer's copy scales its bar from that copy's own local mau.
     GetComponent<NetworkView>().RPC ("Mauu",RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner sends animator state, so remote copies mirror the owner. The speed is
            // sent without its sign because facing is carried by localScale.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
       
         }
		// Grounded means a 0.1-radius circle at ce overlaps a layer in las. This runs after Aniim
		// is sent, so the animator receives the previous frame's value.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1F, las);
	
		// Input steering is skipped while hurt, while dinh is set, or while die is set, which
		// leaves any knockback velocity untouched.
		if (hurt==false&&dinh==false&& die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);

			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);

			}
		}
		if (ground == true) {
			doubleJump = false;
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
	
		}
          // After a first press, c is 1 and a counts up; if no second press comes within b (0.5
          // s), both reset. A second press in time makes c 2, and the next frame sets horizontal
          // velocity to 15 × speed in the held direction (150 when speed is 10) for that frame
          // only, then clears the count.
          if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
            else if (c >= 2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);

            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);

            }
            a = 0;
            c = 0;
        }

        #region//===skill
            // Each skill freezes movement and jumping for a fixed time (0.8, 1.5 or 3.2 s), then
            // sets speed to 10 and jumpHigh to 12 as literal values. While any skill runs,
            // knockbacks built from speed or jumpHigh are zero.
            if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;

			if (demSkil1 > 0.8f) {
				speed = 10f;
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

			if (demSkil2 > 1.5f) {
				speed = 10f;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;

		}
		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;

			if (demSkil3 > 3.2f) {
				speed = 10f;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;

		}

        #endregion
		// Light hurt drains 1.5 health per second for hu1 seconds, so hu1 = 2 costs 3 health.
		// Heavy hurt drains 2.5 per second for hu2 seconds. Both cancel recharging, and whichever
		// ends first clears hurt and die even if the other is still draining.
		if (hurt1 == true) {
			hoi = false;
			mau -= 1.5f* Time.deltaTime ;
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
			mau -= 2.5f* Time.deltaTime ;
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
    /// Sets the bar's x scale to the health fraction: mau 30 of MauMax 100 gives 0.3. At zero or
    /// below, the scale is held at 0 instead of going negative.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
            MMa.transform.localScale = new Vector3(0, 1, 1);
    }
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    {
        
            myanim.SetBool("ground", gr);
            myanim.SetBool("att", at);
            myanim.SetBool("skil1", s1s);
            myanim.SetBool("skil2", s2s);
            myanim.SetBool("skil3", s3s);
            myanim.SetBool("hurt", hurtt);
            myanim.SetBool("die", diee);
            myanim.SetBool("hoi", hhoh);
            myanim.SetBool("chet", chett);
            myanim.SetFloat("speed", sp);
        
        
    }

	#region//======Cac nut xu ly

	 

	/// <summary>
	/// Turning is blocked only during skills 2 and 3. Facing is the sign of localScale.x (±3),
	/// which ATTACKK and SKK1 read. A press counts toward the dash only when not hurt, die or chet.
	/// </summary>
	public void Left() {
		
		if (sk2 == false&&sk3==false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt&&!die&&!chet) {
				 
                c += 1;
			}
		}
	}

	public void Right() {
		
		if (sk2 == false&&sk3==false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt&&!die&&!chet) {
				 
                c += 1;
			}
		}
	}


	/// <summary>
	/// Release handler: clears both directions and stops horizontal motion at once while keeping
	/// vertical velocity.
	/// </summary>
	public void Thooi() {
		
		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	/// <summary>
	/// While hoi is set, the skill clocks run faster and all three skills are refused. ThoiHoi or
	/// any hurt state clears it.
	/// </summary>
	public void HoiSkil() {
		hoi = true;
	}
	public void ThoiHoi() {
		hoi = false;
	}

	/// <summary>
	/// Allows one extra jump per airtime; Update resets doubleJump whenever ground is true. During
	/// a skill, jumpHigh is 0, so neither jump lifts.
	/// </summary>
	public void JuMp() {
	
		if (ground == true) {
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
	/// Sets att, which Update clears after MaxAttTimer seconds, and nudges the fighter forward at a
	/// quarter of speed.
	/// </summary>
	public void ATTACKK() {
		
		att= true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);

		}
	}
	/// <summary>
	/// Starts only when not hurt, not recharging and no other skill is running. It restarts t1 and
	/// tells every peer to spawn the projectile.
	/// </summary>
	public void Skill1() {
		if(hurt==false&&sk3==false&&sk2==false&&hoi==false)
		 {
			t1 = 0;
            sk1 = true;
		    GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);

        };

	}
    [RPC]
    void SK1K()
    {
       StartCoroutine(SKK1());

    }
	/// <summary>
	/// About 0.5 s after the call, spawns lua at ban; when the fighter faces left, the copy's x
	/// scale is negated so it points the same way.
	/// </summary>
	IEnumerator SKK1() {
		yield return new WaitForSeconds (0.2f);
		 

		yield return new WaitForSeconds (0.3f);
		GameObject BanC = (GameObject)Instantiate (lua, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

		}
	}
	/// <summary>
	/// No RPC is sent here, so other peers learn of skills 2 and 3 only through the skil flags
	/// carried by Aniim.
	/// </summary>
	public void Skill2() {
		if(hurt==false&&sk3==false&&sk1==false&&hoi==false)
		{ t2 = 0;
		 sk2 = true;
	};
	}
	public void Skill3() {
		 if (hurt == false && sk1 == false && sk2 == false&&hoi==false) {
			t3 = 0;
			sk3 = true;

		}
	}
#endregion
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
	 
	 
 
	/// <summary>
	/// Each tag sets hurt plus either hurt1 (light) or hurt2 (heavy), and any push goes away from
	/// the collider's x. For "danh" and "da", Random.Range(1, 9) yields 1 to 8, so there is a 1 in
	/// 8 chance of setting die with a (speed, jumpHigh) launch. Otherwise the push is speed/2 with
	/// vertical velocity zeroed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh") {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die= true;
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
			int a = Random.Range (1, 9);
			if (a == 1) {
				die= true;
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
		// "cau" always pushes at half speed without setting die; "box" sets heavy hurt and die
		// with no push.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}

		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
        // "bay" and "kik" always set die and always launch; they differ only in light versus heavy
        // drain.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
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
	/// This runs on every physics step while overlapping, so these tags keep re-arming the hurt
	/// state. "len" also resets upward velocity to twice jumpHigh on each step.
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
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
	}
	/// <summary>
	/// This runs once per contact; only wall contacts change dinh.
	/// dinh is true only while touching a wall without ground.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = ground == false;
		}
	}
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}

}
