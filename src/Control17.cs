/*
 * Acts as the same control relay as DK16_16 but targets the first Kybe found at Start, with no
 * NetworkView ownership check and no new lookup if that fighter is gone. Chan follows only
 * Time.timeScale, b1, b2 and b3 appear once Kybe's t1, t2 and t3 reach max1, max2 and max3, and
 * every button callback forwards to the Kybe method of the matching name.
 */
using UnityEngine;

public class Control17 : MonoBehaviour 
{
	public Kybe player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	float a, b, c, aMax, bMax, cMax;

	// Use this for initialization
	void Start () 
	{
		player = FindObjectOfType<Kybe>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.timeScale == 0)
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
