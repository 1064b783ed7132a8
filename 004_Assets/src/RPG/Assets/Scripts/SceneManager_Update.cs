/*
 * Runs the startup update scene: it checks the internet connection, the server state and the
 * client version in turn, then loads asset bundles, the local DB and game settings before
 * animating the lobby and update views. The steps are queued on an Executor, and each validation
 * callback decides the next move. It can call ExecuteNext to advance, call ExecuteCurrent after a
 * message box to retry the same step, or return to the "0_Logo" scene. Update reads m_UpdatePhase
 * each frame to refresh the progress bar and labels. PrepareHierarchyLinks has to fill the cached
 * UI fields before Update or any callback uses them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CATPACKET;
using System.Text.RegularExpressions;

public class SceneManager_Update : MonoBehaviour
{
	/// <summary>
	/// Selects what Update shows each frame; NONE leaves the UI untouched.
	/// </summary>
	private enum UpdatePhase
	{
		NONE,
		ASSET,
		LOCALDB,
		SERVERDB
	}
	
	private AssetBundleManager	m_assetBundleManager;
	private GameObject			m_rootview_Update;
	private GameObject			m_rootview_Maintenence;
	private UIProgressBar		m_gauge;
	private UILabel				m_lbl_Normal_Index;
	private UILabel				m_lbl_Normal_Name;
	private UpdatePhase			m_UpdatePhase = UpdatePhase.NONE;

	/// <summary>
	/// Ordered queue of startup steps; callbacks advance it or rerun its current step.
	/// </summary>
	private Executor			m_Executor;
	/// <summary>
	/// Counts how many times the user has retried the internet check.
	/// </summary>
	private int					m_Counter;
	
	private void Update() {
		switch (m_UpdatePhase)
		{
			case UpdatePhase.ASSET:
				{
					// Progress is read as a 0 to 1 fraction; the label truncates it, so 0.456
					// shows as "(45%)".
					m_gauge.value	= m_assetBundleManager.GetCurrentLoadingFile_Progress();
					m_lbl_Normal_Index.text = string.Format("({0}%)", (int)(m_assetBundleManager.GetCurrentLoadingFile_Progress() * 100.0f));
					// Shows the current file name with loaded and total counts, e.g. "name
					// (3/10)".
					m_lbl_Normal_Name.text	= string.Format("{0} ({1}/{2})", m_assetBundleManager.GetCurrentLoadingFilename(), m_assetBundleManager.GetLoadedFileNumber(), m_assetBundleManager.GetTotalFileNumberToLoad());
					break;
				}
				
			case UpdatePhase.LOCALDB:
				{
					m_gauge.value	= 1.0f;
					m_lbl_Normal_Index.gameObject.SetActive(false);
					m_lbl_Normal_Name.text	= "Loading game data..";
					break;
				}
				
			case UpdatePhase.SERVERDB:
				{
					m_lbl_Normal_Name.text	= "Loading user data..";
					break;
				}
		}
	}
	
	private void Start()
	{
		StartUpdate();
	}

	/// <summary>
	/// Order matters: PrepareHierarchyLinks must run before the Executor starts, because the
	/// callbacks and Update use the cached views and labels.
	/// </summary>
	public void StartUpdate()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("LoadMainLogo");

		GameObject.Find("AudioManager").GetComponent<AudioManager>().Audio_Init();

		NetworkManager NM = Undisposables.m_NetworkManager;

		StringBeforeDownloadingAssets.Initialize();

		PrepareHierarchyLinks();

		// Steps run in the order added; each validation only moves on when its callback calls
		// ExecuteNext.
		m_Executor = new Executor();
		m_Executor.Add(new Execution(NM.ValidateInternetState, this.oncomplete_ValidateInternetState));
		m_Executor.Add(new Execution(NM.ValidateServerState, this.oncomplete_ValidateServerState));
		m_Executor.Add(new Execution(NM.ValidateVersion, this.oncomplete_ValidateVersion));
		m_Executor.Add(new Execution(this.InitializeAssetBundles, null));
		// Starts the internet check; the statement after it moves m_UpdatePhase one step on, from
		// NONE to ASSET on the first call.
		m_Executor.ExecuteNext();

		(m_UpdatePhase += 1).ToString();
	}

	public void RedownloadAssetBundles()
	{
		m_assetBundleManager.ReDownloadAsset();
	}

	public void oncomplete_ValidateInternetState(bool arg_Result, params object[] arg_Params)
	{
		if (arg_Result)
		{
			DebugHelper.Log("[SceneManager_Update] ValidateInternetState : OK");
			m_Executor.ExecuteNext();
		}
		else
		{
			DebugHelper.Log("[SceneManager_Update] ValidateInternetState : Failed");
			List<mbox_Window_Confirm.OnEndDelegate> list_Ondelegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			// Retrying reruns the same internet check through ExecuteCurrent, so the chain does
			// not continue until the check passes.
			list_Ondelegates.Add(delegate() {
				m_Counter ++;
				Debug.Log(m_Counter);
				m_Executor.ExecuteCurrent();
			});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage((int)StringBeforeDownloadingAssets.EResult.CHECK_INTERNET), list_Ondelegates);
		}
	}

	public void oncomplete_ValidateServerState(bool arg_Result, params object[] arg_Params)
	{
		if (arg_Result)
		{
			// On success the first parameter is the server's JSON text, which is expected to hold
			// a "State" field.
			string Contents = (string)arg_Params[0];

			/* Parse JSON */
			SimpleJSON.JSONNode JN_Root = SimpleJSON.JSON.Parse (Contents);
			
			/* Update Server State */
			DebugHelper.Log("[SceneManager_Update] ValidateServerState : {0}", JN_Root["State"].Value);
				
			switch(JN_Root["State"].Value)
			{
				case "Pass":
				{
					m_Executor.ExecuteNext();
					break;
				}
				
				case "Maintenance_Normal":
				{
					ShowMaintenaceWindow("Maintenance_Normal", JN_Root);
					break;
				}

				case "Maintenance_Emergency":
				{
					ShowMaintenaceWindow("Maintenance_Emergency", JN_Root);
					break;
				}
				// Any state string other than the three handled returns to the logo scene instead
				// of continuing.
				default :
				{
					DebugHelper.Log("Not assigned server state!");
					SceneManager.LoadScene("0_Logo");
					break;
				}
			}
		}
		else
		{
			DebugHelper.Log("[SceneManager_Update] ValidateServerState : Failed");
			List<mbox_Window_Confirm.OnEndDelegate> list_Ondelegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			// A failed request reruns the server-state step rather than leaving the scene.
			list_Ondelegates.Add(delegate() {
				m_Executor.ExecuteCurrent();
			});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(28), list_Ondelegates);
		}

	}

	public void oncomplete_ValidateVersion(bool arg_Result, params object[] arg_Params)
	{
		/* Client Version */
		GameObject go_Version_Client = GameObject.Find("lbl_Normal_Client");
		go_Version_Client.GetComponent<UILabel>().text = string.Format("Client version {0}", Application.version);

		/* Advance or not. */
		if (arg_Result)
		{
			string Contents = (string)arg_Params[0];
			
			/* Parse JSON */
			SimpleJSON.JSONNode JN_Root = SimpleJSON.JSON.Parse (Contents);

			// Each run of non-digits becomes a dot, e.g. "v1_2b3" becomes ".1.2.3"; CompareVersion
			// drops the empty leading part.
			string str_Version_Server = Regex.Replace(JN_Root["Version"].Value, @"\D+", ".");
			string str_Version_Client = Regex.Replace(Application.version, @"\D+", ".");

			// Passes when the server version is equal to or lower than the client's, so a newer
			// client also passes.
			if (CompareVersion(str_Version_Server, str_Version_Client) <= 0)
			{
				DebugHelper.Log("[SceneManager_Update] ValidateVersion : OK");
				m_Executor.ExecuteNext();
			}
			else
			{
				DebugHelper.Log("[SceneManager_Update] ValidateVersion : Failed");
				List<mbox_Window_Confirm.OnEndDelegate> list_Ondelegates = new List<mbox_Window_Confirm.OnEndDelegate>();
				list_Ondelegates.Add(delegate() {
					// The button opens the address held in GameSettings.aos_url and does not
					// advance the Executor.
					Application.OpenURL(GameSettings.aos_url);
				});
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage((int)StringBeforeDownloadingAssets.EResult.VALIDATION_VERSION), list_Ondelegates);
			}
		}
		else
		{
			DebugHelper.Log("[SceneManager_Update] ValidateVersion : Failed");
			List<mbox_Window_Confirm.OnEndDelegate> list_Ondelegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			// A failed version request gives no retry; it sends the player back to the logo scene.
			list_Ondelegates.Add(delegate() {
				SceneManager.LoadScene("0_Logo");
			});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage((int)StringBeforeDownloadingAssets.EResult.CHECK_INTERNET), list_Ondelegates);
		}
	}
	
	/// <summary>
	/// Compares the server's ContentsVersion with a copy cached under persistentDataPath; on a
	/// match, a mismatch or a missing file it always advances, and in the last two cases it first
	/// overwrites the cache with the server text.
	/// </summary>
	public void oncomplete_ValidateContentsVersion(bool arg_Result, params object[] arg_Params)
	{
		if (arg_Result)
		{
			string Contents = (string)arg_Params[0];
			string Contents_Local = string.Empty;
			string str_LocalContentsFilePath = string.Format("{0}/{1}", Application.persistentDataPath, "ContentsVersion.cfg");

			/* Parse JSON */
			SimpleJSON.JSONNode JN_Root = SimpleJSON.JSON.Parse (Contents);
			SimpleJSON.JSONNode JN_Root_Local = null;

			GameObject go_Contents = GameObject.Find("lbl_Normal_Content");
			
			//Data/persistent path
			if (File.Exists(str_LocalContentsFilePath))
			{
				// The cached file is read with the platform default encoding and parsed as JSON.
				StreamReader reader = new StreamReader(str_LocalContentsFilePath, System.Text.Encoding.Default);

				Contents_Local = reader.ReadToEnd();

				JN_Root_Local = SimpleJSON.JSON.Parse(Contents_Local);

				reader.Close();

				if (JN_Root_Local["ContentsVersion"].Value.Equals(JN_Root["ContentsVersion"].Value))
				{
					DebugHelper.Log("[SceneManager_Update] ValidateConetentsVersion : OK");
					m_Executor.ExecuteNext();
				}
				else
				{
					DebugHelper.Log("[SceneManager_Update] ValidateConetentsVersion : Failed");

					StreamWriter sw = new StreamWriter (str_LocalContentsFilePath, false);
					sw.Write(Contents);
					sw.Close();

					m_Executor.ExecuteNext();
				}
			}
			else
			{
				StreamWriter sw = new StreamWriter (str_LocalContentsFilePath, false);
				sw.Write(Contents);
				sw.Close();

				go_Contents.GetComponent<UILabel>().text = "Downloading contents version...";
				
				DebugHelper.Log("[SceneManager_Update] ValidateConetentsVersion : New!");
				m_Executor.ExecuteNext();
			}
		}
		else
		{
			DebugHelper.Log("[SceneManager_Update] ValidateConetentsVersion : Failed");
			List<mbox_Window_Confirm.OnEndDelegate> list_Ondelegates = new List<mbox_Window_Confirm.OnEndDelegate>();
			list_Ondelegates.Add(delegate() {
				SceneManager.LoadScene("0_Logo");
			});
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage((int)StringBeforeDownloadingAssets.EResult.CHECK_INTERNET), list_Ondelegates);
		}	
	}
	
	public void oncomplete_InitAssetBundles()
	{
		LoadAssetBundles();
	}
	
	/// <summary>
	/// Adds two callbacks in list order: the first moves view_Indicator and shows the update view
	/// again, and the second returns to the logo scene.
	/// </summary>
	public void onerror_LoadAssetBundles(string arg_Message)
	{
		List<mbox_Window_Confirm.OnEndDelegate> list_Ondelegates = new List<mbox_Window_Confirm.OnEndDelegate>();
		list_Ondelegates.Add(delegate() {
			GameObject.Find("view_Indicator").transform.localPosition = new Vector3(0.0f, 40.0f, 0.0f);
			m_rootview_Update.SetActive(true);
		});
		list_Ondelegates.Add(delegate() {
			SceneManager.LoadScene("0_Logo");
		});
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, arg_Message, list_Ondelegates);
	}
	
	public void oncomplete_LoadAssetBundles(bool arg_Result, params object[] arg_Argument)
	{
		Debug.Log("Assetbundle loading complete.");
		// Continues the chain to the local DB, whose completion initializes settings and animates
		// the views.
		LoadLocalDB(oncomplete_LoadLoalDB);
	}

	/// <summary>
	/// Runs after the local DB step whatever arg_Result holds; GameSettings.Initialized is cleared
	/// before Initialize is called.
	/// </summary>
	public void oncomplete_LoadLoalDB(bool arg_Result, params object[] arg_Arguments)
	{
		GameSettings.Initialized = false;
		GameSettings.Initialize();
		Undisposables.m_NetworkManager.Initialize();
		Animate();
	}

	/// <summary>
	/// Passes the asset bundle manager three callbacks: one to show the update view, one that
	/// continues into oncomplete_LoadAssetBundles, and onerror_LoadAssetBundles for failures.
	/// </summary>
	public void InitializeAssetBundles(Execution.Delegate arg_Delegate)
	{
		m_assetBundleManager.Initialize(delegate() {
			m_rootview_Update.SetActive(true);
		}, delegate() {
			oncomplete_LoadAssetBundles(true);
		}, onerror_LoadAssetBundles);
	}

	public void LoadNextScene()
	{
		StartCoroutine(NextLevel("2_Title"));
	}

	/// <summary>
	/// Blocks the scene and releases lobby objects, then waits to the end of the frame before
	/// starting the async load.
	/// </summary>
	private IEnumerator NextLevel(string arg_LevelName)
	{
		LoadingIndicator.BlockScene();
		
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Lobby").GetComponent<rootview_Lobby>().ReleseObject();
		
		yield return new WaitForEndOfFrame();
		
		AsyncOperation async = SceneManager.LoadSceneAsync(arg_LevelName);
		yield return async;
	}

	private void LoadLocalDB(Execution.Delegate arg_Delegate)
	{
		Debug.Log("LoadLocalDB");

		// When LocalDBManager has already finished loading, the delegate is called at once with
		// true instead of initializing again.
		if (!LocalDBManager.m_LoadCompleted)
		{
			LocalDBManager.Initialize(arg_Delegate);
		}
		else
		{
			arg_Delegate(true);
		}
	}

	/// <summary>
	/// Caches the asset bundle manager and UI nodes found by name; the gauge sits under
	/// [group_download]/[group_gauge], and its labels are its children.
	/// </summary>
	private void PrepareHierarchyLinks()
	{
		m_assetBundleManager	= GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
		m_rootview_Update		= ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Update");
		m_rootview_Maintenence	= ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Maintenence");

		m_gauge					= ObjectFinder.Seek(m_rootview_Update, "[group_download]", "[group_gauge]").GetComponent<UIProgressBar>();
		m_lbl_Normal_Index		= ObjectFinder.Seek(m_gauge.gameObject, "lbl_percent").GetComponent<UILabel>();
		m_lbl_Normal_Name		= ObjectFinder.Seek(m_gauge.gameObject, "lbl_target").GetComponent<UILabel>();
		// The maintenance view starts hidden and is only shown by ShowMaintenaceWindow.
		m_rootview_Maintenence.SetActive(false);
	}
	
	/// <summary>
	/// Normal maintenance shows msg_Normal, the due-time group and lbl_title_2, while emergency
	/// shows msg_Emergency, hides the time group and shows lbl_title. Any other type only activates
	/// the view, keeping the earlier text.
	/// </summary>
	private void ShowMaintenaceWindow(string arg_MaintenanceType, SimpleJSON.JSONNode arg_JSONRoot)
	{
		GameObject go_Msg_normal	= ObjectFinder.Seek(m_rootview_Maintenence, "lbl_desc");
		GameObject go_time			= ObjectFinder.Seek(m_rootview_Maintenence, "[group_time]");

		if (arg_MaintenanceType.Equals("Maintenance_Normal"))
		{
			go_Msg_normal.GetComponent<UILabel>().text = arg_JSONRoot["msg_Normal"].Value;

			GameObject go_Time	= ObjectFinder.Seek(go_time, "lbl_time");
			go_Time.GetComponent<UILabel>().text = arg_JSONRoot["msg_DueTime"].Value;

			go_time.SetActive(true);

			ObjectFinder.Seek(m_rootview_Maintenence, "lbl_title_2").SetActive(true);
			ObjectFinder.Seek(m_rootview_Maintenence, "lbl_title").SetActive(false);
		}
		
		else if (arg_MaintenanceType.Equals("Maintenance_Emergency"))
		{
			go_Msg_normal.GetComponent<UILabel>().text = arg_JSONRoot["msg_Emergency"].Value;

			go_time.SetActive(false);
			
			ObjectFinder.Seek(m_rootview_Maintenence, "lbl_title_2").SetActive(false);
			ObjectFinder.Seek(m_rootview_Maintenence, "lbl_title").SetActive(true);
		}

		m_rootview_Maintenence.SetActive(true);
	}

	private IEnumerator cr_LoadTexture(string arg_TextureName, UITexture arg_Texture)
	{
		NetworkManager	NM	 = Undisposables.m_NetworkManager;
		// Requests "<resource server>/Maintenance/<name>.png".
		WWW				www_This = new WWW(string.Format("{0}/{1}/{2}.png", NM.prop_ResourceServerURL, "Maintenance", arg_TextureName));

		yield return www_This;
		
		// On failure the texture is left as it was and only a log line is written.
		if (www_This.isDone && www_This.error == null)
		{
			arg_Texture.mainTexture = www_This.texture;
		}
		else
		{
			DebugHelper.Log("Image loading failed");
		}
	}
	
	private void LoadAssetBundles()
	{
	}

	/// <summary>
	/// Compares dot-separated numeric parts left to right and returns negative, zero or positive.
	/// Missing or unparsable parts count as 0, so "1.2" equals "1.2.0". For "1.10.2" against "1.9",
	/// the second parts give 10 against 9, so the result is positive.
	/// </summary>
	private static int CompareVersion(string arg_A, string arg_B)
	{
		string[] parts_A = arg_A.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
		string[] parts_B = arg_B.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
		int count = Mathf.Max(parts_A.Length, parts_B.Length);
		for (int i = 0; i < count; i++)
		{
			long value_A = 0;
			long value_B = 0;
			if (i < parts_A.Length) long.TryParse(parts_A[i], out value_A);
			if (i < parts_B.Length) long.TryParse(parts_B[i], out value_B);
			if (value_A != value_B) return value_A.CompareTo(value_B);
		}
		return 0;
	}

	/// <summary>
	/// Final startup step: starts the animations on both the lobby and update root views.
	/// </summary>
	private void Animate()
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Lobby").GetComponent<rootview_Lobby>().Animate();
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Update").GetComponent<rootview_Update>().Animate();
	}
}
