/*
 * Keeps Chan and b1–b3 in step with a DedaraJo found in the scene, and passes parameterless calls
 * on to it. Start leaves the object active only where its NetworkView is locally owned. Update
 * looks up the DedaraJo again while it is missing, then sets each object's visibility every frame.
 */
using UnityEngine;

public class DK15_15 : MonoBehaviour
{
    public DedaraJo player;
    public GameObject b1, b2, b3, Chan;
    private float a, b, c;
    private float aMax, bMax, cMax;
    void Start()
    {
        // Deactivating objects that are not locally owned stops Unity from calling their Update.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<DedaraJo>();
    }


    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<DedaraJo>();
        }
        
        // Only a pause or mau at zero or below hides Chan; no target object is checked here.
        if ((Time.timeScale == 0) || (player.mau <= 0))
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // With equality counting, t1 = 5 and max1 = 5 shows b1, while t1 = 4.9 hides it.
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
    /// Each public method makes one call on player without checks, so a DedaraJo must have been
    /// found first.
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
