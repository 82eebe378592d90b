/*
 * Each frame, moves the camera to the x of the object tagged "pla", keeping its own y and z, and
 * holds x within -11 to 11.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameObject pla;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        pla = GameObject.FindGameObjectWithTag("pla");
        // A step of 30 units lets the camera cover any shorter gap in a single frame.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(pla.transform.position.x, transform.position.y, transform.position.z),30);
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -11, 11f), transform.position.y, transform.position.z);
    }
}
