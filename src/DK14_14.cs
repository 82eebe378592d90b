/*
 * Same control layout as DK14 but bound to SasoriJo. It deactivates itself unless its NetworkView
 * is owned locally. Each frame it hides Chan while time is paused or player.mau is zero or below,
 * and toggles b1 to b3 as player.t1 to t3 reach max1 to max3. Unlike DK14 it does not wait for an
 * "ene"-tagged object.
 */
using UnityEngine;

public class DK14_14 : MonoBehaviour
{
	public SasoriJo player;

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
	void Start()
	{
		if (GetComponent<NetworkView>().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}

		player = FindObjectOfType<SasoriJo>();
	}
	void Update()
	{

		// Searched again every frame while unset, so a SasoriJo that appears after Start is still
		// picked up.
		if (player == null)
		{
			player = FindObjectOfType<SasoriJo>();
		}
		
		if (Time.timeScale == 0|| player.mau <= 0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
		if (player.t1 >= player.max1)
		{
			b1.SetActive(true);
		}
		else
		{
			b1.SetActive(false);
		}
		if (player.t2 >= player.max2)
		{
			b2.SetActive(true);
		}
		else
		{
			b2.SetActive(false);
		}
		if (player.t3 >= player.max3)
		{
			b3.SetActive(true);
		}
		else
		{
			b3.SetActive(false);
		}
	}
	// Di chuyen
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
	// Tan cong
	public void eAttackkkk()
	{
		player.ATTACKK();
	}
	// Hoi sac

	public void fHoi()
	{
		player.HoiSkil();
	}
	public void gThoiHoi()
	{
		player.ThoiHoi();
	}
	// Skill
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
