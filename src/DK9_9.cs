/*
 * Same control panel for the HashiRJo fighter, active only where its NetworkView reports isMine.
 * Unlike DK9, it shows Chan without waiting for an enemy to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK9_9 : MonoBehaviour
{
    public HashiRJo player;
    public GameObject b1, b2, b3;
    float a, b, c, aMax, bMax, cMax;
    public GameObject Chan;
    // Start is called before the first frame update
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
        // Takes the first HashiRJo found; Update keeps searching for as long as none exists.
        player = FindObjectOfType<HashiRJo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<HashiRJo>();
        }
        // Chan is hidden while time is paused or once the fighter's mau is zero or below.
        if (Time.timeScale == 0 || player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Each indicator shows once its t value reaches the matching max value, e.g. t2 = 5 with
        // max2 = 4 shows b2.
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
    /// <summary>
    /// Button handlers pass straight to the fighter's same-named actions.
    /// </summary>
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
