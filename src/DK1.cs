/*
 * Binds an on-screen pad to a NaruAHo found in the scene. Each button method forwards to the
 * matching player call. Update shows b1..b3 only while the player's t1..t3 have reached
 * max1..max3. Start disables the pad unless its NetworkView isMine.
 */
using UnityEngine;

public class DK1 : MonoBehaviour {
	public NaruAHo player;
	public GameObject b1,b2,b3,Chan;
	
	
	private GameObject En;
	void Start()
	{
		if (GetComponent<NetworkView> ().isMine) 
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<NaruAHo>();
	}

	
	void Update()
	{
		// Both lookups retry every frame while the object tagged ene or the player is missing.
		if(En == null)
		{
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if(player == null)
		{
			player = FindObjectOfType<NaruAHo>();
		}
		// Chan is hidden while paused, while there is no ene object, or when player.mau is zero or
		// less.
		if(Time.timeScale == 0 || En == null || player.mau <= 0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
		if(player.t1 >= player.max1)
		{
			b1.SetActive(true);
		}
		else{
			b1.SetActive(false);
		}
		if(player.t2 >= player.max2)
		{
			b2.SetActive(true);
		}
		else{
			b2.SetActive(false);
		}
		if(player.t3 >= player.max3)
		{
			b3.SetActive(true);
		}
		else{
			b3.SetActive(false);
		}
	}

	float a, b,c,aMax, bMax,cMax;
	public void cLeft()
	{
			player.Left();
	}
	public void cRight()
	{
			player.Right();
	}
	public void cThoi()
	{	
			player.Thooi();
	}
	public void dJumpp()
	{
			player.JuMp();
	}
	public void eAttackkkk()
	{
			player.ATTACKK();
	}

	public void fHoi()
	{
		player.HoiSkil();
	}

	public void gThoiHoi()
	{
		player.ThoiHoi();
	}
	public void hSkill1()
	{
		player.Skill1();
	}
	public void iSkill2()
	{
		player.Skill2();
	}
	public void kSkill3()
	{
		player.Skill3();
	}

}
