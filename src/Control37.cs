/*
 * Binds the on-screen buttons to the Kaguyya fighter found at Start, and each handler forwards to
 * the matching Kaguyya method. Each frame it hides Chan while timeScale is 0, and it shows each
 * skill button b1 to b3 only once that skill's clock has reached its max.
 */
using UnityEngine;

public class Control37 : MonoBehaviour
{
    public Kaguyya player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // A Kaguyya must exist when this starts, because Update reads player every frame.
        player = FindObjectOfType<Kaguyya>();
    }
    float a, b, c, aMax, bMax, cMax;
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

        // The comparison is inclusive, so a clock exactly at its max already shows the button.
        // Kaguyya's hoi makes this happen three times as fast.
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

    public void fHoi() {
        player.HoiSkil();
    }
    public void gThoiHoi() {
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
