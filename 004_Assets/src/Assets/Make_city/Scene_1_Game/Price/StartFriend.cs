/*
 * On start, finds MakeCity_Friend under Undisposables and runs its CitySetting.
 */
using UnityEngine;

public class StartFriend : MonoBehaviour {


	void Start () {
	
		MakeCity_Friend makeTemp = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		makeTemp.CitySetting();

	}
}
