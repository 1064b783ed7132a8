using UnityEngine;

public class SceneManager_Character : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
}
