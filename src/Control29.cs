/*
 * Links the touch panel to the fighter: each public method forwards a button press to the matching
 * method of player, which Start finds as the scene's KilBe. Every frame Update hides Chan while
 * time is paused and shows each skill's ready marker b1–b3 once player's counter reaches its max.
 */
using UnityEngine;

public class Control29 : MonoBehaviour {
	public KilBe player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	float a,b,c;
	float aMax,bMax,cMax;
	public GameObject Chan;
	// Use this for initialization
	void Start () {
		player=FindObjectOfType<KilBe>();
	}
	void Update () {
		// A Time.timeScale of 0 means the game is paused, so Chan is hidden then.
		if(Time.timeScale==0)
		{
			Chan.SetActive(false);
		}
		else 
		{
			Chan.SetActive(true);
		}
		if(player.t1>=player.max1)
		{
			b1.SetActive(true);
		}
		else
		{
			b1.SetActive(false);
		}
		if(player.t2>=player.max2)
		{
			b2.SetActive(true);
		}
		else
		{
			b2.SetActive(false);
		}
		if(player.t3>=player.max3)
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
