/*
 * Shows or hides on-screen control objects from a RakageHo player's state, and forwards button
 * calls to that player. Start keeps the object active only when its NetworkView is owned locally,
 * then finds the player. Each Update looks up an "ene" tagged object and a missing player, then
 * sets Chan and b1 to b3 from the player's fields.
 */
using UnityEngine;

public class DK25 : MonoBehaviour 
{
	public RakageHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	/// <summary>
	/// First object tagged "ene"; looked up again each frame while it is null.
	/// </summary>
	private GameObject En;
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;
	void Start()
	{
		// Deactivating here also stops Update on clients that do not own this view.
		if (GetComponent<NetworkView>().isMine) 
		{
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<RakageHo>();
	}

	void Update ()
	{

		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}



		if (player == null) {
			player = FindObjectOfType<RakageHo>();
		}

		// Chan is hidden while time is paused, while no "ene" object exists, or while player.mau
		// is zero or below.
		if (Time.timeScale == 0 || En == null || player.mau <= 0) 
				{
					Chan.SetActive (false);
		}
		else 
				{
					Chan.SetActive (true);
		}
			
		// Each b object shows once its t counter reaches the matching max; for example, t1 = 2.0
		// and max1 = 2.0 shows b1.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}

		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}

		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
		}




	}

	/// <summary>
	/// Each public method below forwards one call to the player found in Start or Update.
	/// </summary>
	public void cLeft()
	{
		
		player.Left ();
	}

	public void cRight()
	{

		player.Right ();
	}

	public void cThoi()
	{

		player.Thooi ();
	}

	public void dJumpp()
	{
		
		player.JuMp ();
	}

	public void eAttackkkk()
	{
		
		player.ATTACKK ();
	}

	public void fHoi()
	{
		
		player.HoiSkil ();
	}

	public void gThoiHoi()
	{
		
		player.ThoiHoi ();
	}

	public void hSkill1()
	{
		
		player.Skill1 ();
	}

	public void iSkill2()
	{
		
		player.Skill2 ();
	}

	public void kSkill3()
	{
		
		player.Skill3 ();
	}
}
