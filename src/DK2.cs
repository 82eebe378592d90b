/*
 * Drives a control panel for a SasukeHo found in the scene. Start keeps the panel active only
 * where the NetworkView isMine. Update re-finds missing references, shows Chan while play can
 * continue and toggles b1–b3 from the player's t/max pairs, and each public method forwards one
 * call to the player.
 */
using UnityEngine;

public class DK2 : MonoBehaviour {
	public SasukeHo player;

	public GameObject b1, b2, b3,Chan;

	GameObject En;

	float a,b,c,aMax,bMax,cMax;

	// Use this for initialization
	void Start () {
		// A deactivated object no longer receives Update, so only the owner's panel keeps running.
		if(GetComponent<NetworkView>().isMine) {
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<SasukeHo>();

	}
	
	// Update is called once per frame
	void Update () {
		if(En == null)
		{
			En = GameObject.FindGameObjectWithTag("ene");

		}

		if(player == null)
        {
            player = FindObjectOfType<SasukeHo>();
        }

        // Chan is hidden while time is paused, while no "ene" object exists, or while mau is zero
        // or less; for example, mau = 0 hides it.
        if(Time.timeScale == 0 || En==null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

		
	// Each button follows its own pair: t1 = 3 with max1 = 3 shows b1, while t1 = 2.9 hides it.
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
