/*
 * Links on-screen buttons to a Minatoo fighter. Each public method forwards one button event to
 * the matching fighter method, and Update shows or hides the skill buttons by comparing the
 * fighter's cooldown counters with their maximums.
 */
using UnityEngine;

public class Control24 : MonoBehaviour
{
    public Minatoo player;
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
    void Start()
    {
        // Takes the first active Minatoo found, so one must exist when Start runs.
        player = FindObjectOfType<Minatoo>();
    }

    // Update is called once per frame
    void Update()
    {
        // Hides Chan whenever timeScale is 0.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // A button stays visible from the moment its counter reaches max until the skill resets
        // the counter to 0.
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
