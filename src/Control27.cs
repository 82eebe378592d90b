/*
 * Connects on-screen buttons to the first Onokii in the scene. Each handler forwards a press to
 * the Onokii method of matching name. Update shows each skill button only once the matching t
 * value has reached its max, and hides Chan while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Control27 : MonoBehaviour
{
    public Onokii player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    float a;
    float b;
    float c;

    float aMax;
    float bMax;
    float cMax;
    // Use this for initialization
    void Start()
    {
        // Replaces any inspector value with whatever FindObjectOfType finds.
        player = FindObjectOfType<Onokii>();

    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Example: t1 = 4 with max1 = 5 keeps b1 hidden; it appears once t1 reaches 5.
        if (player.t1 >= player.max1)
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

    /// <summary>
    /// Handlers forward with no checks of their own.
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
