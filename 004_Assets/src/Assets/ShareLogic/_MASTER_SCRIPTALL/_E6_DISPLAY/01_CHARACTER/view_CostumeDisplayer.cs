/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;


public class view_CostumeDisplayer : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
