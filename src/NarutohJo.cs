/*
 * Runs one networked fighter. Each frame it clamps the fighter to the stage, advances skill
 * cooldown clocks, handles charging into the SS state, applies held movement and a double-tap
 * dash, times out attack, skill and hurt states, and drains mau while hurt. Public methods such as
 * Left, JuMp and Skill1 only set flags or velocities, and Update does the timing that clears them.
 * Trigger and collision callbacks turn tagged hits into hurt flags and knockback. The owning
 * instance broadcasts its flags through the Aniim RPC so every copy animates alike, and every
 * instance sends Mauu to rescale the bar.
 */
using System;
using UnityEngine;

public class NarutohJo : MonoBehaviour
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
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	private int tapCount = 0;
	private float tapTimer = 0;
	private float doubleTapWindow = 0.5f;
	/// <summary>
	/// Bar whose x scale shows mau; Start replaces any inspector value with the object tagged Mau1.
	/// </summary>
	public GameObject MMa;

	[RPC]
	private void Mauu()
	{
		// Scale x is mau as a fraction of MauMax, e.g. 30 of 120 gives 0.25; zero or negative mau
		// pins it at 0.
		if (mau > 0f) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1f, 1f);
		} else {
			MMa.transform.localScale = new Vector3 (0f, 1f, 1f);
		}
		
	}

	// Use this for initialization
	private void Start ()
	{
		mau = MauMax;
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}

	// Update is called once per frame
	private void Update ()
	{
		// Keeps x within -8.4 to 8.4 every frame, whatever velocity physics applied.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (St > 2f) {
			SS = true;
		}
		if (SS) {
			HetS += Time.deltaTime;
			// SS ends 10 seconds after it was last refreshed, but only on a frame with no charge
			// or skill running.
			if (HetS > 10f) {
				if (!hoi && !sk1 && !sk2 && !sk3) {
					SS = false;
					HetS = 0f;	
				}
			}
		}
		// Charging resets the SS clock and adds 2x deltaTime more, so t1 to t3 grow three times as
		// fast. Releasing zeroes St, so the charge must be held for over 2 seconds in one go to
		// enter SS.
		if (hoi) {
			HetS = 0f;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			St = 0f;
		}
		if (mau <= 0f) {
			chet = true;
		}

		// Sent by every instance each frame.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);


		// Only the owner broadcasts; other copies run Aniim with these values. The ground sent
		// here is last frame's, as it is refreshed just below.
		if (GetComponent<NetworkView>().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, this.ground, this.att, this.sk1, this.sk2, this.sk3, this.hurt, this.die, this.hoi, this.chet, Mathf.Abs (mybody.velocity.x), this.SS);

		}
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

		if(att){
			attTimer+= Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}

		// A second Left or Right press within doubleTapWindow makes tapCount 2, which sets
		// velocity to 15 times speed toward the held direction once and resets the count.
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
			if(demSkil1 > 1.5f){
				demSkil1 = 0;
				sk1 = false;
			}
			
		} else {
			demSkil1 = 0;
		}

		if (sk2) {
			demSkil2 += Time.deltaTime;
			// sk2 runs 1.5 seconds, or 3 while sk3 is active.
			if (!sk3) {
				if (demSkil2 > 1.5f) {
					demSkil2 = 0;
					sk2 = false;
				}
			} else {
				if (demSkil2 > 3f) {
					demSkil2 = 0;
					sk2 = false;
				}
					
				}
		} else {
			demSkil2 = 0;
		}
			
		if (sk3) {
			demSkil3 += Time.deltaTime;
			// Outside SS, sk3 freezes running and jumping for 2 seconds; in SS it allows speed 5
			// without jumping for 10 seconds. Both end by setting speed 10 and jumpHigh 12.
			if (!SS) {
				speed = 0;
				jumpHigh = 0;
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

		// While hurt1 holds, mau drops 1.5 per second and charging is cancelled; e.g. hu1 = 2
		// costs about 3 mau before the hurt and knockdown flags clear. hurt2 works the same at 2.5
		// per second, and both can run together.
		if (hurt1) {
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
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
			mau -= 2.5f * Time.deltaTime;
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
	/// Copies the broadcast values into Animator parameters, whose names must match the controller.
	/// </summary>
	[RPC]
	private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
	{ 
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
			myanim.SetBool("SS", su);
	}

	/// <summary>
	/// Ignored during sk2, locking facing and movement. Facing is the x scale sign, which ATTACKK
	/// reads; taps count only when not hurt, knocked down or chet.
	/// </summary>
	public void Left(){
		if (!sk2) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt && !die && !chet) {
				tapCount++;
				}
			}
	}

	public void Right(){
		if (!sk2) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt && !die && !chet) {
				tapCount++;
				}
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
	/// ground is last Update's value, so on the ground only the first branch runs; in the air one
	/// extra jump is allowed until landing clears doubleJump.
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

	/// <summary>
	/// Lunges at a quarter of speed toward facing; att clears after MaxAttTimer seconds.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Starts only when grounded, not hurt, not charging and not in sk2; it resets t1 but never
	/// compares it with max1.
	/// </summary>
	public void Skill1(){
		if (!hurt) {
			if (!sk2) {
				if (!hoi) {
					if (ground) {
						t1 = 0f;
						sk1 = true;
							
						}
				}
			}
		}
	}

	public void Skill2(){
		if (!hurt) {
			if (!sk1) {
				if (!hoi) {
					if (ground) {
						t2 = 0f;
						sk2 = true;
						}
				}
			}
		}
	}

	/// <summary>
	/// Needs neither sk1 nor sk2 running; Skill2 checks only sk1, so it can still start during sk3.
	/// </summary>
	public void Skill3(){
		if (!hurt) {
			if (!sk1) {
				if (!sk2) {
					if (!hoi) {
						if (ground) {
							t3 = 0f;
							sk3 = true;
							}
					}
				}
			}
		}
	}

	[RPC]
	private void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();	
	}
	
	/// <summary>
	/// Each tag sets hurt plus a damage flag and pushes away from the collider's x. danh and da
	/// roll Random.Range(1, 9), giving 1 to 8, so 1 hit in 8 knocks down and launches at speed and
	/// jumpHigh; the rest push level at half speed.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh"){
			// Played through an RPC so every copy hears the hit.
			if (GetComponent<NetworkView> ().isMine) GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.All);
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
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);

				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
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
	/// Runs every physics step while overlapping, so these tags keep re-setting the hurt flags and
	/// damage continues as long as contact lasts.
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
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);

				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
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
