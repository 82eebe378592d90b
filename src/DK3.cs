/*
 * Drives an on-screen control set for the SakuraHo player. It stays active only where its
 * NetworkView is its own, and it keeps `player` and an "ene"-tagged object looked up. Each frame
 * it toggles Chan and b1–b3 from the player's state, and each public method forwards one call to
 * `player`.
 */
using UnityEngine;

public class DK3 : MonoBehaviour
{
    public SakuraHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;

    /// <summary>
    /// Holds the first "ene"-tagged object found; it is only tested for null, which decides whether
    /// Chan shows.
    /// </summary>
    private GameObject En;



    // Use this for initialization
    void Start()
    {
        // Deactivating the object stops Update on copies that are not owned here.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<SakuraHo>();


    }



    void Update()
    {

        // Both lookups repeat every frame while the reference is null, including after the object
        // is destroyed.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<SakuraHo>();
        }

        if (Time.timeScale == 0 || En == null || player.mau <=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }


        // Each b shows once its timer reaches the cap: t1 = 4.9 with max1 = 5 hides b1, and t1 = 5
        // shows it.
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
