/*
 * Shows and hides a full-screen loading overlay whose objects are found once by Initialize and
 * kept in static fields, so Initialize must run before any other method. Activate turns off the
 * main camera and blocks the scene, and Deactivate reverses that and frees the background texture
 * and the kept asset bundle. FriendDeactivate only hides the overlay and sets a flag. With the
 * flag set, ChangeLoadingImageFromAsset shows the overlay again; without it, it loads a bundle
 * whose callback fills in the background and the indicator atlas.
 */
using UnityEngine;

public class LoadingMonitor : MonoBehaviour {
    private static GameObject m_go_LoadingMonitor;
    private static GameObject m_lbl_CurrentTaskDescription;
    private static GameObject m_indicator_Loading;
    private static UITexture m_img_Background;
    private static GameObject m_go_LoadingIndicator;
    private static AssetBundle m_CashingAsset;

    private static bool m_FreindDeactivate = false;

	public static void Initialize() {
        m_go_LoadingMonitor = ObjectFinder.Seek( GameObject.Find("Undisposables"), new string[]{"LoadingMonitor"} );
        m_go_LoadingIndicator = ObjectFinder.Seek( GameObject.Find("Undisposables"), new string[] { "LoadingIndicator" } );
        m_img_Background = ObjectFinder.Seek( m_go_LoadingMonitor, new string[]{"img_Background"} ).GetComponent<UITexture>();
        m_lbl_CurrentTaskDescription = ObjectFinder.Seek( m_go_LoadingMonitor, new string[]{"lbl_CurrentTaskDescription"} );
        m_indicator_Loading = ObjectFinder.Seek( m_go_LoadingMonitor, new string[]{"indicator_Loading"} );

        //LocalDB가 완료 되었으면 Loading화면에 Text 출력
        if (LocalDBManager.m_LoadCompleted)
        {
            // m_lbl_CurrentTaskDescription 에 로컬DB[900] 입력
            m_lbl_CurrentTaskDescription.GetComponent<UILabel>().text = TextConvertor.Load(900);
        }

        // Clearing the flag makes the next ChangeLoadingImageFromAsset load the bundle instead of
        // showing the overlay again.
        m_FreindDeactivate = false;
		m_go_LoadingMonitor.SetActive(false);
	}
    
    public static void ChangeLoadingImageFromAsset(){
        // After FriendDeactivate the texture and bundle are still loaded, so the overlay is only
        // made visible again. The other branch does not activate the overlay; it only fetches the
        // images.
        if (m_FreindDeactivate == true)
        {
            m_go_LoadingMonitor.SetActive(true);
        }
        else
        {
            AssetBundleManager abm = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
            if(abm != null)
            {
                abm.GetSingleAssetBundle("_asset_loadingmonitor.unity3d", oncomplete_GetSingleAssetBundle, null);
            }
        }
    }

	public static void Activate() {
        GameObject go_CamMain = ObjectFinder.Seek( GameObject.Find("Cameras"), new string[] { "cam_Main" } );

        if (go_CamMain != null)
        {
            go_CamMain.GetComponent<Camera>().enabled = false;
        }

        m_go_LoadingMonitor.SetActive(true);
        LoadingIndicator.BlockScene();
    }
	
	public static void Deactivate() {
        GameObject go_CamMain = ObjectFinder.Seek(GameObject.Find("Cameras"), new string[] { "cam_Main" });

        if (go_CamMain != null)
        {
            go_CamMain.GetComponent<Camera>().enabled = true;
        }
        m_FreindDeactivate = false;
        m_img_Background.mainTexture = null;
        DestroyImmediate(m_img_Background.mainTexture, true);
        Resources.UnloadUnusedAssets();
        // Unloading with true also destroys the texture and atlas taken from the bundle. The field
        // is then cleared so a second Deactivate skips this step.
        if (m_CashingAsset != null)
        {
            m_CashingAsset.Unload(true);
            m_CashingAsset = null;
        }
        m_go_LoadingMonitor.SetActive(false);
        LoadingIndicator.UnblockScene();
    }
    public static void FriendDeactivate()
    {
        GameObject go_CamMain = ObjectFinder.Seek(GameObject.Find("Cameras"), new string[] { "cam_Main" });

        if (go_CamMain != null)
        {
            go_CamMain.GetComponent<Camera>().enabled = true;
        }
        // Unlike Deactivate, the background texture and the kept bundle stay loaded, so the same
        // images can be shown again.
        m_FreindDeactivate = true;
        m_go_LoadingMonitor.SetActive(false);
        LoadingIndicator.UnblockScene();
    }

    public static void ChangeCurrentTaskDescription( string arg_Desc ) {
		m_lbl_CurrentTaskDescription.GetComponent<UILabel>().text = arg_Desc;
	}

    public static void oncomplete_GetSingleAssetBundle(AssetBundle arg_AssetBundle, object arg_Param)
    {

        // The background is set only if Initialize found it, but the indicator atlas is always
        // replaced.
        if (m_img_Background != null)
        {
            m_img_Background.mainTexture = (Texture2D)arg_AssetBundle.LoadAsset("Background");
        }
        m_indicator_Loading.GetComponent<UISprite>().atlas = ((GameObject)arg_AssetBundle.LoadAsset("_asset_loadingIndicator")).GetComponent<UIAtlas>();

        m_CashingAsset = arg_AssetBundle;//나중에 해제할때 재사용하기 위해 캐싱
    }
}
