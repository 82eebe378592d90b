/*
 * Bridges UI controls to a `Hashira` found in the scene. Each frame it hides `Chan` while time is
 * paused and shows `b1`–`b3` only once the matching timer has reached its maximum. The public
 * one-line methods just forward button presses to the player.
 */
using UnityEngine;

public class Control9 : MonoBehaviour {

    public Hashira player;
    public GameObject b1, b2, b3,Chan;
    float a, b, c;
    float aMax, bMax, cMax;
    void Start()
    {
        // `Start` replaces any `player` assigned in the inspector with the first `Hashira` found.
        player = FindObjectOfType<Hashira>();
    }
    void Update()
    {
        // A `Time.timeScale` of exactly 0 counts as paused; any other scale shows `Chan`.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else { Chan.SetActive(true); }
        // The check uses `>=`, so a timer equal to its maximum already counts as ready.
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
