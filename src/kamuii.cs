/*
 * Moves objects that enter this trigger to x = 0, y = 0, keeping z: "ene"-tagged objects when k is
 * 0, otherwise "pla"-tagged ones. The 1000 limit lets MoveTowards jump there from anywhere within
 * 1000 units.
 */
using UnityEngine;

public class kamuii : MonoBehaviour {
    public int k;
    private void OnTriggerEnter2D(Collider2D col) {
        if (k == 0) {
            if (col.gameObject.tag == "ene") {
                col.gameObject.transform.position = Vector3.MoveTowards(col.gameObject.transform.position, new Vector3(0f, 0f,
            col.gameObject.transform.position.z), 1000);
            }
        } else {
            if (col.gameObject.tag == "pla") {
                col.gameObject.transform.position = Vector3.MoveTowards(col.gameObject.transform.position, new Vector3(0f, 0f,
            col.gameObject.transform.position.z), 1000);
            }
        }
    }
}
