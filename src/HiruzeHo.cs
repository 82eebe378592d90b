/*
 * Runs one networked fighter. Update clamps its position and reads ground contact. It applies
 * walking, dashes and skill lockouts, and drains health while a hurt flag is set. It also advances
 * the timers t1 to t3, but only once an object tagged "ene" exists. The public input methods only
 * set flags or velocities, and Update consumes them on later frames. Every frame the owner
 * broadcasts animator state through Aniim, and every peer rescales the health bar through Mauu.
 * Skills 1 and 2 start projectile coroutines on all peers through buffered RPCs. Skill 3 fires
 * Attack3 at random while active. Trigger and collision callbacks set the hurt, knockback and wall
 * flags.
 */
using UnityEngine;
using System.Collections;


public class HiruzeHo : MonoBehaviour

{

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public Transform ba;

	public GameObject khoii;
	public GameObject khi;
	public GameObject phi;
	public GameObject danL;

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

	float ht1;
	float ht2;

	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;

	public bool hoi;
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

	public bool dinh;

	GameObject plaa;

	public GameObject MMa;

	int c;
	float a;
	/// <summary>
	/// c counts direction presses toward a dash, a is the time since the first press, and b is the
	/// 0.5 second window for the second press.
	/// </summary>
	float b=0.5F;

	void Start()
	{
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		 mybody = GetComponent<Rigidbody2D> ();
		 myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}

	
	void Update()
	{
		// Keeps x within -8.4 to 8.4 whatever velocity physics applied.
		transform.position = new Vector3 (Mathf.Clamp(transform.position.x, -8.4F, 8.4F), transform.position.y, transform.position.z);

		// Searches each frame until an "ene"-tagged object appears; until then t1, t2 and t3 do
		// not advance.
		if (plaa == null) 
		{
			plaa = GameObject.FindGameObjectWithTag ("ene");
		
		} else 
		{
		
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		
		}

		// Adds to the normal rate, so with an opponent present the timers grow three times faster:
		// a 0.1 s frame adds 0.3.
		if (hoi) 
		{		
		     t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

			if (mau <= 0) 
		{

			chet = true;

		}

		// Sent every frame to all peers, so each copy redraws the bar from its own mau.
		GetComponent<NetworkView>().RPC ("Mauu", RPCMode.All);

		if (GetComponent<NetworkView>().isMine) 
		{

			// Only the owning instance sends animator values; speed is sent as the absolute
			// horizontal velocity, so facing does not affect it.
			GetComponent<NetworkView>().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));

		
		}


		// Grounded when any collider on the las layers lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1F, las);

		// Walking is blocked while hurt, stuck to a wall or knocked down. If both L and R are set,
		// R wins because it is applied last.
		if (hurt == false && dinh == false && die == false) 
		{

		
		if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
							}
		
			if (R) {
				  mybody.velocity = new Vector2 (speed, mybody.velocity.y);
						}

				}
			
	     if (ground)
			 {


				 doubleJump = false;
			 }
	

		if (att) {
						attTimer += Time.deltaTime;
						if (attTimer > MaxAttTimer) {

								attTimer = 0;
								att = false;
			}

				}

		    // One press opens a window of b seconds and resets c when it expires. A second press
		    // inside it makes c 2, and this frame dashes at fifteen times speed, e.g. 10 becomes
		    // 150.
		    if (c == 1) {
			a += Time.deltaTime;
			if (a>b) {

				c = 0;
				a = 0F;

					}

		} else if (c >= 2) {

			if (L) {

				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);

			}

			if (R) {

				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);

			}


			a = 0F;
			c = 0;
				}
		  
			// Freezes movement and jumping for just over one second, then writes back the fixed
			// values 12 and 10, replacing whatever the inspector set.
			if (sk1) 
			{
		
			jumpHigh = 0;
			speed = 0;
			demSkil1 += Time.deltaTime;
			
			if (demSkil1 > 1) 
				{
			
				jumpHigh = 12;
				speed = 10;
				demSkil1 = 0F;
				sk1 = false;
				
				}

			}
			else 
			{
				
				demSkil1 = 0;
				
			}


			if (sk2) 
			{
			
				jumpHigh = 0;
			speed = 0;
			demSkil2 += Time.deltaTime;
			
			if (demSkil2 > 1) 
				{
			
					jumpHigh = 12;
					speed = 10;
					demSkil2 = 0F;
				sk2 = false;
				
				}
				
			}
				else 
			{
				
				demSkil2 = 0F;
				
			}




			// After 0.5 s, each frame has a 1 in 5 chance to fire Attack3 on all peers, since
			// Random.Range with ints excludes 6. The skill ends after 3 s.
			if (sk3) 
			{
				  if (demSkil3 > 0.5F) {
			int f;

			f = Random.Range (1, 6);

			if (f == 3) {
				GetComponent<NetworkView> ().RPC ("Attack3", RPCMode.AllBuffered);
								
						}
						}
							  jumpHigh = 0;
							speed = 0;
							demSkil3 += Time.deltaTime;
			
							if (demSkil3 > 3) 
							{
			
							jumpHigh = 12;
							speed = 10;
							demSkil3 = 0F;
							sk3 = false;
				
							}
				
						}
						else 
						{
				
							demSkil3 = 0F;
				
						}

		// Drains 1.5 health per second until ht1 passes hu1; with hu1 = 2 that is about 3 health.
		// It then clears hurt and die, and it cancels hoi on every frame it runs.
		if (hurt1) 
		{
			hoi = false;
			mau -= 1.5F * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) 
			{
			
				die = false;
				ht1 = 0F;
				hurt = false;
				hurt1 = false;
			}
		}

		// Same as hurt1 but drains 2.5 per second and is timed by hu2.
		if (hurt2) 
		{
			hoi = false;
			mau -= 2.5F * Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) 
			{
			
				die = false;
				ht2 = 0F;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	
		[RPC]
	void Mauu()
	{
// Bar width is the fraction of health left, e.g. 30 of 100 gives 0.3, and drops to 0 at or below
// zero.
if (mau > 0) 
		{
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else 
		{
			    MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

		[RPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
	{
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die",  diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
	}

    /// <summary>
    /// Ignored during skills 2 and 3. A negative x scale mirrors the sprite, and that sign is what
    /// attacks and projectiles read as facing. A press counts toward a dash only while not hurt,
    /// down or dead.
    /// </summary>
    public void Left()
	{


		if (sk2 == false && sk3 == false) 
		{
		transform.localScale = new Vector3(-3,3,1);
		L = true;
			if (hurt == false && die== false && chet==false) {
				c++;
			
			}
		
		}
	}
	public void Right()

	  
	{
				  
		if (sk2 == false && sk3 == false) 
		{

		transform.localScale = new Vector3 (3, 3, 1);
			R = true;
				  if (hurt == false && die== false && chet==false) {
					  c++;
				
					  }
		}
	}

	/// <summary>
	/// Stops both directions and kills horizontal speed at once, keeping the vertical speed.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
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
	/// On the ground this is a normal jump. In the air it allows one extra jump until Update sees
	/// ground again and clears doubleJump.
	/// </summary>
	public void JuMp()
	{

		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

		}
		if(ground==false)
		{
			if(doubleJump==false)
			{

				

			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;

			}
		}
		
	}

	/// <summary>
	/// Lunges at a quarter of speed in the direction the x scale points.
	/// </summary>
	public void ATTACKK()
	{
	
		att = true;

		if (transform.localScale.x > 0) {

						mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
				} else 
		{
			      mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
				}
		}

/// <summary>
/// Refused while hurt, healing or in another skill. The RPC is buffered so the projectile coroutine
/// runs on every peer.
/// </summary>
public void Skill1()
{


	if (hurt == false && sk3 == false && sk2 == false && hoi == false) 
	{
		t1 = 0;
		sk1 = true;
		GetComponent<NetworkView>().RPC ("SK1K", RPCMode.AllBuffered);
		}
}


[RPC]
	void SK1K()
{
		StartCoroutine (SKK1 ());
}

		/// <summary>
		/// Spawns khoii at the body, then four phi at ba spaced 0.2 s apart, over 0.8 s in all.
		/// Each phi is mirrored when facing left.
		/// </summary>
		IEnumerator SKK1()
		{
		Instantiate (khoii, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2F);

			 GameObject BanC = 
			(GameObject) Instantiate(phi, ba.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) 
		{
			float ao;
			ao = BanC.transform.localScale.x;
			ao = -ao;
			BanC.transform.localScale = new Vector3(ao, BanC.transform.localScale.y, 1);
		}

		yield return new WaitForSeconds(0.2F);

		GameObject BanC1 = 
			(GameObject) Instantiate(phi, ba.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) 
		{
			float ao;
			ao = BanC1.transform.localScale.x;
			ao = -ao;
			BanC1.transform.localScale = new Vector3(ao, BanC1.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2F);
		GameObject BanC2 = 
			(GameObject) Instantiate(phi, ba.transform.position, Quaternion.identity);

		if (transform.localScale.x < 0) 
		{
			float ao;
			ao = BanC2.transform.localScale.x;
			ao = -ao;
			BanC2.transform.localScale = new Vector3(ao, BanC2.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.2F);
		GameObject BanC3 = 
			(GameObject) Instantiate(phi, ba.transform.position, Quaternion.identity);


		if (transform.localScale.x < 0) 
		{
			float ao;
			ao = BanC3.transform.localScale.x;
			ao = -ao;
			BanC3.transform.localScale = new Vector3(ao, BanC3.transform.localScale.y, 1);
		}
	}

	   public void Skill2()
		{

	  if (hurt == false && sk3 == false && sk1 == false && hoi == false) 
		{
		t2 = 0;
		sk2 = true;
		
			GetComponent<NetworkView>().RPC ("SK2K", RPCMode.AllBuffered);
	}
}

		[RPC]
	void SK2K()
{
		StartCoroutine (SKK2 ());
}

	/// <summary>
	/// Spawns khoii, then one khi at ce 0.2 s later, mirrored like skill 1.
	/// </summary>
	IEnumerator SKK2()
	{
		Instantiate (khoii, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2F);
		GameObject BanC = 
			(GameObject) Instantiate(khi, ce.transform.position, Quaternion.identity);
		
		if (transform.localScale.x < 0) 
		{
			float ao;
			ao = BanC.transform.localScale.x;
			ao = -ao;
			BanC.transform.localScale = new Vector3(ao, BanC.transform.localScale.y, 1);
		}
	}

	/// <summary>
	/// Sets only the local flag; its projectiles come from Attack3 calls made in Update.
	/// </summary>
	public void Skill3()
	{
		
		 if (hurt == false && sk1 == false && sk2 == false && hoi == false) 
		{
		
		
		t3 = 0;
		sk3 = true;

	}
	}
	

	 [RPC] 
	void Attack3()
	{

		
		
		GameObject BanC = 
			(GameObject) Instantiate(danL, ba.transform.position, Quaternion.identity);
		
		if (transform.localScale.x < 0) 
		{
			float ao;
			ao = BanC.transform.localScale.x;
			ao = -ao;
			BanC.transform.localScale = new Vector3(ao, BanC.transform.localScale.y, 1);
		}
	}


		[RPC]
void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();

	}

	/// <summary>
	/// "danh" and "da" start the slow drain. With a 1 in 8 chance the hit knocks the fighter down
	/// and launches it away from the source at (speed, jumpHigh). Otherwise it pushes at half speed
	/// with no vertical speed. Only "danh" plays the sound on all peers.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") 
		{
			AudiDau ();
			hurt = true;
			hurt1 = true;

			int f;
			
			f = Random.Range (1, 9);
			
			if (f == 1) 
			{
				die = true;
			if (transform.position.x > col.transform.position.x) 
			{
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else 
				{
		
					mybody.velocity = new Vector2 (-speed, jumpHigh);
						}
					}
				else if (transform.position.x > col.transform.position.x) 
				{
					
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else 
				{
					
					mybody.velocity = new Vector2 (-speed / 2 , 0);
				}
		
		}

		if (col.tag == "da") 
		{

			hurt = true;
			hurt1 = true;
			
			int s;
			
			s = Random.Range (1, 9);
			
			if (s == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
			else if (transform.position.x > col.transform.position.x) 
			{
				
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else 
			{
				
				mybody.velocity = new Vector2 (-speed / 2 , 0);
			}
			
		}

		// "cau" starts the faster drain with a half-speed push away and no knockdown.
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;

			if (transform.position.x > col.transform.position.x) 
			{

				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {

				mybody.velocity = new Vector2 (-speed / 2 , 0);
			}
			
		}

		// "box" knocks down and starts the fast drain without changing velocity.
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
				die = true;
		}

		if(col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;

			if (transform.position.x > col.transform.position.x) 
			{

				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {

				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) 
			{
				
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}

		}
	}

	/// <summary>
	/// Runs every physics step while overlapping, so these flags are set again as soon as Update
	/// clears them. "len" relaunches upward at twice jumpHigh each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag == "box")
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
			mybody.velocity = new Vector2(0, jumpHigh*2);
		}

		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			
			if (transform.position.x > col.transform.position.x) 
			{
				
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				
				mybody.velocity = new Vector2 (-speed / 2 , 0);
			}
			
		}

			}

	/// <summary>
	/// Sticking to a wall in the air sets dinh, which blocks walking. Any other touching collider
	/// reaches the else branch and clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		
		if (col.gameObject.tag == "wall" && ground == false) 
		{
			dinh = true;
		}
		else {
			dinh = false;
		}

	}

	/// <summary>
	/// Leaving a wall always clears the stuck flag, even if still airborne.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
		
		if (col.gameObject.tag == "wall") 
		{
			dinh = false;
		}
		
	}

}
