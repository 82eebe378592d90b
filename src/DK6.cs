/*
 * Runs only on the object whose NetworkView belongs to the local peer and acts as a relay to the
 * scene's ShiSuHo. Each frame it finds that player if it is missing. It hides Chan while time is
 * paused, while no "ene"-tagged object exists, or while player.mau is zero or below. It shows b1,
 * b2 and b3 each while the matching player.t value has reached its max value. Its public methods
 * take no arguments and each calls one player method.
 */
using UnityEngine;

public class DK6 : MonoBehaviour
{
    public ShiSuHo player;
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

    /// <summary>
    /// Cached "ene"-tagged object, searched for again on every frame while it is null, so a target
    /// that appears later is picked up.
    /// </summary>
    private GameObject En;



    // Use this for initialization
    void Start()
    {
        // A peer that does not own this NetworkView deactivates the object, which stops Update
        // from running for it there.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<ShiSuHo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (En == null)
        {

            En = GameObject.FindGameObjectWithTag("ene");
        }

        if (player == null)
        {
            player = FindObjectOfType<ShiSuHo>();
        }

        // Chan stays hidden while any of these holds; if one turns false the next frame shows Chan
        // again.
        if (Time.timeScale == 0||En==null|| player.mau<=0)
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
