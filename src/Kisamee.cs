/*
 * Runs a 2D fighter from flags that the public button methods set and that Update reads each
 * frame. Left, Right and Thooi set the walking direction and count taps for a dash. JuMp, ATTACKK
 * and Skill1 to Skill3 start jumps, a timed attack or a timed skill whose coroutine spawns prefabs
 * after short delays, and pick a stronger variant while SS is set. Update advances the t1 to t3
 * counters, enters SS after hoi is held past two seconds and leaves it after ten, runs the attack,
 * skill and hurt timers, then pushes state to the Animator through Aniim. Trigger and collision
 * callbacks set hurt, die and dinh and apply knock-back, and Update blocks walking while any of
 * those holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kisamee : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	public float speed;
	public float jumpHigh;

	/// <summary>
	/// Which walk button is held: Left and Right set one, Thooi clears both, and Update re-applies
	/// the walk velocity every frame while one is set.
	/// </summary>
	private bool R;
	private bool L;

	/// <summary>
	/// Recomputed every frame in Update; doubleJump is cleared whenever ground is true, which
	/// re-arms the air jump.
	/// </summary>
	public bool ground;
	public bool doubleJump;

	public Transform ce;
	public LayerMask las;

	/// <summary>
	/// att stays true until attTimer passes MaxAttTimer; SS is set once St exceeds 2, and only the
	/// exit check in Update clears it.
	/// </summary>
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;

	public Transform dat;
	public Transform ban;
	public GameObject Nuocc;
	public GameObject CaNho;
	public GameObject NucAp;
	public GameObject CaDap;
	public GameObject NucLen;
	public GameObject CaTo;

	//SKILL
	public bool sk1;
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Seconds since each skill started; each is reset to 0 on every frame its skill is inactive,
	/// so each run starts from zero.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// St counts seconds that hoi is held and drops to 0 on any frame hoi is false; HetS counts
	/// seconds spent with SS set.
	/// </summary>
	public float St;
	public float HetS;

	/// <summary>
	/// In this class t1 to t3 only grow, by deltaTime each frame, and each Skill method zeroes its
	/// own one when it starts.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;


	/// <summary>
	/// hurt blocks walking and skills; hurt1 and hurt2 choose which HealthPla call runs each frame,
	/// for hu1 or hu2 seconds, timed by ht1 and ht2.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	/// <summary>
	/// die is set by heavy hits and cleared when a hurt timer expires; chet is set once
	/// HealthPla.Mau drops below 0, and nothing here clears it.
	/// </summary>
	public bool die;
	public bool chet;

	public bool hoi;
	/// <summary>
	/// dinh is true while the fighter touches a "wall" collider in the air, and that stops walking
	/// in Update.
	/// </summary>
	public bool dinh;

	/// <summary>
	/// Counts walk presses; a second press within tapWindow seconds of the first becomes a dash in
	/// Update.
	/// </summary>
	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;


	void Start()
	{
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

	}


	void Update ()
	{
		//SKILL
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		//HET SKILL
		if(St > 2)
		{
			// Example: holding hoi for 2.1 s takes St past 2 and sets SS. SS then stays set after
			// hoi is released, because St going back to 0 does not clear it.
			SS = true;
		}
		if(SS == true)
		{
			// Zeroing jumpHigh every frame in SS leaves JuMp with no lift and gives knock-back
			// launches no vertical part; leaving SS restores 12.
			jumpHigh = 0f;
			HetS += Time.deltaTime;
			// Leaving SS needs more than 10 s in SS, hoi released and no skill running; otherwise
			// HetS keeps growing and SS ends on the first frame when all of these hold.
			if(HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
			{
				jumpHigh = 12;
				SS = false;
				HetS = 0;
			}
		}
		//MY
		if(hoi == true)
		{
			St += Time.deltaTime;
			// With the increment above, the counters run at three times real speed while hoi is
			// held: one second of holding adds three to each.
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;

		}
		else
		{
			// Releasing hoi before St passes 2 throws the progress away, so the two seconds must
			// be held in one go.
			St = 0;
		}
		//CHEET
		if(HealthPla.Mau < 0)
		{
			chet = true;
		}
		//OTHER
		Aniim ();

		// ground is true when any collider in las overlaps a circle of radius 0.1 around ce; Aniim
		// ran first, so the Animator gets the previous frame's value.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		if(hurt == false && dinh == false && die == false)
		{


		// If both L and R are set, R wins because it is assigned last; while hurt, dinh or die
		// holds, knock-back velocity is left alone.
		if(L == true)
		{
			mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
		}
		if(R == true)
		{
			mybody.velocity = new Vector2 (speed, mybody.velocity.y);
		}
		}

		if(ground == true)
		{
			doubleJump = false;
		}
		if(att == true)
		{
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		//BONUS
		if(tapCount == 1)
		{
			// Example with tapWindow 0.5: a second press 0.3 s after the first makes tapCount 2
			// and the dash runs next frame. By 0.6 s the count has already been reset, so a press
			// then counts as a first tap again.
			tapTimer += Time.deltaTime;
			if(tapTimer > tapWindow)
			{
				tapCount = 0;
				tapTimer = 0;
			}
			
		}
		else if(tapCount >=2)
		{
			// The 15x velocity, 150 with speed 10, lasts only until the walk branch above rewrites
			// it on the next frame while the button is still held.
			if(L == true)
			{
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if(R == true)
			{
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			
			tapTimer = 0;
			tapCount = 0;
		}
		// Skill 1 lasts 1.5 s; outside SS it freezes walking and jumping, and at the end it sets
		// speed 10 and jumpHigh 12 whatever they were before.
		if(sk1 == true)
		{
			if(SS == false)
			{
				speed = 0;
				jumpHigh = 0;
			}
				demSkil1 += Time.deltaTime;
			if(demSkil1 > 1.5f)
			{
				demSkil1 = 0;
				speed = 10;
				jumpHigh = 12;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0;
		}
		//SKII 2
		if(sk2 == true)
		{
			
			
			// Skill 2 lasts 1 s and freezes no movement here; Left and Right ignore presses while
			// sk2 is set.
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 1)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0;
		}
		//Skill3
		if(sk3 == true)
		{
			// Skill 3 freezes speed and jumpHigh every frame for 1 s, in SS as well, then sets
			// them to 10 and 12.
			demSkil3 += Time.deltaTime;
			
			speed = 0;
			jumpHigh = 0;
			
			if(demSkil3 > 1)
			{
				speed = 10;
				jumpHigh = 12;
				
				
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 = 0;
		}
		
		// hoi is forced off, and HealthPla.TruMau runs once per frame until ht1 passes hu1, so the
		// number of calls depends on frame rate: hu1 of 0.5 at 60 fps gives about 30 calls. When
		// the timer expires it also clears hurt and die, so walking can resume.
		if(hurt1 == true)
		{
				hoi = false;
				HealthPla.TruMau();		
			ht1 += Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
			
		}
		// Same as the block above, with HealthPla.TruNhiuMau, ht2 and hu2.
		if(hurt2 == true)
		{
				hoi = false;
				HealthPla.TruNhiuMau();		
			ht2 += Time.deltaTime;
			if(ht2 > hu2)
			{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
			
		}
	}
	/// <summary>
	/// These parameter names must match the Animator controller exactly; speed is sent as the
	/// absolute horizontal velocity, so facing does not change it.
	/// </summary>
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
		myanim.SetFloat("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool("SS", SS);


	}

	//MOVE TRAI PHAI

	public void Left()
	{
		// Ignored while sk2 is set; facing is the sign of localScale.x, which attacks and spawns
		// read later, and taps count only while hurt, die and chet are all false.
		if(sk2 == false)
		{
		transform.localScale = new Vector3 (-3,3,1);
			L = true;
			if(hurt == false && die == false && chet == false)
			{
				tapCount++;
			}
		}
	}
		
	/// <summary>
	/// Mirror of Left, with a positive x scale.
	/// </summary>
	public void Right()
	{
		if(sk2 == false)
		{
		transform.localScale = new Vector3 (3,3,1);
		R = true;
			if(hurt == false && die == false && chet == false)
			{
				tapCount++;
			}
		}
	}

	/// <summary>
	/// Clears both directions and zeroes horizontal velocity at once, keeping vertical speed so a
	/// jump or fall goes on.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	//Hoi SKIL
	public void HoiSkil()
	{

	// HoiSkil and ThoiHoi are a press and release pair for hoi, which drives St, entry into SS and
	// the faster t1 to t3 counters in Update.
	hoi = true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}

	//Nhay
	public void JuMp()
	{
		// On the ground this sets vertical speed to jumpHigh; in the air it does so once until
		// ground is seen again. Both checks cannot pass in one call, since they test opposite
		// ground values.
		if(ground == true)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}

		if(ground == false && doubleJump == false)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	//AT
	public void ATTACKK()
	{
		// Pressing again while att is set does not reset attTimer, so repeated presses do not
		// lengthen the attack; the lunge is a quarter of speed toward facing, 2.5 with speed 10.
		att = true;
		if(transform.localScale.x > 0)
		{
		mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}

	//SKIL1
	public void Skill1()
	{
	// Needs ground, no hurt, no other skill and hoi released; it zeroes t1, and SS picks SKK1K
	// over SKK1, as Skill2 and Skill3 do with their own counters.
	if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
	{
		t1 = 0;
		sk1 = true;

			if(SS == false)
			{
			StartCoroutine(SKK1());
			}
			else
			{
				StartCoroutine(SKK1K());
			}
	}
	}
	
	//SKILLL3
	public void Skill3()
	{
	if(hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
	{
		t3 = 0;
		sk3 = true;

			if(SS == false)
			{
			StartCoroutine(SKK3());
			}
			else
			{
		StartCoroutine(SKK3K());
			}
	}
	}

	//SKILLL2
	public void Skill2()
	{
	if(hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
	{
		t2 = 0;
		sk2 = true;

			if(SS == false)
			{
			StartCoroutine(SKK2());
			}
			else
			{
				StartCoroutine(SKK2K());
			}
	}
	}
	

	//MAU
	void OnTriggerEnter2D(Collider2D col)
	{
		// The tag picks the hit: "danh", "da" and "bay" start the hurt1 timer; "cau", "box" and
		// "kik" start hurt2. Random.Range(1,9) on ints gives 1 to 8, so there is a 1 in 8 chance
		// of die with a launch away from the collider; otherwise the fighter gets a flat push of
		// speed/2 away. Only "danh" plays the AudioSource.
		if(col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int Die = Random.Range(1,9);
			if(Die == 1)
			{
				die = true;
				// Away means rightward when the fighter is right of the collider: with speed 10
				// that is (10, jumpHigh), otherwise (-10, jumpHigh).
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (- speed, jumpHigh);
				}
			}
			else
			{
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if(col.tag == "da")
		{
			
			hurt = true;
			hurt1 = true;
			int Die = Random.Range(1,9);
			if(Die == 1)
			{
				die = true;
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (- speed, jumpHigh);
				}
			}
			else
			{
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int Die = Random.Range(1,9);
			if(Die == 1)
			{
				die = true;
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (- speed, jumpHigh);
				}
			}
			else
			{
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// "box" sets die without any knock-back velocity.
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always set die and launch, with no random roll.
		if(col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (- speed, jumpHigh);
				}
		}
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
				if(this.transform.position.x > col.transform.position.x)
				{
				mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (- speed, jumpHigh);
				}
		}
	}

	/// <summary>
	/// Runs on every physics step while overlapping, so "cau" rolls again each step and "len" keeps
	/// setting an upward speed of jumpHigh*2, which is 24 with jumpHigh 12.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		
		if(col.tag== "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		
		if(col.tag == "giu")
		{
			hurt = true;
			hurt1 = true;
		}
		if(col.tag == "len")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int Die = Random.Range(1,9);
			if(Die == 1)
			{
				die = true;
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (- speed, jumpHigh);
				}
			}
			else
			{
				if(this.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2 (speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
	}
	/// <summary>
	/// Called once per contact, and each call overwrites dinh, so with several contacts the last
	/// one reported in a step decides.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if(col.gameObject.tag == "wall" && ground == false)
		{
			dinh = true;
		}
		else
		{
			dinh = false;
		}       
	}
	/// <summary>
	/// Leaving a wall clears dinh even if another contact still held it.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag == "wall")
		{
			dinh = false;     
		}    
	}


	//SKILL
	IEnumerator SKK1K()
	{
		// Spawns five CaNho 0.2 s apart at the current position, so they follow the fighter; each
		// one is skipped if die or hurt holds at that moment. The whole run takes 1.0 s, within
		// sk1's 1.5 s.
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
		GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
		// When facing left, the spawn is flipped by negating the prefab's x scale; its z scale is
		// forced to 1.
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
		GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
		GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
		GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
		GameObject BanC = Instantiate(CaNho, transform.position, Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
		}
		

	}
	IEnumerator SKK1()
	{
		// One NucLen spawns at ce after 0.3 s, with no hurt check.
		yield return new WaitForSeconds (0.3f);
		GameObject BanC = Instantiate(NucLen, ce.transform.position, Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}

	}
	IEnumerator SKK2()
	{
		// Nuocc appears at its prefab's own position, not the fighter's; NucAp follows at dat 0.2
		// s later.
		Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);

		yield return new WaitForSeconds(0.2f);
		GameObject BanC = Instantiate(NucAp, dat.transform.position, Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}

	}
	IEnumerator SKK2K()
	{
		// Nothing spawns: after 0.2 s a lunge of 3*speed toward facing is set, 30 with speed 10,
		// and the walk branch in Update overwrites it while a walk button is held.
		yield return new WaitForSeconds (0.2f);
		if(transform.localScale.x > 0)
		{
			mybody.velocity =  new Vector2( speed* 3, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed *3, mybody.velocity.y);
		}

	}

	IEnumerator SKK3()
	{
		Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);

		yield return new WaitForSeconds(0.2f);

		// Uses the x and y of dat with the prefab's own z.
		GameObject BanC = Instantiate(CaDap, new Vector3(dat.transform.position.x, dat.transform.position.y, CaDap.transform.position.z), Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
	}
	IEnumerator SKK3K()
	{
		Instantiate(Nuocc, Nuocc.transform.position, Quaternion.identity);
		
		yield return new WaitForSeconds(0.2f);
		
		// Uses the fighter's x with the prefab's own y and z, so the height does not follow the
		// fighter.
		GameObject BanC = Instantiate(CaTo, new Vector3(transform.position.x, CaTo.transform.position.y, CaTo.transform.position.z), Quaternion.identity) as GameObject;
		if(transform.localScale.x < 0)
		{
			float z = BanC.transform.localScale.x;
			z = -z;
			BanC.transform.localScale = new Vector3(z, BanC.transform.localScale.y, 1);
		}
	}
}
