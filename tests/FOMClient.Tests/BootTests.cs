using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Xunit;

namespace FOMClient.Tests
{
	/// the boot chain: update scene (server state, version, bundles, local DB), title (terms, login) and character creation
	[Collection("Engine")]
	public class BootTests
	{
		/// <summary>
		/// Components given here are added when the object is created. The object is parented at
		/// once, so path lookups from the parent find it.
		/// </summary>
		static GameObject Child(GameObject arg_Parent, string arg_Name, params Type[] arg_Components)
		{
			GameObject child = new GameObject(arg_Name, arg_Components);
			child.transform.SetParent(arg_Parent.transform);
			return child;
		}

		/// <summary>
		/// Gives null while no box exists, so wait conditions can poll it before a box appears.
		/// </summary>
		static string BoxText(mbox_Window_Confirm arg_Box)
		{
			return arg_Box == null ? null : ObjectFinder.Seek(arg_Box.gameObject, "view_mbox", "lbl_Normal").GetComponent<UILabel>().text;
		}

		/// a bundle as the patch leaves it in the persistent data folder: a zip of named assets
		static void PatchedBundle(string arg_Name, string arg_Entry, string arg_Text)
		{
			// Create mode opens the file as a new one, so each bundle name can be written only
			// once in a persistent data folder. The writer is disposed before the archive, so the
			// entry is complete when the zip is written.
			using (ZipArchive zip = ZipFile.Open(Path.Combine(Application.persistentDataPath, arg_Name), ZipArchiveMode.Create))
			using (StreamWriter writer = new StreamWriter(zip.CreateEntry(arg_Entry).Open()))
				writer.Write(arg_Text);
		}

		/// what scene 1_Update holds: the patch screen, the maintenance window, the lobby, the audio and bundle managers
		static SceneManager_Update BuildUpdateScene(GameWorld arg_World)
		{
			PlayerLoopStandIn.SceneLoader = null;
			new GameObject("AudioManager", typeof(AudioSource), typeof(AudioManager));
			new GameObject("AssetBundleManager", typeof(AssetBundleManager));
			Child(GameObject.Find("Undisposables"), "LoadingIndicator");

			GameObject update = Child(arg_World.UI, "rootview_Update");
			GameObject download = Child(update, "[group_download]");
			Child(download, "lbl_title", typeof(UILabel));
			Child(download, "lbl_help", typeof(UILabel));
			Child(Child(download, "[btn_restart]"), "lbl_Normal", typeof(UILabel));
			GameObject gauge = Child(download, "[group_gauge]", typeof(UIProgressBar));
			Child(gauge, "lbl_percent", typeof(UILabel));
			Child(gauge, "lbl_target", typeof(UILabel));
			update.AddComponent<Animator>();
			update.AddComponent<rootview_Update>();
			// Built inactive: the first test later asserts it is active, so only the scene's own
			// code can have shown it.
			update.SetActive(false);

			// The tests look this object up by this exact spelling.
			GameObject maintenance = Child(arg_World.UI, "rootview_Maintenence", typeof(rootview_Maintenance));
			Child(maintenance, "lbl_desc", typeof(UILabel));
			Child(Child(maintenance, "[group_time]"), "lbl_time", typeof(UILabel));
			// Both titles exist because the maintenance state shows lbl_title_2 and hides
			// lbl_title.
			Child(maintenance, "lbl_title");
			Child(maintenance, "lbl_title_2");
			maintenance.SetActive(false);

			Resources.Register("Prefabs/BackAnimation", new GameObject("BackAnimation"));
			// Unlike the update and maintenance views, the lobby stays active.
			GameObject lobby = Child(arg_World.UI, "rootview_Lobby");
			GameObject illust = Child(lobby, "Illust");
			Child(illust, "lbl_Normal_Name", typeof(UILabel));
			Child(illust, "lbl_Normal_Comment", typeof(UILabel));
			Child(illust, "img_Common1_Helper", typeof(UITexture));
			Child(lobby, "lbl_Normal_Client", typeof(UILabel));
			lobby.AddComponent<Animator>();
			lobby.AddComponent<rootview_Lobby>();

			// Added last, once every view it looks up exists, at the path
			// System/Tools/SceneManager.
			return Child(Child(new GameObject("System"), "Tools"), "SceneManager").AddComponent<SceneManager_Update>();
		}

		[Fact]
		public void UpdatePassesTheChecksLoadsTheLocalDBAndHandsOnToTitle()
		{
			using (var world = new GameWorld(false))
			{
				// These statics outlive a GameWorld. Without the reset, an earlier test's load
				// could end the wait on Initialized at once and make m_LoadCompleted true without
				// this run.
				LocalDBManager.m_LoadCompleted = false;
				GameSettings.Initialized = false;
				BuildUpdateScene(world);
				GameWorld.Step(() => world.ConfirmBox != null);
				// The first box is confirmed so the update goes on.
				world.ConfirmBox.Confirm();
				GameWorld.Step(() => GameSettings.Initialized);

				Assert.True(LocalDBManager.m_LoadCompleted);
				Assert.True(ObjectFinder.Seek(world.UI, "rootview_Update").activeSelf);
				Assert.False(ObjectFinder.Seek(world.UI, "rootview_Maintenence").activeSelf);
				// The hand-over to 2_Title waits for the lobby's animation end, which is raised
				// here by hand.
				ObjectFinder.Seek(world.UI, "rootview_Lobby").GetComponent<rootview_Lobby>().onComplete_Animation();
				GameWorld.Step(() => SceneManager.GetActiveScene().name == "2_Title");
			}
		}

		[Fact]
		public void MaintenanceStateShowsTheMaintenanceWindowInsteadOfPatching()
		{
			using (var world = new GameWorld(false))
			{
				world.Server.ServerState = "Maintenance_Normal";
				world.Server.MaintenanceMessage = "Back with new houses";
				world.Server.MaintenanceDueTime = "10:00";
				BuildUpdateScene(world);
				GameObject maintenance = ObjectFinder.Seek(world.UI, "rootview_Maintenence");
				GameWorld.Step(() => maintenance.activeSelf);

				Assert.Equal("Back with new houses", ObjectFinder.Seek(maintenance, "lbl_desc").GetComponent<UILabel>().text);
				Assert.Equal("10:00", ObjectFinder.Seek(maintenance, "lbl_time").GetComponent<UILabel>().text);
				Assert.True(ObjectFinder.Seek(maintenance, "[group_time]").activeSelf);
				Assert.True(ObjectFinder.Seek(maintenance, "lbl_title_2").activeSelf);
				Assert.False(ObjectFinder.Seek(maintenance, "lbl_title").activeSelf);
				// m_Init still false shows that no bundle download started while in maintenance.
				Assert.False(GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>().m_Init);
				maintenance.GetComponent<rootview_Maintenance>().onclick_Maintenance();
				GameWorld.Step(() => SceneManager.GetActiveScene().name == "0_Logo");
			}
		}

		[Fact]
		public void NewerServerVersionAsksForTheUpdateAndStops()
		{
			// the versions compare part by part: client 1.0.10 is older than 1.1.0
			try
			{
				// Each pair is the server version, then the client version. 1.0.1 over 1.0.0
				// differs in the third part, and 1.1.0 over 1.0.10 in the second.
				foreach (string[] versions in new[] { new[] { "1.0.1", "1.0.0" }, new[] { "1.1.0", "1.0.10" } })
					using (var world = new GameWorld(false))
					{
						world.Server.Version = versions[0];
						PlayerLoopStandIn.Version = versions[1];
						BuildUpdateScene(world);
						GameWorld.Step(() => world.ConfirmBox != null);

						Assert.Equal(StringBeforeDownloadingAssets.GetMessage((int)StringBeforeDownloadingAssets.EResult.VALIDATION_VERSION), BoxText(world.ConfirmBox));
						Assert.False(GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>().m_Init);
						// The box is dismissed before the world is disposed.
						world.ConfirmBox.Confirm();
					}
			}
			finally
			{
				// Version is static and later tests expect 1.0.0, so it is restored even when an
				// assertion fails.
				PlayerLoopStandIn.Version = "1.0.0";
			}
		}

		/// what every scene after the update keeps under Undisposables: the loading indicator and monitor
		static void BuildLoadingScreens()
		{
			GameObject undisposables = GameObject.Find("Undisposables");
			Child(undisposables, "LoadingIndicator");
			GameObject monitor = Child(undisposables, "LoadingMonitor");
			Child(monitor, "img_Background", typeof(UITexture));
			Child(monitor, "lbl_CurrentTaskDescription", typeof(UILabel));
			Child(monitor, "indicator_Loading", typeof(UISprite));
			// The monitor's bundle needs a Background.png entry; an empty one is enough.
			PatchedBundle("_asset_loadingmonitor.unity3d", "Background.png", string.Empty);
		}

		/// the lobby of scenes 2_Title and 3_Character: the helper's illustration and dialogue, the version labels, the start button
		static GameObject BuildCharLobby(GameWorld arg_World)
		{
			Resources.Register("Prefabs/BackAnimation", new GameObject("BackAnimation"));
			GameObject lobby = Child(arg_World.UI, "rootview_CharLobby");
			GameObject illust = Child(lobby, "Illust");
			Child(illust, "lbl_Normal_Name", typeof(UILabel));
			Child(illust, "lbl_Normal_Comment", typeof(UILabel));
			Child(illust, "img_Common1_Helper", typeof(UITexture));
			Child(lobby, "lbl_Normal_Client", typeof(UILabel));
			Child(lobby, "lbl_Normal_Content", typeof(UILabel));
			Child(lobby, "img_Common1_Title");
			// Start begins hidden. A test waits for it to turn active as the sign that the account
			// check ended.
			Child(lobby, "Start").SetActive(false);
			lobby.AddComponent<rootview_CharLobby>();
			return lobby;
		}

		/// scene 2_Title: the lobby, the login choice, the terms prefab and the title's scene manager
		static SceneManager_Title BuildTitleScene(GameWorld arg_World)
		{
			PlayerLoopStandIn.SceneLoader = null;
			// Reset so the terms window shows again even if an earlier test agreed.
			UserInfoManager.m_AgreeTerms = false;
			BuildLoadingScreens();
			BuildCharLobby(arg_World);
			GameObject login = Child(arg_World.UI, "rootview_Login");
			Child(Child(login, "view_SNSSelector"), "btn_Text_Guest");
			login.AddComponent<rootivew_Login>();
			// Hidden until OnClick_Start, which the guest test asserts.
			login.SetActive(false);

			// Built outside the UI and registered as a prefab. The tests find the copy as
			// rootview_Terms(Clone) under the UI.
			GameObject terms = new GameObject("rootview_Terms");
			GameObject root = Child(terms, "Root");
			Child(root, "ScrollBar", typeof(UIScrollBar));
			Child(Child(root, "scrview_Context", typeof(UIScrollView)), "lbl_Normal", typeof(UILabel), typeof(BoxCollider2D));
			Child(root, "lbl_num", typeof(UILabel));
			Child(root, "btn_Prev");
			Child(root, "btn_Next");
			Child(root, "btn_Text");
			Child(root, "btn_Text2");
			terms.AddComponent<rootview_Terms>();
			Resources.Register("Prefabs/RootViews/rootview_Terms", terms);

			return new GameObject("SceneManager").AddComponent<SceneManager_Title>();
		}

		[Fact]
		public void GuestWithoutLoginFileAgreesToTermsAndGoesToCharacterCreation()
		{
			using (var world = new GameWorld())
			{
				BuildTitleScene(world);
				GameWorld.Step(() => ObjectFinder.Seek(world.UI, "rootview_Terms(Clone)") != null);
				// With no login file to start from, the stored login reads 0/0 by the time the
				// terms show.
				Assert.Equal("0/0", Cryptonizer.Decrypt(Application.persistentDataPath, "LoginStuff.enc", "useruuid"));
				GameObject terms = ObjectFinder.Seek(world.UI, "rootview_Terms(Clone)");
				// The terms show their first page of two.
				Assert.Equal("1/2", ObjectFinder.Seek(terms, "lbl_num").GetComponent<UILabel>().text);

				terms.GetComponent<rootview_Terms>().Onclick_AgreeTerms();
				Assert.Equal(1, UserInfoManager.m_AgreeNum);
				Assert.False(terms.activeSelf);
				GameObject.Find("SceneManager").GetComponent<SceneManager_Title>().OnClick_Start();
				GameObject login = ObjectFinder.Seek(world.UI, "rootview_Login");
				Assert.True(login.activeSelf);
				Assert.Equal(TextConvertor.Load(914), ObjectFinder.Seek(world.UI, "rootview_CharLobby", "lbl_Normal_Comment").GetComponent<UILabel>().text);

				login.GetComponent<rootivew_Login>().Onclick_LoginGuest();
				Assert.Equal(TextConvertor.Load(1053), BoxText(world.ConfirmBox));
				world.ConfirmBox.Confirm();
				GameWorld.Step(() => SceneManager.GetActiveScene().name == "3_Character");
				Assert.Equal(BenderTypes.NONE, SNSLoginInfo.m_BenderType);
			}
		}

		[Fact]
		public void SavedLoginFileChecksTheAccountAndStartsTheTown()
		{
			using (var world = new GameWorld())
			{
				// The login file holds the user key and account UUID joined by a slash. The
				// request below is checked for 123 and uuid-123.
				Cryptonizer.Encrypt("123/uuid-123", Application.persistentDataPath, "LoginStuff.enc", "useruuid");
				world.Server.On<AccountStateRequest>((request, paired) =>
				{
					var answer = (AccountStateResponse)paired;
					// Setting 1 here keeps the terms window away; the test asserts it never
					// appears. paired is the reply the fake server would give anyway, changed only
					// in this field.
					answer.LastAgreeTermsVersion = 1;
					return answer;
				});
				SceneManager_Title title = BuildTitleScene(world);
				GameObject start = ObjectFinder.Seek(world.UI, "rootview_CharLobby", "Start");
				GameWorld.Step(() => start.activeSelf);

				// Single() also asserts that the account check was sent exactly once.
				AccountStateRequest sent = world.Server.Received.OfType<AccountStateRequest>().Single();
				Assert.Equal(123, sent.UserKey);
				Assert.Equal("uuid-123", sent.AccountUUID);
				Assert.Null(ObjectFinder.Seek(world.UI, "rootview_Terms(Clone)"));
				title.OnClick_Start();
				GameWorld.Step(() => SceneManager.GetActiveScene().name == "4_GamePlay");
				Assert.True(ObjectFinder.Seek(GameObject.Find("Undisposables"), "LoadingMonitor").activeSelf);
			}
		}

		/// scene 3_Character: the creator's views (gender, look with its sliders, names, confirm), its camera and the avatar
		static rootview_CharacterCreator BuildCharacterScene(GameWorld arg_World)
		{
			PlayerLoopStandIn.SceneLoader = null;
			BuildLoadingScreens();
			LoadingMonitor.Initialize();
			// These managers keep static state across tests, so they are set up again for each
			// character scene.
			UserInfoManager.Initialize();
			// NONE means a guest login, the same value the guest test ends with.
			SNSLoginInfo.m_BenderType = BenderTypes.NONE;
			BuildCharLobby(arg_World);
			Child(new GameObject("Cameras"), "cam_Char", typeof(Camera));
			SkeletonAnimation avatar = Child(new GameObject("Viewport"), "character").AddComponent<SkeletonAnimation>();
			// The creator's avatar is reached through this list.
			new GameObject("ObjectsReference").AddComponent<ObjectsReference>().m_list_CharacterSpines.Add(avatar);
			Undisposables.m_ResourcePool = Child(GameObject.Find("Undisposables"), "ResourcePool").AddComponent<AssetResourcePool>();
			// The Spine skeleton data is read from this bundle entry; the $type field names the
			// asset type to build.
			PatchedBundle("_asset_mandrake_.unity3d", "1_Stand_SkeletonData.json", "{\"$type\": \"Spine.Unity.SkeletonDataAsset\"}");

			GameObject creator = Child(arg_World.UI, "rootivew_CharacterCreator");
			GameObject gender = Child(creator, "view_Gender");
			GameObject look = Child(creator, "view_Look");
			GameObject nick = Child(creator, "view_Nick");
			GameObject confirm = Child(creator, "view_Confirm");
			foreach (GameObject view in new[] { gender, confirm })
			{
				GameObject box = Child(view, "img_Box");
				Child(box, "img_sns", typeof(UISprite));
				Child(box, "lbl_sns", typeof(UILabel));
			}
			// Each of these three groups shows the chosen nick and town; the confirm header is
			// checked for the nick.
			foreach (GameObject titles in new[] { Child(look, "[group_title]"), Child(nick, "[group_title]"), Child(confirm, "[window_header]") })
			{
				Child(titles, "lbl_Nick", typeof(UILabel));
				Child(titles, "lbl_Town", typeof(UILabel));
			}
			Child(confirm, "lbl_Personality", typeof(UILabel));
			Child(confirm, "lbl_Gender", typeof(UILabel));
			foreach (string part in new[] { "view_Hair", "view_Face", "view_Dress", "view_Personality" })
			{
				GameObject slider = Child(look, part);
				Child(slider, "slider_ThumbText", typeof(UIProgressBar));
				Child(Child(slider, "img_box"), "lbl_Choice", typeof(UILabel));
				slider.AddComponent<view_ButtonSlider>();
			}
			Child(Child(nick, "Nickname"), "lbl_Nick", typeof(UILabel));
			Child(Child(nick, "TownhallName"), "lbl_Townname", typeof(UILabel));
			GameObject popup = Child(nick, "[group_popup]");
			foreach (string pop in new[] { "[pop_town]", "[pop_name]" })
			{
				GameObject input = Child(Child(popup, pop), "[group_input]");
				Child(Child(input, "[group_term]"), "lbl_value", typeof(UILabel));
				Child(input, "tfield_Normal", typeof(UIInput));
			}
			// All views start hidden. The creator shows the gender view first, and the tests wait
			// for that.
			foreach (GameObject view in new[] { gender, look, nick, confirm })
				view.SetActive(false);
			return creator.AddComponent<rootview_CharacterCreator>();
		}

		/// <summary>
		/// Both fields are set before OK, because the creator reads them together.
		/// </summary>
		static void EnterNames(rootview_CharacterCreator arg_Creator, string arg_Nick, string arg_Town)
		{
			GameObject popup = ObjectFinder.Seek(arg_Creator.gameObject, "view_Nick", "[group_popup]");
			ObjectFinder.Seek(popup, "[pop_name]", "tfield_Normal").GetComponent<UIInput>().value = arg_Nick;
			ObjectFinder.Seek(popup, "[pop_town]", "tfield_Normal").GetComponent<UIInput>().value = arg_Town;
			arg_Creator.Onclick_OkNick();
		}

		[Fact]
		public void CharacterCreationChecksTheNameCreatesTheAccountOnceAndStoresTheLogin()
		{
			using (var world = new GameWorld())
			{
				rootview_CharacterCreator creator = BuildCharacterScene(world);
				GameObject gender = ObjectFinder.Seek(creator.gameObject, "view_Gender");
				GameWorld.Step(() => gender.activeSelf);
				creator.Onclick_Gender(new GameObject("btn_Text_Male"));
				// Choosing a gender fills the hair slider. "hair_1" is the hair type 1 later sent
				// in CreateAccountRequest.
				GameWorld.Step(() => creator.m_HairLB.text == "hair_1");
				creator.Onclick_OkLook();

				// A one-letter nick is turned down on the client with text 1043; no name check
				// reaches the server.
				EnterNames(creator, "a", "Maple");
				Assert.Equal(TextConvertor.Load(1043), BoxText(world.ConfirmBox));
				Assert.Empty(world.Server.Received.OfType<NickAndTownNameCheckRequest>());
				world.ConfirmBox.Confirm();

				EnterNames(creator, "Tealeaf1", "Maple");
				GameObject confirm = ObjectFinder.Seek(creator.gameObject, "view_Confirm");
				GameWorld.Step(() => confirm.activeSelf);
				Assert.Equal("Tealeaf1", ObjectFinder.Seek(confirm, "[window_header]", "lbl_Nick").GetComponent<UILabel>().text);
				creator.Onclick_OkConfirm();
				GameWorld.Step(() => SceneManager.GetActiveScene().name == "4_GamePlay");

				CreateAccountRequest created = world.Server.Received.OfType<CreateAccountRequest>().Single();
				Assert.Equal("Tealeaf1", created.NickName);
				Assert.Equal(CharacterGender.MALE, created.Gender);
				Assert.Equal(1, created.HairType);
				AccountAgreeTermsRequest agreed = world.Server.Received.OfType<AccountAgreeTermsRequest>().Single();
				// The stored login is the key and UUID pair that was sent when agreeing to the
				// terms.
				Assert.Equal(agreed.UserKey + "/" + agreed.AccountUUID, Cryptonizer.Decrypt(Application.persistentDataPath, "LoginStuff.enc", "useruuid"));
			}
		}

		[Fact]
		public void RefusedAccountIsNotSentAgainOnEveryAnimationLoop()
		{
			using (var world = new GameWorld())
			{
				world.Server.On<CreateAccountRequest>((request, paired) =>
				{
					var answer = (CreateAccountResponse)paired;
					// A nonzero result refuses the account; the client then shows message 30.
					answer.ResultNumber = 6700;
					return answer;
				});
				rootview_CharacterCreator creator = BuildCharacterScene(world);
				GameWorld.Step(() => ObjectFinder.Seek(creator.gameObject, "view_Gender").activeSelf);
				creator.Onclick_Gender(new GameObject("btn_Text_Female"));
				creator.Onclick_OkLook();
				EnterNames(creator, "Tealeaf1", "Maple");
				GameWorld.Step(() => ObjectFinder.Seek(creator.gameObject, "view_Confirm").activeSelf);
				creator.Onclick_OkConfirm();
				GameWorld.Step(() => BoxText(world.ConfirmBox) == StringBeforeDownloadingAssets.GetMessage(30));
				// The wait is in wall-clock time, so this test takes at least 2.5 s. The time lets
				// the lobby animation loop several times; each loop must not resend the request.
				DateTime loops = DateTime.Now.AddSeconds(2.5);
				GameWorld.Step(() => DateTime.Now > loops);

				Assert.Single(world.Server.Received.OfType<CreateAccountRequest>());
				// A refused account never writes the login file.
				Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "LoginStuff.enc")));
				world.ConfirmBox.Confirm();
			}
		}
	}
}
