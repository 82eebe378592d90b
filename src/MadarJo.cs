/*
 * Drives one networked fighter. Touch-button methods set movement flags and skill states. Update
 * turns those flags into velocity each frame, advances the attack, skill, cooldown and damage
 * timers, and sends health and animation state over the NetworkView. Skills run as buffered RPCs
 * whose coroutines spawn effect prefabs on every peer. Trigger and collision callbacks set hurt
 * flags and knockback, and Update drains health while those flags last. Facing is kept only in the
 * sign of localScale.x, which attacks and spawned effects read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MadarJo : MonoBehaviour {
	Rigidbody2D myBody;
	Animator myAnim;
    public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags, set by Left and Right and cleared together by Thooi; Update reapplies
	/// velocity each frame while one is set.
	/// </summary>
	bool R;
	bool L;
	public bool ground; 
	public bool doubleJump;
	/// <summary>
	/// Centre of the 0.1-radius ground probe; only colliders on the las layers count as ground.
	/// </summary>
	public Transform ce;
	public LayerMask las;
	public bool att; 
	public float attTimer; 
	public float MaxAttTimer;
	public Transform doi;
	public Transform ban;
	public GameObject CaLu;
	public GameObject ChemM;
	public GameObject Da;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Elapsed time of each active skill; each is reset to 0 on any frame its skill flag is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Time since each skill was last used; Skill1-3 zero them, and Control6 shows the matching
	/// button once tN reaches maxN.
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
	/// Length in seconds of the hurt1 and hurt2 damage windows, measured by ht1 and ht2.
	/// </summary>
	public float hu1; 
	public float hu2;
	private float ht1; 
	private float ht2;
	public bool die; 
	public bool chet;
	public float MauMax; 
	public float mau;
	public bool hoi;
	/// <summary>
	/// True while touching a wall in the air; Update skips held-direction movement then.
	/// </summary>
	public bool dinh; 
	GameObject plaa; 
	public GameObject MMa;

	/// <summary>
	/// Double-tap counter: a Left or Right press while able to act adds one, and Update turns a
	/// second press within b seconds into a dash.
	/// </summary>
	private int c; 
	/// <summary>
	/// a is the time since the first tap; b is the 0.5 s window.
	/// </summary>
	private float a, b = 0.5f;

	private void Start()
    {
		mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        myBody = GetComponent<Rigidbody2D>(); 
		myAnim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}
	private void Update()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);

        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        // With hoi on, timers gain three times real time: one second adds 3 s to each cooldown.
        if (hoi)
        {
            t1 += (Time.deltaTime * 2);
            t2 += (Time.deltaTime * 2);
            t3 += (Time.deltaTime * 2);
        }
        if (mau <= 0)
        { chet = true; }
        // Sent by every instance each frame.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owner sends animation state, so every copy of this character animates from the
        // owner's flags and horizontal speed.
        if (GetComponent<NetworkView>().isMine == true)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(myBody.velocity.x));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Held direction is reapplied each frame, overriding other horizontal velocity, except
		// while hurt, against a wall in the air, or knocked down.
		if (!hurt && !dinh && !die) {
			if (L) {
				myBody.velocity = new Vector2 (-speed, myBody.velocity.y);
			}	if (R) {
				myBody.velocity = new Vector2 (speed, myBody.velocity.y);
			}
		}
		if (ground) {
            doubleJump = false;
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {	
				attTimer = 0;
				att = false;
			}
		}
		// Example: the first tap sets c to 1 and a starts counting; a second tap before a passes
		// 0.5 s makes c 2, and one frame of 15×speed velocity is applied in the held direction.
		// Otherwise c falls back to 0.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0; 
				a = 0;
			}
		}
		else if (c >= 2) {
			if (L) {
				myBody.velocity = new Vector2 (-15*speed, myBody.velocity.y);
			}	if (R) {
				myBody.velocity = new Vector2 (15*speed, myBody.velocity.y);
			}
			a = 0;c = 0;
		}
		// Skill 1 lasts 1.5 s.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else {
			demSkil1 = 0;
		}

		// Skill 2 freezes movement and jumping for 2 s, then restores 10 and 12, or the slower
		// values 5 and 0 if sk3 is still on.
		if (sk2) {
            speed = 0; jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				if (!sk3) {
					speed = 10;
					jumpHigh = 12;
				}
				else {
					speed = 5;
					jumpHigh = 0;
				}
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else {
			demSkil2 = 0;
		}
		// This runs after the sk2 block, so while sk3 is on its 5 and 0 win in the same frame;
		// after 10 s speed and jumpHigh return to 10 and 12.
		if (sk3) {
			speed = 5;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else {
			demSkil3 = 0;
		}

		// Damage over time: hurt1 drains 1.5 health per second for hu1 seconds, so hu1 = 2 costs
		// about 3 health. It cancels hoi, and when it ends it clears hurt and die.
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
		// Same pattern at 2.5 health per second for hu2 seconds.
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
	/// Example: mau 30 of MauMax 100 gives a bar x scale of 0.3; zero or negative health keeps it
	/// at 0.
	/// </summary>
	[RPC]
	void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0,1, 1);
        }
        
    }
	/// <summary>
	/// Applies the owner's state to this copy's Animator; the parameter names must match the
	/// Animator controller.
	/// </summary>
	[RPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
	{
		myAnim.SetBool ("ground", gr);
		myAnim.SetBool ("att", at);
		myAnim.SetBool ("skil1", s1s);
		myAnim.SetBool ("skil2", s2s);
		myAnim.SetBool ("skil3", s3s);
		myAnim.SetBool ("hurt", hurtt);
		myAnim.SetBool ("die", diee);
        myAnim.SetBool("hoi", hhoh);
        myAnim.SetBool("chet", chett);
        myAnim.SetFloat("speed", sp);
	}

	/// <summary>
	/// Ignored during skill 2. Faces left by setting scale x to -3, and counts a dash tap unless
	/// hurt, knocked down or with chet set.
	/// </summary>
	public void Left()
	{
		if (!sk2) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}
	public void Right()
	{
		if (!sk2) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}
	/// <summary>
	/// Called when the direction buttons are released: stops horizontal motion at once and keeps
	/// vertical speed.
	/// </summary>
	public void Thooi() 
	{ 
		R = false; 
		L = false;
		myBody.velocity = new Vector2 (0, myBody.velocity.y); 
	}
	public void HoiSkil()
    { hoi = true; }
    public void ThoiHoi()
    { hoi = false;}
	/// <summary>
	/// A ground jump leaves the air jump unused; one air jump is allowed until ground is touched,
	/// when Update clears doubleJump.
	/// </summary>
	public void JuMp()
    {
		if (ground) {
			myBody.velocity = new Vector2(myBody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			myBody.velocity = new Vector2(myBody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Opens the attack window that Update closes after MaxAttTimer, and lunges at a quarter of
	/// speed toward the facing side.
	/// </summary>
	public void ATTACKK()
    {
		att = true;
		if (transform.localScale.x > 0) {
			myBody.velocity = new Vector2 (speed / 4, myBody.velocity.y);
		} else {
			myBody.velocity = new Vector2 (-speed / 4, myBody.velocity.y);
		}
	}
	/// <summary>
	/// Blocked while hurt, during skill 2 or while hoi is on. It always resets the cooldown and
	/// sets the animation flag, but it spawns the effect over the network only while skill 3 is
	/// active.
	/// </summary>
	public void Skill1()
    {
        if (!hurt && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
            if (sk3)
            {
                GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
            }
        }
    }
    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    /// <summary>
    /// Runs on every peer: lunges, then after 0.3 s spawns ChemM at the character, mirrored if
    /// facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        ATTACKK();
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = (GameObject)Instantiate(ChemM, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
    }

	public void Skill2()
    {
        if (!hurt && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
            if (sk3)
            {
                GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
            }
        }
    }
    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// Spawns four CaLu copies from ban, the first after 0.2 s and then one every 0.1 s; each one
    /// reads the facing at its own spawn time.
    /// </summary>
    IEnumerator SKK2()
    {
        GameObject BanC;
        yield return new WaitForSeconds(0.2f);
        BanC = (GameObject)Instantiate(CaLu, ban.transform.position, Quaternion.identity); 
        if (transform.localScale.x < 0)
        {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC1 = (GameObject)Instantiate(CaLu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC1.transform.localScale.x;
            t = -t;
            BanC1.transform.localScale = new Vector3(t, BanC1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC2 = (GameObject)Instantiate(CaLu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC2.transform.localScale.x;
            t = -t;
            BanC2.transform.localScale = new Vector3(t, BanC2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanC3 = (GameObject)Instantiate(CaLu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanC3.transform.localScale.x;
            t = -t;
            BanC3.transform.localScale = new Vector3(t, BanC3.transform.localScale.y, 1);
        }

    }
    /// <summary>
    /// Needs skills 1 and 2 idle, and unlike them it always sends its effect.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
            GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);
        }
    }
    [RPC]
    void SK3K()
    {
        StartCoroutine(SKK3());
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(Da, doi.transform.position, Quaternion.identity);

	}
	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// One-shot hits on entering a trigger. For danh and da, Random.Range(1, 9) returns 1 to 8, so
	/// 1 hit in 8 knocks down with a full launch away from the source, and the rest push back at
	/// half speed. Only danh plays the hit sound on all peers.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
    {
		
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int x = Random.Range (1, 9);
			if (x == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					myBody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					myBody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					myBody.velocity = new Vector2 (speed / 2, 0);
				} else {
					myBody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int x = Random.Range (1, 9);
			if (x == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					myBody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					myBody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					myBody.velocity = new Vector2 (speed / 2, 0);
				} else {
					myBody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				myBody.velocity = new Vector2 (speed / 2, 0);
			} else {
				myBody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				myBody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				myBody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				myBody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				myBody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}
    /// <summary>
    /// These hazards are reapplied every physics step while overlapping: box and cau keep hurt2
    /// set, giu and len keep hurt1 set, and len launches straight up at twice jumpHigh.
    /// </summary>
    void OnTriggerStay2D(Collider2D coi)
    {
		if (coi.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
        if (coi.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
		if (coi.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			myBody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (coi.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > coi.transform.position.x) {
				myBody.velocity = new Vector2 (speed / 2, 0);
			} else {
				myBody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
	}
	/// <summary>
	/// Every staying contact rewrites dinh, so it holds only when the contact is a wall and the
	/// character is airborne.
	/// </summary>
	void OnCollisionStay2D(Collision2D co)
	{
		if (co.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D co)
	{
		if (co.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
