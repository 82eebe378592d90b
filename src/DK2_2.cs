/*
 * Drives a control panel for a SasukeJo found in the scene. Start keeps it active only where the
 * NetworkView isMine, and Update re-finds the player when it is missing. Update also shows Chan
 * unless time is paused or mau is zero or less, and toggles b1–b3 from the player's t/max pairs.
 * Each public method forwards one call to the player.
 */
using UnityEngine;

public class DK2_2 : MonoBehaviour {
	public SasukeJo player;

	public GameObject b1, b2, b3,Chan;

	float a,b,c,aMax,bMax,cMax;

	// Use this for initialization
	void Start () {
		if(GetComponent<NetworkView>().isMine) {
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<SasukeJo>();

	}
	
	// Update is called once per frame
	void Update () {
		// Retried every frame while no SasukeJo has been found.
		if(player == null)
        {
            player = FindObjectOfType<SasukeJo>();
        }

        if(Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

		
	// A button is visible once its counter reaches its maximum; for example, t2 = 5 with max2 = 5
	// shows b2.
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
