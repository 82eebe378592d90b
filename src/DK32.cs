/*
 * Touch controller for a networked BorutoHo. Only the owning peer's copy stays active, and each
 * button method forwards straight to the player. Every frame, b1 to b3 are shown only when the
 * matching cooldown timer has reached its maximum. Chan is hidden while time is paused, while no
 * object tagged ene exists, or once the player's mau is at or below 0.
 */
using UnityEngine;

public class DK32 : MonoBehaviour {
   public BorutoHo player;
public GameObject b1, b2, b3, Chan;
   GameObject En;
    float a, b, c, aMax, bMax, cMax;
	// Use this for initialization
	void Start () {
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<BorutoHo>();
    }
	
	// Update is called once per frame
	void Update () {
        // The enemy and the player are looked up again every frame until found, so both can appear
        // after Start.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<BorutoHo>();
        }
        if (Time.timeScale == 0 || En == null || player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Reaching max counts as ready. With max1 of 5, b1 shows from 5 s after the skill fired,
        // or about 1.7 s while recharge triples the tick.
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
