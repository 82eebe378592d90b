/*
 * Four public handlers each load the scene whose name is held in the matching string field: c1,
 * c2, local or ve.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuMode : MonoBehaviour
{
    public string c1, c2, local,ve;
  public void VS1()
    {
        SceneManager.LoadScene(c1);

    }

    public void VS2()
    {
        SceneManager.LoadScene(c2);
    }

    public  void LocalMui()
    {
        SceneManager.LoadScene(local);
    }

    public void VEE()
    {
        SceneManager.LoadScene(ve);
    }
}
