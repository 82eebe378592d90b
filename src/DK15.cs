/*
 * Keeps a group of objects in step with a DedaraHo found in the scene, and passes parameterless
 * calls on to it. Start leaves the object active only where its NetworkView is locally owned.
 * While they are missing, Update looks up the DedaraHo and the first object tagged "ene" again,
 * then toggles Chan and b1–b3 every frame.
 */
using UnityEngine;

public class DK15 : MonoBehaviour {
    public DedaraHo player;
    public GameObject b1, b2, b3, Chan;
    private GameObject En;
    private float a, b, c;
    private float aMax, bMax, cMax;
    void Start()
    {
        // Objects that are not locally owned deactivate here, so Unity stops calling Update on
        // them.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<DedaraHo>();
    }


	void Update(){
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<DedaraHo>();
        }

        // Chan is hidden while time is paused, while no "ene" object exists, or while mau is zero
        // or less.
        if ((Time.timeScale == 0) || (En == null) || (player.mau <= 0))
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
		// Each of b1–b3 appears once its counter reaches its maximum, with equality counting: t1 =
		// 3 with max1 = 3 shows b1, and t1 = 2.9 hides it.
		if (player.t1 >= player.max1) {
            b1.SetActive(true);
		} else {
            b1.SetActive(false);
		}
		if (player.t2 >= player.max2) {
            b2.SetActive(true);
		} else {
            b2.SetActive(false);
		}
		if (player.t3 >= player.max3) {
            b3.SetActive(true);
		} else {
            b3.SetActive(false);
		}
	}
	public void cLeft(){
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}
	public void dJumpp(){
		player.JuMp ();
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
    public void hSkill1(){
		player.Skill1 ();
	}
	public void iSkill2(){
		player.Skill2 ();
	}
	public void kSkill3(){
		player.Skill3 ();
	}
}
