/*
 * Drives a settings screen with two tabs and a set of account, sound and push options. On the
 * first Show it finds its tab, toggle and label objects, reads the saved BGM and SFX flags and the
 * linked account types, then opens the first tab. Sound toggles change local state directly,
 * writing to a local store and to GameSettings. Most other handlers send a request through
 * Undisposables.m_NetworkManager and finish the work in a matching response_ method, which first
 * stores the returned TransactionSerial on the manager so the next request carries it. The push
 * flag and the linked account list live on the shared rootview_Methods object, and the rows are
 * redrawn from it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;

public class rootview_Option : View
{
 
	/// <summary>
	/// Set by Initialize so that Show does the object lookups and reads the saved settings only
	/// once per instance.
	/// </summary>
	bool m_Init = false;
	/// <summary>
	/// Tab buttons, one per child of [view_Tabs] in child order; SetTab pairs index i here with
	/// m_View[i].
	/// </summary>
	List<GameObject> m_Tab = new List<GameObject>();
	/// <summary>
	/// Content groups: index 0 is [group_normal] and index 1 is [group_gameinfo].
	/// </summary>
	List<GameObject> m_View = new List<GameObject>();
    GameObject m_Option;
    GameObject m_Credits;
    /// <summary>
    /// The next five lists are filled together, one entry per option row, so index 0 is the BGM
    /// row, 1 the SFX row and 2 the push row, as OnClick_Toggle and SetView_Normal use them. This
    /// one holds the checkbox sprite, toggle_00_on or toggle_00_off.
    /// </summary>
    List<UISprite> m_Toggle = new List<UISprite>();
    /// <summary>
    /// Label inside the checkbox; it gets the same text as the status label and sits at x = 10 when
    /// on and x = -10 when off.
    /// </summary>
    List<UILabel> m_ToggleLBsw = new List<UILabel>();
    /// <summary>
    /// Status label, set to text 39 in the on state and text 40 in the off state.
    /// </summary>
    List<UILabel> m_ToggleLBst = new List<UILabel>();
    /// <summary>
    /// Title label; only its colour follows the state, sharing the status label's colour.
    /// </summary>
    List<UILabel> m_ToggleLBti = new List<UILabel>();
    /// <summary>
    /// Row background, sprite rect_03_01 when on and rect_03_02 when off.
    /// </summary>
    List<UISprite> m_ToggleBG = new List<UISprite>();
    GameObject m_AudioManager;
    /// <summary>
    /// Local copies of the sound flags, kept equal to GameSettings and to the values saved under
    /// AudioManage.
    /// </summary>
    bool m_BGM = false;
    bool m_SFX = false;
    /// <summary>
    /// Push value asked of the server; it becomes m_Methods.m_Push only when the reply succeeds.
    /// </summary>
    bool m_NewPush = false;
    LocalDataHandler m_Data;
	/// <summary>
	/// Shared object holding the push flag and the list of linked account types; it is found in
	/// Initialize, so every handler that uses it needs Show to have run first.
	/// </summary>
	rootview_Methods m_Methods;

    /// <summary>
    /// Kept in step by SetBenderUI; each account click handler checks the other account's flag to
    /// decide whether to append text 1066 before unlinking.
    /// </summary>
    bool m_Google_Linked = false;
    bool m_Facebook_Linked = false;

    /// <summary>
    /// Dailys the open.
    /// </summary>
    public void OnClick_DailyOpen()
	{
		// This view is hidden before the request is sent; the daily view is created only when the
		// reply succeeds, so on a failed reply nothing is shown in its place.
		Hide();
		DailyRewardEventCheckRequest sending = new DailyRewardEventCheckRequest();
		sending.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		// The reply is handled by response_DailyCheckResponse below.
		Undisposables.m_NetworkManager.Send<DailyRewardEventCheckRequest, DailyRewardEventCheckResponse>(sending, response_DailyCheckResponse);
		Debug.Log("* DailyRewardEventCheckRequest sent *");
    }

	/// <summary>
	/// Response_s the daily check response.
	/// </summary>
	/// <param name="packet">Packet.</param>
	public void response_DailyCheckResponse(BinaryPacket<DailyRewardEventCheckResponse> packet)
	{
		Debug.Log("* DailyRewardEventCheckResponse : " + (DailyRewardEventCheckResponse.Result)packet.Data.ResultNumber);
		// Result 0 is success; any other value is only logged by name.
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // The daily view is loaded from Resources and placed under the object named UI, then
            // filled with the server month, day and remaining time before Initialize is called.
            GameObject daily_Reward_rootview = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Daily"));
            daily_Reward_rootview.transform.SetParent(GameObject.Find("UI").transform);


            rootview_Daily _view = daily_Reward_rootview.GetComponent<rootview_Daily>();

            _view.m_Month = packet.Data.DailyRewardMonth;
            _view.m_Day = packet.Data.DailyRewardDay;
            _view.m_LeftTime = packet.Data.DailyRewardNextTime;
            _view.Initialize();

            // The span is added to Now and Now is then subtracted again, so ts equals
            // DailyRewardNextTime apart from the time between the two reads.
            DateTime bonusTime = DateTime.Now.Add(packet.Data.DailyRewardNextTime);
            TimeSpan ts = bonusTime - DateTime.Now;

			// When the wait has run out (zero or less) the server month and day are kept and the
			// code falls through to SetDays(true). Otherwise, if the server day is 1, the last
			// reward month is used: a last day count of 0 opens with day 1 and SetDays(false) and
			// returns early; a count of 5 sets day 5 and falls through.
			if(ts.TotalSeconds <= 0)
            {
      
			}
			else if (_view.m_Day == 1)
			{
				_view.m_Month = packet.Data.LastRewardMonth;
				if(packet.Data.LastRewardDayCount == 0)
				{
					_view.m_Day = 1;
					_view.SetDays(false);
                    _view.Open();
					
					return;
				}
				else
				{
					_view.m_Day = packet.Data.LastRewardDayCount;
				}
			}

            // Reached for every success case except the early return above.
            _view.SetDays(true);
            _view.Open();




		}else{
			Debug.Log("result : " + (DailyRewardEventCheckResponse.Result)packet.Data.ResultNumber);
		}
	}


    /// <summary>
    /// Raises the ask button event.
    /// </summary>
    public void OnClick_Ask()
    {
        // The stored service serial is read from ServiceSerial.enc so it can be quoted in the mail
        // body together with device model, OS and client version.
        string appPath = Cryptonizer.Decrypt(Application.persistentDataPath, "ServiceSerial.enc", "serialse");
       
        string recipient = "support@studio.example";
        // Subject and body are escaped with EscapeURL so line breaks and spaces survive inside the
        // mailto link.
        string subject = EscapeURL(" I have a question for 「Mandrake Town」");
        string body = EscapeURL(TextConvertor.Load(1089) + "\n\n\n\n"
            + "________"+ "\n\n"
            + "Device Model : " + SystemInfo.deviceModel + "\n\n"
            + "Device OS : " + SystemInfo.operatingSystem + "\n\n"
            + "ID : [" + appPath + "]\n\n"
            + "Client Ver : " + Application.version + "\n\n"
            + "________")
            ;


		// Open Mail app..
		Application.OpenURL("mailto:" + recipient + "?subject=" + subject + "&body=" + body);
    }

	private string EscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

    /// <summary>
    /// Raises the games button event.
    /// </summary>
    public void OnClick_Games()
    {
        // The Galsatra object is looked up by name on each click and its Games method is called.
        GameObject.Find("Galsatra").GetComponent<Galsatra>().Games();
    }

    /// <summary>
    /// Raises the out game button event.
    /// </summary>
    public void OnClick_OutGame()
    {
        // The first delegate sends DeleteAccountRequest; the second is empty, so that choice does
        // nothing further. The box shows text 1071.
        List<mbox_Window_Confirm.OnEndDelegate> end_Delegate = new List<mbox_Window_Confirm.OnEndDelegate>();

		end_Delegate.Add(() =>
		{
            DeleteAccountRequest sending = new DeleteAccountRequest();
            sending.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
            // On success response_DeleteAccountResponse resets the saved login files and quits.
            Undisposables.m_NetworkManager.Send<DeleteAccountRequest, DeleteAccountResponse>(sending, response_DeleteAccountResponse);
        });

		end_Delegate.Add(() =>
		{

		});

		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1071), end_Delegate);
	}

	public void OnClick_Credits()
	{
        // This view is hidden, then the credits view is created under UI and shown.
        Hide();
        GameObject credits_rootview = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Credits"));
        credits_rootview.transform.SetParent(GameObject.Find("UI").transform);
        rootview_Credits credits = credits_rootview.GetComponent<rootview_Credits>();
        credits.Show();
    }

	public void OnClick_Term()
	{
        // Same pattern as credits: hide this view, create the terms view under UI, open it with
        // true.
        Hide();
		GameObject term_rootview = (GameObject)Instantiate(Resources.Load("Prefabs/RootViews/rootview_Terms"));
		term_rootview.transform.SetParent(GameObject.Find("UI").transform);
		rootview_Terms term = term_rootview.GetComponent<rootview_Terms>();
        term.Open(true);
    }

	public void OnClick_Notice()
	{
		// Unlike credits and terms, this handler leaves the option view visible while the notice
		// view is created under UI.
		rootview_Notice notice_Rootview = UnityEngine.Object.Instantiate(Resources.Load<rootview_Notice>("Prefabs/RootViews/rootview_Notice"));
		notice_Rootview.transform.SetParent(GameObject.Find("UI").transform);

		notice_Rootview.Initialize(null, false);
	}

    /// <summary>
    /// Raises the sign button event.
    /// </summary>
    public void OnClick_Menu()
    {
		string accesspath = Application.persistentDataPath + "/";
		string filename = "LoginStuff" + ".enc";
		string keystring = "useruuid";
		//LoginStuff
		string appPath = Cryptonizer.Decrypt(accesspath, filename, keystring);
		long userKey = long.Parse(appPath.Split('/')[0]);
		string uuid = appPath.Split('/')[1];

        DebugHelper.Log("Goooooooooooooooooooo");

        // The request carries no linked account (BenderTypes.NONE and empty id and token), look
        // values of 1, a female character, fixed town name and a random nickname.
        CreateAccountRequest sending = new CreateAccountRequest();

		sending.BenderAccountId = string.Empty;
		sending.BenderAccountToken = string.Empty;
		sending.BenderType = BenderTypes.NONE;
		sending.DressType = 1;
		sending.FaceType = 1;
		sending.Gender = CharacterGender.FEMALE;
		sending.HairType = 1;
		// Random.Range with int arguments excludes the maximum, so the nickname is a number from 0
		// to 99999998 written without leading zeros.
		sending.NickName = UnityEngine.Random.Range(0, 99999999).ToString();
		sending.TownName = "owltown";
		sending.PersonalityType = 1;
		sending.Comment = "자동생성된 계정";


		// Sent as a system packet with no TransactionSerial set; the reply goes to
		// response_CreateAccountResponse.
		Undisposables.m_NetworkManager.SendSystemPacket<CreateAccountRequest, CreateAccountResponse>(sending, response_CreateAccountResponse);
    }

    /// <summary>
    /// Raises the tab button event.
    /// </summary>
    /// <param name="tog">Tog.</param>
    public void OnClick_Tab(GameObject tog)
    {
        // SetTab needs 0 or 1, so the tab buttons must carry one of the two names checked here.
        int tab = -1;
		if (tog.name == "view_toggle_normal") //Normal
        {
            tab = 0;
        } 
		else if (tog.name == "view_toggle_game") //GameInfo
        {
            tab = 1;
        }
        SetTab(tab);
    }

    /// <summary>
    /// Raises the toggle button event.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void OnClick_Toggle(GameObject obj)
    {
        // Each branch flips one flag and redraws its row with the same on and off styling as
        // SetView_Normal; the sound rows also save the new value as "True" or "False" and update
        // GameSettings.
        if (obj.name == "[bgm]")
        {
            if (m_BGM)
            {
                m_BGM = false;
                m_ToggleBG[0].spriteName = "rect_03_02";
                m_Toggle[0].spriteName = "toggle_00_off";
                m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(40);
                m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4((157f / 256f), (155f / 256f), (152f / 256f), 1f);
                m_ToggleLBsw[0].transform.localPosition = new Vector3(-10f, 0, 0);
                m_Data.Write("bgm", "False");
                GameSettings.sound_BGM = false;
                // BGM starts or stops at once; the SFX branch below only updates the flag and the
                // saved value.
                m_AudioManager.GetComponent<AudioManager>().StopBGM();
            }
            else
            {
				m_BGM = true;
                m_ToggleBG[0].spriteName = "rect_03_01";
                m_Toggle[0].spriteName = "toggle_00_on";
                m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(39);
                m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4((37f / 256f), (94f / 256f), (141f / 256f), 1f);
                m_ToggleLBsw[0].transform.localPosition = new Vector3(10f, 0, 0);
                m_Data.Write("bgm", "True");
                GameSettings.sound_BGM = true;
                m_AudioManager.GetComponent<AudioManager>().PlayBGM();
            }
        }
        else if (obj.name == "[sfx]")
        {
            if (m_SFX)
            {
                m_SFX = false;
                m_ToggleBG[1].spriteName = "rect_03_02";
                m_Toggle[1].spriteName = "toggle_00_off";
                m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(40);
                m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4((157f / 256f), (155f / 256f), (152f / 256f), 1f);
                m_ToggleLBsw[1].transform.localPosition = new Vector3(-10f, 0, 0);
                m_Data.Write("sfx", "False");
				GameSettings.sound_FX = false;
            }
            else
            {
                m_SFX = true;
                m_ToggleBG[1].spriteName = "rect_03_01";
                m_Toggle[1].spriteName = "toggle_00_on";
                m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(39);
                m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4((37f / 256f), (94f / 256f), (141f / 256f), 1f);
                m_ToggleLBsw[1].transform.localPosition = new Vector3(10f, 0, 0);
                m_Data.Write("sfx", "True");
				GameSettings.sound_FX = true;
            }
        }
        else if (obj.name == "[push]")
        {
            // m_NewPush becomes the opposite of the shared flag, so the test below always passes
            // and a request is sent; the row is redrawn only in response_OptionPushResponse.
            if (m_Methods.m_Push)
            {
                m_NewPush = false;
            }
            else
            {
                m_NewPush = true;
            }


			if(m_Methods.m_Push != m_NewPush)
			{
				OptionDevicePushRequest sending = new OptionDevicePushRequest();
				sending.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				sending.DeviceType = DeviceTypes.ANDROID;
				// The current value is sent: with push on, m_NewPush is false and IsIgnorePush
				// goes out as true. DeviceType is fixed to ANDROID and the push token is empty.
				sending.IsIgnorePush = m_Methods.m_Push;
				sending.PushToken = string.Empty;
				Undisposables.m_NetworkManager.Send<OptionDevicePushRequest, OptionDevicePushResponse>(sending, response_OptionPushResponse);
			}

        }
        else if (obj.name == "[account]")
        {
			// The account row only logs; linking goes through OnClick_Google and OnClick_Facebook.
			DebugHelper.Log("account");
        }
    }
    /// <summary>
    /// Raises the game out button event.
    /// </summary>
    public void OnClick_GameOver()
    {
    	// The first delegate quits the application after the box with text 1061 is confirmed; the
    	// second does nothing.
    	List<mbox_Window_Confirm.OnEndDelegate> end_Delegate = new List<mbox_Window_Confirm.OnEndDelegate>();

		end_Delegate.Add(() =>
		{
			Application.Quit();
		});

		end_Delegate.Add(() =>
		{

		});

		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1061), end_Delegate);
    }

    /// <summary>
    /// Raises the goto title button event.
    /// </summary>
    public void OnClick_GotoTitle()
    {
        OnClick_ChangeScene("2_Title");
    }

    /// <summary>
    /// Raises the Leaderboard button event.
    /// </summary>
    public void OnClick_Leaderboard()
    {
        // Runs only when the current login type is a Google account.
        if (SNSLoginInfo.m_BenderType != BenderTypes.GOOGLE_PLUS_ACCOUNT) return;

        // The best HOTDOG minigame score is reported first; the leaderboard UI opens only if that
        // report succeeds, otherwise text 1085 is shown.
        Social.ReportScore(MinigameManager.GetScore_Best(MiniGameTypes.HOTDOG), "LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1085));
            }
        });
    }

    /// <summary>
    /// Raises the change scene button event.
    /// </summary>
    /// <param name="sceneName">Scene name.</param>
    public void OnClick_ChangeScene(string sceneName)
    {
        // These steps run before LoadScene while the current scene's objects can still be found by
        // name; music is switched to ADVENTURE with false as the second argument.
        ESCWindowCloser.MakeEmpty();

        globaltouchenvethandler_City _gTouchEvent = ObjectFinder.Seek(GameObject.Find("Tools"), "GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>();
        _gTouchEvent.ExitGameScene();

		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayBGM(AudioManager.THEMA.ADVENTURE, false);

        Debug.Log ("sceneName = " + sceneName);
        UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
    }

    public override void Show(params object[] arg_Params)
	{
		// Initialize runs on the first Show only; it has to come before SetTab, which reads m_Tab
		// and m_View.
		if (!m_Init) {
			Initialize();
		}
		
		base.Show();

		m_Prefab = true;

		gameObject.SetActive(true);

		// Every Show opens the first tab, which redraws the three toggle rows from current state.
		SetTab(0);
	}

	public override void Hide()
	{
		base.Hide();
	}

    /// <summary>
    /// Redraws rows 0 to 2 from m_BGM, m_SFX and m_Methods.m_Push without saving anything; the
    /// styles match those in OnClick_Toggle and response_OptionPushResponse.
    /// </summary>
    void SetView_Normal()
    {
        if(m_BGM)
        {
            m_ToggleBG[0].spriteName = "rect_03_01";
            m_Toggle[0].spriteName = "toggle_00_on";
            m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(39);
            m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
            m_ToggleLBsw[0].transform.localPosition = new Vector3(10f, 0, 0);
        }
        else
        {
            m_ToggleBG[0].spriteName = "rect_03_02";
            m_Toggle[0].spriteName = "toggle_00_off";
            m_ToggleLBst[0].text = m_ToggleLBsw[0].text = TextConvertor.Load(40);
            m_ToggleLBti[0].color = m_ToggleLBst[0].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
            m_ToggleLBsw[0].transform.localPosition = new Vector3(-10f, 0, 0);
        }

        if (m_SFX)
        {
            m_ToggleBG[1].spriteName = "rect_03_01";
            m_Toggle[1].spriteName = "toggle_00_on";
            m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(39);
            m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
            m_ToggleLBsw[1].transform.localPosition = new Vector3(10f, 0, 0);
        }
        else
        {
            m_ToggleBG[1].spriteName = "rect_03_02";
            m_Toggle[1].spriteName = "toggle_00_off";
            m_ToggleLBst[1].text = m_ToggleLBsw[1].text = TextConvertor.Load(40);
            m_ToggleLBti[1].color = m_ToggleLBst[1].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
            m_ToggleLBsw[1].transform.localPosition = new Vector3(-10f, 0, 0);
        }

        // The push row reads the shared flag, not m_NewPush, so a request still waiting for its
        // reply does not show here.
        if (m_Methods.m_Push)
        {
            
            m_ToggleBG[2].spriteName = "rect_03_01";
            m_Toggle[2].spriteName = "toggle_00_on";
            m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(39);
            m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4(37f / 256f, 94f / 256f, 141f / 256f, 1f);
            m_ToggleLBsw[2].transform.localPosition = new Vector3(10f, 0, 0);
        }
        else
        {
            m_ToggleBG[2].spriteName = "rect_03_02";
            m_Toggle[2].spriteName = "toggle_00_off";
            m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(40);
            m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4(157f / 256f, 155f / 256f, 152f / 256f, 1f);
            m_ToggleLBsw[2].transform.localPosition = new Vector3(-10f, 0, 0);
        }
    }

    /// <summary>
    /// The game info values are written once in Initialize, so switching to this tab only logs.
    /// </summary>
    void SetView_GameInfo()
    {
		DebugHelper.Log("SetView_GameInfo");
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    void Initialize()
    {
      
		// Set before any lookup, so Show never calls this again even if a lookup below throws.
		m_Init = true;

		// All lookups start at the child named Root of this object.
		GameObject _cover = ObjectFinder.Seek(gameObject, "Root");

        m_Credits = ObjectFinder.Seek(_cover, "[view_staff]");

        m_View.Add(ObjectFinder.Seek(_cover, "[group_normal]"));
        m_View.Add(ObjectFinder.Seek(_cover, "[group_gameinfo]"));

        //Tab
        _cover = ObjectFinder.Seek(_cover, "[view_Tabs]");
        for (int i = 0; i < _cover.transform.childCount; i++)
        {
            // Each child of [view_Tabs] becomes a tab, so the tab count must not exceed the two
            // entries in m_View.
            m_Tab.Add(ObjectFinder.Seek(_cover.transform.GetChild(i).gameObject));
        }

        //Normal
        m_Option = ObjectFinder.Seek(m_View[0], "[option]");
        // Every child of [option] except the last forms a row; four children give rows 0, 1 and 2.
        // The five lists get one entry per row in child order.
        for (int i = 0; i < m_Option.transform.childCount-1; i++)
        {
            GameObject _place_holder = ObjectFinder.Seek(m_Option.transform.GetChild(i).gameObject);

            m_ToggleBG.Add(ObjectFinder.Seek(_place_holder, "sprite_bg").GetComponent<UISprite>());
            m_Toggle.Add(ObjectFinder.Seek(_place_holder, "btn_chkbox", "on").GetComponent<UISprite>());
            m_ToggleLBsw.Add(ObjectFinder.Seek(_place_holder, "btn_chkbox", "Label").GetComponent<UILabel>());
            m_ToggleLBst.Add(ObjectFinder.Seek(_place_holder, "Label_status").GetComponent<UILabel>());
            m_ToggleLBti.Add(ObjectFinder.Seek(_place_holder, "Label_title").GetComponent<UILabel>());
        }

        //Sound Option
        m_AudioManager = ObjectFinder.Seek(GameObject.Find("Undisposables"), "AudioManager");
        // Sound flags are saved under the AudioManage key.
        m_Data = new LocalDataHandler("AudioManage");

        //BGM
        if (m_Data.Read("bgm") == "False")
        {
            GameSettings.sound_BGM = false;
            m_BGM = false;
        }
        else
        {
            GameSettings.sound_BGM = true;
            m_BGM = true;
        }


        //SFX
        if (m_Data.Read("sfx") == "False")
        {
            GameSettings.sound_FX = false;
            m_SFX = false;
        }
        else
        {
            GameSettings.sound_FX = true;
            m_SFX = true;
        }

 

        //GameInfo
        ObjectFinder.Seek(m_View[1], "[ver_client]", "Label_value").GetComponent<UILabel>().text = string.Format("{0}", Application.version);
        // Client version, contents version and the stored service serial are written once here, so
        // later changes show only in a new instance.
        ObjectFinder.Seek(m_View[1], "[ver_contents]", "Label_value").GetComponent<UILabel>().text = string.Format("{0}", GameSettings.contents_version);

        string uid = Cryptonizer.Decrypt(Application.persistentDataPath, "ServiceSerial.enc", "serialse");
        ObjectFinder.Seek(m_View[1], "Label_user_id_value").GetComponent<UILabel>().text = uid;


		//Account
		m_Methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
        // Each account type already in the shared list is drawn as linked; SetBenderUI also sets
        // m_Google_Linked and m_Facebook_Linked.
        for (int i = 0; i < m_Methods.m_OptionBenderTypes.Count; i++)
		{
			SetBenderUI(m_Methods.m_OptionBenderTypes[i], true);
		}

        GameObject leaderboard = ObjectFinder.Seek(m_View[1], "[group_btn]", "btn_leaderboard");
        // The same rootview_Methods is looked up again; the leaderboard button is shown only when
        // a Google account is in the linked list.
        rootview_Methods rootview_methods = ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>();
        bool bender_check = false;
        for (int i = 0; i < rootview_methods.m_OptionBenderTypes.Count; i++)
        {
            if (rootview_methods.m_OptionBenderTypes[i] == BenderTypes.GOOGLE_PLUS_ACCOUNT)
            {
                bender_check = true;
                break;
            }
        }

        if (bender_check)
        {
            if (!leaderboard.activeSelf)
            {
                leaderboard.SetActive(true);
            }
        }
        else
        {
            leaderboard.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the tab.
    /// </summary>
    /// <param name="num">Number.</param>
    void SetTab(int num)
    {
        // Every tab is reset to half alpha with its collider on and every view is hidden; then tab
        // num gets full alpha, its collider is turned off so it can't be clicked again, and
        // m_View[num] is shown. num must be a valid index into both lists.
        for (int i = 0; i < m_Tab.Count; i++)
        {
            ObjectFinder.Seek(m_Tab[i], "img_Foreground").SetActive(false);
            ObjectFinder.Seek(m_Tab[i], "img_Icon").GetComponent<UISprite>().alpha = 0.5f;
            ObjectFinder.Seek(m_Tab[i], "lbl_Title").GetComponent<UILabel>().alpha = 0.5f;
            m_Tab[i].GetComponent<BoxCollider2D>().enabled = true;
            m_View[i].SetActive(false);
        }
		
		ObjectFinder.Seek(m_Tab[num], "img_Foreground").SetActive(true);
        ObjectFinder.Seek(m_Tab[num], "img_Icon").GetComponent<UISprite>().alpha = 1f;
        ObjectFinder.Seek(m_Tab[num], "lbl_Title").GetComponent<UILabel>().alpha = 1f;
        m_Tab[num].GetComponent<BoxCollider2D>().enabled = false;
        m_View[num].SetActive(true);

        // Only the normal tab is redrawn from state.
        if(num == 0)
        {
            SetView_Normal();
        }
        else if(num == 1)
        {
            SetView_GameInfo();
        }
    }

    #region FOM
    /// <summary>
    /// Response_s the delet account response.
    /// </summary>
    /// <param name="packet">Packet.</param>
    public void response_DeleteAccountResponse(BinaryPacket<DeleteAccountResponse> packet)
    {
        // Result 0 is success; any other value is only logged by name.
        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("DeleteAccountResponse Success", new object[0]);
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // The saved login is overwritten with "0/0" and the service serial with "0" before
            // quitting; OnClick_Menu would then parse key 0 and uuid "0".
            Cryptonizer.Encrypt("0/0", Application.persistentDataPath, "LoginStuff.enc", "useruuid");
            Cryptonizer.Encrypt("0", Application.persistentDataPath, "ServiceSerial.enc", "serialse");
            Application.Quit();

        }else{
            DebugHelper.Log("result : " + (DeleteAccountResponse.Result)packet.Data.ResultNumber, new object[0]);
        }
    }

    /// <summary>
    /// Response_s the option push response.
    /// </summary>
    /// <param name="packet">Packet.</param>
    public void response_OptionPushResponse(BinaryPacket<OptionDevicePushResponse> packet)
    {
        if (packet.Data.ResultNumber == 0)
        {
            DebugHelper.Log("response_OptionPushResponse Success", new object[0]);
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;


			// Only here does the shared flag take the requested value; the row is then redrawn to
			// match and m_NewPush is set equal to it.
			m_Methods.m_Push = m_NewPush;

			if(m_Methods.m_Push == false)
			{
				m_NewPush = false;
                m_ToggleBG[2].spriteName = "rect_03_02";
                m_Toggle[2].spriteName = "toggle_00_off";
                m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(40);
                m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4((157f / 256f), (155f / 256f), (152f / 256f), 1f);
                m_ToggleLBsw[2].transform.localPosition = new Vector3(-10f, 0, 0);
			}
			else
			{
				m_NewPush = true;
                m_ToggleBG[2].spriteName = "rect_03_01";
                m_Toggle[2].spriteName = "toggle_00_on";
                m_ToggleLBst[2].text = m_ToggleLBsw[2].text = TextConvertor.Load(39);
                m_ToggleLBti[2].color = m_ToggleLBst[2].color = new Vector4((37f / 256f), (94f / 256f), (141f / 256f), 1f);
                m_ToggleLBsw[2].transform.localPosition = new Vector3(10f, 0, 0);
			}

        }else{
            // On failure the shared flag and the row keep their old values.
            DebugHelper.Log("result : " + (OptionDevicePushResponse.Result)packet.Data.ResultNumber, new object[0]);
        }
    }
  
	public void response_CreateAccountResponse(BinaryPacket<CreateAccountResponse> packet)
	{
		DebugHelper.Log("Success[{0}] : result : {1} ", new object[] {
			packet.Header.PacketID, (CreateAccountResponse.Result)packet.Data.ResultNumber
		});
		
		if (packet.Data.ResultNumber == 0)
		{
			long _key = packet.Data.UserKey;
			string _uuid = packet.Data.UUID;
			DebugHelper.Log("UserKey: [{0}]", new object[] { packet.Data.UserKey });
			
			
			// The new login is saved as "UserKey/UUID", the format OnClick_Menu splits on '/'; key
			// 123 and uuid abc give "123/abc".
			string newFileData = string.Format("{0}/{1}", packet.Data.UserKey, packet.Data.UUID);
			string accesspath = Application.persistentDataPath + "/";
			string filename = "LoginStuff" + ".enc";
			string keystring = "useruuid";
			Cryptonizer.Encrypt(newFileData, accesspath, filename, keystring);

            // All PlayerPrefs are cleared after the new login is saved.
            PlayerPrefs.DeleteAll();
		}
		else
		{
			DebugHelper.Log(((CreateAccountResponse.Result)packet.Data.ResultNumber).ToString(), new object[0]);
			
			// Known result codes each show a message from StringBeforeDownloadingAssets; any other
			// code is only logged.
			if (packet.Data.ResultNumber == 701)
			{
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(27));

            }
			else if (packet.Data.ResultNumber == 1003)
			{
                    MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(23));
            }
			else if (packet.Data.ResultNumber == 1005)
			{
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(31));

            }
			else if (packet.Data.ResultNumber == 5451)
			{
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(24));
            }
			else if (packet.Data.ResultNumber == 6400)
			{ 
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
            }
			else if (packet.Data.ResultNumber == 6700)
			{
                MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(30));
            }

		}
	}
    #endregion

    #region Bender
    /// <summary>
    /// Raises the click registration event.
    /// </summary>
    public void OnClick_Google(GameObject arg_Check)
    {
        // The [check] object's visibility is the linked state: visible means confirming unlinks,
        // hidden means confirming starts Google sign-in.
        bool active = arg_Check.activeSelf;

        DebugHelper.Log("OnClick_Google active : " + active);
       
        List<mbox_Window_Confirm.OnEndDelegate> end_Delegate = new List<mbox_Window_Confirm.OnEndDelegate>();

        end_Delegate.Add(() =>
        {
            if (active)
            {
                request_AccountGoogleUnRegeditRequest();
            }
            else
            {
                // The scene is blocked during sign-in; the register response or error_Authenticate
                // unblocks it.
                LoadingIndicator.BlockScene();
                SNSHelper.Authenticate(BenderTypes.GOOGLE_PLUS_ACCOUNT, (bool result, BenderTypes type, string token) => {
                    if (result)
                    {
                        request_AccountGoogleRegeditRequest(token);
                    }
                    else
                    {
                        error_Authenticate();
                    }
                    
                });
            }
        });

        end_Delegate.Add(() =>
        {

        });

        // Text 1069 or 1070 is picked by state; when unlinking while Facebook is not linked, text
        // 1066 is appended, because Google is then the last linked account.
        string message = active ? TextConvertor.Load(1069) : TextConvertor.Load(1070);
        if (active && !m_Facebook_Linked)
        {
            message += TextConvertor.Load(1066);
        }

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, message, end_Delegate);
    }

    /// <summary>
    /// Raises the click registration event.
    /// </summary>
	public void OnClick_Facebook(GameObject arg_Check)
	{
        // Mirrors OnClick_Google with the Facebook requests and texts 1067 and 1068; text 1066 is
        // appended when Google is not linked.
        bool active = arg_Check.activeSelf;

        DebugHelper.Log("OnClick_Facebook active : " + active);

        List<mbox_Window_Confirm.OnEndDelegate> end_Delegate = new List<mbox_Window_Confirm.OnEndDelegate>();

        end_Delegate.Add(() =>
        {
            if (active)
            {
                request_AccountFacebookUnRegeditRequest();
            }
            else
            {
                LoadingIndicator.BlockScene();
                SNSHelper.Authenticate(BenderTypes.FACEBOOK_ACCOUNT, (bool result, BenderTypes type, string token) => {
                    if (result)
                    {
                        request_AccountFacebookRegeditRequest(token);
                    }
                    else
                    {
                        error_Authenticate();
                    }

                });
            }
        });

        end_Delegate.Add(() =>
        {

        });

        string message = active ? TextConvertor.Load(1067) : TextConvertor.Load(1068);
        if (active && !m_Google_Linked)
        {
            message += TextConvertor.Load(1066);
        }

        MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, message, end_Delegate);
    }

	/// <summary>
	/// Sets the linked flag, check mark and icon grayscale for one account type, then styles the
	/// whole account row as on when either account is linked. Other types change no flag but still
	/// restyle the row.
	/// </summary>
	public void SetBenderUI(BenderTypes type, bool active)
	{
		// The account row is found by its full path from this object on each call.
		GameObject _place_holder = ObjectFinder.Seek(gameObject, "Root", "[group_normal]", "[option]", "[account]");
		switch(type)
		{
		case BenderTypes.GOOGLE_PLUS_ACCOUNT:
            m_Google_Linked = active;
            ObjectFinder.Seek(_place_holder, "[google]","[check]").SetActive(active);
            ObjectFinder.Seek(_place_holder, "[google]", "sprite_google").GetComponent<UISprite>().GrayScale(!active);
			break;
		case BenderTypes.FACEBOOK_ACCOUNT:
            m_Facebook_Linked = active;
            ObjectFinder.Seek(_place_holder, "[facebook]", "[check]").SetActive(active);
            ObjectFinder.Seek(_place_holder, "[facebook]", "sprite_facebook").GetComponent<UISprite>().GrayScale(!active);
            break;
		}

        if(m_Google_Linked || m_Facebook_Linked)
        {
            ObjectFinder.Seek(_place_holder, "sprite_bg").GetComponent<UISprite>().spriteName = "rect_03_01";
            ObjectFinder.Seek(_place_holder, "Label_status").SetActive(false);
            ObjectFinder.Seek(_place_holder, "Label_title").GetComponent<UILabel>().color = new Vector4((37f / 256f), (94f / 256f), (141f / 256f), 1f);
        } else {
            ObjectFinder.Seek(_place_holder, "sprite_bg").GetComponent<UISprite>().spriteName = "rect_03_02";
            ObjectFinder.Seek(_place_holder, "Label_status").SetActive(true);
            ObjectFinder.Seek(_place_holder, "Label_title").GetComponent<UILabel>().color = new Vector4((157f / 256f), (155f / 256f), (152f / 256f), 1f);
            
        }
    }

    #region Registration

    /// <summary>
    /// AccountGoogleRegeditRequest
    /// </summary>
    /// <param name="arg_Token"></param>
    void request_AccountGoogleRegeditRequest(string arg_Token)
    {
        AccountGoogleRegeditRequest _send = new AccountGoogleRegeditRequest();
        _send.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        // The token comes from the SNSHelper.Authenticate callback in OnClick_Google.
        _send.IdToken = arg_Token;

        Undisposables.m_NetworkManager.Send<AccountGoogleRegeditRequest, AccountGoogleRegeditResponse>(_send, response_AccountGoogleRegeditResponse);
        DebugHelper.Log("* AccountGoogleRegeditRequest sent *");
    }

    void response_AccountGoogleRegeditResponse(BinaryPacket<AccountGoogleRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountGoogleRegeditResponse : " + (AccountGoogleRegeditResponse.Result)packet.Data.ResultNumber);
        // Unblocks the scene blocked in OnClick_Google whatever the result.
        LoadingIndicator.UnblockScene();
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            // The Contains check keeps the type from being added twice.
            if (!m_Methods.m_OptionBenderTypes.Contains(BenderTypes.GOOGLE_PLUS_ACCOUNT))
            {
                m_Methods.m_OptionBenderTypes.Add(BenderTypes.GOOGLE_PLUS_ACCOUNT);
            }

            SetBenderUI(BenderTypes.GOOGLE_PLUS_ACCOUNT, true);
            
            // Linking Google also shows the leaderboard button, as Initialize does.
            GameObject leaderboard = ObjectFinder.Seek(m_View[1], "[group_btn]", "btn_leaderboard");
            leaderboard.SetActive(true);

            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1060));

        } else if (packet.Data.ResultNumber == 6400) {
            // Result 6400 shows the same message as in response_CreateAccountResponse.
            MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
        } else {
            Debug.Log("AccountGoogleRegeditResponse " + (AccountGoogleRegeditResponse.Result)packet.Data.ResultNumber);
        }
    }

    void request_AccountFacebookRegeditRequest(string arg_Token)
    {
        AccountFacebookRegeditRequest _send = new AccountFacebookRegeditRequest();
        _send.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        _send.IdToken = arg_Token;

        Undisposables.m_NetworkManager.Send<AccountFacebookRegeditRequest, AccountFacebookRegeditResponse>(_send, response_AccountFacebookRegeditResponse);
        DebugHelper.Log("* AccountFacebookRegeditRequest sent *");
    }

    void response_AccountFacebookRegeditResponse(BinaryPacket<AccountFacebookRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountFacebookRegeditResponse : " + (AccountFacebookRegeditResponse.Result)packet.Data.ResultNumber);
        // Unblocks the scene blocked in OnClick_Facebook whatever the result.
        LoadingIndicator.UnblockScene();
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            if (!m_Methods.m_OptionBenderTypes.Contains(BenderTypes.FACEBOOK_ACCOUNT))
            {
                m_Methods.m_OptionBenderTypes.Add(BenderTypes.FACEBOOK_ACCOUNT);
            }

            // Marks Facebook as linked; the leaderboard button is left as it is.
            SetBenderUI(BenderTypes.FACEBOOK_ACCOUNT, true);

            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1060));

        }
        else if (packet.Data.ResultNumber == 6400)
        {
            MessageBoxManager.ShowSimpleCheckBox(StringBeforeDownloadingAssets.GetMessage(22));
        }
        else
        {
            Debug.Log("AccountFacebookRegeditResponse " + (AccountFacebookRegeditResponse.Result)packet.Data.ResultNumber);
        }
    }
    #endregion

    #region UnRegistration
    /// <summary>
    /// AccountGoogleUnRegeditRequest
    /// </summary>
    void request_AccountGoogleUnRegeditRequest()
    {
        AccountGoogleUnRegeditRequest sending = new AccountGoogleUnRegeditRequest();
        sending.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<AccountGoogleUnRegeditRequest, AccountGoogleUnRegeditResponse>(sending, response_AccountGoogleUnRegeditResponse);
        DebugHelper.Log("* AccountGoogleUnRegeditRequest sent *");
    }

    /// <summary>
    /// No unblock is needed here, since the unlink path never blocks the scene.
    /// </summary>
    void response_AccountGoogleUnRegeditResponse(BinaryPacket<AccountGoogleUnRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountGoogleUnRegeditResponse : " + (AccountGoogleUnRegeditResponse.Result)packet.Data.ResultNumber);
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            if (m_Methods.m_OptionBenderTypes.Contains(BenderTypes.GOOGLE_PLUS_ACCOUNT))
            {
                m_Methods.m_OptionBenderTypes.Remove(BenderTypes.GOOGLE_PLUS_ACCOUNT);
            }

            SetBenderUI(BenderTypes.GOOGLE_PLUS_ACCOUNT, false);


            // Unlinking Google hides the leaderboard button again.
            GameObject leaderboard = ObjectFinder.Seek(m_View[1], "[group_btn]", "btn_leaderboard");
            leaderboard.SetActive(false);

            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1065));

        }
        else
        {
            Debug.Log("AccountGoogleUnRegeditResponse " + (AccountGoogleUnRegeditResponse.Result)packet.Data.ResultNumber);
        }
    }

    void request_AccountFacebookUnRegeditRequest()
    {
        AccountFacebookUnRegeditRequest sending = new AccountFacebookUnRegeditRequest();
        sending.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        Undisposables.m_NetworkManager.Send<AccountFacebookUnRegeditRequest, AccountFacebookUnRegeditResponse>(sending, response_AccountFacebookUnRegeditResponse);
        DebugHelper.Log("* AccountFacebookUnRegeditRequest sent *");
    }

    void response_AccountFacebookUnRegeditResponse(BinaryPacket<AccountFacebookUnRegeditResponse> packet)
    {
        DebugHelper.Log("* AccountFacebookUnRegeditResponse : " + (AccountFacebookUnRegeditResponse.Result)packet.Data.ResultNumber);
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            if (m_Methods.m_OptionBenderTypes.Contains(BenderTypes.FACEBOOK_ACCOUNT))
            {
                m_Methods.m_OptionBenderTypes.Remove(BenderTypes.FACEBOOK_ACCOUNT);
            }

            // Marks Facebook as not linked; the account row stays on if Google is still linked.
            SetBenderUI(BenderTypes.FACEBOOK_ACCOUNT, false);

            MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1065));

        }
        else
        {
            Debug.Log("AccountFacebookUnRegeditResponse " + (AccountFacebookUnRegeditResponse.Result)packet.Data.ResultNumber);
        }
    }
    #endregion

    /// <summary>
    /// error_Authenticate
    /// </summary>
    void error_Authenticate()
    {
        // Called when sign-in fails; unblocks the scene blocked before SNSHelper.Authenticate and
        // shows text 1056.
        LoadingIndicator.UnblockScene();
        MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(1056));
    }

    #endregion
}
