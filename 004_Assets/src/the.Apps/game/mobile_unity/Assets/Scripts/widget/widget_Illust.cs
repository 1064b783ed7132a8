/*
 * Shows one illustration full screen with a looping Spine background, sliding menus and a close
 * path that tears the view down. OpenIllust starts the LoadIllust coroutine and loads the
 * background bundle in parallel. LoadIllust reads the image from a local PNG if one exists,
 * otherwise downloads it and saves it as that PNG for later opens. Close runs the caller's
 * callback and destroys the object, and OnDestroy then unloads the kept background bundle.
 */
using UnityEngine;

using System;
using System.Collections;
using System.IO;

using SyleRen;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using FOM.ClientPacketDataSerializer.ToServer;
using FOM.ClientPacketDataSerializer.ToClient;

using Spine.Unity;

public class view_IllustDetail : MonoBehaviour
{
	public GameObject							m_MenuTop;
	public GameObject							m_MenuBottom;
	public SkeletonAnimation					m_SKA;
	public TweenAlpha							m_ScreenShotEffect;

	public UITexture							m_Imgae;
	public UILabel 								m_Illust;
	public UILabel 								m_VoiceActor;

	public GameObject							m_VoiceBtn;
	public GameObject							m_CaptureBtn;
	public GameObject							m_ReloadBtn;

	public GameObject							m_SocialBtn;
	
	/// <summary>
	/// Background bundle kept from OpenIllust's callback so OnDestroy can unload it together with
	/// its loaded assets.
	/// </summary>
	private AssetBundle 						m_CashingAsset;

	/// <summary>
	/// Only set when CaptureScreenShot is called with numbering; otherwise the last stored name, or
	/// null, is reused.
	/// </summary>
	private string 								m_str_FileName = null;
	
	/// <summary>
	/// Tracks which of the two menu positions TouchIllust last moved to.
	/// </summary>
	private bool								m_Reverse = false;

	public delegate void CloseMethod();

	private CloseMethod 						m_CloseEvent;

	private IEnumerator LoadIllust(view_MandrakeDetail.IllustData data)
	{
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Loading").SetActive(true);
		UITexture TargetTexture = new UITexture();

		string cached_filaname = string.Format("{0}/{1}.png", Application.persistentDataPath, data.Stand_Illust);
		// Removes every "/<platform>" from the resource server URL, then appends
		// "/Illust/<name>.png", e.g. "base/Android" with platform "Android" gives
		// "base/Illust/X.png".
		string download_url = string.Format("{0}/{1}/{2}.png", Undisposables.m_NetworkManager.m_url_ResourceServer.Replace("/" + Undisposables.m_NetworkManager.m_Platform, string.Empty), "Illust", data.Stand_Illust);

		WWW www;
		if (File.Exists(cached_filaname) == true)      
		{                  
			www = new WWW("file:///" + cached_filaname);
		}      
		else
		{
			www = new WWW(download_url);
		}

		/**
		 * Calculate the time to wait world.
		 * If exceeded the time, erase the timeout wwwclient & erase loading.
		 **/
		float sum = 0.0f;
		float timeout = 15f;
		// Polls once per frame end, adding frame time, until the request finishes, reports an
		// error or 15 seconds pass.
		while( www.isDone == false && string.IsNullOrEmpty(www.error) == true && sum < timeout )
		{
			sum += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		if( sum >= timeout )
		{
			MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(42));
			www.Dispose();
		}
		else if ( string.IsNullOrEmpty(www.error) == false )
		{
			Debug.Log("[" + www.error + "]");
			string error_message = null;
			// Only an exact trimmed "404 Not Found" gets message 41; any other error shows message
			// 7 followed by the raw error text.
			switch( www.error.Trim() )
			{
			case "404 Not Found":
				error_message = StringBeforeDownloadingAssets.GetMessage(41);
				break;
			default:
				error_message = string.Format("{0}\n{1}",StringBeforeDownloadingAssets.GetMessage(7),www.error);
				break;
			}
			MessageBoxManager.ShowSimpleCheckBox(error_message);
		}
		else
		{
				if ( TargetTexture.mainTexture == null )
				{
					TargetTexture.mainTexture = new Texture2D(www.texture.width,www.texture.height);
				}
				TargetTexture.mainTexture = www.texture;
				www.LoadImageIntoTexture( (Texture2D)TargetTexture.mainTexture );

				// Caching한 png파일이 없는 경우 png파일을 생성함
				yield return new WaitForEndOfFrame();
				if( false == File.Exists(cached_filaname) )
				{
					Texture2D t = TargetTexture.mainTexture as Texture2D;
					byte[] bytes = t.EncodeToPNG();
					File.WriteAllBytes(cached_filaname, bytes);
				}
	
				((Texture2D)TargetTexture.mainTexture).name = data.Stand_Illust;
		}

		// Runs after every outcome, so the loading overlay is hidden even after a timeout or
		// error.
		m_Imgae.gameObject.SetActive(true);
		m_Imgae.mainTexture = TargetTexture.mainTexture;
		ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Loading").SetActive(false);
		TargetTexture = null;
	}

	/* 일러스트 상세화면 열기. */
	public void OpenIllust( view_MandrakeDetail.IllustData data, CloseMethod method = null )
	{
		// A null method is allowed; Close checks for it.
		m_CloseEvent = method;

		// Lets the ESC handler call Close; Close removes this registration.
		ESCWindowCloser.Register(this.gameObject, Close, false);

		// SNS Disable
		m_SocialBtn.SetActive(false);
		m_ReloadBtn.SetActive(false);
		m_CaptureBtn.SetActive(false);
		
		m_Imgae.gameObject.SetActive(false);

		StartCoroutine(LoadIllust(data));

		// The bracketed hex code colours only "Illust by" in the label; the artist name keeps the
		// default colour.
		m_Illust.text = string.Format("[67a3d6]Illust by[-] {0}",data.Artist);
		m_VoiceActor.text = string.Empty;

		// 배경 셋팅
		AssetBundleManager abm = ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>();
		// The bundle arrives through the callback, so the Spine background is set up after
		// OpenIllust has returned.
		abm.GetSingleAssetBundle("_asset_cutinbackground.unity3d", (AssetBundle arg_AssetBundle, System.Object arg_Params) =>
		{
			Spine.Unity.SkeletonDataAsset spine_data = (Spine.Unity.SkeletonDataAsset)arg_AssetBundle.LoadAsset("CutinBackground_SkeletonData");
			m_SKA.skeletonDataAsset = spine_data;
			m_SKA.Initialize(true);
			m_SKA.loop = true;
			m_CashingAsset = arg_AssetBundle;
		}, null);
	}

	void OnDestroy()
	{
		if (m_CashingAsset != null)
			m_CashingAsset.Unload(true);
		// Clears Unity's cached asset bundles in addition to unloading this view's own bundle.
		if(Caching.CleanCache())
			Debug.Log("Successed Clean Cache");
		else
			Debug.Log("Failed Clean Cache");

	}

	/// <summary>
	/// Each call alternates the two menus between two x positions, animating over 0.5 seconds:
	/// first to -570 and 540, then back to -700 and 710.
	/// </summary>
	public void TouchIllust()
	{
		if(!m_Reverse)
		{
			iTween.MoveTo (m_MenuTop,iTween.Hash("x",-570, "time",0.5));
			iTween.MoveTo (m_MenuBottom,iTween.Hash("x",540, "time",0.5));	
			m_Reverse = true;
		}
		else
		{
			iTween.MoveTo (m_MenuTop,iTween.Hash("x",-700, "time",0.5));
			iTween.MoveTo (m_MenuBottom,iTween.Hash("x",710, "time",0.5));	
			m_Reverse = false;
		}
	}

	private void CaptureScreenShot(string arg_FileName, bool arg_Numbering)
	{
		if(arg_Numbering)
		{
			// Prefixes a local timestamp, e.g. "2024_01_31_09_05_07_shot.png" style names, so
			// repeated captures get distinct files.
			m_str_FileName = System.DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss_") + arg_FileName;
		}
		
		Application.CaptureScreenshot(m_str_FileName);
		StartCoroutine("WaitCapture");
	}
	
	private IEnumerator WaitCapture()
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	public void StopTween()
	{
		// Rewinds the flash tween and hides its object so the next capture can start it from the
		// beginning.
		m_ScreenShotEffect.PlayReverse();
		m_ScreenShotEffect.ResetToBeginning();
		m_ScreenShotEffect.gameObject.SetActive(false);
	}

	public void OnClickTwitter()
	{
		Debug.Log("OnClickTwitter");
	}

	public void OnClickReload()
	{
		Debug.Log("OnClickReload");
	}

	public void OnClickVoice()
	{
		Debug.Log("OnClickVoice");
	}
	/// <summary>
	/// Calls the caller's callback first, then unregisters from ESC, frees textures and unused
	/// assets and destroys this object immediately, which triggers OnDestroy.
	/// </summary>
	public void Close()
	{
		if( m_CloseEvent != null ) 
		{
			m_CloseEvent();
		}

		ESCWindowCloser.Remove(Close);
		m_Imgae.mainTexture = null;
		DestroyImmediate(m_Imgae.mainTexture, true);
		Resources.UnloadUnusedAssets();
		m_Imgae = null;
		m_SKA = null;
		DestroyImmediate( this.gameObject, true );
		System.GC.Collect();
	}
}
