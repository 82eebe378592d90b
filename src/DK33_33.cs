/*
 * Connects the on-screen buttons to the MomoJo fighter and shows which of its skills are ready.
 * Start keeps this object active only on the peer that owns its NetworkView, then finds the
 * fighter. Each frame, Update looks up the fighter again if it is gone and hides Chan while the
 * game is paused or the fighter's mau is at or below zero. It also shows each of b1..b3 once the
 * matching t timer has reached its max. The public methods pass each button press straight to the
 * fighter.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK33_33 : MonoBehaviour {

    public MomoJo player;
    public GameObject b1, b2, b3, Chan;
    float a, b, c;
    float aMax, bMax, cMax;

    // Use this for initialization
    void Start () {
        // On the peer that does not own this NetworkView the object is switched off, so its Update
        // and buttons never run there.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<MomoJo>();
    }
	
	// Update is called once per frame
	void Update () {
        if (player == null)
        {
            player = FindObjectOfType<MomoJo>();
        }

        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // A button appears as soon as its timer equals its max; a successful MomoJo Skill call
        // resets the timer to 0, which hides the button again on the next frame.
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
