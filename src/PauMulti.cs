/*
 * Backs the pause menu's buttons: they show or hide the PauMeenu panel, load the scene named in
 * tenn, or toggle all sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauMulti : MonoBehaviour
{
    public string tenn;
    public GameObject PauMeenu;
    public void Dung()
    {
        PauMeenu.SetActive(true);
        
    }
    public void VeMain()
    {
        SceneManager.LoadScene(tenn);
        
    }
    public void Tipp()
    {
        PauMeenu.SetActive(false);
        
    }
    public void Audioo()
    {
        // Only the locally owned instance toggles the sound. The global listener volume switches
        // between 0 and 1.
        if(GetComponent<NetworkView>().isMine)
        {
            if (AudioListener.volume == 0)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }
        }
        
    }
    public void Likke()
    {

    }
    
}
