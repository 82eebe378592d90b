/*
 * Drives a 2D character with no player input: each frame it picks a random "ene"-tagged target if
 * it has none, advances cooldown and state timers, and, once a three-second start delay has passed
 * and no hurt, knockdown, sk2 or hoi state blocks it, lets Movve roll a random action. Timed
 * boolean states (hoi, SS, sk1 to sk3, hurt1, hurt2, tele) are set by the action and trigger
 * methods and cleared by Update when their timers run out. Aniim copies them into Animator
 * parameters every frame. Holding hoi for more than 1.7 seconds turns on SS, which changes what
 * the skill methods spawn and how long they last.
 */
using System.Collections;
using UnityEngine;

public class SasukkPl : MonoBehaviour
{
	private Rigidbody2D mybody;

	private Animator myanim;

	/// <summary>
	/// Objects tagged "ene" found at start or on retarget; m indexes the current target.
	/// </summary>
	public GameObject[] plaa;

	public float speed;

	public float jumpHigh;

	private bool R;

	private bool L;

	public bool ground;

	public bool doubleJump;

	/// <summary>
	/// Ground-check point, also used as the spawn position for the sk2 objects.
	/// </summary>
	public Transform ce;

	public LayerMask las;

	public bool att;

	public float attTimer;

	public float MaxAttTimer;

	public bool SS;

	public Transform ba;

    public Transform ban;

    public GameObject lua;

	public GameObject ManeLu;

	public GameObject Ran;

    public GameObject Arow;

    public GameObject khoiL;

	public bool sk1;

	public bool sk2;

	public bool sk3;

	public float demSkil1;

	public float demSkil2;

	public float demSkil3;

	/// <summary>
	/// Seconds hoi has run without a break; above 1.7 it switches SS on, and it resets to 0
	/// whenever hoi is off.
	/// </summary>
	public float St;

	/// <summary>
	/// Seconds spent in SS; after 10 it ends SS, but only once no hoi or skill is active.
	/// </summary>
	public float HetS;

	/// <summary>
	/// Cooldown timers for Skill1 to Skill3, compared against max1 to max3 in Movve and reset when
	/// a skill starts.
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
	/// How long hurt1 and hurt2 last before the hurt and knockdown flags clear.
	/// </summary>
	public float hu1;

	public float hu2;

	private float ht1;

	private float ht2;

	public bool die;

	public bool chet;

	/// <summary>
	/// Start-up delay: Movve is suppressed until this passes 3 seconds.
	/// </summary>
	public float demm;

	public bool hoi;

	public float Hoii;

	private float hho;

	public Transform stat;

	public Transform attt;

	public bool sightAtt;

	public LayerMask mas;

	public bool tele;

	private float a;

	/// <summary>
	/// Dash cooldown: tele stays set for b seconds, counted in a, which blocks another dash.
	/// </summary>
	private float b = 1.5f;

	private int m;

	private void Start()
	{
		demm = 0f;
		plaa = GameObject.FindGameObjectsWithTag("ene");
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
		// Retarget when the list is empty or the chosen target has been destroyed; Unity's
		// overloaded == treats destroyed objects as null.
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
		if (St > 1.7f)
		{
			SS = true;
		}
		if (SS)
		{
			HetS += Time.deltaTime;
			// SS cannot end during hoi or any skill, so a long SS sk3 (up to 10 s) keeps it alive.
			if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3)
			{
				SS = false;
				HetS = 0f;
			}
		}
		// While hoi runs, cooldowns advance three times as fast (1 + 2 per second), and HetS is
		// held at 0 so SS cannot expire.
		if (hoi)
		{
			Hoii += Time.deltaTime;
			// hho is the random 1 to 3.5 s duration chosen in HoiSkil; only rolls above 1.7 s let
			// St reach the SS threshold.
			if (Hoii >= hho)
			{
				hoi = false;
				Hoii = 0f;
			}
			HetS = 0f;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}
		else
		{
			Hoii = 0f;
			St = 0f;
		}
		// Counts up once to just past 3 and then stops, so the check below stays true from then
		// on.
		if (demm < 3f)
		{
			demm += Time.deltaTime;
		}
		Aniim();
		if (HealthPla.Mau <= 0f)
		{
			chet = true;
		}
		// Movement and random actions run only while not hurt, not knocked down (die), not dead
		// (chet), not in sk2 and not in hoi.
		if (!hurt && demm > 3f && !chet && !die && !sk2 && !hoi)
		{
			Movve();
		}
		// OverlapCircle returns a Collider2D; the cast yields true when any collider on layer las
		// lies within 0.1 units of ce.
		ground = (bool)Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Positive x scale means facing right: a target to the left schedules a flip to -3.
		// Because the flip is delayed 0.5 s, facing follows the target with that lag.
		if (plaa.Length > 0 && plaa[m] != null)
		{
			if (base.transform.position.x > plaa[m].transform.position.x)
			{
				StartCoroutine(XOOay1());
			}
			else
			{
				StartCoroutine(XOOay2());
			}
		}
		if (ground)
		{
			doubleJump = false;
		}
		// During hurt or a skill, the line-of-sight result is frozen at its last value rather than
		// recomputed.
		if (!hurt && !sk1 && !sk2 && !sk3)
		{
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// Seeing something on layer mas between stat and attt forces an attack and cancels hoi.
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
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f)
			{
				demSkil1 = 0f;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}
		// sk2 lasts 1 s normally and 2 s in SS.
		if (sk2)
		{
			demSkil2 += Time.deltaTime;
			if (!SS)
			{
				if (demSkil2 > 1f)
				{
					demSkil2 = 0f;
					sk2 = false;
				}
			}
			else if (demSkil2 > 2f)
			{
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
			demSkil3 += Time.deltaTime;
			// Outside SS, sk3 is a 1.5 s state; the restore still writes the fixed values 10 and
			// 12 into speed and jumpHigh.
			if (!SS)
			{
				if (demSkil3 > 1.5f)
				{
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0f;
					sk3 = false;
				}
			}
			else
			{
				// Random.Range(1, 10) gives 1 to 9, so each frame of SS sk3 has a 1 in 9 chance to
				// attack while sk1 and sk2 are idle. Movement is slowed to 5 and jumping disabled
				// for up to 10 s.
				int num = Random.Range(1, 10);
				if (num == 3 && !sk1 && !sk2)
				{
					Attackk();
				}
				speed = 5f;
				jumpHigh = 0f;
				if (demSkil3 > 10f)
				{
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0f;
					sk3 = false;
				}
			}
		}
		else
		{
			demSkil3 = 0f;
		}
		// HealthPla.TruMau is called on every frame of hurt1, not once per hit. The hurt1 and
		// knockdown flags clear after hu1 seconds.
		if (hurt1)
		{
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
		// Same as hurt1 but calls TruNhiuMau and uses hu2. Either timer finishing clears the
		// shared hurt and die flags.
		if (hurt2)
		{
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

	/// <summary>
	/// Each call is started from Update every frame, so many of these can be pending at once; the
	/// last to finish sets the facing.
	/// </summary>
	private IEnumerator XOOay1()
	{
		yield return new WaitForSeconds(0.5f);
		base.transform.localScale = new Vector3(-3f, 3f, 1f);
	}

	private IEnumerator XOOay2()
	{
		yield return new WaitForSeconds(0.5f);
		base.transform.localScale = new Vector3(3f, 3f, 1f);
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
		myanim.SetBool("SS", SS);
	}

	private void Movve()
	{
		// Random.Range(1, 150) gives 1 to 149. Example: 1 to 10 (10 values) walks forward, 50 to
		// 60 dashes at five times speed, 11 to 14 stops on the ground, and 20, 30, 40, 80 and 83
		// each have a 1 in 149 chance per frame. Any other roll leaves velocity as it was.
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
	/// Picks a random hoi duration; Update counts it down and uses it to build up St toward SS.
	/// </summary>
	public void HoiSkil()
	{
		hho = Random.Range(1f, 3.5f);
		hoi = true;
	}

	public void Jumpp()
	{
		// On the ground both branches run and doubleJump becomes true, but Update clears it again
		// while ground stays true, so one jump in the air remains available.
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

	public void Attackk()
	{
		att = true;
		if (base.transform.localScale.x > 0f)
		{
			// Attacking nudges the body forward at a quarter of speed in the facing direction.
			mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(0f - speed / 4f, mybody.velocity.y);
		}
	}

	public void Skill1()
	{
		// Outside SS this only starts the 1 s sk1 state with no projectile. In SS it also runs
		// SKK1.
		if (!hurt && !sk3 && !sk2 && !hoi && ground)
		{
			t1 = 0f;
			sk1 = true;
			if (SS)
			{
				StartCoroutine(SKK1());
			}
		}
		// In SS with sk3 active the first branch fails on sk3, and this branch fires the single
		// SKK1K projectile instead.
		if (SS && sk3)
		{
			t1 = 0f;
			sk1 = true;
			StartCoroutine(SKK1K());
		}
	}

	private IEnumerator SKK1()
	{
		// Launches upward at 1.5 times jumpHigh, then after 0.2 s spawns three lua copies at ba in
		// the same frame. Each spawn is skipped if hurt or knocked down at that moment.
		mybody.velocity = new Vector2(mybody.velocity.x, 1.5f * jumpHigh);
		yield return new WaitForSeconds(0.2f);
		if (!die && !hurt)
		{
			GameObject gameObject = Object.Instantiate(lua, ba.transform.position, lua.transform.rotation);
			// Facing left mirrors the spawned object's x scale and tilts it 25 degrees about z.
			if (base.transform.localScale.x < 0f)
			{
				gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));
				float x = gameObject.transform.localScale.x;
				x = 0f - x;
				gameObject.transform.localScale = new Vector3(x, gameObject.transform.localScale.y, 1f);
			}
		}
		if (!die && !hurt)
		{
			GameObject gameObject2 = Object.Instantiate(lua, ba.transform.position, lua.transform.rotation);
			if (base.transform.localScale.x < 0f)
			{
				gameObject2.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));
				float x2 = gameObject2.transform.localScale.x;
				x2 = 0f - x2;
				gameObject2.transform.localScale = new Vector3(x2, gameObject2.transform.localScale.y, 1f);
			}
		}
		if (!die && !hurt)
		{
			GameObject gameObject3 = Object.Instantiate(lua, ba.transform.position, lua.transform.rotation);
			if (base.transform.localScale.x < 0f)
			{
				gameObject3.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 25f));
				float x3 = gameObject3.transform.localScale.x;
				x3 = 0f - x3;
				gameObject3.transform.localScale = new Vector3(x3, gameObject3.transform.localScale.y, 1f);
			}
		}
	}

    private IEnumerator SKK1K()
	{
		yield return new WaitForSeconds(0.2f);
		if (!die && !hurt)
		{
			// Spawns one Arow at ban, mirrored and tilted 14 degrees about z when facing left.
			GameObject gameObject = Object.Instantiate(Arow, ban.transform.position, Arow.transform.rotation);
			if (base.transform.localScale.x < 0f)
			{
				gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 14f));
				float x = gameObject.transform.localScale.x;
				x = 0f - x;
				gameObject.transform.localScale = new Vector3(x, gameObject.transform.localScale.y, 1f);
			}
		}
	}

	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground)
		{
			t2 = 0f;
			sk2 = true;
			if (!SS)
			{
				StartCoroutine(SKK2());
			}
			else
			{
				StartCoroutine(SKK2K());
			}
		}
		// In SS with sk3 active this only sets sk2 and starts no coroutine, so no object is
		// spawned.
		if (SS && sk3)
		{
			t2 = 0f;
			sk2 = true;
		}
	}

	private IEnumerator SKK2()
	{
		// Spawns khoiL immediately at the body, then Ran at ce 0.2 s later, mirrored when facing
		// left. Unlike SKK1, hurt and knockdown are not checked here.
		Object.Instantiate(khoiL, base.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		GameObject gameObject = Object.Instantiate(Ran, ce.transform.position, Quaternion.identity);
		if (base.transform.localScale.x < 0f)
		{
			float x = gameObject.transform.localScale.x;
			x = 0f - x;
			gameObject.transform.localScale = new Vector3(x, gameObject.transform.localScale.y, 1f);
		}
	}

	private IEnumerator SKK2K()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject gameObject = Object.Instantiate(ManeLu, ce.transform.position, Quaternion.identity);
		if (base.transform.localScale.x < 0f)
		{
			float x = gameObject.transform.localScale.x;
			x = 0f - x;
			gameObject.transform.localScale = new Vector3(x, gameObject.transform.localScale.y, 1f);
		}
	}

	public void Skill3()
	{
		// Outside SS, sk3 needs every other state idle. In SS only ground is required, so sk3 can
		// start alongside sk1, sk2 or hoi, and it restarts its cooldown even if already active.
		if (!hurt && !sk1 && !sk2 && !hoi && !SS && ground)
		{
			t3 = 0f;
			sk3 = true;
		}
		if (SS && ground)
		{
			t3 = 0f;
			sk3 = true;
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) gives 1 to 8, so a 1 in 8 chance of knockdown with a launch away
			// from the collider. Otherwise the body is pushed away horizontally at half speed with
			// vertical velocity zeroed.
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
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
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
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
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
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
			}
		}
		// Contact with "box" knocks down at once with hurt2 and applies no knockback.
		if (col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always knock down and launch away from the collider. During SS sk3,
		// jumpHigh is 0, so the launch has no vertical part.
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
	/// Runs on every physics step of overlap, so these tags keep re-setting the hurt flags, and the
	/// hurt timers start over after each expiry.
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
		// "len" knocks down and launches straight up at twice jumpHigh.
		if (col.tag == "len")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0f, jumpHigh * 2f);
		}
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			// The 1 in 8 knockdown roll repeats on every step of overlap, so staying inside "cau"
			// makes a knockdown likely within a few steps.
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
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
			}
		}
	}
}
