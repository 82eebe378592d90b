/*
 * Touch control panel for the HashiRHo fighter. It stays active only where its NetworkView reports
 * isMine and passes each UI button to the matching fighter method. Each frame it shows or hides
 * the Chan group and three skill-ready indicators.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK9 : MonoBehaviour
{
    public HashiRHo player;
    public GameObject b1, b2, b3;
    float a ,b, c ,aMax,bMax,cMax;
    public GameObject Chan;
    GameObject En;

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
        // Takes the first HashiRHo found; Update keeps searching for as long as none exists.
        player = FindObjectOfType<HashiRHo>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looks up the enemy by the ene tag until one is found. Chan is hidden while no enemy
        // exists, while time is paused, or once the fighter's mau is zero or below.
        if(En==null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<HashiRHo>();
        }
        if (Time.timeScale == 0 || En ==null || player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // An indicator shows once its cooldown timer reaches its threshold; for example, t1 = 3.2
        // with max1 = 3 shows b1.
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
    /// Button handlers pass straight to the fighter. cLeft and cRight start movement and cThoi
    /// stops it.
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
