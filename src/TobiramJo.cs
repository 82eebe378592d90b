/*
 * Runs the second networked fighter on the same flag-driven scheme. Touch calls set intent, and
 * Update applies velocity, skill freezes, stun timers and health drain, while trigger and
 * collision callbacks start hit reactions. Here t1 to t3 count from the first frame rather than
 * waiting for an opponent. The owning copy mirrors its animator flags to peers, and health is
 * shown on the bar tagged "Mau1".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TobiramJo : MonoBehaviour
{

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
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
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die, chet;
	public float MauMax, mau;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Health bar whose x scale Mauu sets. Start looks it up by tag, so an object with that tag
	/// must be active when this one starts.
	/// </summary>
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
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	// Update is called once per frame

	void Update ()
	{
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// Recharging adds 2 × deltaTime on top of the normal tick, so a 6 s cooldown fills in 2 s
		// of holding.
		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}

		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		if (!hurt && !dinh && !die && !chet) {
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
		if (hurt1) {
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		// A heavy stun drains 2.5 health per second, e.g. 1.25 health when hu2 is 0.5. Its end
		// clears hurt and die even if hurt1 is still counting.
		if (hurt2) {
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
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
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

	/// <summary>
	/// Runs on every peer and copies the owner's flags and unsigned horizontal speed into the
	/// animator. Facing is not sent here because it comes from the scale sign.
	/// </summary>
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
		// Presses are ignored while skill 2 runs, so facing cannot flip before its projectile
		// reads it 0.2 s later. A press while hurt, die or chet is set still sets facing and
		// direction, but it does not count toward a dash.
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
		// Releasing stops horizontal motion at once but keeps vertical velocity, so a jump in
		// progress continues.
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
		if (chet) {
			return;
		}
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
		if (chet) {
			return;
		}
		att = true;
		// Lunges a quarter of speed toward the facing given by the scale sign, e.g. 2.5 with speed
		// 10. The lunge is 0 during a skill.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	public void Skill1 ()
	{
		// Skills exclude one another and are refused while hurt, dead or recharging. Starting one resets
		// its cooldown timer to 0.
		if (!hurt && !sk3 && !sk2 && !hoi && !chet) {
			t1 = 0;
			sk1 = true;
		}
	}

	public void Skill2 ()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && !chet) {
			
			t2 = 0;
			sk2 = true;
			// The delayed spawn goes out as a buffered RPC, so every peer, this one included, runs
			// its own coroutine and creates its own copy.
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
		// The copy spawns at ce's x but keeps the prefab's y and z. When the fighter faces left,
		// the copy's x scale is negated.
		var BanC = (GameObject)Instantiate (Rong, new Vector3 (ce.transform.position.x, Rong.transform.position.y, Rong.transform.position.z), Quaternion.identity);
		if (transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
	}

	public void Skill3 ()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && !chet) {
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
		// Placed at the prefab's own position, wherever the fighter stands.
		Instantiate (nuoc, nuoc.transform.position, Quaternion.identity);
	}

	[RPC]

	void AudiDau ()
	{
		GetComponent<AudioSource> ().Play ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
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
		// A "cau" hit starts the heavy drain and slides the fighter away from the hitter at half
		// speed. "box" sets die without changing velocity, while "bay" and "kik" always launch by
		// (speed, jumpHigh) but start different drains.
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
		// Lifts the fighter straight up at twice jumpHigh, e.g. 24 with jumpHigh 12, on every step
		// the overlap lasts.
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
		// Touching a wall while airborne sets dinh, which suspends steering. A stay callback from
		// any other object, or leaving the wall, clears it.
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

	/// <summary>
	/// tapCount counts presses, tapTimer times the gap after the first press, and tapWindow is the
	/// 0.5 s limit for that gap.
	/// </summary>
	int tapCount;
	float tapTimer;
	float tapWindow = 0.5f;
}
