/*
 * Runs a 2D networked fighter character that Unity drives through a Rigidbody2D, an Animator and
 * legacy NetworkView RPCs. Public button methods such as Left, Right, JuMp, ATTACKK and Skill1-3
 * only set flags or velocities. Update then advances per-frame timers, applies movement and clears
 * each flag when its time runs out. Animator state and the health bar are pushed to all peers by
 * RPC, and the skill RPCs start coroutines that spawn prefabs after a delay. Tagged triggers and
 * collisions set the hurt flags that drain health and push the body back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SasoriHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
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
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	private GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// c counts direction presses and a times the gap after the first one. If a second press comes
	/// within b (0.5 s), Update dashes once at 15×speed, which is 150 when speed is 10.
	/// </summary>
	private int c ;
	private float a ;
	private float b = 0.5f;
	// Use this for initialization
	void Start () {
		mau=MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the character horizontally within x -8.4 to 8.4 each frame.
		transform.position=new Vector3(Mathf.Clamp(transform.position.x,-8.4f,8.4f),transform.position.y,transform.position.z);
		// Looks up the "ene" object until it is found. The t1-t3 timers only advance once it
		// exists.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1  += Time.deltaTime;
			t2  += Time.deltaTime;
			t3  += Time.deltaTime;
		}

		// Holding hoi for more than 2 continuous seconds turns SS on.
		if (St > 2) {
			SS = true;
		}

		if (SS) {
			HetS  += Time.deltaTime;
			// SS expires only after more than 10 s, and only while hoi is off and no skill is
			// active.
			if (HetS > 10&&!hoi&&!sk1&&!sk2&&!sk3) {
				SS = false;
				HetS = 0;
			}
		}
		// While hoi is held, HetS stays at 0 so SS cannot expire, and the t1-t3 timers gain an
		// extra 2×deltaTime, three times the normal rate once "ene" is found.
		if (hoi) {
			HetS = 0;
			St += Time.deltaTime;
			t1  += 2*Time.deltaTime;
			t2  += 2*Time.deltaTime;
			t3  += 2*Time.deltaTime;

			}else{
			// Releasing hoi resets St, so the 2-second hold must start over.
			St = 0;
		}

		if (mau <= 0) {
			chet = true;
		}

		// Every instance refreshes the health bar on all peers each frame.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);

		// Only the owning instance sends its state, so remote copies animate from the owner's
		// values.
		if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x),SS);
		}


		// Counts as grounded when a 0.1-radius circle at ce overlaps any collider on the las
		// layers.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Horizontal input is ignored while hurt, stuck on a wall in the air (dinh), knocked down
		// or dead.
		if (!hurt&& !dinh && !die && !chet) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
		}
		if (!hurt && !dinh && !die && !chet) {
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		// Landing restores the single air jump allowed by JuMp.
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
		if (c == 1) {
			a  += Time.deltaTime;
			if (a > b) {
				c = 0; 
				a = 0;
			}
			}else if(c >= 2){
				if (L) {
					mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
				}
				if (R) {
					mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
				}
				a = 0;
				c = 0;
			}

		// sk1 stays active for 1.5 s and sk2 for 1 s, and their counters reset whenever the skill
		// is off.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		// While sk3 runs, speed and jumpHigh are forced to 0 every frame. After 1 s, or 2 s under
		// SS, they are set to the fixed values 10 and 12 rather than restored to their previous
		// ones. The SS ending also pauses the sound started by AudiRoiBat.
		if (sk3) {
			demSkil3 += Time.deltaTime;
			speed = 0;
			jumpHigh = 0;
			if (!SS) {
				if (demSkil3 > 1) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else {
				if (demSkil3 > 2) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
					GetComponent<NetworkView> ().RPC ("AudiRoiTat",RPCMode.AllBuffered);
				}	
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 cancels hoi and drains 1.5 health per second for hu1 seconds, then clears the hurt
		// and knockdown flags. hurt2 does the same at 2.5 per second for hu2.
		if (hurt1) {
			hoi = false;
			mau -=1.5f*Time.deltaTime;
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
			mau -=2.5f*Time.deltaTime;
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
	private void Mauu (){
		
		// Scales the bar's x by the health fraction, so mau 30 of MauMax 100 gives 0.3. Any health
		// at or below zero shows an empty bar.
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
			
		} else {
			MMa.transform.localScale = new Vector3 ( 0, 1, 1);
			
		}
	}
	[RPC]
	void Aniim (bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp,bool su) {
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed",sp);
		myanim.SetBool ("SS", su);
	}
	/// <summary>
	/// Ignored during sk2. It faces left through a negative x scale, which the spawn coroutines
	/// read to mirror projectiles, and it counts the press toward a dash only while able to act.
	/// </summary>
	public void Left() {
		if (!sk2) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (!hurt && !die && !chet) {
				c ++;
			}
		}
	}
	public void Right() {
		if (!sk2) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (!hurt && !die && !chet) {
				c ++;
			}
		}
	}
	/// <summary>
	/// Releasing direction stops horizontal motion but keeps vertical velocity.
	/// </summary>
	public void Thooi () {
		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil () {
		hoi = true;
	}

	public void ThoiHoi () {
		hoi = false;


	}

	/// <summary>
	/// A grounded jump leaves ground true for the rest of this call, so the second branch cannot
	/// also fire. In the air, one extra jump is allowed until ground is touched again.
	/// </summary>
	public void JuMp () {
		if (chet) return;
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if(!ground&&!doubleJump){
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}


	}
	/// <summary>
	/// Without SS the attack stops the character. With SS it slides forward at a quarter of speed
	/// in the facing direction.
	/// </summary>
	public void ATTACKK () {
		if (chet) return;
		att = true;

		if (!SS) {
			mybody.velocity = new Vector2 (0, mybody.velocity.y);

		} else {
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
			}
		}

	}
	/// <summary>
	/// Needs ground and no hurt, death, hoi or other active skill. It restarts the t1 timer.
	/// </summary>
	public void Skill1 () {
		if (!hurt&&!chet&&!sk3&&!sk2&&!hoi&&ground) {
			t1 = 0;
			sk1=true;
		}
	}
	public void Skill2 () {
		
		if (!hurt&&!chet&&!sk3&&!sk1&&!hoi&&ground) {
			t2 = 0;
			sk2=true;
			// Only the non-SS form of this skill spawns the satV projectile, buffered so late
			// joiners also receive it.
			if (!SS) {
				GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);
			}
			
		}
	}
	[RPC]
	void SK2K () {
		StartCoroutine (SKK2 ());
	}
	/// <summary>
	/// Spawns 0.2 s after the RPC at cau and flips the copy's x scale when the character faces
	/// left.
	/// </summary>
	IEnumerator SKK2 () {
		
		yield return new WaitForSeconds (0.2f);
		GameObject BanC = (GameObject) Instantiate (satV, cau.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC.transform.localScale.x;
			e = -e;
			BanC.transform.localScale = new Vector3 (e, BanC.transform.localScale.y, 1);
		}
		

	}

	/// <summary>
	/// The normal form needs no SS and no other active state. Under SS the second branch only needs
	/// ground and life, so it skips the hurt, hoi and skill checks.
	/// </summary>
	public void Skill3 () {
		if (!hurt &&!chet&&!sk1&&!sk2&&!hoi&&!SS&&ground) {
			t3 = 0;
			sk3=true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
		}
		if (SS&&ground&&!chet) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3KK", RPCMode.AllBuffered);
		}

	}
	[RPC]
	void SK3K() {
		StartCoroutine(SKK3());
	}
	IEnumerator SKK3 (){

		yield return new WaitForSeconds (0.2f);
		GameObject BanC = (GameObject) Instantiate (satDa, dat.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC.transform.localScale.x;
			e = -e;
			BanC.transform.localScale = new Vector3 (e, BanC.transform.localScale.y, 1);
		}


	}
	[RPC]
	void SK3KK() {
		StartCoroutine(SKK3K());
	}
	/// <summary>
	/// Starts the ce sound on all peers, then spawns six pu copies at ban, 0.2 s apart, each
	/// mirrored if facing left at that moment.
	/// </summary>
	IEnumerator SKK3K () {

		yield return new WaitForSeconds (0.2f);
		GetComponent<NetworkView> ().RPC ("AudiRoiBat",RPCMode.AllBuffered);
		GameObject BanC = (GameObject) Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC.transform.localScale.x;
			e = -e;
			BanC.transform.localScale = new Vector3 (e, BanC.transform.localScale.y, 1);
		}


		yield return new WaitForSeconds (0.2f);
		GameObject BanC1 = (GameObject) Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC1.transform.localScale.x;
			e = -e;
			BanC1.transform.localScale = new Vector3 (e, BanC1.transform.localScale.y, 1);
		}


		yield return new WaitForSeconds (0.2f);
		GameObject BanC2 = (GameObject) Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC2.transform.localScale.x;
			e = -e;
			BanC2.transform.localScale = new Vector3 (e, BanC2.transform.localScale.y, 1);
		}


		yield return new WaitForSeconds (0.2f);
		GameObject BanC3 = (GameObject) Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC3.transform.localScale.x;
			e = -e;
			BanC3.transform.localScale = new Vector3 (e, BanC3.transform.localScale.y, 1);
		}



		yield return new WaitForSeconds (0.2f);
		GameObject BanC4 = (GameObject) Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC4.transform.localScale.x;
			e = -e;
			BanC4.transform.localScale = new Vector3 (e, BanC4.transform.localScale.y, 1);
		}


		yield return new WaitForSeconds (0.2f);
		GameObject BanC5 = (GameObject) Instantiate (pu, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) {
			float e = BanC5.transform.localScale.x;
			e = -e;
			BanC5.transform.localScale = new Vector3 (e, BanC5.transform.localScale.y, 1);
		}


	}
	[RPC]
	void AudiRoiBat () {
		ce.GetComponent<AudioSource>().Play();
	}
	[RPC]
	void AudiRoiTat () {
		// Pauses, rather than stops, the ce sound played by AudiRoiBat.
		ce.GetComponent<AudioSource>().Pause();

	}
	[RPC]
	void AudiDau () {

		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// "danh" and "da" hits set hurt1. Random.Range(1, 9) returns 1 to 8, so one hit in eight also
	/// knocks down and launches away from the source. Otherwise the character is pushed back at
	/// half speed with no vertical velocity. Only "danh" plays the hit sound, locally.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int da = Random.Range (1, 9);
			if (da == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "da") {

			hurt = true;
			hurt1 = true;
			int da = Random.Range (1, 9);

			if (da == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// "cau" applies the stronger hurt2 drain with a half-speed push. "box" sets hurt2 and
		// knockdown without changing velocity.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always knock down and launch away; they differ only in which drain they
		// apply.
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
			}		}
	}
	/// <summary>
	/// These tags reapply their effects on every physics step while overlapping. "len" sets upward
	/// velocity to twice jumpHigh each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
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
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
	}
	/// <summary>
	/// dinh is true only while touching a wall in the air. Any other stay contact clears it, as
	/// does leaving a wall.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && !ground ) {
			dinh = true;
		} else { 
			dinh = false;
		}
	}
	void OnCollisionExit2D (Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
