/*
 * Runs one networked fighter. Touch methods set movement, jump, attack and skill flags, and Update
 * turns those flags into velocity, timed skill locks, cooldown growth, hurt recovery and health
 * drain. Each skill zeroes its timer t1–t3 and sends a buffered RPC, so every peer runs the same
 * coroutine and spawns the projectiles locally. Trigger and collision callbacks set hurt,
 * knockdown and wall flags from the other object's tag, with knockback away from it. Each frame
 * the owner broadcasts animator parameters through Aniim, and every instance broadcasts Mauu to
 * resize the health bar MMa.
 */
using UnityEngine;
using System.Collections;

public class KonanJo : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags set by Left/Right and cleared only by Thooi; Update applies speed along
	/// them each frame.
	/// </summary>
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public Transform dat;
	public Transform c0;
	public Transform c1;
	public Transform c2;
	public Transform c3;
	public GameObject dan;
	public GameObject cuon;
	public GameObject lox;
	/// <summary>
	/// sk1..sk3 mark a skill in progress; Update freezes speed and jumpHigh while one is set and
	/// clears it after that skill's duration.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// t1..t3 grow in Update and are set to zero when the matching skill starts.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt blocks movement and skills; hurt1 and hurt2 choose a light (1.5/s) or heavy (2.5/s)
	/// health drain lasting hu1 or hu2 seconds.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	/// <summary>
	/// die marks a knockdown and is cleared when a hurt timer runs out; chet is set once mau
	/// reaches zero, and nothing in this class clears it.
	/// </summary>
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	/// <summary>
	/// True while touching a wall in the air; Update ignores held movement while it is set.
	/// </summary>
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;


	/// <summary>
	/// Double-tap dash state: a second Left/Right tap within tapWindow seconds triggers a dash in
	/// Update.
	/// </summary>
	int tapCount = 0;
	float tapTimer = 0;
	float tapWindow = 0.5f;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		// The health bar is the first object tagged "Mau1"; Mauu scales it on every peer.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	// Update is called once per frame
	void Update () {

		// Keeps the fighter between x = -8.4 and 8.4 every frame, whatever physics did.
		this.transform.position = new Vector3 (Mathf.Clamp (this.transform.position.x, -8.4f, 8.4f), this.transform.position.y, this.transform.position.z);

		// Cooldowns grow from the first frame.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// Charging adds twice deltaTime on top of the base rate, so 1 s of hoi adds 3 s to each
		// timer.
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

		if (mau <= 0) {
			chet = true;
		}

		// Every instance, owner or not, asks all peers to resize the health bar from its own mau
		// each frame.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);


		// Only the owner sends animator state, so remote copies follow the owner's flags and
		// speed. The ground value sent here is from the previous frame, because the overlap test
		// runs after.
		if(GetComponent<NetworkView> ().isMine == true){
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
		// Grounded when any collider on layers las lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// Held input replaces horizontal velocity only while not hurt, not knocked down and not
		// pinned to a wall, so knockback set by the trigger handlers is not overwritten.
		if (hurt == false && dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}


		if (ground == true) {
			doubleJump = false;
		}

		// att stays true for MaxAttTimer seconds after ATTACKK, then clears.
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// A first tap opens a tapWindow-second window, and the count resets if no second tap
		// arrives. Example: taps 0.3 s apart dash, taps 0.6 s apart do not.
		if (tapCount == 1) {
			tapTimer += Time.deltaTime;
			if (tapTimer > tapWindow) {
				tapCount = 0;
				tapTimer = 0;
			}
		} else if (tapCount >= 2) {
			// On the second tap, the held direction gets 15 times speed for this frame (150
			// units/s at speed 10), then the counter resets.
			if (L == true) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			
			if (R == true) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			tapTimer = 0;
			tapCount = 0;
		}

		// While a skill runs, speed and jumpHigh are zero, which also cancels held movement,
		// dashes, jumps and knockback that use them; after 1.5 s they are set to 10 and 12.
		if (sk1 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}


		// Skill 2 holds the fighter for 0.7 s, then sets the same 10 and 12.
		if (sk2 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 0.7f) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}

		// Skill 3 holds for 1.5 s, then launches the fighter straight up at 30 units/s.
		if (sk3 == true) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1.5f) {
				speed = 10;
				jumpHigh = 12;
				mybody.velocity = new Vector2 (0, 30);
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// Light hurt cancels charging and drains 1.5 health per second until ht1 exceeds hu1; with
		// hu1 = 2 that costs about 3 health. Ending it also clears the knockdown flag.
		if (hurt1 == true) {
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die =false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}


		// Heavy hurt drains 2.5 per second for hu2 seconds (hu2 = 1 costs about 2.5 health). If
		// both states are set, both drains apply in the same frame.
		if (hurt2 == true) {
			hoi = false;
			mau -= 2.5f * Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die =false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}



	
	}

	/// <summary>
	/// Scales the bar's x to the health fraction, e.g. mau 30 of MauMax 100 gives 0.3; zero or
	/// negative health gives an empty bar.
	/// </summary>
	[RPC]
	void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	/// <summary>
	/// Copies the sender's state flags and absolute horizontal speed into the Animator parameters
	/// on every peer.
	/// </summary>
	[RPC]
	void Aniim(bool gr,bool at,bool s1s, bool s2s,bool s3s,bool hurtt,bool diee , bool hhoh , bool chett, float sp){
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


	/// <summary>
	/// Ignored during skills 2 and 3. Flips the sprite by setting x scale to -3; attacks and
	/// projectiles read the sign of this scale as facing. A tap counts toward the dash only when
	/// not hurt, knocked down or dead.
	/// </summary>
	public void Left(){
		
		if (sk2 == false && sk3 == false) {
			
			this.transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				tapCount++;
			}
		}

	}

	/// <summary>
	/// Mirror of Left, using x scale 3.
	/// </summary>
	public void Right(){

		if (sk2 == false && sk3 == false) {
			
			this.transform.localScale = new Vector3 (3, 3, 1);

			R = true;

			
			if (hurt == false && die == false && chet == false) {
				tapCount++;
			}
		}
	
	}

	/// <summary>
	/// Releases both directions and stops horizontal motion at once, keeping vertical velocity.
	/// </summary>
	public void Thooi(){

		R = false;
		L = false;
	
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	/// <summary>
	/// hoi speeds up cooldowns in Update; it blocks skills, and any hurt state clears it.
	/// </summary>
	public void HoiSkil(){
		hoi = true;
	}

	public void ThoiHoi(){
	
		hoi = false;

	}

	/// <summary>
	/// On the ground the first branch jumps, and the second is skipped because ground is still
	/// true. In the air, one extra jump is allowed until Update sees ground again; during a skill,
	/// jumpHigh is zero, so a jump only stops vertical motion.
	/// </summary>
	public void JuMp(){

		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	
	}

	/// <summary>
	/// Starts the timed attack flag and lunges at a quarter of speed in the facing direction, e.g.
	/// 2.5 units/s at speed 10; there is no hurt or skill check.
	/// </summary>
	public void ATTACKK(){
		
			att = true;
			
			if (this.transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
			}


	}

	/// <summary>
	/// Requires no hurt state, no other skill and no charging; it does not compare t1 with max1.
	/// The buffered RPC runs SK1K on every peer, including ones that connect later.
	/// </summary>
	public void Skill1(){

		if (hurt == false && sk3 == false && sk2 == false && hoi == false) {
			t1 = 0;
			sk1 = true;
			GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.AllBuffered);		
		}

	}

	[RPC]
	void SK1K(){
		StartCoroutine (SKK1 ());
	}
	/// <summary>
	/// After 0.3 s, fires five volleys 0.2 s apart, each with one dan at c0..c3: up to 20
	/// projectiles over 1.1 s, within the 1.5 s sk1 lock. Each spawn rechecks hurt, die and chet,
	/// so a hit stops the remaining shots. When the fighter faces left, each projectile's x scale
	/// is negated.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.3f);

		if (hurt == false && die == false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c0.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
			
			}
		}

		if (hurt == false && die == false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c1.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die == false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c2.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c3.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		// Second volley; the remaining volleys repeat the same pattern.
		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c0.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c1.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c2.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c3.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c0.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c1.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c2.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c3.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c0.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c1.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c2.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c3.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c0.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c1.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
			
			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c2.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c3.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
			
			}
		}

		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c0.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c1.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c2.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

			}
		}

		if (hurt == false && die==false && chet == false) {
			GameObject BanC;
			BanC = (GameObject)Instantiate (dan, c3.transform.position, Quaternion.identity);
			if (this.transform.localScale.x < 0) {
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
			}
		}


	}



	/// <summary>
	/// Same gates as Skill1 with its own timer t2; the 0.7 s sk2 lock outlasts the 0.3 s spawn
	/// delay.
	/// </summary>
	public void Skill2(){
		if (hurt == false && sk3 == false && sk1 == false && hoi == false) {
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);		
		}
	}

	[RPC]
	void SK2K(){
		StartCoroutine (SKK2 ());
	}
	/// <summary>
	/// After 0.3 s, spawns one cuon at dat, mirrored when facing left; unlike skill 1, it does not
	/// check the hurt state.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC;
		BanC = (GameObject)Instantiate (cuon, dat.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

		}

	}



	/// <summary>
	/// Same gates with timer t3; the lox appears 0.3 s in, and the upward launch comes at 1.5 s.
	/// </summary>
	public void Skill3(){
		if (hurt == false && sk1 == false && sk2 == false && hoi == false) {
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);	
		}
	}
	[RPC]
	void SK3K(){

		StartCoroutine (SKK3 ());
	}
	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.3f);
		GameObject BanC;
		BanC = (GameObject)Instantiate (lox, ban.transform.position, Quaternion.identity);
		if (this.transform.localScale.x < 0) {
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);

		}
	}

	/// <summary>
	/// Reacts once per entry, by the other collider's tag. Knockback always points away from the
	/// other object's x: full speed and jumpHigh for knockdowns, half speed with zero vertical
	/// speed otherwise, e.g. (10,12) versus (5,0) at speed 10. A fighter hit mid-skill is not
	/// pushed, since both values are zero then.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){

		
		// "danh" also plays the hit sound on all peers. Random.Range(1,9) returns 1..8, so one
		// such hit in eight knocks down.
		if (col.tag == "danh") {
			AudiDau();
			hurt = true;
			hurt1 = true;
			int e = Random.Range(1,9);
			if (e == 1) {
				die = true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}else if (this.transform.position.x > col.transform.position.x) {
				
				mybody.velocity = new Vector2 (speed / 2, 0);
				
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		
		// "da" behaves like "danh" without the sound.
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
				int e = Random.Range(1,9);
			if (e == 1) {
				die =true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}else if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);

			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		
		
		// "cau" gives the heavy drain and a half-speed push, with no knockdown.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);				
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		// "box" knocks down with the heavy drain but sets no velocity.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// "bay" and "kik" always knock down and launch; they differ only in light versus heavy
		// drain.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Runs on every physics step of an overlap, so these tags keep re-setting the hurt flags, and
	/// the drain continues for as long as the overlap lasts, even after the hu timer resets.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){

		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}


		// "giu" holds the fighter in light hurt with no push, which also blocks held movement.
		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		// "len" keeps lifting the fighter at twice jumpHigh, e.g. 24 when jumpHigh is 12.
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);				
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}

	
	}

	/// <summary>
	/// Any ongoing contact sets dinh: true only for a wall while airborne, false for other contacts
	/// or once grounded.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){

		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;		
		}

	}

	/// <summary>
	/// Leaving a wall clears dinh even if no other contact remains to report.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}


	/// <summary>
	/// Plays this object's AudioSource on each peer where the hit lands.
	/// </summary>
	[RPC]
	void AudiDau(){
		
		GetComponent<AudioSource> ().Play ();

	}

}
