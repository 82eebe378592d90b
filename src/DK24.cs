/*
 * Links the on-screen controls to the local MinatoHo player. Only the copy owned through the
 * NetworkView stays active. Each frame it shows Chan while the game is unpaused, an object tagged
 * "ene" exists and the player's mau is above zero. It shows b1–b3 once the player's matching
 * counters reach their maxima. The public handlers pass button presses straight to player methods.
 */
using UnityEngine;
public class DK24 : MonoBehaviour {
    public MinatoHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;
	public GameObject Chan;
    private GameObject En;
	// Use this for initialization
	void Start () {

        // Deactivating the copies this client does not own also stops their Update, so only one
        // set of controls reacts.
        if(GetComponent<NetworkView>().isMine)
            {
                gameObject.SetActive(true);
            }
        else
            {
                gameObject.SetActive(false);
            }

        player = FindObjectOfType<MinatoHo>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<MinatoHo>();
        }
		if (Time.timeScale == 0 || En == null||player.mau <=0)
		{
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}

		// Example: t1 = 4 with max1 = 5 hides b1; once t1 reaches 5, b1 shows.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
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
