/*
 * A control panel for the KisamJo fighter that only the owning client keeps active. Each frame it
 * looks up the fighter if it is missing, shows Chan only while play is running and player.mau is
 * above 0, and shows b1 to b3 according to the fighter's counters. The public button methods pass
 * presses straight to the fighter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DK8_8 : MonoBehaviour {

	public KisamJo player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;

	void Start ()
	{
		// On clients where the NetworkView is not mine, the panel disables itself so its buttons
		// cannot act.
		if(gameObject.GetComponent<NetworkView>().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<KisamJo>();
	}
	void Update ()
	{
		// Retried every frame while null, so a fighter that appears later is still found.
		if(player == null)
		{
			player = FindObjectOfType<KisamJo>();
		}
		// Unlike DK8, no enemy is required; Chan is hidden only on pause (timeScale 0) or when
		// player.mau is 0 or less.
		if(Time.timeScale == 0 || player.mau <= 0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
		
		
		
		
		// b1 to b3 follow player.t1 to t3 against max1 to max3, and this is rechecked every frame.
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
