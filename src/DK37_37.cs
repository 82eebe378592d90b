/*
 * Shows these touch controls only when this object's network view is locally owned. Each frame it
 * hides the control panel while time is stopped or the character's mau is zero or below, and shows
 * each skill button once its counter reaches its max. The public methods pass button presses
 * straight to the character.
 */
using UnityEngine;

public class DK37_37 : MonoBehaviour {
	public KaguyaJo player;
	public GameObject b1, b2, b3;
	public GameObject Chan;
	void Start ()
	{
		if(GetComponent<NetworkView>().isMine)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
		player = FindObjectOfType<KaguyaJo>();
	}
	float a,b,c;
	float aMax,bMax,cMax;
	void Update () 
	{
		// Repeats the scene search every frame until a character is found, including after the
		// earlier one was destroyed.
		if(player == null)
			player = FindObjectOfType<KaguyaJo>();
		if(Time.timeScale == 0 || player.mau <= 0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
		// Uses >=, so with max1 at 5 the button appears at t1 = 5 and stays visible beyond it.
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
	/// <summary>
	/// Each handler calls the character directly and does not re-check for null.
	/// </summary>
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
