/*
 * An empty MonoBehaviour whose Update does nothing each frame.
 */
using UnityEngine;

public class HuyDk : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
       
    }
}
