/*
 * Runs a networked fighter character. Input methods set direction, jump, attack and skill flags
 * and change velocity. Update clamps position, advances timers that clear those flags, applies the
 * dash and drains health while a hurt flag is set. Trigger callbacks set hurt and die flags and
 * knockback from tagged colliders. Each frame every instance sends the health-bar RPC, and the
 * owning instance sends animator flags to all peers. Start must run first, since it caches the
 * Rigidbody2D, the Animator and the health bar object.
 */
using UnityEngine;

public class BorutoHo : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;
	public bool ground;
	public bool doubleJump;
	/// <summary>
	/// Ground is detected by a circle of radius 0.1 around this point, tested against the layers in
	/// las.
	/// </summary>
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Set to zero when the matching skill starts, then counted up in Update.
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
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	
	/// <summary>
	/// Full health; the bar's x scale is mau/MauMax, so mau 50 of 100 draws a half-width bar.
	/// </summary>
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	private GameObject plaa;
	public GameObject MMa;
	
	
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();	
		MMa = GameObject.FindGameObjectWithTag ("Mau");
		}
	
	// Update is called once per frame
	void Update () {
		// Keeps the character inside x range -8.4 to 8.4 whatever physics does.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,-8.4f,8.4f),
		                                 transform.position.y,
		                                 transform.position.z);
		
		// The t timers start only once an object tagged "ene" exists; until then the search
		// repeats every frame.
		if (plaa == null) {
						plaa = GameObject.FindGameObjectWithTag ("ene");
				} else {
			t1 += Time.deltaTime;
				t2 += Time.deltaTime;
				t3 += Time.deltaTime;
		}
		
		if (hoi) {
			// This adds to the base rate, so t1 gains 3*dt per frame with an opponent found, or
			// 2*dt without one.
			t1 += 2 * Time.deltaTime;
				t2 += 2 * Time.deltaTime;
				t3 += 2 * Time.deltaTime;
		}
		

		if (mau <= 0) {
			// No shown code sets chet back to false.
			chet = true;
						}
		
		// Every instance sends the health-bar RPC to all peers every frame.
		GetComponent<NetworkView> ().RPC ("Mauu", RPCMode.All);
		// Only the owner sends animation state, so remote copies mirror the owner rather than
		// their own flags.
		if (GetComponent<NetworkView> ().isMine) {
						GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
				}
		// The RPC above ran first, so the animator receives the previous frame's ground value.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		
		// Horizontal input is ignored while hurt, pinned to a wall, or knocked down.
		if (!hurt &&!dinh && !die) {
			if(L)
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			
			if(R)
				mybody.velocity = new Vector2(speed, mybody.velocity.y);

				}
		if (ground)
			doubleJump = false;
		
		if(att)
		{
			// att stays true for just over MaxAttTimer seconds.
			attTimer += Time.deltaTime;
			
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		
		//nhanh bus
		
		
		if (tapCount == 1) {
						// Dash: the first tap opens a 0.5 s window, and a second tap inside it
						// reaches the next branch.
						tapTimer += Time.deltaTime;
						if (tapTimer > tapWindow) {
								tapCount = 0;
								tapTimer = 0;	
						}
				} else if (tapCount >= 2) {
						// For one frame the speed is 15 times normal, e.g. 10 becomes 150 in the
						// held direction.
						if (L)
								mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
						
						if (R)
								mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
						tapTimer = 0;
						tapCount = 0;
				}		
	
		
		
		if (sk1) {
			// For the skill's length, movement and jumping are zero. Afterwards they are set to 10
			// and 12, replacing inspector values. The lengths are 0.1 s, 1 s and 3 s.
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			
			if (demSkil1 > 0.1f) {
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
		//Hurt
		if (hurt1) {
			// Each frame this cancels hoi and drains 1.5 health per second for hu1 seconds; hu1 =
			// 2 costs 3 health.
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			
			if(ht1 > hu1){
				// Ending the hurt state also clears die.
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
			}
		if (hurt2) {
			hoi = false;
			// Drains faster, at 2.5 per second, for hu2 seconds.
			mau -= 2.5f * Time.deltaTime;
			ht2 += Time.deltaTime;
			
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
					}
		}
	}
	
	
	[RPC]
	void Mauu()
	{
		// The bar's scale stays at 0 once health is zero or below, never negative.
		if (mau > 0) {
									MMa.transform.localScale = new Vector3(mau/MauMax,1,1);
								} else {
									MMa.transform.localScale = new Vector3(0,1,1);
								}
	}
	
	[RPC]
	void Aniim(bool gr , bool at , bool s1s , bool s2s , bool s3s , bool hurtt, bool diee , bool hhoh , bool chett , float sp)
	{
		// These strings must match the Animator controller's parameter names.
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		
		myanim.SetBool ("hurt" , hurtt);
		myanim.SetBool ("die" , diee);
		myanim.SetBool ("hoi" , hhoh);
		myanim.SetBool ("chet" , chett);
		
		myanim.SetFloat ("speed", sp);
	}
	
	public void Left(){
		// Facing is changed by flipping the scale sign. L stays true until Thooi is called.
		if(!sk2 && !sk3){
		
		transform.localScale = new Vector3 (-3, 3, 1);
		L=true;
		// Taps count toward a dash only while not hurt, down or dead.
		if(!hurt && !die && !chet){
		tapCount++;}
		}
	}
	public void Right(){
		if(!sk2 && !sk3){
		
		transform.localScale = new Vector3 (3, 3, 1);
		R = true;
		
		if(!hurt && !die && !chet){
			tapCount++;}
		
	}
	}
	public void Thooi(){
		// Clears both directions and stops horizontal motion.
		R = false;
		L = false;
		
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	
	public void JuMp(){
			// Uses ground from the last Update. In the air one extra jump is allowed, and Update
			// resets doubleJump on landing.
			if (ground)
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);

			if (!ground && !doubleJump) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
						}
		}
	
	
	public void ATTACKK(){
		
		att = true;
		
		// The sign of the scale gives facing, so the attack lunges a quarter of speed forward.
		if(transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
							}
		else{
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
			}
		
	
	}
		public void Skill1(){
		// A skill starts only when grounded, not hurt, not in hoi, and with no other skill active.
		if(!hurt && !sk3 && !sk2 && !hoi && ground){
			t1 = 0;
			sk1 = true;
				}
	
		}
		
		public void Skill2(){
			if(!hurt && !sk3 && !sk1 && !hoi && ground){
				t2 = 0;
				sk2 = true;
					}
		}

		public void Skill3(){
			if(!hurt && !sk1 && !sk2 && !hoi && ground){
				t3 = 0;
				sk3 = true;
					}
		}
	
	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();
	}
	
	//va cham
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			// Plays the hit sound on all connected peers.
			GetComponent<NetworkView>().RPC("AudiDau",RPCMode.All);
						hurt = true;
						hurt1 = true;
			// The integer range excludes 9, giving 1 to 8, so a 1 in 8 chance of a launch
			// knockdown. Otherwise the character is pushed at half speed.
			int die1 = Random.Range (1, 9);
			
						if (die1 == 1) {
								die = true;
								// Knockback points away from the hitting object by comparing x
								// positions.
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
			int die1 = Random.Range (1, 9);
			
						if (die1 == 1) {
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
	
	
		// Knocks down with no knockback velocity.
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
	
	void OnTriggerStay2D(Collider2D col){
		// Stay callbacks repeat on every physics step while overlapping, so these reset velocity
		// and flags each step.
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
						// Launches straight up at twice the jump height.
						mybody.velocity = new Vector2(0,jumpHigh * 2);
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
		void OnCollisionStay2D (Collision2D col){

		// dinh is true only while touching a wall in the air, and blocks horizontal input.
		if(col.gameObject.tag == "wall" && !ground){
			dinh = true;
		}
		else{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			
			dinh = false;
			
		}
		
	}
	
	int tapCount;
	float tapTimer;
	/// <summary>
	/// Length of the double-tap window in seconds.
	/// </summary>
	float tapWindow = 0.5f;
}
