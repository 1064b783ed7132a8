/*
 * Keeps the files under Local_path in step with a server XML list of file entries that carry name
 * and version attributes. Initialize_UpdateList fetches that list and compares it with the local
 * list file. It queues new or changed entries in Update_List and saves the local list with the
 * changed entries removed. Process_UpdateList then downloads each queued file, writes it under
 * Local_path, copies its server node into XmlDoc_local and saves the list at intervals. Both
 * coroutines share the Timeout_Checker stall watchdog through Timeout_check and Timeout_elapsed,
 * and they report through State_Observer and the progress callbacks. Callers set paths and every
 * receiver, call Start_Initialize, and call Start_Update after Init_Complete.
 */
using UnityEngine;

using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;

/// <summary>
/// Asset bundle downloader.
///  * 서버에서 다운로드 받을 번들 리스트를 받아온다.
///  * 로컬에서 다운로드받은 번들 리스트를 가져온다.
///  * 서버의 리스트와 로컬의 리스트를 비교한다.
///  * '로컬의 리스트 파일'과 다른 것은 서버에서 가져온다.
///  * 다운로드한 번들은 '로컬'로 저장한다.
///  * '다운로드한 번들'의 정보는 '로컬의 리스트 파일'에 저장한다.
/// </summary>
public class AssetBundle_Downloader : MonoBehaviour
{
	/// <summary>
	/// Every value is sent to State_Observer through StateChanger. Network_unstable also acts as
	/// the stop signal that both download loops poll.
	/// </summary>
	public enum UPDATE_STATE
	{
		// 일반적 사용상태.
		Idle,

		// Server의 xml file을 초기화.
		Init_UpdateList,

		// Server의 xml file의 초기화를 완료됨.
		Init_Complete,

		// 다운로드 진행 중을 쏜다.
		Updating,

		// 서버에서 전부 다운받고 다 저장 끝났을때.
		Updating_Complete,

		// 서버에 연결 실패.
		Server_Connect_Fail,

		// Network Unstable.
		Network_unstable,

		// File 관련 에러.
		File_Exception,

		// XML 에러.
		XmlException,
	};

	/// <summary>
	/// Set only by the instance getter, which creates the component lazily.
	/// </summary>
	public static AssetBundle_Downloader _Instance;

	/// <summary>
	/// Progress handles.
	/// </summary>
	private System.Action<float> Progress_CurrentAssetBundle = null;
	/// <summary>
	/// Receives (total, current); Initialize_UpdateList sends (total, 0), and Process_UpdateList
	/// sends a current index that starts at 1.
	/// </summary>
	private System.Action<int, int> Progress_AllCounts = null;
	private System.Action<string> Progress_CurrentFile = null;

	/// <summary>
	/// statemachine handle.
	/// </summary>
	private System.Action<UPDATE_STATE, string> State_Observer = null;
	/// <summary>
	/// Written only by StateChanger; Refresh_Update and Stop_Update check it to decide whether they
	/// may act.
	/// </summary>
	private UPDATE_STATE current_State = UPDATE_STATE.Idle;



	/// <summary>
	/// timeout
	/// </summary>
	private bool Timeout_check = false;
	/// <summary>
	/// Seconds of unbroken stall; the download loops reset it to 0 whenever progress advances.
	/// </summary>
	private float Timeout_elapsed = 0;



	/// <summary>
	/// Queue of server entries still to download; the head is removed only after its file and list
	/// entry are stored, so a stopped run keeps the unfinished items.
	/// </summary>
	private List<UpdateItem> Update_List = null;
	/// <summary>
	/// In-memory copy of the local list; nodes for downloaded files are appended to its root
	/// element.
	/// </summary>
	private XmlDocument XmlDoc_local = null;
	
	
	/// <summary>
	/// Private so callers go through instance, which builds the component with AddComponent.
	/// </summary>
	private AssetBundle_Downloader(){}



	public static AssetBundle_Downloader instance
	{
		get
		{
			// On first access, builds a new GameObject carrying this component; Timeout_value
			// starts at 10 seconds because its setter is private.
			if(_Instance == null)
			{
				GameObject downloader = new GameObject("_AssetBundle_Downloader");
				_Instance = downloader.AddComponent<AssetBundle_Downloader>();

				// default.
				_Instance.Timeout_value = 10.0f;
			}

			return _Instance;
		}
	}



	public string Local_path
	{
		get; private set;
	}

	public string Server_path
	{
		get; private set;
	}

	public string UpdateList_FileName
	{
		get; private set;
	}

	/// <summary>
	/// timeout
	/// </summary>
	public float Timeout_value
	{
		get; private set;
	}



	/// <summary>
	/// 다운로드 경로 설정.
	/// </summary>
	public void Set_Paths(string local, string server, string filename)
	{
		Local_path = local;
		Server_path = server;
		UpdateList_FileName = filename;
	}
	


	/// <summary>
	/// 타임아웃 시간 설정.
	/// </summary>
	public bool Set_TimeOut_Value(float limit_time)
	{
		// Rejects zero and negative limits, because Timeout_Checker would then skip its wait loop
		// entirely.
		if(limit_time <= 0.0f) return false;

		Timeout_value = limit_time;
		return true;
	}



	/// <summary>
	/// 프로그레스 수신 delegate 설정.
	/// </summary>
	public void Set_ProgressReceiver(
		System.Action<float> progress_CurrentAssetBundle,
		System.Action<int,int> progress_allCounts,
		System.Action<string> progress_currentFile)
	{
		Progress_CurrentAssetBundle = progress_CurrentAssetBundle;
		Progress_AllCounts = progress_allCounts;
		Progress_CurrentFile = progress_currentFile;
	}


	
	/// <summary>
	/// 상태 수신자 delegate 설정.
	/// </summary>
	public void Set_StateObserver(System.Action<UPDATE_STATE ,string> state_observer)
	{
		State_Observer = state_observer;
	}



	/// <summary>
	/// 로컬 경로 획득.
	/// </summary>
	public string Local_Path(string asset_name)
	{
		return Path.Combine(Local_path, asset_name);
	}

	/// <summary>
	/// 서버 경로 획득.
	/// </summary>
	public string Server_Path(string asset_name)
	{
		return string.Format("{0}/{1}", Server_path, asset_name);
	}

	/// <summary>
	/// 서버의 패치리스트 경로 획득.
	/// </summary>
	public string Server_Update_Path()
	{
		// Appends a random key from 0 to 999, e.g. "list.xml?key=417", so repeated requests use
		// differing URLs and a URL-keyed cache is less likely to return an old list.
		return string.Format("{0}/{1}?key={2}", Server_path, UpdateList_FileName, UnityEngine.Random.Range(0, 1000));
	}

	/// <summary>
	/// 로컬 패치리스트 경로 획득.
	/// </summary>
	public string Local_Update_Path()
	{
		return string.Format("{0}/{1}", Local_path, UpdateList_FileName);
	}



	/// <summary>
	/// 로컬의 패치리스트 삭제.
	/// </summary>
	public bool Delete_Local_UpdateList()
	{
		try
		{
			// Returns true only when the file existed and was deleted; returns false when it was
			// absent.
			if(File.Exists( Local_Update_Path() ) )
			{
				File.Delete( Local_Update_Path() );
				return true;
			}

			return false;
		}
		catch(FileNotFoundException e)
		{
			string message = "Delete_Local_UpdateList()";
			foreach (DictionaryEntry de in e.Data)
			{
				message = message + "\n" + de.Key.ToString() + de.Value;
			}
			Debug.Log(message);

			return false;
		}
	}



	/// <summary>
	/// 내부 초기화.
	/// </summary>
	public void Start_Initialize()
	{
		// A fresh document and queue on every call, so a refresh rebuilds the comparison from
		// scratch.
		XmlDoc_local = new XmlDocument();
		Update_List = new List<UpdateItem>();

		Timeout_check = false;
		Timeout_elapsed = 0;

		// Started by name so the StopCoroutine(string) calls in Refresh_Update and Stop_Update can
		// end it.
		StartCoroutine("Initialize_UpdateList");
	}

	/// <summary>
	/// 업데이트 시작.
	/// </summary>
	public void Start_Update()
	{
		StartCoroutine("Process_UpdateList");
	}

	/// <summary>
	/// Restarts only from Init_Complete or an error state (Server_Connect_Fail, Network_unstable,
	/// File_Exception, XmlException); returns false while idle, initializing, updating or complete.
	/// </summary>
	public bool Refresh_Update()
	{
		if(current_State == UPDATE_STATE.Idle) return false;
		if(current_State == UPDATE_STATE.Init_UpdateList) return false;
		if(current_State == UPDATE_STATE.Updating) return false;
		if(current_State == UPDATE_STATE.Updating_Complete) return false;

		StopCoroutine("Timeout_Checker");
		StopCoroutine("Initialize_UpdateList");
		StopCoroutine("Process_UpdateList");

		Start_Initialize();
		return true;
	}
	
	/// <summary>
	/// 업데이트 정지.
	/// </summary>
	public bool Stop_Update()
	{
		// Stops all three coroutines but leaves current_State and Update_List as they are.
		if(current_State == UPDATE_STATE.Idle) return false;
		if(current_State == UPDATE_STATE.Updating_Complete) return false;

		StopCoroutine("Timeout_Checker");
		StopCoroutine("Initialize_UpdateList");
		StopCoroutine("Process_UpdateList");

		return true;
	}



	private void StateChanger(UPDATE_STATE state, string msg = "")
	{
		Debug.Log("AssetBundle_Downloader : Current State : " + state.ToString());
        current_State = state;
		// Invoked directly, so Set_StateObserver must be called before any coroutine starts.
		State_Observer(current_State, msg);
	}



	/// <summary>
	/// 타임아웃 체크.
	/// </summary>
	IEnumerator Timeout_Checker()
	{
		// Time accumulates only on frames where a loop flagged a stall. With Timeout_value 10, ten
		// seconds without progress end this loop and set Network_unstable, and the waiting loop
		// sees that on its next check and exits.
		Timeout_elapsed = 0;

		while(Timeout_elapsed < Timeout_value)
		{
			yield return null;

			if(Timeout_check)
			{
				Debug.Log("Timeout_elapsed : " + Timeout_elapsed);
				Timeout_elapsed = Timeout_elapsed + Time.deltaTime;
			}
		}

		// Reports only if the stall flag is still set when the limit is reached.
		if(Timeout_check)
		{
			StateChanger(UPDATE_STATE.Network_unstable, string.Empty);
		}
	}
	
	

	/// <summary>
	/// 업데이트 리스트 초기화.
	/// </summary>
	IEnumerator Initialize_UpdateList()
	{
		StateChanger(UPDATE_STATE.Init_UpdateList, string.Empty);
		Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : Server_Update_Path() : " + Server_Update_Path());

		// 다운로드할 서버의 리스트 가져오기.
		WWW www_UpdateList = new WWW(Server_Update_Path());

		// One watchdog runs per request; it is stopped below once the request ends normally.
		StartCoroutine("Timeout_Checker");

		float prev_progress = 0.0f;
		while((www_UpdateList.isDone == false)
			 && string.IsNullOrEmpty(www_UpdateList.error) 
			  && current_State != UPDATE_STATE.Network_unstable)
		{
			Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : www_UpdateList.progress : " + www_UpdateList.progress);

			// A frame with no progress gain counts toward the timeout; any gain clears the flag
			// and the elapsed time.
			if(prev_progress >= www_UpdateList.progress)
			{
				Timeout_check = true;
				yield return null;
			}
			else
			{
				Timeout_check = false;
				Timeout_elapsed = 0;
				prev_progress = www_UpdateList.progress;
				Progress_CurrentAssetBundle(prev_progress);
				yield return null;
			}
		}

		// The watchdog has already reported the state, so the coroutine just exits.
		if(current_State == UPDATE_STATE.Network_unstable)
		{
			yield break;
		}

		StopCoroutine("Timeout_Checker");

		Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 2");

		if(string.IsNullOrEmpty(www_UpdateList.error) == false)
		{
			StateChanger(UPDATE_STATE.Server_Connect_Fail, www_UpdateList.error);
			yield break;
		}
		
		XmlDocument XmlDoc_server = new XmlDocument();

		try
		{
			XmlDoc_server.LoadXml(www_UpdateList.text);
		}
		catch(XmlException)
		{
			StateChanger(UPDATE_STATE.XmlException, "Not allow server update list : " + Server_Update_Path());
			yield break;
		}

		XmlNodeList Node_Server_files = null;
		
		try
		{
			// "//file" matches file elements at any depth; no matches gives an empty queue, which
			// ends in Updating_Complete.
			Node_Server_files = XmlDoc_server.SelectNodes("//file");
		}
		catch(XPathException)
		{
			StateChanger(UPDATE_STATE.XmlException, "Not found 'file' node");
			yield break;
		}
		                                             
		if( File.Exists( Local_Update_Path() ) )
		{
			Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 3");
			//경로에 파일이 존재 할 경우.

			try
			{
				XmlDoc_local.Load(Local_Update_Path());
			}
			catch(XmlException)
			{
				StateChanger(UPDATE_STATE.XmlException, "Not allow local update list : " + Local_Update_Path());
				yield break;
			}

			// A server entry is queued when no local entry has its name or when the versions
			// differ. For example, server version 2 against local version 1 is queued, and the
			// local node is removed.
			for(int i = 0; i < Node_Server_files.Count; ++i)
			{
				UpdateItem item = new UpdateItem();
				item.node				= Node_Server_files.Item(i);
				item.server_name		= item.node.Attributes.GetNamedItem("name").Value;
				item.server_version		= item.node.Attributes.GetNamedItem("version").Value;
				
				// Looks up the local entry by its name attribute, using the trimmed server name.
				XmlNode node_local = XmlDoc_local.SelectSingleNode(string.Format("//file[@name='{0}']", item.server_name.Trim() ) );
				
				if(node_local == null)
				{
					Update_List.Add(item);
				}
				else if( (item.server_version.Equals( node_local.Attributes.GetNamedItem("version").Value ) ) == false)
				{
					Update_List.Add(item);

					try
					{
						node_local.ParentNode.RemoveChild(node_local);
					}
					catch(System.ArgumentException)
					{
						StateChanger(UPDATE_STATE.XmlException, "Not Found item in Local. " + item.server_name);
						yield break;
					}
				}
			}



			// Saving now writes the removals to disk before any download, so an interrupted run
			// leaves changed files unlisted and they are queued again next time.
			if(SaveUpdateListToLocal() == false)
			{
				yield break;
			}
		}
		else
		{
			Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 4");
			//경로에 파일이 없을 경우.

			XmlDoc_local = new XmlDocument();

			try
			{
				string new_local = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
									 "<updatelist>\n" +
									 "</updatelist>";
				XmlDoc_local.LoadXml(new_local);
			}
			catch(XmlException)
			{
				StateChanger(UPDATE_STATE.XmlException, "Setting local UpdateList failed.");
				yield break;
			}

			for(int i = 0; i < Node_Server_files.Count; ++i)
			{
				UpdateItem item = new UpdateItem();
				item.node					= Node_Server_files.Item(i);
				item.server_name		= item.node.Attributes.GetNamedItem("name").Value;
				item.server_version	= item.node.Attributes.GetNamedItem("version").Value;

				Update_List.Add(item);
			}

			if(SaveUpdateListToLocal() == false)
			{
				yield break;
			}
		}

		Progress_AllCounts(Update_List.Count, 0);
		StateChanger(UPDATE_STATE.Init_Complete, string.Empty);
		
		// With nothing to download, Init_Complete and then Updating_Complete are reported one
		// after the other.
		if(Update_List.Count > 0)
		{
			// 일련의 처리과정을 거쳐 업데이트 리스트에 담겨져 있는것만 받아오면 됨.
			Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 6");
		}
		else
		{
			Debug.Log("AssetBundle_Downloader : Initialize_UpdateList : 5");
			StateChanger(UPDATE_STATE.Updating_Complete, string.Empty);
		}
	}



	/// <summary>
	/// Relies on Initialize_UpdateList having filled Update_List and given XmlDoc_local a root
	/// element.
	/// </summary>
	IEnumerator Process_UpdateList()
	{
		StateChanger(UPDATE_STATE.Updating, string.Empty);
    
		// 카운트는 1부터.
		int count = 1;
		// 전체 갯수.
		int all_count = Update_List.Count;
		
		Debug.Log("AssetBundle_Downloader : Process_UpdateList : 1");

		while(Update_List.Count > 0)
		{
			// Always takes the head; on failure it stays at the front for a later run.
			UpdateItem item = Update_List[0];
			
			// 전체 진행도 콜백.
			Progress_AllCounts(all_count, count);
			
			// 현재 에셋번들 진행도 콜백.
			Progress_CurrentFile(item.server_name);
			
			Debug.Log(Server_Path(item.server_name));
			WWW www_BundleAsset = new WWW(Server_Path(item.server_name));
			
			StartCoroutine("Timeout_Checker");
			
			float prev_progress = 0.0f;
			while(string.IsNullOrEmpty(www_BundleAsset.error)
				  && www_BundleAsset.isDone == false
				   && current_State != UPDATE_STATE.Network_unstable)
			{
				if(prev_progress >= www_BundleAsset.progress)
				{
					Timeout_check = true;
					yield return null;
				}
				else
				{
					Timeout_check = false;
					Timeout_elapsed = 0;
					prev_progress = www_BundleAsset.progress;
					Progress_CurrentAssetBundle(prev_progress);
					yield return null;
				}
			}
			
			if(current_State == UPDATE_STATE.Network_unstable)
			{
				yield break;
			}

			StopCoroutine("Timeout_Checker");
			
			Debug.Log("AssetBundle_Downloader : Process_UpdateList : 2");
			if(string.IsNullOrEmpty(www_BundleAsset.error) == false)
			{
				// A failed download is reported as Network_unstable, with the request's error text
				// as the message.
				StateChanger(UPDATE_STATE.Network_unstable, www_BundleAsset.error);
				yield break;
			}
			
			// 로컬에 저장.
			if(SaveAssetBundleHere(item.server_name, www_BundleAsset.bytes) == false)
			{
				yield break;
			}

			Debug.Log("AssetBundle_Downloader : Process_UpdateList : 3");
			// A deep import copies the server node into the local document, since a node cannot be
			// appended across documents.
			XmlNode temp = XmlDoc_local.ImportNode(item.node, true);
			// The list is saved when count is 3, 6, 9 and so on, and once at the end. An
			// interrupted run loses at most two recorded entries, and those files are queued again
			// next time.
			XmlDoc_local.DocumentElement.AppendChild(temp);

			// 가끔 저장해준다.
			if(count % 3 == 0) {
				// 작업 도중에 업데이트 리스트 저장.
				if(SaveUpdateListToLocal() == false)
				{
					yield break;
				}
			}

			// 작업을 완료했으니 복사본을 제거.
			count++;
			// The item is dequeued only after its file is saved and its node is appended.
			Update_List.RemoveAt(0);

			yield return null;
		}
		
		// 업데이트 리스트 저장.
		if(SaveUpdateListToLocal() == false)
		{
			yield break;
		}

		Update_Complete();
	}



	void Update_Complete()
	{
		StateChanger(UPDATE_STATE.Updating_Complete, string.Empty);
	}
		



	/// <summary>
	/// 업데이트 리스트 로컬에 저장.
	/// </summary>
	bool SaveUpdateListToLocal()
	{
		// Creates Local_path if needed, then writes the list. Returns false after reporting
		// XmlException or File_Exception, and each caller then ends its coroutine.
		try
		{
			// 없으면 디렉토리 생성.
			if(!Directory.Exists(Local_path)) 
			{
				Directory.CreateDirectory(Local_path);
			}

			// 리스트를 XML로 로컬에 저장.
			XmlDoc_local.Save(Local_Update_Path());

			return true;
		}
		catch(XmlException e)
		{
			string message = "Save failed the 'Update_List' to local.";
			if(e.Data.Count > 0)
			{
				foreach (DictionaryEntry de in e.Data)
				{
					message = message + "\n" + de.Key.ToString() + de.Value;
				}
			}
			
			StateChanger(UPDATE_STATE.XmlException, message);
			return false;
		}
		catch(IOException)
		{
			StateChanger(UPDATE_STATE.File_Exception, "IOException");
			return false;
		}
		catch(System.UnauthorizedAccessException)
		{
			StateChanger(UPDATE_STATE.File_Exception, "UnauthorizedAccessException");
			return false;
		}
	}
	
	/// <summary>
	/// 에셋번들 로컬에 저장.
	/// </summary>
	bool SaveAssetBundleHere(string file_name, byte[] data)
	{
		// FileMode.Create truncates any existing file, so a new version overwrites the old one
		// with the whole byte array.
		string filepath = this.Local_Path(file_name);
		
		try{
			using (FileStream fs = new FileStream(filepath, FileMode.Create))
			{
				try
				{
					fs.Seek(0, SeekOrigin.Begin);
					fs.Write(data, 0, data.Length);
				}
				catch(IOException)
				{
					StateChanger(UPDATE_STATE.File_Exception, "IOException");
					return false;
				}
				catch(System.Exception)
				{
					StateChanger(UPDATE_STATE.File_Exception, "Unkown Exception");
					return false;
				}
				finally
				{
					// Flushes and closes even after a failed write; the using block also disposes
					// the stream.
					if(fs != null)
					{
						fs.Flush();
						fs.Close();
					}
				}
			}
		}
		catch(System.ArgumentException)
		{
			StateChanger(UPDATE_STATE.File_Exception, "ArgumentException");
			return false;
		}
		catch(System.Exception)
		{
			StateChanger(UPDATE_STATE.File_Exception, "Unkown Exception");
			return false;
		}

		Debug.Log("SaveAssetBundleHere : " + file_name + " : Save complete.");

		return true;
	}



	/// <summary>
	/// 업데이트 리스트 구조체.
	/// </summary>
	struct UpdateItem 
	{
		/// <summary>
		/// Keeps the whole server entry so that, once the file is saved, it can be copied with all
		/// its attributes into the local list.
		/// </summary>
		public XmlNode	node;
		public string	server_name;
		public string	server_version;
	};
}
