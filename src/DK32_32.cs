/*
 * Touch controller for the networked BorutoJo. Only the owning peer's copy stays active, and each
 * button method forwards to the player. Every frame, b1 to b3 are shown when t1 to t3 reach max1
 * to max3. Chan is hidden while time is paused or once the player's mau is at or below 0.
 */
using UnityEngine;

public class DK32_32 : MonoBehaviour {
   public BorutoJo player;
public GameObject b1, b2, b3, Chan;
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
        player = FindObjectOfType<BorutoJo>();
    }
	
	// Update is called once per frame
	void Update () {
        // The player is searched for again each frame while missing, so it can spawn after Start.
        if (player == null)
        {
            player = FindObjectOfType<BorutoJo>();
        }
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Ready means t1 is at least max1, so at exactly max1 the button already shows.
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
