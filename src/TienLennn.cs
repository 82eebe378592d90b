using UnityEngine;
using UnityEngine.SceneManagement;

public class TienLennn : MonoBehaviour
{
    public static int Len;
    public GameObject[] but;

    public float l;
    public string tenn;

    // Start is called before the first frame update
    void Start()
    {
        // With no saved progress, only the first stage button is shown.
        if(PlayerPrefs.HasKey("tiep"))
        {
            Len = PlayerPrefs.GetInt("tiep");
        }
        else
        {
            Len = 1;
        }

        // Len must not exceed but.Length, or the loop throws.
        for(int i= 0; i < Len; i++)
        {
            but[i].SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        l = Len;
    }

    /// <summary>
    /// Stage button handler: stores the stage number in "sprit", which ResulImpos reads to unlock
    /// the next one, and loads the stage scene named in tenn.
    /// </summary>
    public void ChonMan(int man)
    {
        PlayerPrefs.SetInt("sprit", man);
        SceneManager.LoadScene(tenn);
    }
}
