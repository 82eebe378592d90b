/*
 * Drives a networked 2D fighter: public input methods set movement, jump, attack and skill flags,
 * and Update turns those flags into velocity and expires them on timers. Holding hoi for over 2
 * seconds switches on the SS mode, which changes skill durations and effects and ends 10 seconds
 * later once hoi and every skill are off. Skill methods send RPCs that start coroutines spawning
 * prefabs on every copy. Trigger callbacks set hurt flags by tag, which drain mau over time. Each
 * frame the owning copy broadcasts animator state through Aniim, and Mauu resizes the health bar
 * on the other copies.
 */
using UnityEngine;
using System.Collections;

public class SasukeHo : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left and Right and cleared only by Thooi; Update reapplies the matching velocity
	/// every frame while they are set.
	/// </summary>
	bool R, L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;
	public Transform ba;
	public Transform ban;
	public GameObject lua, ManeLu, Ran, Arow, khoiL;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Seconds each active skill has run; reset to 0 whenever that skill is off.
	/// </summary>
	public float demSkil1, demSkil2, demSkil3;
	public float St, HetS;
	/// <summary>
	/// Reset when a skill starts; they advance only after an object tagged "ene" has been found.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die, chet;
	public float MauMax, mau;
	public bool hoi;
	public bool dinh;

	GameObject plaa;
	public GameObject MMa;

	/// <summary>
	/// Tap counter for the double-tap dash, with a as the elapsed window time and b as the window
	/// length in seconds.
	/// </summary>
	int c;
	float a;
	float b = 0.5f;
	// Use this for initialization
	void Start () {

		mau = MauMax;
		t1 = 0.0f;
		t2 = 0.0f;
		t3 = 0.0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();

		MMa = GameObject.FindGameObjectWithTag("Mau");
	}


	// Update is called once per frame
	void Update () {
		// Keeps the character within x from -8.4 to 8.4 whatever physics did last frame.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		// Searches by tag each frame until a match is found.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag("ene");
		} else {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		}
		//Hiệp sỹ sát
		if (St > 2) {
			SS = true;
		}
		if (SS == true) {
			HetS += Time.deltaTime;
			if (HetS > 10f) {
				if (hoi == false && sk1 == false && sk2 == false && sk3 == false) {
					SS = false;
					HetS = 0;
				}
			}
		}
		// While hoi is held, HetS stays at 0 so SS cannot expire, and the cooldown timers gain two
		// extra seconds per second, three in total once plaa is set.
		if (hoi == true) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			St = 0;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Sent to Others, so the local copy's own bar is not resized by this call.
		GetComponent<NetworkView>().RPC("Mauu",RPCMode.Others);
		if (GetComponent<NetworkView>().isMine) {
			// Only the owning copy broadcasts animator state; every copy applies it in Aniim.
			// Speed is sent as an absolute value.
			GetComponent<NetworkView>().RPC("Aniim",RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
	}
		//check đất
		ground = Physics2D.OverlapCircle(ce.position, 0.1f, las);

		// di chuyển nhân vật
		if (hurt != true) {
			// Steering is skipped while hurt, while dinh (touching a wall in the air) or while
			// knocked down; if L and R are both set, R wins because it is assigned last.
			if (dinh != true) {
				if (die != true) {
					if (L == true) {
						mybody.velocity = new Vector2(-speed, mybody.velocity.y);
					}
					if (R == true) {
						mybody.velocity = new Vector2(speed, mybody.velocity.y);
					}
				}
			}
		}

		// Nhảy 2 lần
		if (ground == true) {
			doubleJump = false;
		}

		//Nhân vật tấn công
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// Double chạm
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0; 
		}

		//Skill
		// SKILL 1
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		//SKILLL2
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			if (SS != true) {
				if (demSkil2 > 1f) {
					demSkil2 = 0;
					sk2 = false;
				}
			} else if (demSkil2 > 2f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		//SUKIL 3
		if (sk3 == true) {
			demSkil3 += Time.deltaTime;
			if (SS != true) {
				if (demSkil3 > 1.5f) {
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
		} else {
			demSkil3 = 0;
		}
		//Die

		if (hurt1 == true) {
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
		// Heavy hurt drains 2.5 mau per second for hu2 seconds.
		if (hurt2 == true) {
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

	[RPC]
	void Mauu() {
		if (mau > 0) {
			// The bar's x scale is the health fraction, for example mau 50 of MauMax 100 gives
			// 0.5.
			MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3(0, 1, 1);
		}
	}

	[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su) {
		myanim.SetBool("ground",gr);
		myanim.SetBool("att",at);
		myanim.SetBool("skil1",s1s);
		myanim.SetBool("skil2",s2s);
		myanim.SetBool("skil3",s3s);
		myanim.SetBool("hurt",hurtt);
		myanim.SetBool("die",diee);
		myanim.SetBool("hoi",hhoh);
		myanim.SetBool("chet",chett);
		myanim.SetFloat("speed",sp);
		myanim.SetBool("SS",su);
	}
	/// <summary>
	/// A negative x scale mirrors the sprite; the coroutines read its sign to face their spawns.
	/// Taps count toward the dash only while not hurt, knocked down or dead.
	/// </summary>
	public void Left() {
		transform.localScale = new Vector3(-3,3,1);
		L = true;
		if (hurt != true) {
			if (die != true) {
				if (chet != true) {
					c++;
				}
			}
		}
	}
	public void Right() {
		transform.localScale = new Vector3(3,3,1);
		R = true;
		if (hurt != true) {
			if (die != true) {
				if (chet != true) {
					c++;
				}
			}
		}
	}
	/// <summary>
	/// Releasing direction stops horizontal motion immediately and keeps vertical velocity.
	/// </summary>
	public void Thooi() {
		R = false;
		L = false;
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	public void HoiSkil() {
		hoi = true;
	}
	public void ThoiHoi() {
		hoi = false;
	}
	/// <summary>
	/// A ground jump is always allowed, and one air jump is allowed until Update sees ground again
	/// and clears doubleJump.
	/// </summary>
	public void JuMp() {
		if (ground == true) {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (ground != true) {
			if (doubleJump != true) {
				mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
				doubleJump = true;
			}
		}
	}
	/// <summary>
	/// Each attack gives a short lunge at a quarter of speed toward the facing side.
	/// </summary>
	public void ATTACKK() {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed / 4,mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed / 4,mybody.velocity.y);
		}
	}
	// SKILL1
	public void Skill1() {
		// The normal path needs the character grounded, unhurt and free of hoi and the other
		// skills, and it spawns effects only in SS. The second block is reached only while skill 3
		// runs in SS, where it fires the arrow without checking hurt or ground.
		if (hurt != true) {
			if (sk3 != true) {
				if (sk2 != true) {
					if (hoi != true) {
						if (ground == true) {
							t1 = 0;
							sk1 = true;
							if (SS == true) {
								GetComponent<NetworkView>().RPC("SK1K",RPCMode.All);
							}
						}
						}
					}
				}
			}
		if (SS == true) {
			if (sk3 == true) {
				t1 = 0;
				sk1 = true;
				GetComponent<NetworkView>().RPC("SK1K1",RPCMode.All);
			}
		}
	}
	// SKILL2
	public void Skill2() {
		// Outside SS this sends the snake effect and in SS the alternate one. During SS skill 3 it
		// only sets the flag, with no effect RPC.
		if (hurt != true) {
			if (sk3 != true) {
				if (sk1 != true) {
					if (hoi != true) {
						if (ground == true) {
							t2 = 0;
							sk2 = true;
							if (SS != true) {
								GetComponent<NetworkView>().RPC("SK2K",RPCMode.All);
							}
							else {
								GetComponent<NetworkView>().RPC("SK2K2",RPCMode.All);
							}
						}
					}
				}
			}
		}
		if (SS == true) {
			if (sk3 == true) {
				t2 = 0;
				sk2 = true;
			}
		}
	}
	// SKILL3
	public void Skill3() {
		// In SS only the ground check applies, so skill 3 can restart over other skills or while
		// hurt.
		if (hurt != true) {
			if (sk1 != true) {
				if (sk2 != true) {
					if (hoi != true) {
						if (SS != true) {
							if (ground == true) {
								t3 = 0;
								sk3 = true;
							}
						}
					}
				}
			}
		}
		if (SS == true) {
			if (ground == true) {
				t3 = 0;
				sk3 = true;
			}
		}
	}

	/// <summary>
	/// Effect RPCs are sent with RPCMode.All, so these run on every copy.
	/// </summary>
	[RPC]
	void SK1K() {
		StartCoroutine(SKK1());
	}
	IEnumerator SKK1()
	{
		// Launches the character upward at 1.5 times jumpHigh before firing.
		mybody.velocity = new Vector2(mybody.velocity.x, 1.5f * jumpHigh);
		yield return new WaitForSeconds(0.2f);
		// Three identical projectiles are spawned at ba in the same frame, each mirrored and
		// tilted 25 degrees when facing left.
		if (die != true) {
			if (hurt != true) {
				GameObject BanC = (GameObject)Instantiate(lua, ba.transform.position, lua.transform.rotation);
				if (transform.localScale.x < 0) {
					BanC.transform.rotation = Quaternion.Euler(new Vector3(0,0,25));
					float tem = BanC.transform.localScale.x;
					tem = -tem;
					BanC.transform.localScale = new Vector3(tem,BanC.transform.localScale.y, 1);
				}
			}
		}
		if (die != true) {
			if (hurt != true) {
				GameObject BanC = (GameObject)Instantiate(lua, ba.transform.position, lua.transform.rotation);
				if (transform.localScale.x < 0) {
					BanC.transform.rotation = Quaternion.Euler(new Vector3(0,0,25));
					float tem = BanC.transform.localScale.x;
					tem = -tem;
					BanC.transform.localScale = new Vector3(tem,BanC.transform.localScale.y, 1);
				}
			}
		}
		if (die != true) {
			if (hurt != true) {
				GameObject BanC = (GameObject)Instantiate(lua, ba.transform.position, lua.transform.rotation);
				if (transform.localScale.x < 0) {
					BanC.transform.rotation = Quaternion.Euler(new Vector3(0,0,25));
					float tem = BanC.transform.localScale.x;
					tem = -tem;
					BanC.transform.localScale = new Vector3(tem,BanC.transform.localScale.y, 1);
				}
			}
		}

	}
	[RPC]
	void SK1K1() {
		StartCoroutine(SKK1K());
	}
	IEnumerator SKK1K() {
		yield return new WaitForSeconds(0.2f);
		if (die != true) {
			if (hurt != true) {
				GameObject BanC = (GameObject)Instantiate(Arow, ban.transform.position, Arow.transform.rotation);
				if (transform.localScale.x < 0) {
					// A single arrow is spawned at ban, tilted 14 degrees when facing left.
					BanC.transform.rotation = Quaternion.Euler(new Vector3(0,0,14));
					float tem = BanC.transform.localScale.x;
					tem = -tem;
					BanC.transform.localScale = new Vector3(tem,BanC.transform.localScale.y, 1);
				}
			}
		}
	}
	[RPC]
	void SK2K() {
		StartCoroutine(SKK2());
	}
	IEnumerator SKK2() {
		// Smoke appears at once and the projectile follows 0.2 s later at the ground-check point.
		Instantiate(khoiL, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)Instantiate(Ran, ce.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			
			float tem = BanC.transform.localScale.x;
			tem = -tem;
			BanC.transform.localScale = new Vector3(tem,BanC.transform.localScale.y, 1);
		}
	}
	[RPC]
	void SK2K2() {
		StartCoroutine(SKK22());
	}
	IEnumerator SKK22() {
		yield return new WaitForSeconds(0.1f);
		GameObject BanC = (GameObject)Instantiate(ManeLu, ce.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			
			float tem = BanC.transform.localScale.x;
			tem = -tem;
			BanC.transform.localScale = new Vector3(tem,BanC.transform.localScale.y, 1);
		}
	}

	//AUDIO
	[RPC]
	void AudiDau() {
		// Plays the hit sound, sent to Others by the trigger code below.
		GetComponent<AudioSource>().Play();
	}

	//Va ChẠm
	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<NetworkView>().RPC("AudiDau",RPCMode.Others);
			hurt = true;
			hurt1 = true;
			// Random.Range with integers excludes the upper bound, so 1 to 8 comes back and a
			// knockdown happens one time in eight. Otherwise the push is half speed away from the
			// hitter, for example (5, 0) at speed 10.
			int RD = Random.Range(1,9);
			if (RD == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed / 2,0);
				} else {
					mybody.velocity = new Vector2(-speed / 2,0);
				}
			}
		}
		// Same as "danh" but without the sound.
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int RD = Random.Range(1,9);
			if (RD == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed,jumpHigh);
				} else {
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed / 2,0);
				} else {
					mybody.velocity = new Vector2(-speed / 2,0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed / 2,0);
			} else {
				mybody.velocity = new Vector2(-speed / 2,0);
			}
		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// Always knocks down and launches away at full speed and jumpHigh.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
	}
	void OnTriggerStay2D(Collider2D col) {
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// Checked every frame of contact, so these hazards keep hurt and the drain active for as
		// long as the overlap lasts.
		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			// Every frame inside, vertical velocity is set to twice jumpHigh.
			mybody.velocity = new Vector2(0,jumpHigh * 2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed / 2,0);
			} else {
				mybody.velocity = new Vector2(-speed / 2,0);
			}
		}
	}
	void OnCollisionStay2D (Collision2D col) {
		// Any collision other than a wall touched in the air clears dinh for that frame.
		if (col.gameObject.tag == "wall" && !ground) {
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
