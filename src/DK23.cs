/*
 * Drives the on-screen control panel for the HiruzeHo player. It stays active only on the
 * NetworkView owner, and each frame it shows or hides Chan and the three skill-ready objects from
 * the player's state. Each button handler just calls the matching player method. The player and
 * the ene-tagged object are looked up again while missing, so ones spawned after Start are still
 * found.
 */
using UnityEngine.UI;
using UnityEngine;

public class DK23 : MonoBehaviour {
    public HiruzeHo player;
    public GameObject b1, b2, b3, Chan;
    GameObject En;
    private float  a, b , c;
    private float aMax, bMax, cMax;

    void Start () {
        // A deactivated object gets no Update calls, so on other clients the panel stays hidden
        // and never touches the player.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<HiruzeHo>();
    
    }

    void Update()
    {
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<HiruzeHo>();
        }

        // Chan is hidden while the game is paused (timeScale 0), while no ene-tagged object
        // exists, or once the player's mau is zero or below.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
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
