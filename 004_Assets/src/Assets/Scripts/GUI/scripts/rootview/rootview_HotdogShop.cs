/*
 * Controls the hotdog shop screen: its greeting window, the minigame start and close, and the NPC
 * dialog. OnClick_Game calls NewGame, which draws two distinct mandrakes, passes them to view_game
 * and view_info, and resets the reward view. Click_Hotdog starts play on the first tap. view_game
 * then reports back through Score, Talk and Result. Result sets gameOver, which makes later taps
 * do nothing until the next NewGame.
 */
using UnityEngine;
using ShareLogic;
using Spine;
using JetBrains.Annotations;

public class rootview_HotdogShop : View
{
	private AudioManager audioManager;

	private view_game game;
	private view_info info;
	private GameObject title;

	private bool begin;
	private bool gameOver;
	private int[] mandrakeUids;
	/// <summary>
	/// Mandrakes eligible for the shop other than the two in play, filled by SetMandrakes for
	/// GetRandomMandrake.
	/// </summary>
	private int[] allMnadrakeUids;

	/// <summary>
	/// Last score reported, which Result submits.
	/// </summary>
	public int score = 0;

	[UsedImplicitly]
	private void Start()
	{
		audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();

		title = transform.Find("Root").Find("view_title").gameObject;
		game = transform.Find("Root").Find("view_game").GetComponent<view_game>();
		info = transform.Find("Root").Find("view_info").GetComponent<view_info>();

		MinigameManager.Initialize(null);
		RootviewDictionary.HotdogShop = this;
	}

	public void NewGame()
	{
		MinigameManager.Refresh();
		audioManager.PlayBGM(AudioManager.THEMA.HOTDOG, true);

		gameOver = false;

		// Must run before the next lines, which read mandrakeUids.
		SetMandrakes();

		game.Initialize(this, mandrakeUids);
		// Pairs each mandrake with hotdog numbers 0 and 1, which view_info turns into parts
		// 3_hotdog1 and 3_hotdog2.
		info.SetPair(0, mandrakeUids[0], 0);
		info.SetPair(1, mandrakeUids[1], 1);

		info.ShowScore(false);
		info.HideTalk();
		info.SetReward();
	}

	public override void Show( params object[] arg_Params )
	{
		base.Show(arg_Params);
		gameObject.SetActive(true);
		m_Prefab = true;

		var requestWindow = ObjectFinder.Seek(gameObject, new[] { "Root", "ctl_Window_Request" }).GetComponent<ctl_Window_Request>();
		requestWindow.Initialize();

		// Loads the row for NPC uid 4, which supplies the name, the image and greeting_1 to
		// greeting_3 (Random.Range(1, 4) excludes 4).
		var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Npcs", string.Format("uid = {0}", 4), false, new[] { "*" });

		query.Step();
		requestWindow.SetCharacterName(query.GetString("name"));
		requestWindow.SetComment(query.GetString(string.Format("greeting_{0}", Random.Range(1, 4))));

		var texturePath = query.GetString("char_img");
		var illustimage = ObjectFinder.Seek(gameObject, new[] { "Root", "ctl_Window_Request", "portrait" }).GetComponent<UITexture>();
		Undisposables.m_ResourcePool.ReadIllust(texturePath, illustimage);

		query.Release();

		VirtualUI.SetUpgradeVUI( true );
		MapManager.EnableQuestButton(false, true);
		MandrakeManager.SetActiveQuestIcon(false);

		// Sets the shop building's sort order to 23855 while the view is open; Hide sets it to
		// 3855.
		ObjectFinder.Seek(GameObject.Find("Buildings"), new[] {"HotdogShop" }).GetComponent<Renderer>().sortingOrder = 30200 - 6345;
	}

	public override void Hide()
	{
		base.Hide();

		ESCWindowCloser.Remove( Hide );

		VirtualUI.SetUpgradeVUI( false );
		MapManager.EnableQuestButton(true, true);
		MandrakeManager.SetActiveQuestIcon(true);

		ObjectFinder.Seek(GameObject.Find("Buildings"), new[] { "HotdogShop" }).GetComponent<Renderer>().sortingOrder = 30200 - 26345;
	}

	public void OnClick_CloseGame()
	{
		audioManager.PlayBGM(AudioManager.THEMA.MORNING, false);

		ESCWindowCloser.Remove(OnClick_CloseGame);
		title.SetActive(true);
		game.gameObject.SetActive(false);
		info.gameObject.SetActive(false);

		ObjectFinder.Seek( GameObject.Find("Cameras"), new[] { "cam_Main" } ).GetComponent<Camera>().enabled = true;
	}

	public void OnClick_Game()
	{
		begin = false;

		NewGame();

		ESCWindowCloser.Register(game.gameObject, OnClick_CloseGame, false);
		title.SetActive(false);
		game.gameObject.SetActive(true);
		info.gameObject.SetActive(true);

		// The main camera stays off while the game view is active; OnClick_CloseGame turns it back
		// on.
		ObjectFinder.Seek(GameObject.Find("Cameras"), new[] { "cam_Main" }).GetComponent<Camera>().enabled = false;
	}
	public void Onclick_Talk()
	{
		var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Npcs", string.Format("uid={0}", 4), false, new[] { "dialog_list" });
		query.Step();
		var list = query.GetString("dialog_list");
		// dialog_list holds "from,to,id" separated by commas; all three are required.
		var token = list.Split(',');
		var from = int.Parse(token[0]);
		var to = int.Parse(token[1]);
		var id = int.Parse(token[2]);
		query.Release();

		gameObject.SetActive(false);
		rootview_Dialog currentRootview = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Dialog" }).GetComponent<rootview_Dialog>();
		currentRootview.ShowDialog(from, to, true, null, id);
		// Assigned after ShowDialog; when the dialog ends, this view returns and quest UI stays
		// hidden.
		currentRootview.m_OnEnd = delegate
		{
			gameObject.SetActive(true);
			MapManager.Show_MainUI(false, "none");
			MapManager.EnableQuestButton(false, true);
			MandrakeManager.SetActiveQuestIcon(false);

			var userInfo = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_UserInfo" });
			userInfo.SetActive(true);
		};
	}
	public void Click_Hotdog(GameObject obj)
	{
		if (!gameOver)
		{
			// Each hotdog button's object name must be its number as an integer.
			game.SetHotdogNumber(int.Parse(obj.name));

			// The first tap of a round starts the game and shows the score.
			if (!begin)
			{
				begin = true;
				game.Begin();
				info.ShowScore(true);
			}
		}
	}

	public void Score(int score)
	{
		audioManager.PlayFX("10_FXS_item_candy");
		this.score = score;
		info.Score(score);
	}

	public void Talk(int id)
	{
		info.ShowTalk(id);
	}

	public void Result()
	{
		begin = false;
		gameOver = true;

		MinigameManager.Result(VELROVIK.MiniGameTypes.HOTDOG, score);
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Complete_hotdog_game");
	}

	public int GetRandomMandrake()
	{
		return allMnadrakeUids[Random.Range(0, allMnadrakeUids.Length)];
	}

	private void SetMandrakes()
	{
		var list = new System.Collections.Generic.List<int>();

		var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("hotdogtype == 1"), false, new[] { "uid" });
		while (query.Step())
		{
			list.Add(query.GetInteger("uid"));
		}
		query.Release();

		mandrakeUids = new int[2];
		mandrakeUids[0] = list[Random.Range(0, list.Count)];
		// uids[1] starts at 0, so the loop draws until it gets a nonzero uid that differs from
		// uids[0]. The list therefore needs two distinct nonzero uids.
		while (mandrakeUids[1] == 0 || mandrakeUids[0] == mandrakeUids[1])
		{
			mandrakeUids[1] = list[Random.Range(0, list.Count)];
		}

		list.Remove(mandrakeUids[0]);
		list.Remove(mandrakeUids[1]);

		allMnadrakeUids = new int[list.Count];
		for (var i = 0; i < list.Count; ++i)
		{
			allMnadrakeUids[i] = list[i];
		}
	}
}
