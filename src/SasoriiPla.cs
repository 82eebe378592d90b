/*
 * Runs a computer-controlled fighter that picks one "ene"-tagged object as its target, turns to
 * face it, and each frame rolls a random number in Movve to walk, dash, stop, jump, start recovery
 * (hoi) or fire one of three skills. A skill is ready once t1, t2 or t3 counts up to max1, max2 or
 * max3, and recovery makes these timers run three times as fast. Holding recovery past 1.7 seconds
 * enters SS, which disables jumping for at least 10 seconds and swaps Skill3 for a six-shot burst.
 * Trigger contacts set hurt flags, and these call HealthPla every frame until their timers run
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasoriiPla : MonoBehaviour
{
	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Candidates tagged "ene"; m indexes the current target within this array.
	/// </summary>
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	bool R = false;
	bool L = false;
	public bool ground = false;
	public bool doubleJump = false;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;

	public Transform ban;
	public Transform dat;
	public Transform cau;

	public GameObject satV;
	public GameObject satDa;
	public GameObject pu;

	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// St counts unbroken recovery time and is zeroed whenever hoi is off; HetS counts time spent
	/// in SS.
	/// </summary>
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

	/// <summary>
	/// Lengths in seconds of the hurt1 and hurt2 periods, counted by ht1 and ht2.
	/// </summary>
	public float hu1;
	public float hu2;

	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// Start delay: Movve stays blocked until this passes 3 seconds.
	/// </summary>
	public float demm;

	public bool hoi;
	public float Hoii;
	/// <summary>
	/// Length of the current recovery, drawn from 1 to 3.5 seconds in HoiSkil.
	/// </summary>
	float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// Set by a dash; blocks another dash for b (1.5) seconds, counted in a.
	/// </summary>
	public bool tele;
	float a;
	float b = 1.5f;
	int m;
	void Start()
	{
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag("ene");
		if (plaa.Length > 1)
		{
			// Random.Range with int bounds excludes the upper bound, so m is always a valid index.
			m = Random.Range(0, plaa.Length);
		}
		else 
		{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	void Update()
	{
		// Picks a new target when none was found or the current one was destroyed, because
		// destroyed Unity objects compare equal to null.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
		{
			plaa = GameObject.FindGameObjectsWithTag("ene");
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


		// Het sac
		if (St > 1.7f)
		{
			// Example: with hho at 2.5, recovery lasts 2.5 seconds, St passes 1.7 during it, and
			// SS starts. With hho under 1.7, SS never starts.
			SS = true;
		}

		if (SS == true)
		{
			jumpHigh = 0f;
			HetS += Time.deltaTime;
			// SS ends only after 10 seconds, and only on a frame where recovery and all three
			// skills are off. Until then jumpHigh is held at 0.
			if (HetS > 10f)
			{
				if (hoi == false)
				{
					if (sk1 == false)
					{
						if (sk2 == false)
						{
							if (sk3 == false)
							{
								jumpHigh = 12;
								SS = false;
								HetS = 0f;
							}
						}
					}
				}

			}
		}

		// hoi sac
		if (hoi == true)
		{
			St += Time.deltaTime;
			Hoii += Time.deltaTime;
			// Recovery ends once Hoii reaches hho. The else branch zeroes St, so only one unbroken
			// recovery can lead to SS.
			if (Hoii >= hho)
			{
				hoi = false;
				Hoii = 0f;
			}
			// These add 2 × deltaTime on top of the base increment above, so cooldowns run three
			// times as fast while recovering.
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}
		else
		{
			St = 0f;
			Hoii = 0f;
		}

		// thoi gian tan cong

		if (demm < 3f)
		{
			demm += Time.deltaTime;
		}

		// Animator parameters are pushed before the ground check below, so "ground" reflects the
		// previous frame.
		Aniim();

		// No line here clears chet, so once HealthPla.Mau drops to zero, Movve stays blocked.
		if (HealthPla.Mau <= 0)
		{
			chet = true;
		}



		// Random movement runs only after the start delay, and only while the fighter is not hurt,
		// dead, knocked down, using Skill2 or recovering.
		if (hurt == false)
		{
			if (demm > 3f)
			{
				if (chet == false)
				{
					if (die == false)
					{
						if (sk2 == false)
						{
							if (hoi == false)
							{
								Movve();
							}
						}
					}

				}

			}

		}
		// A circle of radius 0.1 at ce is tested against the las layers; a grounded frame re-arms
		// doubleJump below.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// sac tan cong quay mat
		if (plaa.Length > 0 && base.transform.position.x > plaa[m].transform.position.x)
		{
			// A facing coroutine starts every frame, and each turn lands 0.5 seconds later, so the
			// fighter follows its target with a lag.
			StartCoroutine(XOOay1());

		}
		else if (plaa.Length > 0)
		{
			StartCoroutine(XOOay2());
		}
		if (ground == true)
		{
			doubleJump = false;
		}

		if (hurt == false)
		{
			if (sk1 == false)
			{
				if (sk2 == false)
				{
					if (sk3 == false)
					{
						// The sight line from stat to attt is tested again only while the fighter
						// is not hurt and no skill runs; otherwise sightAtt keeps its last value.
						Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
						sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
					}
				}
			}

		}

		// A hit on the line attacks and cancels recovery; no hit clears att for the animator.
		if (sightAtt == true)
		{
			Attackk();
			hoi = false;
		}
		else
		{
			att = false;
		}



		if (tele == true)
		{
			a += Time.deltaTime;
			if (a > b)
			{
				tele = false;
				a = 0f;
			}
		}

		// skill 1
		if (sk1 == true)
		{
			// Skill1 lasts 1.5 seconds and Skill2 lasts 1 second; the else branches reset the
			// counters so each use starts from zero.
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f)
			{
				demSkil1 = 0f;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}

		// skill 2
		if (sk2 == true)
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f)
			{
				demSkil2 = 0f;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0f;
		}

		// skill3

		if (sk3 == true)
		{
			demSkil3 += Time.deltaTime;
			// Skill3 roots the fighter: speed and jumpHigh are zeroed every frame and restored to
			// 10 and 12 when it ends. It ends after 1 second normally, or after 2 seconds in SS,
			// where the burst sound is also paused.
			speed = 0f;
			jumpHigh = 0;
			if (SS == false)
			{
				if (demSkil3 > 1.0f)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0f;
					sk3 = false;
				}
			}
			else
			{
				if (demSkil3 > 2f)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0f;
					sk3 = false;
					ce.GetComponent<AudioSource>().Pause();
				}
			}
		}
		else
		{
			demSkil3 = 0f;
		}

		// sat thuong hoi mau

		if (hurt1 == true)
		{
			// Each frame of hurt1 cancels recovery and calls HealthPla.TruMau. After hu1 seconds
			// it clears die, hurt and hurt1.
			hoi = false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0f;
				hurt = false;
				hurt1 = false;
			}
		}
		// sat thuong hoi nhiu mau
		if (hurt2 == true)
		{
			// Same pattern for hurt2 with HealthPla.TruNhiuMau and hu2. When both run, hurt is
			// cleared by whichever ends first.
			hoi = false;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2 > hu2)
			{
				die = false;
				ht2 = 0f;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	// sac tan cong quay mat
	IEnumerator XOOay1()
	{
		// sk3 is read before the wait, so a turn queued just before Skill3 still lands during it.
		if (sk3 == false)
		{
			yield return new WaitForSeconds(0.5f);
			// Facing is the sign of the x scale at magnitude 3. Movve, Attackk and the skill
			// spawns all read that sign.
			base.transform.localScale = new Vector3(-3f, 3f, 1f);
		}



	}
	IEnumerator XOOay2()
	{
		if (sk3 == false)
		{
			yield return new WaitForSeconds(0.5f);
			base.transform.localScale = new Vector3(3f, 3f, 1f);
		}


	}

	// Load, Tao File Aniim
	void Aniim()
	{
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);

		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil2", sk2);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("hoi", hoi);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
		myanim.SetBool("SS", SS);
	}

	void Movve()
	{
		// The int Random.Range yields 1 to 149. Rolls 1–10 walk, 11–14 stop if grounded, 50–60
		// dash at five times speed, 80 jumps, 83 starts recovery, and 20, 30 and 40 try Skill1, 2
		// and 3 if ready. Any other roll keeps the current velocity, so walking starts on about 10
		// of 149 frames.
		int d = Random.Range(1, 150);
		if (hurt == false)
		{
			// Di chuyen

			if (d >= 1)
			{
				if (d <= 10)
				{
					if (base.transform.localScale.x > 0)
					{
						mybody.velocity = new Vector2(speed, mybody.velocity.y);
					}
					else
					{
						mybody.velocity = new Vector2(-speed, mybody.velocity.y);
					}

				}
			}

			// tele
			if (d >= 50)
			{
				if (d <= 60)
				{
					if (tele == false)
					{
						if (base.transform.localScale.x > 0)
						{
							mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
						}
						else
						{
							mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
						}
						tele = true;
					}
				}
			}

			// dung im
			if (d > 10)
			{
				if (d < 15)
				{
					if (ground == true)
					{
						mybody.velocity = new Vector2(0, mybody.velocity.y);
					}
				}
			}

			// nhay
			if (d == 80)
			{
				Jumpp();
			}
			// hoi sac
			if (d == 83)
			{
				if (att == false)
				{
					HoiSkil();
				}
			}
			// Skill

			if (d == 20)
			{
				if (t1 >= max1)
				{
					// Velocity is zeroed even if Skill1 then fails its own checks.
					mybody.velocity = new Vector2(0, mybody.velocity.y);
					Skill1();
				}

			}
			if (d == 30)
			{
				if (t2 >= max2)
				{
					Skill2();
				}
			}
			if (d == 40)
			{
				if (t3 >= max3)
				{
					mybody.velocity = new Vector2(0, mybody.velocity.y);
					Skill3();
				}
			}
		}

	}

	// Hoi sac

	public void HoiSkil()
	{
		hho = Random.Range(1f, 3.5f);
		hoi = true;
	}
	// Nhay
	public void Jumpp()
	{
		// Grounded, both blocks set the same velocity and use up doubleJump. Airborne, only the
		// second runs, once, until landing clears doubleJump.
		if (ground == true)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	// Attack
	public void Attackk()
	{
		// Pushes forward at a quarter of speed in the facing direction; Update calls this every
		// frame the sight line hits.
		att = true;
		if (base.transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}

	// Skill
	public void Skill1()
	{
		// Starts only when grounded, not hurt, not recovering and no other skill is running.
		// Starting resets t1, so the cooldown begins again.
		if (hurt == false)
		{
			if (sk3 == false)
			{
				if (sk2 == false)
				{
					if (hoi == false)
					{
						if (ground == true)
						{
							t1 = 0;
							sk1 = true;
						}
					}
				}
			}
		}

	}
	public void Skill2()
	{
		if (hurt == false)
		{
			if (sk3 == false)
			{
				if (sk1 == false)
				{
					if (hoi == false)
					{
						if (ground == true)
						{
							t2 = 0f;
							sk2 = true;
							// In SS, Skill2 still runs its 1 second state but spawns no satV.
							if (SS == false)
							{
								StartCoroutine(SKK2());
							}
						}
					}
				}
			}
		}

	}
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)(Instantiate(satV as GameObject, cau.transform.position, Quaternion.identity));
		// When facing left, the spawn's x scale is negated so it mirrors the shooter.
		if (base.transform.localScale.x < 0)
		{
			float ta =BanC.transform.localScale.x;
			ta = -ta;
			BanC.transform.localScale = new Vector3(ta, BanC.transform.localScale.y, 1);
		}
			
		
	}
	public void Skill3()
	{
		if (hurt == false)
		{
			if (sk1 == false)
			{
				if (sk2 == false)
				{
					if (hoi == false)
					{
						if (SS == false)
						{
							if (ground == true)
							{
								t3 = 0f;
								sk3 = true;
								StartCoroutine(SKK3());
							}
						}


					}
				}
			}
		}
		// In SS the normal path above fails its SS check. This path needs only ground, so it
		// ignores hurt, recovery and the other skills.
		if (SS == true)
		{
			if (ground == true)
			{
				t3 = 0f;
				sk3 = true;
				StartCoroutine(SKK3K());
			}
		}

	}
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject BanC = (GameObject)(Instantiate(satDa as GameObject, dat.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC.transform.localScale.x;
			ta = -ta;
			BanC.transform.localScale = new Vector3(ta, BanC.transform.localScale.y, 1);
		}
	}
	/// <summary>
	/// Spawns six pu objects from ban, 0.2 seconds apart, each mirrored to the facing at its own
	/// spawn time. The last one appears at 1.2 seconds, inside the 2 second SS Skill3 window.
	/// </summary>
	IEnumerator SKK3K()
	{
		yield return new WaitForSeconds(0.2f);
		ce.GetComponent<AudioSource>().Play();
		GameObject BanC = (GameObject)(Instantiate(pu as GameObject, ban.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC.transform.localScale.x;
			ta = -ta;
			BanC.transform.localScale = new Vector3(ta, BanC.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2f);
		GameObject BanC1 = (GameObject)(Instantiate(pu as GameObject, ban.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC1.transform.localScale.x;
			ta = -ta;
			BanC1.transform.localScale = new Vector3(ta, BanC1.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2f);
		GameObject BanC2 = (GameObject)(Instantiate(pu as GameObject, ban.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC2.transform.localScale.x;
			ta = -ta;
			BanC2.transform.localScale = new Vector3(ta, BanC2.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2f);
		GameObject BanC3 = (GameObject)(Instantiate(pu as GameObject, ban.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC3.transform.localScale.x;
			ta = -ta;
			BanC3.transform.localScale = new Vector3(ta, BanC3.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2f);
		GameObject BanC4 = (GameObject)(Instantiate(pu as GameObject, ban.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC4.transform.localScale.x;
			ta = -ta;
			BanC4.transform.localScale = new Vector3(ta, BanC4.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2f);
		GameObject BanC5 = (GameObject)(Instantiate(pu as GameObject, ban.transform.position, Quaternion.identity));
		if (base.transform.localScale.x < 0)
		{
			float ta = BanC5.transform.localScale.x;
			ta = -ta;
			BanC5.transform.localScale = new Vector3(ta, BanC5.transform.localScale.y, 1);
		}
	}

	// Va cham sat thuong
	// trigger
	void OnTriggerEnter2D(Collider2D col)
	{
		// sat tan cong thuong
		if (col.tag == "danh")
		{
			// Only "danh" plays this object's own AudioSource.
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) gives 1 to 8. A roll of 1 (one in eight) sets die and launches
			// the fighter away from the collider at (speed, jumpHigh); any other roll pushes it
			// away at half speed with vertical velocity zeroed.
			int tyle = Random.Range(1, 9);
			if (tyle == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}

		}
		// sat da
		if (col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int tyle = Random.Range(1, 9);
			if (tyle == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}

		}

		// sat cau
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int tyle = Random.Range(1, 9);
			if (tyle == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}

		}
		// sat skil 3
		if (col.tag == "box")
		{
			// "box" sets die and hurt2 but applies no knockback.
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// sat skil 3

		if (col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			// "bay" and "kik" always launch the fighter away from the collider; "bay" leads to
			// hurt1 damage, "kik" to hurt2.
			if (base.transform.position.x > col.transform.position.x)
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
			if (base.transform.position.x > col.transform.position.x)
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
	/// Flags are set again on every physics step of overlap, so the hurt periods restart and damage
	/// continues while contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu")
		{
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "len")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			// Launches straight up at twice jumpHigh. jumpHigh is 0 during SS, so there this only
			// stops the fighter.
			mybody.velocity = new Vector2(0, jumpHigh * 2);
		}

		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int tyle = Random.Range(1, 9);
			if (tyle == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}

		}
	}

}
