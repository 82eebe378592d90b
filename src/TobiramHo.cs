/*
 * Runs one networked fighter. Touch calls set movement, jump, attack and skill flags, and Update
 * turns those flags into velocity, timers and health loss each frame. Cooldown timers t1 to t3
 * advance only after an object tagged "ene" has been found. Trigger and collision callbacks set
 * hurt flags and knockback, which Update later counts down. The owning copy broadcasts animator
 * state by RPC, and every copy pushes its health to the bar tagged "Mau".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TobiramHo : MonoBehaviour
{

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Left or Right sets these, and only Thooi clears them, so steering continues while a
	/// direction is held.
	/// </summary>
	bool R, L;
	public bool ground, doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public GameObject Rong, nuoc;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3;
	public float max1, max2, max3;
	/// <summary>
	/// hurt1 and hurt2 each run their own stun timer (ht1 against hu1, ht2 against hu2) and drain
	/// health at different rates.
	/// </summary>
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	/// <summary>
	/// chet latches once health reaches zero, and nothing in this class resets it.
	/// </summary>
	public bool die, chet;
	public float MauMax, mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;

	// Use this for initialization
	void Start ()
	{
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	
	// Update is called once per frame

	void Update ()
	{
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// With hoi held and the opponent found, each timer gains 3 × deltaTime per frame, e.g.
		// 0.06 s at 50 fps instead of 0.02 s.
		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		
		// Every copy sends this each frame with no arguments, so each receiver scales its bar from
		// its own mau.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		// The fighter counts as grounded when a collider on layers las overlaps a 0.1-radius
		// circle at ce. This runs after the animation RPC, so the animator receives last frame's
		// value.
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
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// Double-tap dash: the first press opens a 0.5 s window, which is counted only while one
		// tap is pending. A second press inside the window makes this frame set horizontal
		// velocity to 15 × speed, which is 150 with speed 10. The next frame's steering writes
		// plain speed again while the direction is held.
		if (tapCount == 1) {
			tapTimer += Time.deltaTime;
			if (tapTimer > tapWindow) {
				tapCount = 0;
				tapTimer = 0;
			}
		} else if (tapCount >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			tapTimer = 0;
			tapCount = 0;
		}
		// Each skill zeroes speed and jumpHigh while it runs, then sets them to 10 and 12 when its
		// counter passes its limit. That limit is just over 1 s for skills 1 and 2 and just over 3
		// s for skill 3.
		if (sk1) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// A light stun drains 1.5 health per second and cancels hoi every frame; with hu1 = 0.6 it
		// costs 0.9 health. Its end clears hurt and die even if hurt2 is still running.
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

	[RPC]
	void Mauu ()
	{
		// Bar width is mau / MauMax, e.g. 30 of 100 gives an x scale of 0.3. Zero or negative
		// health shows an empty bar.
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

	[RPC]

	void Aniim (bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
	}

	public void Left ()
	{
		if (!sk2) {

			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}

	public void Right ()
	{
		if (!sk2) {
			
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt && !die && !chet) {
				tapCount++;
			}
		}
	}

	public void Thooi ()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil ()
	{
		hoi = true;
	}

	public void ThoiHoi ()
	{
		hoi = false;
	}

	public void JuMp ()
	{
		// A jump from the ground sets vertical velocity to jumpHigh. One more jump is allowed in
		// the air until Update sees ground and clears doubleJump. While a skill runs jumpHigh is
		// 0, so jumps do nothing.
		if (ground) {
			
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void ATTACKK ()
	{
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	public void Skill1 ()
	{
		if (!hurt && !sk3 && !sk2 && !hoi) {
			t1 = 0;
			sk1 = true;
		}
	}

	public void Skill2 ()
	{
		if (!hurt && !sk3 && !sk1 && !hoi) {
			
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);
		}
	}

	[RPC]

	void SK2K ()
	{
		StartCoroutine (SKK2 ());
	}

	IEnumerator SKK2 ()
	{
		yield return new WaitForSeconds (0.2f);
		var BanC = (GameObject)Instantiate (Rong, new Vector3 (ce.transform.position.x, Rong.transform.position.y, Rong.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t,BanC.transform.localScale.y, 1);
		}
	}

	public void Skill3 ()
	{
		if (!hurt && !sk1 && !sk2 && !hoi) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
			
		}
	}

	[RPC]

	void SK3K ()
	{
		StartCoroutine (SKK3 ());
	}

	IEnumerator SKK3 ()
	{
		yield return new WaitForSeconds (0.2f);
		Instantiate (nuoc, nuoc.transform.position, Quaternion.identity);
	}

	[RPC]

	void AudiDau ()
	{
		GetComponent<AudioSource> ().Play ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// Random.Range(1, 9) yields an integer from 1 to 8, so one "danh" hit in eight sets die
		// and launches the fighter away by (speed, jumpHigh). Otherwise it slides back at half
		// speed. Only this tag plays the hit sound on all peers.
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int e = Random.Range (1, 9);
			if (e == 1) {
				die = true;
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
			int e = Random.Range (1, 9);
			if (e == 1) {
				die = true;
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
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			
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
	/// Stay callbacks reapply their flags every physics step, so a long overlap restarts a stun as
	/// soon as it expires.
	/// </summary>
	void OnTriggerStay2D (Collider2D col)
	{
		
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

	void OnCollisionStay2D (Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}

	void OnCollisionExit2D (Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}

	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;
}
