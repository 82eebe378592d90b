/*
 * Runs a networked 2D fighter through legacy NetworkView RPCs. Left, Right, JuMp, ATTACKK and
 * Skill1–3 only set flags and velocities; Update turns those flags into timers, dashes, health
 * drain and the boosted SS state. Skill effects and sounds are spawned on every peer by RPCs that
 * start delayed coroutines. Trigger and collision callbacks keyed on tags set the hurt and
 * knockdown flags. Each frame the health bar is rescaled everywhere, and the owner broadcasts its
 * animator state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NaruAJo : MonoBehaviour
{
	private Rigidbody2D mybody;

	private Animator myanim;

	public float speed;
	
	public float jumpHigh;
	
	/// <summary>
	/// Only Thooi clears both flags. If both are set, Update applies R last, so the body moves
	/// right.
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
	
	/// <summary>
	/// SS is the boosted state, entered once hoi has been held for more than 2 seconds. It changes
	/// what Skill1, Skill2 and Skill3 do.
	/// </summary>
	public bool SS;

	public Transform soc;
	public Transform an;
	public Transform an1;
	public Transform ban;

	public GameObject Coc;
	public GameObject Rase;
	public GameObject Rase1;
	public GameObject Rase2;

	public GameObject bom;

	public GameObject khoiB;
	public GameObject khoiT;

	public bool sk1;

	public bool sk2;

	public bool sk3;

	public float demSkil1;

	public float demSkil2;

	public float demSkil3;

	public	float St;

	public float HetS;

	/// <summary>
	/// t1..t3 count seconds since Skill1..Skill3 last fired, and the skill methods reset them to 0.
	/// </summary>
	public float t1;

	public float t2;

	public float t3;

	public float max1;

	public float max2;

	public float max3;

	/// <summary>
	/// hurt1 drains 1.5 health per second for hu1 seconds. hurt2 drains 2.5 per second for hu2
	/// seconds. die is a knockdown flag cleared when a drain ends. chet is set once mau reaches 0,
	/// and nothing in this class clears it.
	/// </summary>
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

	/// <summary>
	/// Set while touching a wall in the air; while it is set, Update stops applying the L/R
	/// steering.
	/// </summary>
	public bool dinh;

	public GameObject MMa;
	
	/// <summary>
	/// c counts Left/Right presses and a times the gap since the first one; b is the 0.5 second
	/// double-tap window.
	/// </summary>
	private int c;
	
	private float a;
	
	private float b =0.5f;



	void Start () 
	{
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent <Rigidbody2D> ();
		myanim = GetComponent <Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	

	void Update () 
	{
		// Keeps x inside [-8.4, 8.4]; for example, an x of 9.1 becomes 8.4.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x , -8.4f , 8.4f), transform.position.y , transform.position.z);
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if( St >2 )
		{
			SS = true;
		}
		if( SS )
		{
			HetS += Time.deltaTime;
			// HetS is zeroed while hoi holds, so SS lasts 10 seconds after hoi stops, and it never
			// ends while a skill is active.
			if( HetS>10 && hoi== false && sk1==false && sk2==false && sk3== false)
			{
				SS = false;
				HetS = 0;
			}
		}
		if( hoi )
		{
			HetS = 0;
			St += Time.deltaTime;
			// Added to the deltaTime above, this makes the cooldowns run at three times real time
			// while hoi holds.
			t1 +=  2*Time.deltaTime;
			t2 +=  2*Time.deltaTime;
			t3 +=  2*Time.deltaTime;
		}
		else
		{
			St = 0;
		}
		if( mau <=0 )
		{
			chet = true;
		}
		// Mauu runs on every instance each frame. Only the owner sends Aniim, so remote copies
		// mirror the owner's animator state. The ground value sent is the one from the previous
		// frame.
		GetComponent <NetworkView> ().RPC ("Mauu" , RPCMode.All);
		if( GetComponent<NetworkView> ().isMine )
		{
			GetComponent <NetworkView> ().RPC ("Aniim" , RPCMode.All, ground , att , sk1 , sk2 , sk3 , hurt , die , hoi , chet  , Mathf.Abs (mybody.velocity.x),SS);
		}
		ground =Physics2D.OverlapCircle (ce.transform.position, .1f, las);
		if( hurt==false && dinh == false && die== false )
		{
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y );
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if( ground )
		{
			doubleJump = false;
		}
		if( att )
		{
			attTimer += Time.deltaTime;
			if( attTimer > MaxAttTimer )
			{
				attTimer = 0;
				att = false;
			}
		}
		// A first press sets c to 1, and c drops back to 0 after 0.5 seconds. A second press
		// inside that window sets one frame of dash velocity; with a speed of 10 that is 150.
		if(c==1)
		{
			a+=Time.deltaTime;
			if(a>b)
			{
				c=0;
				a=0;
			}
			
		}
		else if(c>=2)
		{
			if (L == true) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y );
			}
			if (R == true) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a=0;
			c=0;
		}
		if(sk1)
		{
			demSkil1 +=Time.deltaTime;
			if(demSkil1>1.5f)
			{
				demSkil1=0;
				sk1= false;
			}
		}
		else
		{
			demSkil1=0;
		}
		if(sk2)
		{
			demSkil2 +=Time.deltaTime;
			if(demSkil2>1.5f)
			{
				demSkil2=0;
				sk2=false;
			}
			
		}
		else
		{
			demSkil2=0;
		}
		// Outside SS, this branch freezes movement for 2 seconds. In SS it slows movement to 5 for
		// 10 seconds. Either way it ends by writing fixed values (speed 10, jump 12), replacing
		// any inspector values.
		if(sk3)
		{
			demSkil3 +=Time.deltaTime;
			if( SS == false)
			{
				speed = 0;
				jumpHigh = 0;
				if(demSkil3>2)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3=0;
					sk3=false;
				}
			}
			else 
			{
				speed = 5;
				jumpHigh = 0;
				if( demSkil3>10 )
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3=0;
					sk3=false;
				}
			}
		}
		else
		{
			demSkil3=0;
		}
		if( hurt1 == true )
		{
			hoi = false;
			// With hu1 at 2 seconds, this drains about 3 health before the flags clear.
			mau -= 1.5f*Time.deltaTime;
			ht1+=Time.deltaTime;
			if( ht1 > hu1)
			{
				die = false;
				ht1=0;
				hurt=false;
				hurt1=false;
			}
		}
		if( hurt2 == true )
		{
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2+=Time.deltaTime;
			if( ht2 > hu2)
			{
				die = false;
				ht2=0;
				hurt=false;
				hurt2=false;
			}
		}
	}
	/// <summary>
	/// Sets the bar's x scale to mau/MauMax, so 30 out of 100 gives 0.3; a negative mau is clamped
	/// to 0.
	/// </summary>
	[RPC]
	private void Mauu ()
	{
		if( mau>0 )
		{
			MMa.transform.localScale = new Vector3(mau/MauMax , 1 ,1);
		}
		else
		{
			MMa.transform.localScale = new Vector3(0 , 1 ,1);
		}
	}
	[RPC]
	private  void Aniim (bool gr , bool at , bool s1s , bool s2s, bool s3s , bool hurtt , bool diee , bool hhoh , bool chett, float sp , bool su)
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
		myanim.SetBool ("SS", su);
	}
	
	/// <summary>
	/// Ignored while sk2 runs. It faces left by flipping the x scale, and counts toward a double
	/// tap only while the character is not hurt, knocked down or dead.
	/// </summary>
	public void Left()
	{
		if (sk2 == false) {
						transform.localScale = new Vector3 (-3, 3, 1);
						L = true;
						if (hurt == false && die == false && chet == false) {
								c++;
						}	
				}
	}
	
	public void Right()
	{
		if (sk2 == false) {
						transform.localScale = new Vector3 (3, 3, 1);
						R = true;
						if (hurt == false && die == false && chet == false) {
								c++;
						}
				}
	}


	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);

	}
	public void HoiSkil()
	{
		hoi=true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}
	/// <summary>
	/// On the ground, only the first branch runs. In the air, one extra jump is allowed, until
	/// Update sees ground again and clears doubleJump.
	/// </summary>
	public void JuMp()
	{
		if (ground) 
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		
		if (!ground && !doubleJump) 
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump=true;
		}
	}

	/// <summary>
	/// Lunges at a quarter of speed in the facing direction, which is read from the sign of the x
	/// scale.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// The first branch is the normal grounded cast, which spawns smoke only outside SS. The second
	/// branch fires the bomb only during SS while sk3's boosted state is active.
	/// </summary>
	public void Skill1()
	{
		if( hurt == false  && sk3 == false && sk2 == false && hoi== false && ground)
		{
			t1=0;
			sk1= true;
			if( SS == false)
			{
			GetComponent <NetworkView> ().RPC ("SK1K" , RPCMode.All);
			}
		}
		if( SS && sk3 == true)
		{
			t1=0;
			sk1= true;
			GetComponent <NetworkView> ().RPC ("SK1K1" , RPCMode.All);
		}
	}
	[RPC]
	private void SK1K()
	{
		Instantiate(khoiB , transform.position, Quaternion.identity);
	}
	[RPC]
	private void SK1K1 ()
	{
		StartCoroutine (SKK11());
	}
	/// <summary>
	/// After 0.2 seconds, the bomb is spawned only if the character is not hurt or knocked down.
	/// Facing left mirrors it by negating its x scale.
	/// </summary>
	IEnumerator SKK11()
	{
		yield return new WaitForSeconds (0.2f);
		if (die == false && hurt == false) 
		{
			GameObject BanC = Instantiate (bom, ban.transform.position, Quaternion.identity) as GameObject;
			if (transform.localScale.x < 0) 
			{
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
			} 
		}
	}
	/// <summary>
	/// On the ground, the cast spawns Coc normally, or the two-part Rase1/Rase2 attack in SS.
	/// During SS with sk3 active, it only sets the flags and cooldown.
	/// </summary>
	public void Skill2()
	{
		if( hurt == false  && sk3 == false && sk1 == false && hoi == false && ground)
		{
			t2=0;
			sk2=true;
			if( SS == false)
			{
				GetComponent <NetworkView> ().RPC ("SK2K" , RPCMode.All);
			}
			else
			{
				GetComponent <NetworkView> ().RPC ("SK2K2" , RPCMode.All);
			}
		}
		if( SS && sk3 == true)
		{
			t2=0;
			sk2=true;
		}
	}
	[RPC]
	private void SK2K()
	{
		StartCoroutine (SKK2());
	}
	IEnumerator SKK2()
	{
		Instantiate(khoiT , transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.2f);
		GameObject BanC =Instantiate (Coc, transform.position, Quaternion.identity)as GameObject;
		if (transform.localScale.x < 0) 
		{
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}

	}
	[RPC]
	private void SK2K2()
	{
		StartCoroutine (SKK22());
	}
	IEnumerator SKK22()
	{
		yield return new WaitForSeconds (0.1f);
		// Spawns Rase1 at an, and Rase2 at an1 0.1 seconds later; each keeps its own prefab's z.
		GameObject BanC = Instantiate (Rase1, new Vector3( an.transform.position.x , an.transform.position.y , Rase1.transform.position.z), Quaternion.identity)as GameObject;
		if (transform.localScale.x < 0) 
		{
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds (0.1f);
		GameObject BanC1 = Instantiate (Rase2, new Vector3(an1.transform.position.x , an1.transform.position.y , Rase2.transform.position.z), Quaternion.identity)as GameObject;
		if (transform.localScale.x < 0) 
		{
			float t = BanC1.transform.localScale.x;
			t = -t;
			BanC1.transform.localScale = new Vector3 (t, BanC1.transform.localScale.y, 1);
		}
	}
	//Skill3
	public void Skill3()
	{
		if( hurt == false  && sk1 == false && sk2 == false && hoi== false && SS==false && ground)
		{
			t3=0;
			sk3=true;
			GetComponent <NetworkView> ().RPC ("SK3K" , RPCMode.All);
		}
		if( SS == true && ground )
		{
			t3=0;
			sk3=true;
		}
	}
	[RPC]
	private void SK3K()
	{
		StartCoroutine (SKK3());
	}
	IEnumerator SKK3()
	{
		Instantiate(khoiB , transform.position, Quaternion.identity);
		Instantiate(khoiB , transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.2f);
		GameObject BanC =Instantiate (Rase, soc.transform.position, Quaternion.identity)as GameObject;
		if (transform.localScale.x < 0) 
		{
			float t = BanC.transform.localScale.x;
			t = -t;
			BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1);
		}
		
	}
	[RPC]
	private void AudiDau()
	{
		GetComponent <AudioSource> ().Play ();
	}
	void OnTriggerEnter2D( Collider2D col )
	{
		if( col.tag == "danh" )
		{
			GetComponent <NetworkView> ().RPC ("AudiDau" , RPCMode.All);
			hurt = true;
			hurt1 = true;
			// The integer Range excludes the upper bound, giving 1..8, so one hit in 8 becomes a
			// knockdown that launches the character away from the collider.
			int e = Random.Range(1 , 9);
			
			if ( e == 1 )
			{
				die = true;
				if( transform.position.x > col.transform.position.x )
				{
					mybody.velocity = new Vector2 (speed , jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			}
			else if( transform.position.x > col.transform.position.x )
			{
				mybody.velocity = new Vector2 (speed/2 , 0);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
			
		}
		if( col.tag == "da" )
		{
			hurt = true;
			hurt1 = true;
			int f = Random.Range(1 , 9);
			
			if ( f == 1 )
			{
				die = true;
				if( transform.position.x > col.transform.position.x )
				{
					mybody.velocity = new Vector2 (speed , jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			}
			else if( transform.position.x > col.transform.position.x )
			{
				mybody.velocity = new Vector2 (speed/2 , 0);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
			
		}
		if( col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if( transform.position.x > col.transform.position.x )
			{
				mybody.velocity = new Vector2 (speed/2 , 0);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
		}
		// These tags always knock the character down; bay and kik also launch it at full speed and
		// jump height.
		if( col.tag == "box" )
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if( col.tag == "bay" )
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if( transform.position.x > col.transform.position.x )
			{
				mybody.velocity = new Vector2 (speed , jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}
		if( col.tag == "kik" )
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if( transform.position.x > col.transform.position.x )
			{
				mybody.velocity = new Vector2 (speed , jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}
		
		
	}
	/// <summary>
	/// Stay callbacks repeat every physics step while overlapping, so the hurt flags are set again
	/// after each drain ends, and len keeps pushing upward at twice the jump height.
	/// </summary>
	void OnTriggerStay2D( Collider2D col )
	{
		
		if( col.tag == "box" )
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if( col.tag == "giu" )
		{
			hurt = true;
			hurt1 = true;
		}
		if( col.tag == "len" )
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0 , jumpHigh*2);
		}
		if( col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if( transform.position.x > col.transform.position.x )
			{
				mybody.velocity = new Vector2 (speed/2 , 0);
			}
			else
			{
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
		}
	}
	void OnCollisionStay2D( Collision2D col )
	{
		// Any other collision that stays in contact clears dinh, as does touching a wall while on
		// the ground.
		if( col.gameObject.tag == "wall" && ground == false)
		{
			dinh = true;
		}
		else
		{
			dinh = false;
		}
	}
	void OnCollisionExit2D( Collision2D col )
	{
		if( col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}
}
