/*
 * Fills the download group's title, help and restart-button labels with localized restart
 * messages, then, on click, asks the scene's SceneManager_Update to redownload asset bundles.
 */
using UnityEngine;

public class rootview_Update : MonoBehaviour {
	/// <summary>
	/// Blocks repeat clicks: set on click, cleared by Push three seconds later.
	/// </summary>
	bool m_Push = false;

	// Use this for initialization
	void Start () {
		GameObject group_download = ObjectFinder.Seek (this.gameObject, "[group_download]");

		ObjectFinder.Seek (group_download, "lbl_title").GetComponent<UILabel> ().text = StringBeforeDownloadingAssets.GetMessage ((int)StringBeforeDownloadingAssets.MessageID.RESTART_TO_CONTINUE);
		ObjectFinder.Seek (group_download, "lbl_help").GetComponent<UILabel> ().text = StringBeforeDownloadingAssets.GetMessage ((int)StringBeforeDownloadingAssets.MessageID.RESTART_TO_COMPLETE_UPADATE);
		ObjectFinder.Seek (group_download, "[btn_restart]", "lbl_Normal").GetComponent<UILabel> ().text = StringBeforeDownloadingAssets.GetMessage ((int)StringBeforeDownloadingAssets.MessageID.BUTTON_RESTART);
	}

	public void onclick_DownloadAssetBundles(){
		if(m_Push)
			return;
		
		m_Push = true;
		GameObject mySceneManager = GameObject.Find("SceneManager");
		SceneManager_Update sceneManager = mySceneManager.GetComponent<SceneManager_Update>();
		sceneManager.RedownloadAssetBundles();

		// Invoke finds Push by its name, so renaming Push leaves the click lock set for good.
		Invoke("Push", 3f );
	}

	void Push(){
		m_Push = false;
	}

	public void Animate(){
		// Requires an Animator with an "Animate" trigger on this object.
		this.GetComponent<Animator> ().SetTrigger ("Animate");
	}
}
