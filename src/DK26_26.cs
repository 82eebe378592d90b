/*
 * Does the same job as DK26, but for a GaraJo. Start hides this object unless its NetworkView is
 * owned locally, then finds the GaraJo. Update shows Chan only while the game is unpaused and
 * player.mau is above zero. It shows b1, b2 and b3 while t1, t2 and t3 have reached max1, max2 and
 * max3. Unlike DK26, the Chan check here does not look for any enemy. The public methods forward
 * one call each to player.
 */
using UnityEngine;

public class DK26_26 : MonoBehaviour
{
    public GaraJo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;
    // Use this for initialization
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
        player = FindObjectOfType<GaraJo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<GaraJo>();
        }
        // A Time.timeScale of zero counts as paused, so Chan is hidden then even while the player
        // is alive.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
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
