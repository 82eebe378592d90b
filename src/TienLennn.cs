using UnityEngine;

public class TienLennn : MonoBehaviour
{
    public static int Len;
    public GameObject[] but;

    public float l;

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
}
