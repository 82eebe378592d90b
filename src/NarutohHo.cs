/*
 * Runs a player-controlled networked fighter whose moves come from its public methods. Update
 * clamps the position, advances cooldowns and state timers, applies held movement and a double-tap
 * dash, and drains mau while hurt. Every peer sends the Mauu RPC to scale the MMa bar, and only
 * the owner sends Aniim so that all peers' Animators show its state. The trigger and collision
 * callbacks set hurt, die and dinh by tag.
 */
using UnityEngine;

public class NarutohHo : MonoBehaviour {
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

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public bool SS;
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
	float ht1;
	float ht2;

	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	int c;
	float a;
	float b =0.5f;

	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	void Update () {
		// x is kept within -8.4 to 8.4 world units; y and z are untouched.
		gameObject.transform.position = new Vector3(Mathf.Clamp (gameObject.transform.position.x, -8.4f, 8.4f), gameObject.transform.position.y, gameObject.transform.position.z);
		// Cooldowns start counting only after an object tagged "ene" has been found.
		if(plaa == null){
			plaa = GameObject.FindGameObjectWithTag("ene");
		}
		else{
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		if (St > 2) {
			SS = true;
		}
		
		if (SS) {
			HetS += Time.deltaTime;
			if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false) {
				SS = false;
				HetS = 0;
			}
		}
		// While hoi holds (HoiSkil until ThoiHoi), cooldowns gain twice the frame time extra and
		// St counts up. After 2 seconds SS turns on, and it ends once more than 10 seconds have
		// passed without hoi while no skill is active.
		if (hoi == true) {
			HetS = 0;
			St +=Time.deltaTime;
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			St = 0;
		}
		
		if(mau <=0)
		{
			chet = true;
		}
		// Mauu goes out from every peer each frame, while Aniim is sent only by the owner, so
		// remote copies mirror the owner's flags and horizontal speed.
		GetComponent<NetworkView>().RPC ("Mauu",RPCMode.All);
		if(GetComponent<NetworkView>().isMine)
		{
			GetComponent<NetworkView>().RPC ("Aniim",RPCMode.All,ground , att,  sk1,  sk2,  sk3,hurt , die,hoi,chet,  Mathf.Abs (mybody.velocity.x),SS);
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// A held direction sets horizontal velocity each frame unless hurt, die or dinh holds;
		// dinh blocks it while the fighter is pressed against a wall in the air.
		if (hurt == false&& dinh == false && die == false) {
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
		
		// att stays on for MaxAttTimer seconds after ATTACKK.
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// c counts Left/Right presses. One press opens a b = 0.5 second window, and a second press
		// inside it gives a one-frame burst at 15x speed. With presses at 0.0 s and 0.3 s, c
		// reaches 2 and the dash fires; if the second press comes at 0.6 s, c was already reset.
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
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a=0;
			c=0;
		}


		if (sk1) {
			demSkil1 +=Time.deltaTime;
			if(demSkil1>1.5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}
		// Unlike NarutoHoP, sk2 here leaves speed alone; it lasts 1.5 seconds, or 3 if sk3 is
		// active.
		if (sk2) {
			demSkil2 +=Time.deltaTime;
			if(sk3==false)
			{
				if(demSkil2>1.5f)
				{
					demSkil2 = 0;
					sk2 = false;
				}
			}
			
			else
			{
				if(demSkil2>3f)
				{
					demSkil2 = 0;
					sk2 = false;
				}
			}
		}
		else
		{
			demSkil2 = 0f;
		}

		// Without SS, sk3 freezes speed and jumpHigh for 2 seconds; with SS it allows speed 5 for
		// 10 seconds. Either way it ends with speed 10 and jumpHigh 12.
		if (sk3) {
			demSkil3 +=Time.deltaTime;
			if(SS==false)
			{
				speed=0;
				jumpHigh = 0;
				if(demSkil3>2)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3=0;
					sk3 = false;
				}
			}
			else
			{
				speed = 5;
				jumpHigh = 0;
				if(demSkil3>10)
				{
					speed = 10;
					jumpHigh = 12;
					demSkil3=0;
					sk3 = false;
				}
			}
			
		}
		else
		{
			demSkil3=0;
		}

		// mau drains 1.5 per second under hurt1 and 2.5 under hurt2, until ht1 passes hu1 or ht2
		// passes hu2; with hu1 = 2, a hurt1 hit costs about 3 mau.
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
	void Mauu()
	{
		// The bar's x scale is the health fraction, so mau 30 of MauMax 60 gives 0.5; it is pinned
		// to 0 once mau is not positive.
		if(mau>0)
		{
			MMa.transform.localScale = new Vector3(mau/MauMax,1f,1f);
		}
		else
		{
			MMa.transform.localScale = new Vector3 (0, 1f, 1f);
		}
	}
	[RPC]
	void Aniim(bool gr, bool at, bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh , bool chett , float sp,bool su)
	{
		myanim.SetBool ("ground",gr);
		myanim.SetBool ("att",at);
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

	public void Left()
	{
		// Direction presses are ignored during sk2, and L or R stays true until Thooi clears both.
		if(sk2==false)
		{
			transform.localScale = new Vector3(-3,3,1);
			L = true;
			if(hurt == false && die == false && chet == false)
			{
					c++;
			}

		}

	}
	
	public void Right()
	{if(sk2==false)
	{
		transform.localScale = new Vector3(3,3,1);
		R = true;
		if(hurt == false && die == false && chet == false)
		{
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
		hoi = true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}
	
	public void JuMp()
	{
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// The air jump is available once per airtime; Update clears doubleJump on landing.
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
		
	}
	public void ATTACKK()
	{	
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
		
		}

	public void Skill1()
	{	
		// The start rules match the AI fighter: grounded, not hurt, not in hoi and no conflicting
		// skill. The cooldown is reset here but never checked against max1.
		if (hurt == false && sk2 ==false && hoi == false && ground == true) {
			t1 =0;
			sk1 = true;
		}
	}

	public void Skill2()
	{	
		if (hurt == false && sk1 ==false && hoi == false && ground == true) {
			t2 =0;
			sk2 = true;
		}
	}

	public void Skill3()
	{	
		if (hurt == false && sk1 ==false && sk2 ==false && hoi == false && ground == true) {
			t3 =0;
			sk3 = true;
		}
	}

	[RPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		
		// Only the owner triggers the hit sound, and it plays on all peers through AudiDau.
		if(col.tag == "danh")
		{	 if(GetComponent<NetworkView>().isMine) GetComponent<NetworkView>().RPC ("AudiDau",RPCMode.All);
			hurt = true;
			hurt1 = true;
			// h runs from 1 to 8, so 1 in 8 hits set die with a knockback of speed and jumpHigh
			// away from the collider; the rest push back at speed/2.
			int h = Random.Range(1,9);
			if(h==1)
			{
				die = true;
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
		if(col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int h = Random.Range(1,9);
			if(h==1)
			{
				die = true;
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x >col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
		// Here cau never sets die and only pushes at speed/2.
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		}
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
			if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
	}
	/// <summary>
	/// Overlapping tags reapply their flags every physics step, and len launches straight up at
	/// twice jumpHigh.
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
			mybody.velocity = new Vector2(0,jumpHigh*2);
		}
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if(transform.position.x >col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed/2,0);
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2,0);
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// Any staying collision other than a wall touched while airborne clears dinh, and leaving
		// a wall clears it as well.
		if(col.gameObject.tag == "wall" && ground ==false)
		{
			dinh = true;
		}
		else
		{
			dinh = false;
		}
	}
	
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}
}
