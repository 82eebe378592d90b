/*
 * Shows the local on-screen controls and forwards their button callbacks to the HidanJo fighter
 * found in the scene. Each frame it hides Chan while time is paused or that fighter's mau is zero
 * or below, and shows b1, b2 or b3 only once the matching t counter has reached its max.
 */
using UnityEngine;

public class DK16_16 : MonoBehaviour 
{
	public HidanJo player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	float a, b, c, aMax, bMax, cMax;

	// Use this for initialization
	void Start () 
	{
		// Deactivates itself on peers that do not own this NetworkView, so only the owner's
		// controls stay visible.
		if(GetComponent<NetworkView>().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<HidanJo>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(player == null)
		{
			player = FindObjectOfType<HidanJo>();
		}
		if(Time.timeScale == 0 || player.mau <= 0)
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
