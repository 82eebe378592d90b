/*
 * Same control panel as the HiruzeHo version, wired to a HiruzeJo player instead. It stays active
 * only for the NetworkView owner and toggles Chan and the three skill-ready objects from the
 * player's state each frame. Each button handler forwards to the matching player method.
 */
using UnityEngine.UI;
using UnityEngine;
public class DK23_23 : MonoBehaviour
{
    public HiruzeJo player;
    public GameObject b1, b2, b3, Chan;
    private float a, b, c;
    private float aMax, bMax, cMax;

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
        player = FindObjectOfType<HiruzeJo>();
    }

    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<HiruzeJo>();
        }

        // Unlike the HiruzeHo panel, there is no opponent check here, so Chan hides only when
        // paused or when mau is zero or below.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Each b object is on while its counter has reached its max, for example t1 3.0 against
        // max1 3.0, and off whenever the counter is below it.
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
