/*
 * Holds this object's height between -4 and 9 every frame, and drops a copy of `ice` at its
 * position each time a trigger tagged "ground" is entered.
 */
using UnityEngine;

public class CongRoi : MonoBehaviour {
    public GameObject ice;

    void Update()
    {
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, -4, 9), transform.position.z);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ground")
        {
            Instantiate(ice, transform.position, Quaternion.identity);
        }
    }
}
