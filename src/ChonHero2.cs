using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The computer's side of the pick screen, by ChonHero1's rules: fills up to three hero slots in
/// tap order, saved under "pla2", "pla22" and "pla222" as a 1-based hero id, or 0 for an empty slot.
/// </summary>
public class ChonHero2 : MonoBehaviour
{
    /// <summary>
    /// One flag per hero, at index id - 1, set when the hero takes slot 1 or 2.
    /// </summary>
    public bool[] chose;
    public GameObject anh1;
    public GameObject anh2;
    public GameObject anh3;

    public int N2;
    public int N22;
    public int N222;
    public int slot1;
    public int slot2;
    public int slot3;

    public Sprite ui;
    public Sprite[] spi;

    /// <summary>
    /// Opens with three empty slots, as ChonHero1 does.
    /// </summary>
    void Start()
    {
        Reload();
    }

    void Update()
    {
        if (Ran1dom.Ran == false)
        {
            anh1.GetComponent<Image>().sprite = N2 != 0 ? spi[N2 - 1] : ui;
            anh2.GetComponent<Image>().sprite = N22 != 0 ? spi[N22 - 1] : ui;
            anh3.GetComponent<Image>().sprite = N222 != 0 ? spi[N222 - 1] : ui;
        }
    }

    public void Reload()
    {
        slot1 = 0;
        slot2 = 0;
        slot3 = 0;

        N2 = 0;
        PlayerPrefs.SetInt("pla2", N2);
        N22 = 0;
        PlayerPrefs.SetInt("pla22", N22);
        N222 = 0;
        PlayerPrefs.SetInt("pla222", N222);

        for (int i = 0; i < chose.Length; i++)
        {
            chose[i] = false;
        }
    }

    /// <summary>
    /// Handler for the button of hero n: slot 1, then slot 2, then slot 3, which a later tap on
    /// another unpicked hero replaces; a hero already in slot 1 or 2 is refused.
    /// </summary>
    public void con(int n)
    {
        if (slot1 == 0 && chose[n - 1] == false)
        {
            N2 = n;
            PlayerPrefs.SetInt("pla2", N2);
            chose[n - 1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[n - 1] == false)
        {
            N22 = n;
            PlayerPrefs.SetInt("pla22", N22);
            chose[n - 1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[n - 1] == false)
        {
            N222 = n;
            PlayerPrefs.SetInt("pla222", N222);
        }
    }
}
