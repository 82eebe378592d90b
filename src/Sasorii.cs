/*
 * Drives a button-controlled 2D player from one component. Public methods wired to on-screen
 * buttons set intent flags such as L, R, hoi and the skill flags. Update turns those flags into
 * velocity, runs every timer and feeds the Animator each frame. Physics trigger and collision
 * callbacks set the hurt, die and dinh flags, which block movement until Update's timers clear
 * them. Coroutines spawn skill projectiles after short delays. Health is read and reduced through
 * the static HealthPla class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Sasorii : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;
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
	public Transform ban;
	public Transform dat;
	public Transform cau;
	public GameObject satV;
	public GameObject satDa;
	public GameObject pu;

	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// St counts how long the charge button has been held. HetS counts how long SS mode has lasted.
	/// </summary>
	public float St, HetS;

	/// <summary>
	/// Seconds since each skill was last cast. They are zeroed on cast and advance three times as
	/// fast while charging.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;

	public bool hurt;
	public bool hurt1, hurt2;
	/// <summary>
	/// hu1 and hu2 are how long a light (hurt1) or heavy (hurt2) hit keeps the player stunned. ht1
	/// and ht2 are the matching elapsed timers.
	/// </summary>
	public float hu1, hu2;
	float ht1, ht2;

	public bool die;

	public bool chet;

	public bool hoi;

	/// <summary>
	/// True while pressed against a wall in mid-air. Update then stops writing horizontal velocity,
	/// so the body is not pushed into the wall.
	/// </summary>
	public bool dinh;

	/// <summary>
	/// Counts Left/Right presses. A second press within combomax seconds of the first triggers a
	/// one-frame dash.
	/// </summary>
	int combo;
	float combotime;
	float combomax = 0.5f;

	void Start()
	{
		t1 = 0;
		t2 = 0;
		t3 = 0;
		//class RigidBody
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	void Update()
	{
		t1 = t1 + Time.deltaTime;
		t2 = t2 + Time.deltaTime;
		t3 = t3 + Time.deltaTime;
		// Charging must be held for more than 2 s straight to enter SS, because St is reset to 0
		// on any frame without hoi.
		if (St > 2f)
		{
			SS = true;
		}

		if (SS == true)
		{
			HetS = HetS + Time.deltaTime;
			// SS ends only after 10 s, with charging released and no skill still running. This
			// keeps a skill from losing its SS variant halfway through.
			if (HetS > 10 && hoi == false)
			{
				if (sk1 == false)
				{
					if (sk2 == false)
					{
						if (sk3 == false)
						{
							SS = false;
							HetS = 0;
						}
					}
				}
			}
		}

		if (hoi == true)
		{
			HetS = 0;
			St = St + Time.deltaTime;
			// Together with the lines above, the cooldown counters advance at 3× speed while
			// charging.
			t1 = t1 + 2 * Time.deltaTime;
			t2 = t2 + 2 * Time.deltaTime;
			t3 = t3 + 2 * Time.deltaTime;
		}
		else
		{
			St = 0;
		}

		if(HealthPla.Mau < 0f)
        {
			chet = true;
        }




		// Aniim runs before the ground probe below, so the Animator sees last frame's ground
		// value.
		Aniim();
		// Grounded when any collider on the las layers overlaps a 0.1-unit circle at the ce foot
		// point.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		if (hurt == false && dinh == false && die == false && chet == false)
		{
			if (L == true)
			{
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}

			if (R == true)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}

		if (ground == true)
		{
			doubleJump = false;
		}

		if (att == true)
		{
			attTimer = attTimer + Time.deltaTime;

			if (attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}

		// Example with speed 10: the first press sets combo to 1 and starts the 0.5 s window. A
		// second press inside it makes combo 2, which sets velocity.x to ±150 for this frame and
		// then resets. With no second press, combo returns to 0.
		if (combo == 1)
		{
			combotime = combotime + Time.deltaTime;

			if (combotime > combomax)
			{
				combo = 0;
				combotime = 0;
			}
		}
		else if (combo >= 2)
		{
			if (L == true && dinh == false)
			{
				mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
			}

			if (R == true && dinh == false)
			{
				mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
			}

			combotime = 0;
			combo = 0;
		}

		if (sk1 == true)
		{
			demSkil1 = demSkil1 + Time.deltaTime;
			if (demSkil1 > 1.5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0;
		}

		if (sk2 == true)
		{
			demSkil2 = demSkil2 + Time.deltaTime;
			if (demSkil2 > 1f)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0;
		}

		if (sk3 == true)
		{
			demSkil3 = demSkil3 + Time.deltaTime;
			// Movement and jumping are zeroed every frame the skill runs. On finish they are
			// restored to the fixed values 10 and 12, not to whatever they were before.
			speed = 0;
			jumpHigh = 0;
			if (SS == false)
			{
				if (demSkil3 > 1f)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
			else
			{
				// The SS variant lasts 2 s instead of 1 s. That covers SKK3K's six spawns, which
				// finish 1.2 s after the cast.
				if (demSkil3 > 2f)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
					ce.GetComponent<AudioSource>().Pause();
				}
			}

		}
		else
		{
			demSkil3 = 0;
		}

		if (hurt1 == true)
		{
			hoi = false;
			// Called once per frame until ht1 exceeds hu1, so how many calls happen depends on
			// frame rate.
			HealthPla.TruMau();
			ht1 = ht1 + Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}


		if (hurt2 == true)
		{
			hoi = false;
			// Heavy hits use the other HealthPla damage call, with the same per-frame timing as
			// hurt1.
			HealthPla.TruNhiuMau();
			ht2 = ht2 + Time.deltaTime;
			if (ht2 > hu2)
			{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	private void Aniim()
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
		myanim.SetBool("SS", SS);

		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	//Funcs when button pressed
	public void Left()
	{
		if (sk3 == false)
		{
			// A negative x scale mirrors the sprite to face left. The coroutines read this sign to
			// orient spawned objects.
			this.transform.localScale = new Vector3(-3, 3, 1);
			L = true;
			// The facing flip and L flag still apply while hurt or dead. Only the dash combo
			// counter is suppressed.
			if (hurt == false && die == false && chet == false)
			{
				combo = combo + 1;
			}
		}
	}

	public void Right()
	{
		if (sk3 == false)
		{
			this.transform.localScale = new Vector3(3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false)
			{
				combo = combo + 1;
			}
		}
	}

	public void Thooi()
	{
		R = false;
		L = false;
		// Release handler: only horizontal velocity is cleared, so a jump or fall continues.
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}

	public void HoiSkil()
	{
		hoi = true;
	}

	public void ThoiHoi()
	{
		hoi = false;
	}

	public void JuMp()
	{
		if (chet == true)
		{
			return;
		}
		// A grounded press takes the first branch only, because ground stays true. An airborne
		// press gets one extra jump, which is locked until Update sees the ground again.
		if (ground == true)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}

		if (ground == false && doubleJump == false)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}

	}

	//CHARACTER ATACKS, SKILLS
	public void ATTACKK()
	{
		if (chet == true)
		{
			return;
		}
		att = true;
		
		// Outside SS an attack roots the player. In SS it lunges at a quarter of speed toward the
		// facing side, for example 2.5 when speed is 10.
		if (SS == false)
		{
			mybody.velocity = new Vector2(0, mybody.velocity.y);
		}
		else
		{
			if (this.transform.localScale.x > 0)
			{
				mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
			}
		}

	}

	public void Skill1()
	{
		// The skills are mutually exclusive and need the ground, no stun and no charging.
		if (hurt == false && chet == false && sk3 == false && sk2 == false && hoi == false && ground == true)
		{
			t1 = 0;
			sk1 = true;
		}

	}

	public void Skill2()
	{
		if (hurt == false && chet == false && sk3 == false && sk1 == false && hoi == false && ground == true)
		{
			t2 = 0;
			sk2 = true;
			// In SS the skill2 state and animation still run, but no projectile is spawned.
			if (SS == false)
			{
				StartCoroutine(SKK2());
			}
		}

	}

	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(.2f);
		// The 0.2 s delay lets the cast animation start before the projectile appears at the cau
		// point.
		GameObject BanC = (GameObject)Instantiate(satV, cau.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC.transform.localScale.x;
			Scale *= -1;
			BanC.transform.localScale = new Vector3(Scale, BanC.transform.localScale.y, 1);
		}
	}

	public void Skill3()
	{
		if (hurt == false && chet == false && sk1 == false && sk2 == false && hoi == false && SS == false && ground == true)
		{
			t3 = 0;
			sk3 = true;
			StartCoroutine(SKK3());
		}

		// This SS branch checks only ground and death, so it can start while hurt or while another
		// skill is active.
		if (SS == true && ground == true && chet == false)
		{
			t3 = 0;
			sk3 = true;
			StartCoroutine(SKK3K());
		}

	}

	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(.2f);
		GameObject BanC = (GameObject)Instantiate(satDa, dat.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC.transform.localScale.x;
			Scale *= -1;
			BanC.transform.localScale = new Vector3(Scale, BanC.transform.localScale.y, 1);
		}
	}

	IEnumerator SKK3K()
	{
		yield return new WaitForSeconds(.2f);
		// Plays the ce foot point's AudioSource. Update pauses it when the SS skill3 window ends.
		ce.GetComponent<AudioSource>().Play();
		// Fires six pu objects from ban, 0.2 s apart. Facing is re-read before each one, so a flip
		// mid-burst changes later shots.
		GameObject BanC = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC.transform.localScale.x;
			Scale *= -1;
			BanC.transform.localScale = new Vector3(Scale, BanC.transform.localScale.y, 1);
		}

		yield return new WaitForSeconds(.2f);
		GameObject BanC1 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC1.transform.localScale.x;
			Scale *= -1;
			BanC1.transform.localScale = new Vector3(Scale, BanC1.transform.localScale.y, 1);
		}

		yield return new WaitForSeconds(.2f);
		GameObject BanC2 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC2.transform.localScale.x;
			Scale *= -1;
			BanC2.transform.localScale = new Vector3(Scale, BanC2.transform.localScale.y, 1);
		}

		yield return new WaitForSeconds(.2f);
		GameObject BanC3 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC3.transform.localScale.x;
			Scale *= -1;
			BanC3.transform.localScale = new Vector3(Scale, BanC3.transform.localScale.y, 1);
		}

		yield return new WaitForSeconds(.2f);
		GameObject BanC4 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC4.transform.localScale.x;
			Scale *= -1;
			BanC4.transform.localScale = new Vector3(Scale, BanC4.transform.localScale.y, 1);
		}

		yield return new WaitForSeconds(.2f);
		GameObject BanC5 = (GameObject)Instantiate(pu, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0)
		{
			float Scale = BanC5.transform.localScale.x;
			Scale *= -1;
			BanC5.transform.localScale = new Vector3(Scale, BanC5.transform.localScale.y, 1);
		}
	}

	//Enemies collision
	private void OnTriggerEnter2D(Collider2D col)
	{


		if (col.tag == "danh")
		{
			// Only this tag plays the player's own hit sound.
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Random.Range with ints excludes the upper bound, so die3d is 1–8. A 1-in-8 roll
			// knocks the player down with a full (speed, jumpHigh) launch. Otherwise the player is
			// pushed horizontally at half speed, away from the collider's x.
			int die3d = UnityEngine.Random.Range(1, 9);
			if (die3d == 1)
			{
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
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}

		if (col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int die3d = UnityEngine.Random.Range(1, 9);
			if (die3d == 1)
			{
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
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}

		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int die3d = UnityEngine.Random.Range(1, 9);
			if (die3d == 1)
			{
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
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}

		// Sets a heavy hit and knockdown with no knockback velocity.
		if(col.tag == "box")
        {
			hurt = true;
			hurt2 = true;
			die = true;
		}


		// These tags always knock down and launch away from the collider.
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
	/// Runs every physics step while overlapping, so these tags keep re-arming the hurt flags. The
	/// stun cannot expire until the player leaves the trigger.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col)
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
			// Launches straight up at twice jump strength, with no horizontal push.
			mybody.velocity = new Vector2(0, jumpHigh * 2);
		}

		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			// Re-rolled every step of contact, so staying inside raises the chance of a knockdown
			// over time.
			int die3d = UnityEngine.Random.Range(1, 9);
			if (die3d == 1)
			{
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
			else
			{
				if (transform.position.x > col.transform.position.x)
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

	private void OnCollisionStay2D(Collision2D col)
	{
		// Any other touching collider sets dinh back to false in its own callback.
		if (col.gameObject.tag == "wall" && ground == false)
		{
			dinh = true;
		}
		else
		{
			dinh = false;
		}
	}

	private void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}





}
