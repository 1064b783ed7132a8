using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
    public delegate void dlg_LoadABWithParams(AssetBundle tmp_AssetBundle, params object[] arg_Param);
    public delegate void dlg_LoadAB(AssetBundle tmp_AssetBundle, object arg_Param = null);
    public delegate void dlg_LoadABs(ArrayList arg_ArrayList);

    private int m_TotalFileNumberToLoad = -1;
    [HideInInspector]
    public bool m_Init = false;

    public delegate void delegate_EventHandler();
    public delegate void delegate_ErrorHandler(string ErrorMessage);

    private delegate_EventHandler m_InitCompleteHandler;
    private delegate_EventHandler m_LoadCompleteHandler;
    private delegate_ErrorHandler m_ErrorHandler;

    private WWW m_www_BundleAsset;


    ///////////////////////////////////////////////

    private DevSettingsSO m_DevSettings;

    private string m_url_Patch;
    private string m_url_PatchListFile;
    private string m_url_PatchListFileOnDevice;
    private int m_LoadedFileNumber;
    private string m_CurrentLoadingFilename;
    private float m_CurrentLoadingProgress;
    private bool m_Force;
    private bool m_LoadCompleted = false;
    private bool m_Busy = false;

    private SimpleJSON.JSONClass m_LoadFlagJson;

    ///////////////////////////////////////////////
    // Local Variable

    private WWW www_PatchList; // file url setup, local, server

    //XmlNodeList 는 XML 노드들을 저장하는 LIST 타입 중 하나이다.
    //각 노드를 인덱스[i]로 구분하여 사용하며 노드의 갯 수를 확인하기 위해서는 Count함수를 사용한다.
    private System.Xml.XmlNodeList tmp_nlst_Local;
    private System.Xml.XmlNodeList tmp_nlst_Server;



    private FileStream m_CurrentFileOpened;
    private bool m_Wifi = false;
    private bool m_Wifi2 = false;

    public FileStream prop_CurrentFileOpened { get { return m_CurrentFileOpened; } }

    ///////////////////////////////////////////////
    // Initialize

    public void Initialize(delegate_EventHandler arg_InitHandler, delegate_EventHandler arg_CompleteHandler, delegate_ErrorHandler arg_ErrorHandler)
    {
        m_InitCompleteHandler = arg_InitHandler;
        m_LoadCompleteHandler = arg_CompleteHandler;
        m_ErrorHandler = arg_ErrorHandler;

        StringBeforeDownloadingAssets.Initialize();

        m_DevSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
        m_Force = m_DevSettings.m_ForceLoadAssetBundle;
        m_LoadFlagJson = SimpleJSON.JSONNode.Parse(m_DevSettings.AssetLoadFlag) as SimpleJSON.JSONClass;

        string tmp_Platform = null;
#if UNITY_ANDROID
        tmp_Platform = "Android";
#elif UNITY_IOS
        tmp_Platform = "iOS";
#endif
        Debug.Log("***** /////" + m_DevSettings.m_ConnectTo + "///// *****");
        switch (m_DevSettings.m_ConnectTo)
        {
            case DevSettingsSO.ConnectTo.LIVE:
                m_url_Patch = m_DevSettings.m_url_resserver_Live;
                m_url_Patch = string.Format("{0}/{1}", m_url_Patch, tmp_Platform);
                break;

            case DevSettingsSO.ConnectTo.TEST:
                m_url_Patch = m_DevSettings.m_url_resserver_Test;
                m_url_Patch = string.Format("{0}/{1}", m_url_Patch, tmp_Platform);
                break;

            case DevSettingsSO.ConnectTo.PRIVATE:
                m_url_Patch = m_DevSettings.m_url_resserver_Private;
                m_url_Patch = string.Format("{0}/{1}", m_url_Patch, tmp_Platform);
                break;
        }
        Debug.Log(string.Format("{0}/{1}", m_url_Patch, "CurrentPatchPath.cfg"));
        WWW temp = new WWW(string.Format("{0}/{1}", m_url_Patch, "CurrentPatchPath.cfg"));
        while (!temp.isDone)
        {
            if (temp.error != null)
            {
                DebugHelper.Log("CurrentPatchPath.cfg file not found.", "OK");
                return;
            }
        }

        SimpleJSON.JSONNode m_JSONNode = SimpleJSON.JSON.Parse(temp.text);
        m_url_Patch = string.Format("{0}/{1}", m_url_Patch, m_JSONNode["Path"].Value);

        m_LoadedFileNumber = 0;
        m_url_PatchListFile = string.Format("{0}/{1}", m_url_Patch, "UpdateList.cfg");
        m_url_PatchListFileOnDevice = string.Format("{0}/{1}", Application.persistentDataPath, "UpdateList.cfg");

        LogMessage.Print(m_url_PatchListFile);
        LogMessage.Print(m_url_PatchListFileOnDevice);

        AssetBundle_Downloader.instance.Set_TimeOut_Value(30);
        AssetBundle_Downloader.instance.Set_Paths(Application.persistentDataPath, m_url_Patch, "UpdateList.cfg");
        AssetBundle_Downloader.instance.Set_ProgressReceiver(Progress_CurrentAssetBundle, Progress_AllCountAssetBundle, Progress_CurrentFileName);
        AssetBundle_Downloader.instance.Set_StateObserver(UpdateState_Observer);
        AssetBundle_Downloader.instance.Start_Initialize();

        m_Init = true;
    }

    private void Progress_CurrentAssetBundle(float value)
    {
        m_CurrentLoadingProgress = value;
    }

    private void Progress_AllCountAssetBundle(int all, int count)
    {
        m_TotalFileNumberToLoad = all;
        m_LoadedFileNumber = count;
    }

    private void Progress_CurrentFileName(string filename)
    {
        m_CurrentLoadingFilename = filename;
    }

    private void UpdateState_Observer(AssetBundle_Downloader.UPDATE_STATE state, string message)
    {
        if (string.IsNullOrEmpty(message) == false)
            Debug.Log(message);

        switch (state)
        {
            case AssetBundle_Downloader.UPDATE_STATE.Init_Complete:
                if (m_TotalFileNumberToLoad > 0)
                {
                    var tmp_list = new List<mbox_Window_Confirm.OnEndDelegate>();
                    tmp_list.Add(() =>
                    {
                        m_InitCompleteHandler();
                        AssetBundle_Downloader.instance.Start_Update();
                    });
                    MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, StringBeforeDownloadingAssets.GetMessage(2), tmp_list);
                }
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Updating_Complete:
                m_LoadCompleted = true;
                m_LoadCompleteHandler();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Server_Connect_Fail:
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(8));
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Network_unstable:
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(38));
                break;

            case AssetBundle_Downloader.UPDATE_STATE.File_Exception:
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(39));
                break;
			
			case AssetBundle_Downloader.UPDATE_STATE.XmlException:
				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(40));
				break;
        }
    }

    ///////////////////////////////////////////////
    // GetSingleAssetBundle

    public void GetSingleAssetBundle(string arg_str_AssetBundleName, dlg_LoadAB arg_dlg_Next, object arg_Param = null)
    {
        StartCoroutine(local_GetSingleAssetBundle(arg_dlg_Next, arg_str_AssetBundleName, arg_Param));
    }

    public void GetSingleAssetBundleWithParams(string arg_str_AssetBundleName, dlg_LoadABWithParams arg_dlg_Next, params object[] arg_Param)
    {
        StartCoroutine(local_GetSingleAssetBundleWithParams(arg_dlg_Next, arg_str_AssetBundleName, arg_Param));
    }

    //////////////////////////////////////////

    public int GetTotalFileNumberToLoad()
    {
        return m_TotalFileNumberToLoad;
    }

    public string GetCurrentLoadingFilename()
    {
        return m_CurrentLoadingFilename;
    }

    public float GetCurrentLoadingFile_Progress()
    {
        return m_CurrentLoadingProgress;
    }

    public int GetLoadedFileNumber()
    {
        return m_LoadedFileNumber;
    }

    ///////////////////////////////////////////////

    public void SetForceLoading(bool arg_Flag)
    {
        m_Force = arg_Flag;
    }

    public void ReDownloadAsset()
    {
        if(AssetBundle_Downloader.instance.Refresh_Update() == false)
        {
        }
    }

    IEnumerator local_GetSingleAssetBundle(dlg_LoadAB arg_dlg_Next, string arg_str_AssetBundleName, object arg_Param)
    {
        Debug.Log(arg_str_AssetBundleName);

        while (!m_LoadCompleted || m_Busy)
            yield return null;

        WWW tmp_www_AssetBundle = new WWW("file://" + Application.persistentDataPath + "/" + arg_str_AssetBundleName);
        m_Busy = true;
        float sum = 0;
        float timeout = 15;
        while (!tmp_www_AssetBundle.isDone && string.IsNullOrEmpty(tmp_www_AssetBundle.error) && (sum < timeout))
        {
            sum += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        if(sum >= timeout)
        {
            MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(42));
            tmp_www_AssetBundle.Dispose();
            m_Busy = false;
            arg_dlg_Next(null, arg_Param);
            yield break;
        }
        else if (string.IsNullOrEmpty(tmp_www_AssetBundle.error) == false)
        {
            string tmp_msg = null;
            switch (tmp_www_AssetBundle.error.Trim())
            {
                case "404 Not Found":
                    tmp_msg = StringBeforeDownloadingAssets.GetMessage(41);
                    break;
                default:
                    tmp_msg = string.Format("{0}\n{1}",StringBeforeDownloadingAssets.GetMessage(7), tmp_www_AssetBundle.error);
                    break;
            }
            MessageBoxManager.ShowSimpleCheckBox(tmp_msg);
        }

        m_Busy = false;
        arg_dlg_Next(tmp_www_AssetBundle.assetBundle, arg_Param);
        tmp_www_AssetBundle.Dispose();
    }

    IEnumerator local_GetSingleAssetBundleWithParams(dlg_LoadABWithParams arg_dlg_Next, string arg_str_AssetBundleName, params object[] arg_Param)
    {
        while (!m_LoadCompleted || m_Busy)
            yield return null;

        WWW tmp_www_AssetBundle = new WWW("file://" + Application.persistentDataPath + "/" + arg_str_AssetBundleName);
        m_Busy = true;
        yield return tmp_www_AssetBundle;

        m_Busy = false;
        arg_dlg_Next(tmp_www_AssetBundle.assetBundle, arg_Param);
    }
}
