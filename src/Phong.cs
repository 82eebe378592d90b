/*
 * Launches its Rigidbody2D once, with a random horizontal speed between -a and b and an upward
 * speed of jumpH, then destroys it after chet seconds.
 */
using UnityEngine;

public class Phong : MonoBehaviour
{
    public float speed;
    public float ngang;
    public float jumpH;
    public float a;
    public float b;
    public float chet;
    void Start()
    {
        ngang = Random.Range(-a, b);
        GetComponent<Rigidbody2D>().velocity = new Vector2(ngang, jumpH);
    }

    void Update()
    {
        Destroy(this.gameObject, chet);
    }
}
