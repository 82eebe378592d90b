/*
 * Runs one networked fighter that mirrors its health on the object tagged "Mau1". Button methods
 * set direction, jump, attack and skill flags; Update turns them into velocity, a dash on a quick
 * second press, fixed-length skill freezes and hurt timers that drain mau. Skill clocks here
 * advance every frame from the start. Trigger contacts with tagged hazards choose light or heavy
 * drain and a push or launch. The owner broadcasts animator flags through Aniim, and every copy
 * sends Mauu each frame so peers rescale the bar from their own health value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class KakuzJo : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	public float speed;
	public float jumpHigh;
    
    

    /// <summary>
    /// Set by Left and Right and cleared together by Thooi. While either is set and nothing blocks
    /// input, Update holds horizontal velocity at ±speed.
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
	/// Time since each skill was used. The skill methods zero these, and Update grows them by frame
	/// time, or three times frame time while hoi is set.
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
	/// Limits for ht1 and ht2; a hurt state ends on the first frame its counter exceeds the limit.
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
   /// c counts dash presses, a is the elapsed time since the first one, and b = 0.5 s is how long a
   /// second press may take.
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

         // Mauu writes to this object on every frame from the first Update, so an object with this
         // tag must exist when Start runs.
         MMa = GameObject.FindGameObjectWithTag("Mau1");
	}
	
	void Update () {
		// Clamps x to ±8.4 so the fighter cannot leave the arena sideways.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4F, 8.4F), transform.position.y, transform.position.z);
		
           // Unconditional here, so the skill clocks start counting from the very first frame.
           t1 += Time.deltaTime;
           t2 += Time.deltaTime;
           t3 += Time.deltaTime;
		 
		if (hoi == true) {
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}

		///=======chết
		if (mau <= 0) {
			chet = true;
		}
         // Broadcast by every copy, but Mauu takes no arguments, so each receiver uses its own
         // copy's mau.
         GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
       if(GetComponent<NetworkView>().isMine)
        { 
         // Only the owner's state reaches the animators. The speed is unsigned because direction
         // is shown by flipping localScale.
         GetComponent<NetworkView>().RPC("Aniim", RPCMode.All , ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
       
         }
		// The ground test runs after the send, so the animator's ground flag trails by one frame.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1F, las);
	
		// Hurt, die or dinh suspends steering so pushes from hazards are not overwritten by input.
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
         // Two presses within 0.5 s set a one-frame burst of 15 × speed in the held direction, for
         // example 150 when speed is 10. A single press simply times out and resets c and a.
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
		// While a skill flag is set, speed and jumpHigh are held at 0. After 0.8 s, 1.5 s or 3.2 s
		// they are set to 10 and 12, replacing any inspector values.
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

		// Drain is per second: 1.5 for light and 2.5 for heavy, so both together cost 4 per
		// second. Each also cancels recharge, and on expiry clears hurt and die for both states.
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
    /// Bar width is mau / MauMax; for example, 45 of 60 gives 0.75. Non-positive health gives 0, so
    /// the bar never flips.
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
   /// <summary>
   /// Runs on all peers, the sender included, so the owner's animator is driven through the same
   /// path as the remote ones.
   /// </summary>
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
	/// Ignored during skills 2 and 3. The scale of ±3 sets facing for ATTACKK and the projectile. A
	/// press adds to the dash count only when not hurt, die or chet.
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
	/// Clears both held directions and zeroes horizontal velocity immediately rather than waiting
	/// for Update.
	/// </summary>
	public void Thooi() {
		
		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil() {
		hoi = true;
	}
	public void ThoiHoi() {
		hoi = false;
	}

	/// <summary>
	/// The first jump needs ground. One more is allowed in the air until ground is seen again in
	/// Update.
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
	/// A small forward lunge of speed/4 in the facing direction; att stays set for MaxAttTimer
	/// seconds.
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
	/// Refused while hurt, recharging or in skill 2 or 3. It restarts t1 and sends SK1K to all
	/// peers, so each one spawns its own projectile.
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
	/// Waits 0.2 s then 0.3 s before spawning lua at ban, mirrored in x when the fighter faces
	/// left.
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
	/// These set only local flags; other peers see skills 2 and 3 through Aniim's skil flags alone.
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
	/// Every branch pushes away from the collider's x position. "danh" also plays the hit sound on
	/// all peers. "danh" and "da" roll 1 to 8, and only a 1 sets die with a full launch, so the
	/// chance is 1 in 8; any other roll gives a half-speed push with vertical velocity zeroed.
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
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}

		// "box" gives heavy drain and die without any push; "bay" and "kik" always launch with
		// (±speed, jumpHigh).
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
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
	/// Repeats on each physics step while inside the trigger, so the hurt state is kept alive as
	/// long as the overlap lasts. "len" keeps forcing upward velocity to jumpHigh × 2.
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
	/// Evaluated per contact; dinh ends up true only if the last contact checked this step is a
	/// wall while the fighter is airborne.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	/// <summary>
	/// Leaving a wall clears dinh even if another wall contact remains.
	/// </summary>
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}

}
