/*
 * A control panel for the KisamHo fighter that only the owning client keeps active. Each frame it
 * looks up the fighter and an "ene"-tagged object if they are missing, shows Chan only while play
 * is running, and shows b1 to b3 according to the fighter's counters. The public button methods
 * pass presses straight to the fighter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DK8 : MonoBehaviour {

	public KisamHo player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	GameObject En;

	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;

	

	void Start ()
	{
		// The panel disables itself where its NetworkView is not mine, so only the owner's buttons
		// reach the fighter.
		if(gameObject.GetComponent<NetworkView>().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<KisamHo>();
	}
	void Update ()
	{
		// Each lookup is retried every frame while its reference is null, so objects that appear
		// later are picked up.
		if(En == null)
		{
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if(player == null)
		{
			player = FindObjectOfType<KisamHo>();
		}
			// Chan is hidden while time is paused (timeScale 0), when no "ene" object is found, or
			// when player.mau is 0 or less.
			if(Time.timeScale == 0 || En == null || player.mau <= 0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
			
		// b1 to b3 are shown only while player.t1 to t3 have reached player.max1 to max3, and this
		// is checked every frame.
		if(player.t1 >= player.max1)
		{
			b1.SetActive(true);
		}
		else
		{
			b1.SetActive(false);
		}
		if(player.t2 >= player.max2)
		{
			b2.SetActive(true);
		}
		else
		{
			b2.SetActive(false);
		}
		if(player.t3 >= player.max3)
		{
			b3.SetActive(true);
		}
		else
		{
			b3.SetActive(false);
		}
		
	}


	//MOVE
	public void cLeft()
	{
		// The handlers only forward to player and check no state of their own.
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


	//NHAY
	public void dJumpp()
	{
		player.JuMp();
	}

	//ATT
	public void eAttackkkk()
	{
		player.ATTACKK();
	}

	//HOISKIL
	public void fHoi()
	{
		player.HoiSkil();

	}
	public void gThoiHoi()
	{
		player.ThoiHoi();

	}

	//SKILL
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
