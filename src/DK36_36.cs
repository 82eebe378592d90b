/*
 * Does the same job as DK36 but is bound to a MadaraRiJo and has no "ene" check. It stays active
 * only on the owning peer and shows Chan unless time is paused or the player's mau is used up. It
 * shows b1–b3 as t1–t3 reach max1–max3, and its public methods forward to the player.
 */
using UnityEngine;

public class DK36_36 : MonoBehaviour {
	public MadaraRiJo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	private float a;
	private float b;
	private float c;
	private float aMax, bMax, cMax;
	// Use this for initialization
    void Start()
    {
        if (GetComponent<NetworkView>().isMine == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<MadaraRiJo>();
    }
	void Update(){
        // The player is looked up again every frame while null, so a MadaraRiJo that appears after
        // Start is still picked up.
        if (player == null)
        {
            player = FindObjectOfType<MadaraRiJo>();
        }
		// Only pause and health decide Chan here.
		if (	Time.timeScale == 0 ||  player.mau <= 0)
			
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
        if (player.t1>=player.max1)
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
