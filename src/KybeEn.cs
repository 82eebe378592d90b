/*
 * Runs the same character logic as Kybe without input. Update picks a target among objects tagged
 * "pla", turns toward it through delayed coroutines, attacks while a linecast from stat to attt
 * hits mas, and otherwise calls Movve. Movve rolls a random number each frame to walk, dash, stop,
 * jump, start hoi or cast a skill once its cooldown has passed. Skill, hurt and trigger handling
 * use the same flags and timers as Kybe, with HealthEne in place of HealthPla. Movve only runs
 * once demm has counted past 3 seconds from start.
 */
using System.Collections;
using UnityEngine;

public class KybeEn : MonoBehaviour
{
	Rigidbody2D mybody;

	Animator myanim;

	/// <summary>
	/// Candidate targets; m indexes the one followed, and Update searches again whenever the array
	/// is empty or that entry has been destroyed.
	/// </summary>
	public GameObject[] plaa;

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

	public Transform ban;

	public GameObject daan;

	public bool sk1;

	public bool sk2;

	public bool sk3;

	public float demSkil1;

	public float demSkil2;

	public float demSkil3;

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

	/// <summary>
	/// Startup delay counter; it grows until it reaches 3, and Movve runs only once it is above 3.
	/// </summary>
	public float demm;

	public bool hoi;

	/// <summary>
	/// Hoii counts how long hoi has run, and hho is its random length chosen by HoiSkil.
	/// </summary>
	public float Hoii;

	private float hho;

	public Transform stat;

	public Transform attt;

	/// <summary>
	/// Holds the last linecast result; it is refreshed only while not hurt and no skill is active,
	/// so in those states the previous result keeps driving attacks.
	/// </summary>
	public bool sightAtt;

	public LayerMask mas;

	/// <summary>
	/// Blocks further dashes until a passes b (1.5 s).
	/// </summary>
	public bool tele;

	private float a;

	private int m;

	private float b = 1.5f;

	private void Start()
	{
		demm = 0f;
		plaa = GameObject.FindGameObjectsWithTag("pla");
		// With int arguments Random.Range excludes the upper bound, so m is a valid index from 0
		// to Length - 1.
		if (plaa.Length > 1)
		{
			m = Random.Range(0, plaa.Length);
		}
		else
		{
			m = 0;
		}
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	private void Update()
	{
		// A destroyed target compares equal to null in Unity, which triggers a new search and a
		// new random pick; with no "pla" objects, plaa stays empty and the facing code below is
		// skipped.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
		{
			plaa = GameObject.FindGameObjectsWithTag("pla");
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
		// While hoi lasts, cooldowns run three times as fast; it ends by itself after hho seconds,
		// e.g. about 2.2 s when hho is 2.2.
		if (hoi)
		{
			Hoii += Time.deltaTime;
			if (Hoii >= hho)
			{
				hoi = false;
				Hoii = 0f;
			}
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}
		else
		{
			Hoii = 0f;
		}
		if (demm < 3f)
		{
			demm += Time.deltaTime;
		}
		Aniim();
		if (HealthEne.Mau <= 0f)
		{
			chet = true;
		}
		// Movve is skipped while hurt, dying, dead, during hoi or skill 2, and before the startup
		// delay.
		if (!hurt && demm > 3f && !chet && !die && !sk2 && !hoi)
		{
			Movve();
		}
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// A new facing coroutine starts every frame, and each turns toward the side the target was
		// on when it started, so turns lag the target by about half a second.
		if (plaa.Length > 0 && base.transform.position.x > plaa[m].transform.position.x)
		{
			StartCoroutine(XOOay1());
		}
		else if (plaa.Length > 0)
		{
			StartCoroutine(XOOay2());
		}
		if (ground)
		{
			doubleJump = false;
		}
		if (!hurt && !sk1 && !sk2 && !sk3)
		{
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// While the line hits, Attackk runs every frame, renewing att and the forward nudge, and
		// cancels hoi.
		if (sightAtt)
		{
			Attackk();
			hoi = false;
		}
		else
		{
			att = false;
		}
		if (tele)
		{
			a += Time.deltaTime;
			if (a > b)
			{
				tele = false;
				a = 0f;
			}
		}
		if (sk1)
		{
			speed = 0f;
			jumpHigh = 0f;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f)
			{
				speed = 10f;
				jumpHigh = 12f;
				demSkil1 = 0f;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}
		if (sk2)
		{
			speed = 0f;
			jumpHigh = 0f;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 0.5f)
			{
				speed = 10f;
				jumpHigh = 12f;
				demSkil2 = 0f;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0f;
		}
		if (sk3)
		{
			speed = 0f;
			jumpHigh = 0f;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3f)
			{
				speed = 10f;
				jumpHigh = 12f;
				demSkil3 = 0f;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 = 0f;
		}
		// HealthEne.TruMau runs each frame while hurt1 lasts and TruNhiuMau while hurt2 lasts,
		// until hu1 or hu2 seconds pass.
		if (hurt1)
		{
			hoi = false;
			HealthEne.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0f;
				hurt = false;
				hurt1 = false;
			}
		}
		if (!hurt2)
		{
			return;
		}
		hoi = false;
		HealthEne.TruNhiuMau();
		ht2 += Time.deltaTime;
		if (ht2 > hu2)
		{
			die = false;
			ht2 = 0f;
			hurt = false;
			hurt2 = false;
		}
	}

	/// <summary>
	/// The skill check happens before the wait, so a skill starting during the half-second delay
	/// does not stop the turn.
	/// </summary>
	private IEnumerator XOOay1()
	{
		if (!sk2 && !sk3)
		{
			yield return new WaitForSeconds(0.5f);
			base.transform.localScale = new Vector3(-4f, 4f, 1f);
		}
	}

	private IEnumerator XOOay2()
	{
		if (!sk2 && !sk3)
		{
			yield return new WaitForSeconds(0.5f);
			base.transform.localScale = new Vector3(4f, 4f, 1f);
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
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	/// <summary>
	/// Random.Range(1, 150) gives 1 to 149, and the ranges below don't overlap, so at most one
	/// action fires per frame: 1–10 walk (10 chances in 149), 11–14 stop when grounded, 20/30/40
	/// skills once t1, t2 or t3 reach max1, max2 or max3, 50–60 dash at 5 times speed unless tele
	/// is set, 80 jump, 83 hoi when not attacking.
	/// </summary>
	private void Movve()
	{
		int num = Random.Range(1, 150);
		if (hurt)
		{
			return;
		}
		if (num >= 1 && num <= 10)
		{
			if (base.transform.localScale.x > 0f)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed, mybody.velocity.y);
			}
		}
		if (num >= 50 && num <= 60 && !tele)
		{
			if (base.transform.localScale.x > 0f)
			{
				mybody.velocity = new Vector2(5f * speed, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2(-5f * speed, mybody.velocity.y);
			}
			tele = true;
		}
		if (num > 10 && num < 15 && ground)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
		}
		if (num == 80)
		{
			Jumpp();
		}
		if (num == 83 && !att)
		{
			HoiSkil();
		}
		if (num == 20 && t1 >= max1)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
			Skill1();
		}
		if (num == 30 && t2 >= max2)
		{
			Skill2();
		}
		if (num == 40 && t3 >= max3)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
			Skill3();
		}
	}

	/// <summary>
	/// The hoi length is drawn as a float between 1 and 3.5 seconds.
	/// </summary>
	public void HoiSkil()
	{
		hho = Random.Range(1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// A grounded call sets the jump velocity twice and marks doubleJump, which Update clears while
	/// ground stays true; an airborne call jumps once until the next landing.
	/// </summary>
	public void Jumpp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Nothing here times att out; Update clears it as soon as sightAtt is false.
	/// </summary>
	public void Attackk()
	{
		att = true;
		if (base.transform.localScale.x > 0f)
		{
			mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(0f - speed / 4f, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Movve calls this only after t1 reaches max1 and zeroes horizontal velocity first; the gates
	/// match Kybe.Skill1.
	/// </summary>
	public void Skill1()
	{
		if (!hurt && !sk3 && !sk2 && !hoi && ground)
		{
			t1 = 0f;
			sk1 = true;
		}
	}

	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground)
		{
			t2 = 0f;
			sk2 = true;
			StartCoroutine(SKK2());
		}
	}

	/// <summary>
	/// After 0.3 s daan is spawned at ban, and its x scale is negated when the enemy faces left at
	/// that moment.
	/// </summary>
	private IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.3f);
		GameObject gameObject = Object.Instantiate(daan, ban.transform.position, Quaternion.identity);
		if (base.transform.localScale.x < 0f)
		{
			float num = gameObject.transform.localScale.x;
			num = 0f - num;
			gameObject.transform.localScale = new Vector3(num, gameObject.transform.localScale.y, 1f);
		}
	}

	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && ground)
		{
			t3 = 0f;
			sk3 = true;
		}
	}

	/// <summary>
	/// Same reactions as Kybe: one in eight hits from "danh", "da" or "cau" sets die and launches
	/// the body away, others push it away at half speed; "box" sets die only, "bay" and "kik"
	/// always launch.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int num = Random.Range(1, 9);
			if (num == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed / 2f, 0f);
			}
		}
		if (col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int num2 = Random.Range(1, 9);
			if (num2 == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed / 2f, 0f);
			}
		}
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int num3 = Random.Range(1, 9);
			if (num3 == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed / 2f, 0f);
			}
		}
		if (col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed, jumpHigh);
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
				mybody.velocity = new Vector2(0f - speed, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Fires each physics step while overlapping; "giu" keeps setting hurt1, so the hurt state
	/// starts again right after each hu1 timeout while the overlap lasts.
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
			mybody.velocity = new Vector2(0f, jumpHigh * 2f);
		}
		// As in Kybe, "cau" re-rolls its one-in-eight launch on every step of the overlap.
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int num = Random.Range(1, 9);
			if (num == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed / 2f, 0f);
			}
		}
	}
}
