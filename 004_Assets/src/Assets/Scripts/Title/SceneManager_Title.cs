/*
 * Drives the title scene from startup to either the login view or the game. Start shows a blocking
 * indicator and calls Initialize once the local database has loaded. Initialize restores the saved
 * key/UUID pair and checks the newest local terms version. A device with no account sees the terms
 * view. A device with an account asks the server for its account state.
 * response_AccountStateResponse and AgreeTerms then decide between the terms view, the login view
 * and the start button. SNS logins loop back through LoginResult and response_LoginAccountResponse
 * into that same account-state request, and OnClick_Start leaves for the gameplay scene once an
 * account exists.
 */
using UnityEngine;

using UnityEngine.SceneManagement;




using System;

using System.Collections.Generic;

using BestHTTP;

using System.Collections;



using IgaworksUnityAOS;



using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;

using VELROVIK.ClientServerPacket.ToClient;

using SyleRen.Network.Packet;

using SyleRen.Network.Packet.Headers;

using SyleRen.Network.Packet.Payloads;



using SyleRen.Network;

using SyleRen.Network.Base;



using SecurityNetwork;



public class SceneManager_Title : MonoBehaviour

{

	private string m_TermsVersionKey = "0";

	/// <summary>
	/// Highest version in the local Terms table, read in Initialize; it is later sent to the server
	/// as the version being agreed to.
	/// </summary>
	private int m_CurrentTermsVersion = 0;

	/// <summary>
	/// Terms version the server reports the account last agreed to; it stays 0 until a successful
	/// account-state response arrives.
	/// </summary>
	private int m_LastTermsVersion = 0;

	

	/// <summary>
	/// Passed to the login view's Initialized; set by OnClick_CallAccount and cleared by Btn_Back.
	/// </summary>
	private bool m_CallAccount = false;

	

	private GameObject rootview_Login;

	private GameObject m_Illust;

	private GameObject m_Start;

	/// <summary>
	/// Guards OnClick_Start against repeated taps; every path that shows the start button again
	/// resets it to false.
	/// </summary>
	private bool m_StartFlag = false;

	

	void Start()

	{

		LoadingMonitor.Initialize();

		LoadingMonitor.ChangeLoadingImageFromAsset();



		// Marks the next game scene load as not the first one.
		Undisposables.m_GameSceneisFirst = false;



		UserInfoManager.Initialize();

		

		rootview_Login = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Login");

		

		m_Illust = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_CharLobby","Illust");

		m_Start = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_CharLobby","Start");

		

		// Both lobby elements start hidden; the terms/account flow below decides which of them to
		// show.
		m_Start.SetActive(false);

		m_Illust.SetActive(false);



		// The scene stays blocked until Initialize runs, which unblocks it first thing.
		LoadingIndicator.BlockScene();

		

		if(LocalDBManager.m_LoadCompleted == true)

		{

			 Initialize(true);

		}



		SQLiteQuery query = LocalDBManager.GetQueryResult(

			QueryBuilder.Style.SELECT,

			"GameSettings",

			String.Format("name = '{0}'", "test"),

			false,

			new string[] { "value" });



		query.Step();

		query.Release();

	}

	

	/// <summary>
	/// Signature matches a callback taking a result and extra arguments; neither parameter is read
	/// here.
	/// </summary>
	private void Initialize(bool arg_Result, params object[] arg_Arguments)

	{

		LoadingIndicator.UnblockScene();



		// On first run, seeds the encrypted file with "0/0", the value the code treats as "no
		// linked account".
		if(Cryptonizer.IsFileExist(Application.persistentDataPath + "/LoginStuff.enc") == false)

		{

			Cryptonizer.Encrypt("0/0",Application.persistentDataPath,"LoginStuff.enc","useruuid");

		}



		string arg_LoginStuff = Cryptonizer.Decrypt(Application.persistentDataPath,"LoginStuff.enc","useruuid");



		// The stored text is "key/uuid". For example, "0/0" splits into ["0","0"], so both fields
		// become "0" and the no-account branches below are taken.
		string[] loginStuff = arg_LoginStuff.Split( new String[]{"/"},StringSplitOptions.None);

													

		SNSLoginInfo.m_UserKey = loginStuff[0];

		SNSLoginInfo.m_UserUuid = loginStuff[1];

		

		DebugHelper.Log("Decrypt = Userkey : " + SNSLoginInfo.m_UserKey + " / UserUuid : " + SNSLoginInfo.m_UserUuid);

		

		// The where clause selects the single row with the greatest version, so
		// m_CurrentTermsVersion is always the newest terms known locally.
		SQLiteQuery query_Terms = LocalDBManager.GetQueryResult(

			QueryBuilder.Style.SELECT,

			"Terms",

			"version = (select max(version) from Terms)",

			false,

			new string[] { "version","context" });

		query_Terms.Step();

		m_CurrentTermsVersion = query_Terms.GetInteger("version");



		// When the local flag says terms were agreed, the query is released before AgreeTerms
		// because the terms text is not needed on that path.
		if(UserInfoManager.m_AgreeTerms)

		{

			query_Terms.Release();



			AgreeTerms();

		}

		else

		{

			// A UUID of "0" means no server account, so the terms view is shown directly, filled
			// with the newest terms text.
			if(SNSLoginInfo.m_UserUuid == "0")

			{

			    GameObject e = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Terms"));

				e.transform.SetParent(GameObject.Find("UI").transform);

				

				e.GetComponent<rootview_Terms>().Open(false);

				

				ObjectFinder.Seek(e,"Root","scrview_Context","lbl_Normal").GetComponent<UILabel>().text = query_Terms.GetString("context");

				

				m_Start.SetActive(false);

				m_Illust.SetActive(false);

			}

			else

			{

				// With a saved account, the agreed terms version comes from the server; the
				// UserKey parse expects the stored key to be numeric.
				AccountStateRequest accountStateRequest = new AccountStateRequest();

				accountStateRequest.UserKey = long.Parse(SNSLoginInfo.m_UserKey);

				accountStateRequest.AccountUUID = SNSLoginInfo.m_UserUuid;

				

				Undisposables.m_NetworkManager.SendSystemPacket<AccountStateRequest, AccountStateResponse>(

					accountStateRequest, response_AccountStateResponse);

			}



			query_Terms.Release();

		}

	}



	/// <summary>
	/// Handles the account-state reply for both the saved-account path and a fresh SNS login. The
	/// terms query is run again because Initialize released its copy before this reply arrives.
	/// </summary>
	public void response_AccountStateResponse(BinaryPacket<AccountStateResponse> packet)

	{

		// Clears the collider that the SNS login buttons turned on.
		ObjectFinder.Seek(GameObject.Find("UI"),"rootview_MainCollider").SetActive(false);

		SQLiteQuery query_Terms = LocalDBManager.GetQueryResult(

		QueryBuilder.Style.SELECT,

		"Terms",

		"version = (select max(version) from Terms)",

		false,

		new string[] { "version","context" });

		query_Terms.Step();

		

		DebugHelper.Log("* AccountStateResponse : " + (AccountStateResponse.Result)packet.Data.ResultNumber);

		

		if(packet.Data.ResultNumber == (int)AccountStateResponse.Result.SUCCESS)

		{

			m_LastTermsVersion = packet.Data.LastAgreeTermsVersion;

			

			DebugHelper.Log("m_LastTermsVersion = " + m_LastTermsVersion);

			

			// For example, if the server reports version 2 and the local table's newest is 3, the
			// terms view is shown again; equal versions go straight to AgreeTerms.
			if(m_LastTermsVersion != m_CurrentTermsVersion)

			{

				GameObject e = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Terms"));

				e.transform.SetParent(GameObject.Find("UI").transform);

				

				e.GetComponent<rootview_Terms>().Open(false);

				

				ObjectFinder.Seek(e,"Root","scrview_Context","lbl_Normal").GetComponent<UILabel>().text = query_Terms.GetString("context");



				m_Start.SetActive(false);

				m_Illust.SetActive(false);

			}

			else

			{

				AgreeTerms();

			}

		}

		else

		{

			DebugHelper.Log("Account State is " + (AccountStateResponse.Result)packet.Data.ResultNumber);



			MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(56));



			// On a failed state check, the saved and in-memory login are reset to "0/0", so later
			// calls to AgreeTerms and OnClick_Start take the no-account branches.
			Cryptonizer.Encrypt("0/0",Application.persistentDataPath,"LoginStuff.enc","useruuid");



			SNSLoginInfo.m_UserKey = "0";

			SNSLoginInfo.m_UserUuid = "0";

			

            GameObject e = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Terms"));

			e.transform.SetParent(GameObject.Find("UI").transform);

			

			e.GetComponent<rootview_Terms>().Open(false);

			

			ObjectFinder.Seek(e,"Root","scrview_Context","lbl_Normal").GetComponent<UILabel>().text = query_Terms.GetString("context");



			m_Start.SetActive(false);

			m_Illust.SetActive(false);

		}



		query_Terms.Release();

	}

	

	public void OnClick_Ask()

	{

		Debug.Log("OnClick_Ask");

		// A null result means no serial has been saved; a serial is written only after a
		// successful SNS login.
		string serialString = Cryptonizer.Decrypt(Application.persistentDataPath,"ServiceSerial.enc","serialse");



		if(serialString == null)

		{

			serialString = "No Account";

		}



		string recipientAddress = "support@game.example";

		string subject = EscapeURL(" I have a question for 「Mandrake Town」");



		// The mail body carries the device model, OS, saved serial and client version so a support
		// request can be matched to the device and account.
		string body = EscapeURL(string.Format("{0}{1}",TextConvertor.Load(1089), "\n\n\n\n")+ "________" + "\n\n" + "Device Model : "+ SystemInfo.deviceModel + "\n\n"

			  + "Device OS : "+SystemInfo.operatingSystem + "\n\n" + "ID : [" + serialString + "]" + "\n\nClient Ver : " + Application.version + "\n\n" + "________");

		Application.OpenURL("mailto:"+recipientAddress+"?subject="+subject+"&body="+body);

	}

	private string EscapeURL(string url)

	{

		return WWW.EscapeURL(url).Replace("+","%20");

	}



	public void OnClick_Games()

	{

		GameObject.Find("Galsatra").GetComponent<Galsatra>().Games();

	}



	/// <summary>
	/// Called once terms are accepted or already current; it chooses the next view from the account
	/// state and the local agreement flag.
	/// </summary>
	public void AgreeTerms()

	{

		if(SNSLoginInfo.m_UserUuid == "0")

		{

			if(UserInfoManager.m_AgreeTerms == true)

			{

				m_Start.SetActive(false);

				m_Illust.SetActive(true);

				rootview_Login.SetActive(true);



				rootview_Login.GetComponent<rootivew_Login>().Initialized(false);

			}

			else

			{

				// Records the agreed version locally, then closes the terms view instantiated
				// earlier; Unity names a prefab instance with a "(Clone)" suffix, so that instance
				// must still exist under UI.
				UserInfoManager.m_AgreeNum = m_CurrentTermsVersion;

				

				rootview_Terms e = ObjectFinder.Seek(GameObject.Find("UI"),"rootview_Terms(Clone)").GetComponent<rootview_Terms>();

				e.m_Check = true;

				e.OnClick_Close();



				rootview_Login.SetActive(false);

				m_Start.SetActive(true);

				m_Illust.SetActive(false);



				m_StartFlag = false;

			}



		}

		else

		{

			// A saved account whose server version differs from the local newest version reports
			// the agreement; the start button is shown only once the server confirms it.
			if(m_LastTermsVersion != m_CurrentTermsVersion)

			{

                Debug.Log("%% 1111111111111");



				UserInfoManager.m_AgreeNum = m_CurrentTermsVersion;

				

				AccountAgreeTermsRequest accountAgreeTermsRequest = new AccountAgreeTermsRequest();

				accountAgreeTermsRequest.UserKey = long.Parse(SNSLoginInfo.m_UserKey);

				accountAgreeTermsRequest.AccountUUID = SNSLoginInfo.m_UserUuid;

				accountAgreeTermsRequest.AgreeTermsVersion = m_CurrentTermsVersion;

				

				Undisposables.m_NetworkManager.SendSystemPacket<AccountAgreeTermsRequest, AccountAgreeTermsResponse>(

					accountAgreeTermsRequest, response_AccountAgreeTermsResponse);

			}

			else

			{

                Debug.Log("%% 2222222222222");



				if(UserInfoManager.m_AgreeTerms == true)

				{

					m_Start.SetActive(false);

					m_Illust.SetActive(true);

					rootview_Login.SetActive(true);



					rootview_Login.GetComponent<rootivew_Login>().Initialized(false);

				}

				else

				{

                    Debug.Log("%% 33333333333");



					rootview_Login.SetActive(false);

					m_Start.SetActive(true);

					m_Illust.SetActive(false);



					m_StartFlag = false;

				}

			}

		}

	}



	/// <summary>
	/// Success shows the start button and re-arms OnClick_Start; any other result is only logged.
	/// </summary>
	public void response_AccountAgreeTermsResponse(BinaryPacket<AccountAgreeTermsResponse> packet)

	{

		if(packet.Data.ResultNumber == (int)AccountAgreeTermsResponse.Result.SUCCESS)

		{

            Debug.Log("%% 44444444444");



            m_Start.SetActive(true);

			m_Illust.SetActive(false);



			m_StartFlag = false;

		}

		else

		{

			DebugHelper.Log(((AccountAgreeTermsResponse.Result)packet.Data.ResultNumber).ToString());

		}

	}

	public void Login_Kakao()

	{

	}

	

	public void Login_Naver()

	{

	}

	

	public void Login_FB()

	{

		DebugHelper.Log("--------- Login_FB ---------");



        LoadingIndicator.BlockScene();



        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);



        // The login buttons block the scene and enable the collider, then hand the result to
        // LoginResult, which unblocks the scene again.
        SNSHelper.Authenticate(BenderTypes.FACEBOOK_ACCOUNT, LoginResult);

	}

	

	public void Login_Google()

	{

		DebugHelper.Log("--------- Login_Google ---------");



        LoadingIndicator.BlockScene();



        ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(true);



        SNSHelper.Authenticate(BenderTypes.GOOGLE_PLUS_ACCOUNT, LoginResult);

	}

	

	/// <summary>
	/// The guest path sends nothing to the server: it clears the SNS type and token and loads the
	/// 3_Character scene directly.
	/// </summary>
	public void Login_Guest()

	{

		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Guest_Account");

		

		SNSLoginInfo.m_BenderType = BenderTypes.NONE;

		SNSLoginInfo.m_BenderAccountToken = null;



		DebugHelper.Log("--------------- Guest ---------------");

			

		LoadingIndicator.BlockScene();

		StartCoroutine(NextLevel("3_Character"));

	}



	/// <summary>
	/// Returns from the login view to the start button and clears both flags so the next tap starts
	/// over.
	/// </summary>
	public void Btn_Back()

	{

		m_StartFlag = false;

		m_CallAccount = false;

		

		m_Start.SetActive(true);

		m_Illust.SetActive(false);



		rootview_Login.SetActive(false);

	}

	

	void Go_Analytics()

	{

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin);

	}

	

	/// <summary>
	/// Called by SNSHelper when authentication finishes. On success, the token is stored and sent
	/// to the server, whose reply goes to response_LoginAccountResponse; on failure, the collider
	/// is cleared and a message box is shown.
	/// </summary>
	void LoginResult(bool success, BenderTypes type, string token)

	{

		LoadingIndicator.UnblockScene();



		DebugHelper.Log("[[[FOM]]]" + type + " : Login " + success);

		if(success)

		{

			IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(type.ToString());

			

			SNSLoginInfo.m_BenderType = type;

			SNSLoginInfo.m_BenderAccountToken = token;



			LoginAccountRequest loginAccountRequest = new LoginAccountRequest();

			loginAccountRequest.BenderType = type;

			// Only the token identifies the SNS account in this request; the account id is sent as
			// null.
			loginAccountRequest.BenderAccountId = null;

			loginAccountRequest.BenderAccountToken = token;



			Undisposables.m_NetworkManager.SendSystemPacket<LoginAccountRequest, LoginAccountResponse>(

				loginAccountRequest, response_LoginAccountResponse);

			

			DebugHelper.Log("* LoginAccountRequest sent *");

		}

		else

		{

			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);

            List<mbox_Window_Confirm.OnEndDelegate> onCheckEnd = new List<mbox_Window_Confirm.OnEndDelegate>();

		    onCheckEnd.Add(() => { });

			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1059), onCheckEnd);

		}

	}



	/// <summary>
	/// On success, the returned key and UUID replace the saved "0/0" pair and the service serial is
	/// saved for OnClick_Ask. The account state is then requested, continuing in
	/// response_AccountStateResponse.
	/// </summary>
	public void response_LoginAccountResponse(BinaryPacket<LoginAccountResponse> packet)

	{

        DebugHelper.Log("* LoginAccountResponse : " + (LoginAccountResponse.LoginAccountResult)packet.Data.ResultNumber);



		if(packet.Data.ResultNumber == (int)LoginAccountResponse.LoginAccountResult.Success)

		{

			LoginAccountResponse _Packet = packet.Data;



			SNSLoginInfo.m_UserKey = _Packet.UserKey.ToString();

			SNSLoginInfo.m_UserUuid = packet.Data.UUID;



			DebugHelper.Log("LoginAccountResponse.Result.SUCCESS userKey : " + SNSLoginInfo.m_UserKey);

			DebugHelper.Log("LoginAccountResponse.Result.SUCCESS UUID : " + SNSLoginInfo.m_UserUuid);



			Cryptonizer.Encrypt(string.Format("{0}/{1}",packet.Data.UserKey,packet.Data.UUID),Application.persistentDataPath,"LoginStuff.enc","useruuid");

			Cryptonizer.Encrypt(string.Format("{0}",packet.Data.ServiceSerial),Application.persistentDataPath,"ServiceSerial.enc","serialse");



			Debug.Log("@ ServiceSerial Login = " + packet.Data.ServiceSerial);



			AccountStateRequest accountStateRequest = new AccountStateRequest();

			accountStateRequest.UserKey = long.Parse(SNSLoginInfo.m_UserKey);

			accountStateRequest.AccountUUID = SNSLoginInfo.m_UserUuid;

			

			Undisposables.m_NetworkManager.SendSystemPacket<AccountStateRequest, AccountStateResponse>(

				accountStateRequest, response_AccountStateResponse);

			

			DebugHelper.Log("* AccountStateRequest sent *");

		}

		else

		{

			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MainCollider").SetActive(false);



            // A blocked user gets a message box with two callbacks: the first loads 3_Character
            // and the second does nothing. The scene is blocked before the box appears.
            if (packet.Data.ResultNumber == (int)LoginAccountResponse.LoginAccountResult.BlockedUser)

            {

                LoadingIndicator.BlockScene();



                List<mbox_Window_Confirm.OnEndDelegate> onCheckEnd = new List<mbox_Window_Confirm.OnEndDelegate>();

                onCheckEnd.Add(() => { StartCoroutine(NextLevel("3_Character")); });

                onCheckEnd.Add(() => { });



                MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, TextConvertor.Load(1073), onCheckEnd);

            }

            else if (packet.Data.ResultNumber == (int)LoginAccountResponse.LoginAccountResult.BlockedDevice)

			{

                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(27));

			}

			else if (packet.Data.ResultNumber == (int)LoginAccountResponse.LoginAccountResult.BlockedStoreNotFound)

			{

				MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(26));

			}

            else if (packet.Data.ResultNumber == (int)LoginAccountResponse.LoginAccountResult.SameAccount)

            {

                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(24));

            }

		}

	}

	

	/// <summary>
	/// Without an account, opens the login view. With one, it logs the analytics login event,
	/// releases the lobby objects and loads 4_GamePlay. The flag makes only the first tap count
	/// until it is reset.
	/// </summary>
	public void OnClick_Start()

	{

		if(m_StartFlag == false)

		{

			m_StartFlag = true;

			

			if(SNSLoginInfo.m_UserUuid == "0")

			{

				m_Start.SetActive(false);

				m_Illust.SetActive(true);

				rootview_Login.SetActive(true);



				rootview_Login.GetComponent<rootivew_Login>().Initialized(m_CallAccount);



			}

			else

			{

				Go_Analytics();

				

				ObjectFinder.Seek(GameObject.Find("UI"),"rootview_CharLobby").GetComponent<rootview_CharLobby>().ReleseObject();



				StartCoroutine(NextLevel("4_GamePlay"));

			}

		}

	}



	/// <summary>
	/// Opens the login view in the mode selected by m_CallAccount = true; Btn_Back clears it.
	/// </summary>
	public void OnClick_CallAccount()

	{

		m_CallAccount = true;



		m_Start.SetActive(false);

		m_Illust.SetActive(true);

		rootview_Login.SetActive(true);



		rootview_Login.GetComponent<rootivew_Login>().Initialized(m_CallAccount);

	}

	

	public void OnClick_Notice()

	{

		MessageBoxManager.ShowSimpleCheckBox("공지사항");

	}

	

	public void OnClick_Question()

	{

		MessageBoxManager.ShowSimpleCheckBox("문의하기");

	}



	/// <summary>
	/// Blocks input, waits half a second of scaled game time, then loads the scene asynchronously
	/// and yields until the load completes.
	/// </summary>
	private IEnumerator NextLevel(string arg_LevelName)

	{

		LoadingIndicator.BlockScene();



        yield return new WaitForSeconds(0.5f);

        AsyncOperation async = SceneManager.LoadSceneAsync(arg_LevelName);

        yield return async;

	}

}
