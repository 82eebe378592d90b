/*
 * Drives a player-controlled 2D character. Public methods such as Left, Right, Thooi, JuMp,
 * ATTACKK and Skill1–3 only set flags or velocities, and Update turns those flags into motion each
 * frame, runs the skill, attack and hurt timers, and pushes the state to the Animator through
 * Aniim. Trigger and collision callbacks set hurt, hurt1, hurt2, die and dinh, which block
 * movement and drive per-frame calls into HealthPla until their timers expire. A second tap of
 * Left or Right within b seconds produces a dash, and skills zero speed and jumpHigh while active,
 * restoring fixed values of 10 and 12 when they end.
 */
using UnityEngine;

public class Kybe : MonoBehaviour
{
	Rigidbody2D mybody;

	Animator myanim;

	public float speed;

	public float jumpHigh;

	/// <summary>
	/// Held-direction flags set by Left/Right and cleared together by Thooi; Update applies speed
	/// in that direction every frame while hurt, dinh and die are all false.
	/// </summary>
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

	/// <summary>
	/// Per-skill timers that grow every frame, three times as fast while hoi is set, and are reset
	/// to zero when the matching skill starts.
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
	/// hu1 and hu2 are how long, in seconds, the hurt1 and hurt2 states last; ht1 and ht2 count up
	/// to them.
	/// </summary>
	public float hu1;

	public float hu2;

	private float ht1;

	private float ht2;

	public bool die;

	public bool chet;

	public bool hoi;

	public bool dinh;

	/// <summary>
	/// Dash state: c counts accepted direction presses, a times the window after the first press,
	/// and b (0.5 s) is that window's length.
	/// </summary>
	private int c;

	private float a;

	private float b = 0.5f;

	private void Start()
	{
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	private void Update()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (hoi)
		{
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}
		// Nothing in this class clears chet again once HealthPla.Mau drops below zero.
		if (HealthPla.Mau < 0f)
		{
			chet = true;
		}
		// Aniim runs before ground is refreshed below, so the Animator sees the ground value from
		// the previous frame.
		Aniim();
		// Any collider on the layers in las within 0.1 units of ce counts as standing; the
		// returned Collider2D converts to true when one is found.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		if (!hurt && !dinh && !die)
		{
			// If both L and R are set, the R branch runs last and its velocity wins.
			if (L)
			{
				mybody.velocity = new Vector2(0f - speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}
		if (ground)
		{
			doubleJump = false;
		}
		if (att)
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer)
			{
				attTimer = 0f;
				att = false;
			}
		}
		// The first press sets c to 1 and starts a; if a passes b before a second press, the count
		// resets. A press in time makes c 2, and this frame sets 15 times speed, e.g. 150 units/s
		// with speed 10; the normal L/R write on the next frame replaces it unless hurt, dinh or
		// die block that.
		if (c == 1)
		{
			a += Time.deltaTime;
			if (a > b)
			{
				c = 0;
				a = 0f;
			}
		}
		else if (c >= 2)
		{
			if (L)
			{
				mybody.velocity = new Vector2(-15f * speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(15f * speed, mybody.velocity.y);
			}
			a = 0f;
			c = 0;
		}
		// While a skill flag is set, speed and jumpHigh are forced to zero, so walking, jumping
		// and knockback have no strength; after 1 s, 0.5 s or 3 s they become 10 and 12, replacing
		// any Inspector values.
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
		// HealthPla.TruMau is called once per frame for as long as hurt1 lasts; after hu1 seconds
		// the hurt and die flags clear and movement resumes.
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
		// Because of this early return, any code added after this block would only run while hurt2
		// is set.
		if (!hurt2)
		{
			return;
		}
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

	/// <summary>
	/// Copies the state flags and the absolute horizontal speed into Animator parameters; the
	/// strings must match the Animator Controller's parameter names exactly.
	/// </summary>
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
	/// Faces left by setting the x scale to -4; ignored during skill 2 and 3. Each accepted press
	/// while not hurt, die or chet adds to the dash counter c.
	/// </summary>
	public void Left()
	{
		if (!sk2 && !sk3)
		{
			base.transform.localScale = new Vector3(-4f, 4f, 1f);
			L = true;
			if (!hurt && !die && !chet)
			{
				c++;
			}
		}
	}

	public void Right()
	{
		if (!sk2 && !sk3)
		{
			base.transform.localScale = new Vector3(4f, 4f, 1f);
			R = true;
			if (!hurt && !die && !chet)
			{
				c++;
			}
		}
	}

	/// <summary>
	/// Without this call L or R stays set and Update keeps moving the character.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2(0f, mybody.velocity.y);
	}

	public void HoiSkil()
	{
		hoi = true;
	}

	public void ThoiHoi()
	{
		hoi = false;
	}

	/// <summary>
	/// A grounded jump leaves doubleJump false, so one air jump remains; it is re-armed only when
	/// Update sees ground again.
	/// </summary>
	public void JuMp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Update clears att after MaxAttTimer seconds; the forward nudge is a quarter of speed, with
	/// direction taken from the sign of the x scale.
	/// </summary>
	public void ATTACKK()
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
	/// Skills need the character grounded, not hurt, not in hoi and not in another skill; t1
	/// restarts as the cooldown count.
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
	/// After 0.3 s the object daan is spawned at ban, and its x scale is negated when the character
	/// faces left at that moment.
	/// </summary>
	private System.Collections.IEnumerator SKK2()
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
	/// For "danh", "da" and "cau", Random.Range(1, 9) returns 1 to 8, so one hit in eight sets die
	/// and launches the body away from the collider at (speed, jumpHigh), e.g. (10, 12) when the
	/// collider is to the left; otherwise it is pushed away at half speed with vertical velocity
	/// zeroed, e.g. (5, 0). hurt1 or hurt2 chooses which timer and HealthPla call Update uses.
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
		// "box" sets die without changing velocity, while "bay" and "kik" always set die and
		// launch the body away from the collider.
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
	/// Runs every physics step while overlapping, so "cau" re-rolls its one-in-eight launch each
	/// step and "len" keeps pushing the body straight up at twice jumpHigh.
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

	/// <summary>
	/// dinh is set while a "wall" contact persists in the air, which stops Left/Right motion in
	/// Update; any other persisting contact clears it.
	/// </summary>
	private void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground)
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
