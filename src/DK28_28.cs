/*
 * Turns on its own object only when the attached NetworkView belongs to this instance, and keeps
 * hunting for a TerumJo until one is found. Each frame it shows Chan only while time runs and
 * player.mau is above zero, and shows b1, b2 or b3 once the matching t value has reached its max.
 * Its public methods each forward one call to player.
 */
using UnityEngine;

public class DK28_28 : MonoBehaviour 
{
	public TerumJo player;
	public GameObject b1, b2, b3, Chan;
	float a, b, c;
	float aMax, bMax, cMax;

	// Use this for initialization
	void Start ()
	{
		if(GetComponent<NetworkView>().isMine)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}

		player = FindObjectOfType<TerumJo>();
	}

	void Update ()
	{
		// Start can run before any TerumJo exists, so the lookup repeats every frame until one is
		// found.
		if(player == null)
		{
			player = FindObjectOfType<TerumJo>();
		}


			if (Time.timeScale == 0 || player.mau <= 0) {
				Chan.SetActive (false);
			} else {
				Chan.SetActive (true);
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
