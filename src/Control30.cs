using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Relays on-screen button presses to the Gaii found at start, and each frame shows a skill's ready
/// marker once that skill's timer reaches its max.
/// </summary>
public class Control30 : MonoBehaviour {
    public Gaii player;
    public GameObject b1, b2, b3, Chan;
    private float a, b, c, aMax, bMax, cMax;

    void Start() {
        player = FindObjectOfType<Gaii>();
    }
    void Update() {

        // Chan is hidden whenever time is stopped, as when paused, and shown again otherwise.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Gaii sets t1 back to 0 when the skill is used, so b1 hides until the cooldown refills.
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

    public void cLeft () {
        player.Left();
    }
    public void cRight () {
        player.Right();
    }
    public void cThoi () {
        player.Thooi();
    }
    public void dJumpp () {
        player.JuMp();
    }
    public void eAttackkkk () {
        player.ATTACKK();
    }
    public void fHoi () {
        player.HoiSkil();
    }
    public void gThoiHoi () {
        player.ThoiHoi();
    }
    public void hSkill1 () {
        player.Skill1();
    }
    public void iSkill2 () {
        player.Skill2();
    }
    public void kSkill3 () {
        player.Skill3();
    }
}
