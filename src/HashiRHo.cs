/*
 * A networked 2D fighter controller. Public input methods (Left, Right, JuMp, ATTACKK, Skill1 to
 * Skill3, HoiSkil) only set flags or velocities, and Update turns those flags into movement,
 * timers and state resets each frame. Skill methods check the state flags and then send buffered
 * RPCs to every peer. The RPC coroutines spawn prefabs after 0.2 second delays, mirrored to the
 * facing direction. Trigger and collision callbacks set the hurt flags and knockback, and Update
 * drains mau until each hurt timer expires. Every frame it also refreshes the MMa bar and, on the
 * owning peer, pushes the state flags to the Animator on all peers.
 */
using UnityEngine;
using System.Collections;

public class HashiRHo : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
    /// <summary>
    /// Set by Right and Left and cleared together only by Thooi. While set, Update reapplies
    /// horizontal velocity every frame; if both are set, R wins because it is applied second.
    /// </summary>
    bool R = false;
	bool L = false;
	public bool ground = false;
	public bool doubleJump = false;
	/// <summary>
	/// Centre of the ground probe (radius 0.1 against las) and also the spawn point for the SKK11,
	/// SKK1KK and SKK3 prefabs.
	/// </summary>
	public Transform ce;
	public LayerMask las;
	public bool att = false;
    public float attTimer;
	public float MaxAttTimer;
	/// <summary>
	/// Becomes true once St passes 2 seconds. It switches the skill variants and is cleared by
	/// Update after HetS passes 10 seconds with hoi and all skills off.
	/// </summary>
	public bool SS = false;
	public Transform dat;
	public Transform ban;
	public GameObject Phi;
	public GameObject ConGg;
	public GameObject CayTo;
	public GameObject CayNho;
	public GameObject KhienMat;
	public GameObject Rong;
	public bool sk1 = false;
	public bool sk2 = false;
	public bool sk3 = false;
	public float demSkil1 = 0.0f;
	public float demSkil2 = 0.0f;
	public float demSkil3 = 0.0f;
	public float St =0.0f;
	public float HetS = 0.0f;
	/// <summary>
	/// Reset to 0 when the matching skill starts. They grow by deltaTime once plaa is found, plus
	/// an extra 2x deltaTime while hoi is on.
	/// </summary>
	public float t1 = 0.0f;
	public float t2 = 0.0f;
	public float t3 = 0.0f;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt blocks input movement and skill starts. hurt1 and hurt2 choose a drain of 1.5 or 2.5
	/// mau per second, and each clears after more than hu1 or hu2 seconds.
	/// </summary>
	public bool  hurt = false;
	public bool hurt1 = false;
	public bool hurt2 = false;
	public float hu1;
	public float hu2;
	private float ht1 = 0.0f;
	private float ht2 = 0.0f;
	/// <summary>
	/// die is set by heavy hits and cleared when a hurt timer ends. chet is set once mau reaches 0
	/// and is never cleared here.
	/// </summary>
	public bool die = false;
	public bool chet = false;

	public float MauMax = 0.0f;
	public float mau = 0.0f;
	public bool hoi = false;
	/// <summary>
	/// True while touching a "wall" object in the air; it blocks L/R movement in Update.
	/// </summary>
	public bool dinh = false;

	private GameObject plaa;
	public GameObject MMa;
	
	/// <summary>
	/// c counts accepted Left/Right presses and a times the gap. Two presses within b seconds
	/// trigger the dash in Update.
	/// </summary>
	private int c = 0;
	private float a = 0;
	private float b = 0.5f;


	// Use this for initialization
	void Start()
	{
		// mau starts full. Mauu divides by MauMax to size the MMa bar found below by tag "Mau".
		mau = MauMax;
		t1 = 0.0f;
		t2 = 0.0f;
		t3 = 0.0f;
		
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}


	// Update is called once per frame
	void Update()
	{
		

		// Keeps x within [-8.4, 8.4]; for example, x = 9.0 becomes 8.4. Velocity is left
		// unchanged.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);


		// The "ene" lookup is retried every frame until it succeeds, and the skill timers only
		// advance after that.
		if(plaa == null)
		{
			plaa = GameObject.FindGameObjectWithTag ("ene");
		}
		else
		{
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		
		// St grows only while hoi is held and is zeroed otherwise. hoi must therefore be held
		// continuously for more than 2 seconds to enter SS.
		if(St > 2.0f)
		{
			SS = true;
		}
		if(SS) 
		{
			HetS +=Time.deltaTime;
			// SS lasts at least 10 seconds and ends only on a frame with hoi and every skill off.
			// Holding hoi resets HetS.
			if(HetS > 10.0f && hoi == false && sk1 == false && sk2 == false && sk3 == false)
			{
				SS = false;
				HetS = 0.0f;
			}
		}
		if(hoi == true)
		{
			HetS = 0.0f;
			St += Time.deltaTime;
			// Combined with the normal increment, the timers run at 3x speed while hoi is held
			// (once plaa exists).
			t1 += 2.0f*Time.deltaTime;
			t2 += 2.0f*Time.deltaTime;
			t3 += 2.0f*Time.deltaTime;
		}
		else
		{
			St = 0.0f;
		}


		if (mau <=0)
		{
			chet = true;
		}
		
		// Every instance sends Mauu. Only the owner sends Aniim, so remote copies show the owner's
		// state. The ground value sent here is from the previous frame, because it is recomputed
		// below.
		GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
		if (GetComponent<NetworkView>().isMine) {
			GetComponent<NetworkView>().RPC ("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS);
		}

		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		
		// Horizontal speed is forced every frame while a direction is held, which overrides
		// knockback unless hurt, dinh or die is set.
		if (hurt == false && dinh == false && die == false) 
        {
			if (L) 
            {
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if (R) 
            {
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}

		// Landing re-arms the double jump used by JuMp.
		if (ground) 
        {
			doubleJump = false;
		}

		
		// att stays on for MaxAttTimer seconds and then resets its timer.
		if (att) 
        {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) 
            {
				attTimer = 0;
				att = false;
			}
		}
		
		
		

		// After one press (c == 1), the window times out after b = 0.5 s and resets the count. A
		// second press sooner makes c >= 2, and this frame sets 15x speed (speed 10 gives 150) in
		// the held direction. The next frame's normal L/R assignment replaces it.
		if (c == 1) 
        {
			a += Time.deltaTime;
			if(a > b)
			{
				c=0;
				a = 0;
			}
		}
        else if (c >= 2) 
        {
			if (L) 
            {
				mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
				
			}
			if (R) 
            {
				mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
			}
			a = 0;
			c=0;
		}
		
		
		
		//skil1
		
		if (sk1) 
        {
			// Skill 1 lasts just over 1.5 s; the counter is zeroed whenever sk1 is off.
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5) 
            {
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else 
        {
			demSkil1 = 0;
		}
		//skil2
		
		if (sk2) 
        {
			demSkil2 += Time.deltaTime;
			// Alone, skill 2 ends after 1.5 s. While sk3 is on, it ends only after 4 s and only on
			// a frame where SS is true.
			if (sk3 == false) 
            {
				if (demSkil2 > 1.5) 
                {
					demSkil2 = 0;
					sk2 = false;
				} 
			} 
			else 
            {
				if(demSkil2 > 4 && SS==true)
				{
					demSkil2 = 0;
					sk2 = false;
				}
			}
		}
		else 
        {
			demSkil2 = 0;
		}

		//skil3
		
		if (sk3) 
        {
			demSkil3 += Time.deltaTime;
			
			// Without SS, movement and jumping are frozen for just over 1 s. After that, speed and
			// jumpHigh are set to the fixed values 10 and 12, replacing any inspector values.
			if (SS == false) 
            {
				speed = 0;
				jumpHigh = 0;
				
				if (demSkil3 > 1) 
                {
					
					speed = 10;
					jumpHigh = 12;
					
					demSkil3 = 0;
					sk3 = false;
				}


			} 
			else 
            {
				// In SS, skill 3 allows slow movement at speed 5 with no jump for 10 s, then
				// restores 10 and 12.
				speed = 5;
				jumpHigh = 0;
				
				if (demSkil3 > 10) 
                {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
		}
		else 
        {
			demSkil3 = 0;
		}

		// Cancels hoi and drains mau; hu1 = 2 removes about 3 mau. If hurt1 and hurt2 overlap,
		// both drain (4 per second), and the first to finish clears hurt and die for both.
		if (hurt1) 
        {
			hoi = false;
			mau -=1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if(ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2) 
        {
			hoi = false;
			mau -=2.5f*Time.deltaTime;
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
	/// Scales the bar's x by mau / MauMax; for example, 30 / 100 gives 0.3. Values at or below 0
	/// pin it to 0.
	/// </summary>
	[RPC]
	private void Mauu()
	{
		if (mau > 0)
			MMa.transform.localScale= new Vector3 (mau / MauMax, 1, 1);
		else 
			MMa.transform.localScale = new Vector3(0, 1, 1);
	}
	
	/// <summary>
	/// The parameter order must match the RPC call in Update exactly. The Animator parameters are
	/// set by name.
	/// </summary>
	[RPC]
	private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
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
	/// Ignored while sk2 is active. Otherwise it faces left via scale x = -3, which attacks and
	/// spawns read as the direction. The dash count advances only when not hurt, die or chet.
	/// </summary>
	public void Left()
	{
		if (sk2 == false) 
		{
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if(hurt == false && die == false && chet == false)
			{
				c++;
			}
		}
	}
	
	public void Right()
	{
		if(sk2 == false)
		{
			
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if(hurt == false && die == false && chet == false)
			{
				c++;
			}
		}
	}
	
	/// <summary>
	/// Stops input-driven movement and zeroes horizontal velocity. It does not reset the dash count
	/// c.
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
	/// Uses ground from the last Update. On the ground it jumps; in the air, one extra jump is
	/// allowed until landing clears doubleJump.
	/// </summary>
	public void JuMp()
	{
		
		if (ground) 
        {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) 
        {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Starts the att timer and lunges at a quarter of speed in the facing direction, with no state
	/// checks.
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
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
		
		
	}

	/// <summary>
	/// The first branch needs ground and no other skill, hurt or hoi, and SS picks the spawn
	/// variant. The second branch runs only during SS with sk3 on, ignoring ground and hurt. sk3
	/// makes the two branches exclusive.
	/// </summary>
	public void Skill1()
	{
		
		
		if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
		{
			
			t1 = 0;
			sk1 = true;
			if (SS == false) 
			{
				// AllBuffered makes peers that join later replay the call and its spawn as well.
				GetComponent<NetworkView> ().RPC ("SK1K", RPCMode.AllBuffered);
			} 
			else 
			{
				GetComponent<NetworkView> ().RPC ("SK1K1", RPCMode.AllBuffered);
			}
		}
		
		if (SS == true && sk3) 
		{
			t1 = 0;
			sk1 = true;
			GetComponent<NetworkView> ().RPC ("SK1K1K1", RPCMode.AllBuffered);
		}
	}
	
	
	[RPC]
	private void SK1K()
	{
		
		StartCoroutine (SKK1());
		
	}
	/// <summary>
	/// Fires five Phi projectiles from ban, 0.2 s apart. Each one is skipped if die or hurt is set
	/// at that moment.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
			GameObject BanC;
			
			BanC = (GameObject)Instantiate (Phi, ban.transform.position, Quaternion.identity);
			
			// Negates the spawned prefab's x scale to mirror it when the character faces left.
			if(transform.localScale.x < 0)
			{
				float an = BanC.transform.localScale.x;
				an = -an;
				BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
			}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
			GameObject BanC;
			BanC = (GameObject)Instantiate (Phi, ban.transform.position, Quaternion.identity);
			
			if(transform.localScale.x < 0)
			{
				float an = BanC.transform.localScale.x;
				an = -an;
				BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
			}
		}
		yield return new WaitForSeconds(0.2f);
		if(die == false && hurt == false)
		{
			GameObject BanC;
			BanC = (GameObject)Instantiate (Phi, ban.transform.position, Quaternion.identity);
			
			if(transform.localScale.x < 0)
			{
				float an = BanC.transform.localScale.x;
				an = -an;
				BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
			}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
			GameObject BanC;
			BanC = (GameObject)Instantiate (Phi, ban.transform.position, Quaternion.identity);
			
			if(transform.localScale.x < 0)
			{
				float an = BanC.transform.localScale.x;
				an = -an;
				BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
			}
		}
		yield return new WaitForSeconds (0.2f);
		if(die == false && hurt == false)
		{
			GameObject BanC;
			BanC = (GameObject)Instantiate (Phi, ban.transform.position, Quaternion.identity);
			
			if(transform.localScale.x < 0)
			{
				float an = BanC.transform.localScale.x;
				an = -an;
				BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
			}
		}
	}


	
	
	[RPC]
	private void SK1K1()
	{
		
		StartCoroutine (SKK11());
		
	}
	/// <summary>
	/// Spawns one CayNho at ce after 0.2 s, with no hurt check.
	/// </summary>
	IEnumerator SKK11()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject BanC;
		
		BanC = (GameObject)Instantiate (CayNho, ce.transform.position, Quaternion.identity);
		
		if(transform.localScale.x < 0)
		{
			float an = BanC.transform.localScale.x;
			an = -an;
			BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
		}
		
	}
	[RPC]
	private void SK1K1K1()
	{
		
		StartCoroutine (SKK1KK());
		
	}
	IEnumerator SKK1KK()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject BanC;
		
		BanC = (GameObject)Instantiate (Rong, ce.transform.position, Quaternion.identity);
		
		if(transform.localScale.x < 0)
		{
			float an = BanC.transform.localScale.x;
			an = -an;
			BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
		}
		
	}
	
	
	public void Skill2()
	{
		
		// Same gating as Skill1 with sk1 in place of sk2, and likewise exclusive branches through
		// sk3.
		if(hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
		{
			
			t2 = 0;
			sk2 = true;
			
			if(SS == false)
			{
				GetComponent<NetworkView> ().RPC ("SK2K", RPCMode.AllBuffered);
			}
			else
			{
				GetComponent<NetworkView> ().RPC ("SK2K2", RPCMode.AllBuffered);
			}
		}
		
		if (SS == true && sk3) 
		{
			t2 = 0;
			sk2 = true;
			GetComponent<NetworkView>().RPC("SK2K2K2",RPCMode.AllBuffered);
		}
		
	}

	/// <summary>
	/// Only plays the sound on ban; this variant spawns nothing.
	/// </summary>
	[RPC]
	private void SK2K2K2()
	{
		ban.GetComponent<AudioSource> ().Play ();
	}
	
	[RPC]
	private void SK2K()
	{
		
		
		StartCoroutine (SKK2());
		
		
	}
	/// <summary>
	/// Drops three ConGg 0.2 s apart at dat.x - 3, dat.x and dat.x + 3, ordered away from the
	/// facing direction first. y and z come from the prefab itself.
	/// </summary>
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds (0.2f);
		if(transform.localScale.x > 0)
		{
			
			Instantiate(ConGg,new Vector3(dat.transform.position.x-3,ConGg.transform.position.y,ConGg.transform.position.z),Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			Instantiate(ConGg,new Vector3(dat.transform.position.x ,ConGg.transform.position.y,ConGg.transform.position.z),Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			Instantiate(ConGg,new Vector3(dat.transform.position.x+3 ,ConGg.transform.position.y,ConGg.transform.position.z),Quaternion.identity);
		}
		else 
		{
			
			Instantiate(ConGg,new Vector3(dat.transform.position.x+3,ConGg.transform.position.y,ConGg.transform.position.z),Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			Instantiate(ConGg,new Vector3(dat.transform.position.x ,ConGg.transform.position.y,ConGg.transform.position.z),Quaternion.identity);
			yield return new WaitForSeconds(0.2f);
			Instantiate(ConGg,new Vector3(dat.transform.position.x-3,ConGg.transform.position.y,ConGg.transform.position.z),Quaternion.identity);
		}
		
		
	}

	
	[RPC]
	private void SK2K2()
	{
		
		
		StartCoroutine (SKK22());
		
		
	}
	/// <summary>
	/// One KhienMat at dat, mirrored when facing left.
	/// </summary>
	IEnumerator SKK22()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject BanC;
		BanC = (GameObject)Instantiate (KhienMat, dat.transform.position, Quaternion.identity);
		
		if(transform.localScale.x < 0)
		{
			float an = BanC.transform.localScale.x;
			an = -an;
			BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
		}
		
	}

	

	/// <summary>
	/// Outside SS, it starts skill 3 and sends the SK3K spawn. In SS on the ground, it only sets
	/// sk3, with no RPC and no check of hurt or other skills.
	/// </summary>
	public void Skill3()
	{
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && SS == false && ground == true)
		{
			t3 = 0;
			sk3 = true;
			GetComponent<NetworkView> ().RPC ("SK3K", RPCMode.AllBuffered);
		}

		if (SS == true && ground == true) 
		{
			t3 = 0;
			sk3 = true;
		}
	}
	
	[RPC]
	private void SK3K()
	{
		
		StartCoroutine (SKK3());
		
	}
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject BanC;
		
		BanC = (GameObject)Instantiate (CayTo, ce.transform.position, Quaternion.identity);
		
		if(transform.localScale.x < 0)
		{
			float an = BanC.transform.localScale.x;
			an = -an;
			BanC.transform.localScale = new Vector3(an,BanC.transform.localScale.y,1);
		}
		
	}

	/// <summary>
	/// Also called directly from OnTriggerEnter2D, so the sound plays only locally there.
	/// </summary>
	[RPC]
	private void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();
	}
	
	/// <summary>
	/// Random.Range(1, 9) on ints returns 1 to 8, so "danh" and "da" hits have a 1-in-8 chance of a
	/// heavy hit. A heavy hit sets die and launches away from the collider; for example, player x 2
	/// against collider x 1 sends it right.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh")
		{

			AudiDau();
			hurt = true;
			hurt1 = true;
			
			int dd = Random.Range(1,9);
			if(dd == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2( speed, jumpHigh );
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				// A light hit pushes away at half speed and zeroes vertical velocity.
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2( speed/2, 0 );
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
			
		}
		
		if(col.tag == "da")
		{
			
			hurt = true;
			hurt1 = true;
			
			int dd = Random.Range(1,9);
			if(dd == 1)
			{
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2( speed, jumpHigh );
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2( speed/2, 0 );
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
			
		}
		
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2( speed/2, 0 );
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}
		// Heavy hurt with no knockback.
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
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2( speed, jumpHigh );
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		
		if(col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			
			die = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2( speed, jumpHigh );
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
	}






	/// <summary>
	/// Runs every physics step while overlapping, so hurt flags are re-set right after their timers
	/// clear. The ht1 and ht2 timers are not reset here.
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
			// Launches straight up at twice jumpHigh.
			mybody.velocity  =  new Vector2 (0, jumpHigh*2 );
			
		}
		
		if(col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2( speed/2, 0 );
			}
			else
			{
				mybody.velocity = new Vector2(-speed/2, 0);
			}
		}
	}
	/// <summary>
	/// Set when touching a wall in the air. Any other contact's callback clears it, so with several
	/// contacts the last callback wins.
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
	
	void OnCollisionExit2D(Collision2D col)
	{
		
		if(col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}

}
