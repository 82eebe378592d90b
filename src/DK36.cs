/*
 * Relays calls to a MadaraRiHo and mirrors its state onto scene objects. Only the peer that owns
 * the NetworkView keeps the object active. Each frame it toggles Chan and b1–b3 from the player's
 * health and timers, and each public method forwards directly to the matching player method.
 */
using UnityEngine;

public class DK36 : MonoBehaviour {
	public MadaraRiHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	private GameObject En;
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
        player = FindObjectOfType<MadaraRiHo>();
	}
	void Update(){
		// An "ene" object may appear after Start, so the lookup repeats every frame until one
		// exists; until then Chan stays hidden.
		if (En == null)
		{
			En = GameObject.FindGameObjectWithTag("ene");
		}
        if (player == null)
        {
            player = FindObjectOfType<MadaraRiHo>();
        }
		if (	Time.timeScale == 0 || En == null || player.mau <= 0)
			
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
        // Each bN shows once its timer reaches its limit: t1 = 4.9 with max1 = 5 keeps b1 hidden,
        // while t1 = 5 shows it.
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
