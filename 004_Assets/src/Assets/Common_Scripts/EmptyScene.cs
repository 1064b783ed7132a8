/*
 * Clears the cache, frees unused UI and asset memory and forces a garbage collection, then loads
 * the friend or gameplay scene depending on the MakeCity_Friend invite flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class EmptyScene : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
	{
		MakeCity_Friend temp = GameObject.Find("MakeCity_Friend").GetComponent<MakeCity_Friend>();

		if(Caching.CleanCache() == true)
			Debug.Log("Successed Clean Cache");
		else
			Debug.Log("Failed Clean Cache");

		UIDrawCall.ReleaseInactive();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		if(temp.m_FriendInvite == true)
			StartCoroutine(NextLevel("5_Friend"));
		else
			StartCoroutine(NextLevel("4_GamePlay"));
	}

	IEnumerator NextLevel(string arg_LevelName)
	{
		// Input is blocked first, then a half-second wait runs before the asynchronous load
		// starts.
		LoadingIndicator.BlockScene();		
		yield return new WaitForSeconds(0.5f);
		AsyncOperation async = SceneManager.LoadSceneAsync(arg_LevelName);
		yield return async;
	}
}
