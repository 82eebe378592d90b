/*
 * Touch panel for the Kakkashi fighter found in the scene: button methods forward to its movement,
 * jump, attack, rest and skill calls. Each frame it shows b1 to b3 only while the matching timer t
 * has reached its max, and hides Chan while time is paused.
 */
using UnityEngine;

public class Control4 : MonoBehaviour 
{
	public Kakkashi player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;
	
	void Start () 
	{
	player = FindObjectOfType<Kakkashi>();
	}
	
	void Update ()
	{
		// timeScale 0 means paused, so the control panel is hidden.
		if (Time.timeScale == 0) 
		{
			Chan.SetActive (false);
		}
		else
		{
			Chan.SetActive (true);
		}
	
			// With t1 2 and max1 5 the button stays hidden until three more seconds have counted.
			if (player.t1 >= player.max1) 
		{
			b1.SetActive (true);
		} 
		else 
		{
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2)
		{
			b2.SetActive(true);
		}
		else
		{
			b2.SetActive (false);
		}

		if (player.t3 >= player.max3) 
		{
			b3.SetActive (true);
		} 
		else
		{
			b3.SetActive (false);
		}
	
	}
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
