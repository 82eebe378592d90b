/*
 * Bridges input calls to a NarutohHo and shows or hides b1, b2, b3 and Chan from that character's
 * state each frame. Start disables the whole object on peers that do not own its NetworkView, and
 * each public method forwards one call to player.
 */
using UnityEngine;

public class DK34 : MonoBehaviour {

	public NarutohHo player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	GameObject En;
	float a=0f;
	float b=0f;
	float c=0f;
	float aMax;
	float bMax;
	float cMax;
	// Use this for initialization
	void Start () {
		// Only the owning peer keeps this object active, so the indicators and forwarding methods
		// run there alone.
		if(GetComponent<NetworkView> ().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<NarutohHo> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(En == null)
		{
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if(player == null)
		{
			player = FindObjectOfType<NarutohHo>();
		}
		// Chan is hidden while the game is paused, before any object tagged "ene" exists, or once
		// player.mau has dropped to zero.
		if(Time.timeScale ==0|| En == null||player.mau <=0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
		// Each of b1, b2, b3 is visible exactly while t1, t2, t3 is at or above max1, max2, max3;
		// Skill1 to Skill3 reset those timers to zero.
		if(player.t1 >=player.max1)
		{
			b1.SetActive(true);
		}
		else
		{
			b1.SetActive(false);
		}
		if(player.t2 >=player.max2)
		{
			b2.SetActive(true);
		}
		else
		{
			b2.SetActive(false);
		}
		if(player.t3 >=player.max3)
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
