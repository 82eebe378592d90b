/*
 * Wires the pad the same way as DK1, but for a NaruAJo and without the ene lookup. Chan depends
 * only on timeScale and player.mau, and b1..b3 light when t1..t3 reach max1..max3. Start keeps the
 * pad active only where its NetworkView isMine, and Update re-finds the player while it is null.
 */
using UnityEngine;

public class DK1_1 : MonoBehaviour {
	public NaruAJo player;
	public GameObject b1,b2,b3,Chan;
	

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
		player = FindObjectOfType<NaruAJo>();
	}
	
	
	void Update()
	{
		if(player == null)
		{
			player = FindObjectOfType<NaruAJo>();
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
