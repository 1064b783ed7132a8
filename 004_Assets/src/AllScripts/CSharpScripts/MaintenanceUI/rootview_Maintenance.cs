/*
 * Maintenance screen whose button handler reloads the 0_Logo scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rootview_Maintenance : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
	}

    public void onclick_Maintenance()
    {
        SceneManager.LoadScene("0_Logo");
    }
}
