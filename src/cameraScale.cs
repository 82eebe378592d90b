using UnityEngine;

public class cameraScale : MonoBehaviour
{
    public float width;
    public float height;
    // Start is called before the first frame update
    void Start()
    {
        // For example, width 16 and height 9 give an aspect of about 1.78; height must not be
        // zero.
        Camera.main.aspect = width / height;
    }

   
}
