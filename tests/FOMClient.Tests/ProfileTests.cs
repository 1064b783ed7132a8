using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using Xunit;

namespace FOMClient.Tests
{
	[Collection("Engine")]
	public class ProfileTests
	{
		const string TOGGLE = "sprite_bg;btn_chkbox/on;btn_chkbox/Label;Label_status;Label_title";

		/// the option screen (prefab Prefabs/RootViews/rootview_Option) over the town's tools and audio manager
		static rootview_Option OptionScreen()
		{
			Scene.Make(GameObject.Find("Undisposables"), "MakeCity_Friend", typeof(MakeCity_Friend));
			// the town boot keeps the accounts the login answer lists
			Scene.Root("Tools/Rootview_Methods", typeof(rootview_Methods)).GetComponent<rootview_Methods>().m_OptionBenderTypes = new List<VELROVIK.BenderTypes>();
			GameObject root = Scene.Make(Scene.Root("UI/rootview_Option"), "Root");
			Scene.Make(root, "[view_staff]");
			foreach (string toggle in new[] { "[bgm]", "[sfx]", "[push]" })
				foreach (string part in TOGGLE.Split(';'))
					Scene.Make(root, "[group_normal]/[option]/" + toggle + "/" + part, part.EndsWith("Label") || part.StartsWith("Label") ? typeof(UILabel) : typeof(UISprite));
			Scene.Make(root, "[group_normal]/[option]/[account]");
			Scene.Labels(root, "[group_gameinfo]/[ver_client]/Label_value;[group_gameinfo]/[ver_contents]/Label_value;[group_gameinfo]/Label_user_id_value");
			Scene.Make(root, "[group_gameinfo]/[group_btn]/btn_leaderboard");
			for (int i = 0; i < 2; i++)
			{
				GameObject tab = Scene.Make(root, "[view_Tabs]/tab" + i, typeof(BoxCollider2D));
				Scene.Make(tab, "img_Foreground");
				Scene.Make(tab, "img_Icon", typeof(UISprite));
				Scene.Make(tab, "lbl_Title", typeof(UILabel));
			}
			return root.transform.parent.gameObject.AddComponent<rootview_Option>();
		}

		/// the BGM source of the audio manager, playing the theme the town loaded
		static AudioSource Bgm()
		{
			GameObject audio = Scene.Make(GameObject.Find("Undisposables"), "AudioManager", typeof(AudioSource));
			audio.GetComponent<AudioSource>().clip = new AudioClip { name = "Morning" };
			AudioManager manager = audio.AddComponent<AudioManager>();
			manager.Audio_Init();
			return audio.GetComponent<AudioSource>();
		}

		[Fact]
		public void TurningBgmOffIsSavedMutesTheAudioManagerAndStaysOffAfterARestart()
		{
			string data;
			using (var world = new GameWorld())
			{
				data = PlayerLoopStandIn.PersistentDataPath;
				AudioSource bgm = Bgm();
				rootview_Option option = OptionScreen();
				option.Show();
				Assert.True(bgm.isPlaying);

				option.OnClick_Toggle(ObjectFinder.Seek(option.gameObject, "[bgm]"));
				Assert.False(bgm.isPlaying);
				Assert.False(GameSettings.sound_BGM);
				Assert.Equal("False", new LocalDataHandler("AudioManage").Read("bgm"));
			}
			using (var world = new GameWorld())
			{
				PlayerLoopStandIn.PersistentDataPath = data;
				GameSettings.sound_BGM = true;
				Bgm();
				rootview_Option option = OptionScreen();
				option.Show();
				Assert.False(GameSettings.sound_BGM);
				Assert.Equal("toggle_00_off", ObjectFinder.Seek(option.gameObject, "[bgm]", "on").GetComponent<UISprite>().spriteName);
			}
		}

		/// my card (prefab Prefabs/RootViews/rootview_UserWindow) with its six inner popups
		static rootview_UserWindow UserWindow()
		{
			GameSettings.Initialize();
			UserInfoManager.Initialize();
			// the town boot fills my look from the user data answer
			UserInfoManager.m_CharacterIdentity = new CharacterIdentity { m_Personality = 1 };
			Scene.Root("VirtualUI/vui_UserWindow/Character", typeof(Spine.Unity.SkeletonAnimation));
			GameObject root = Scene.Root("UI/rootview_UserWindow");
			GameObject card = Scene.Make(root, "Root/[view_idCard]");
			Scene.Labels(card, "[group_visit_count]/lbl_value;[window_header]/lbl_title;[group_basic_info]/[level]/lbl_value;[group_basic_info]/lbl_name;[group_basic_info]/lbl_exp;"
				+ "[group_basic_info]/lbl_title;[group_detail_info]/[info_town]/[value]/Label;[group_detail_info]/[info_gender]/[value]/Label;"
				+ "[group_detail_info]/[info_personality]/[value]/Label;[group_detail_info]/[info_introduce]/lbl_value");
			foreach (string edit in new[] { "[group_basic_info]", "[group_detail_info]/[info_town]/[value]", "[group_detail_info]/[info_gender]/[value]", "[group_detail_info]/[info_personality]/[value]", "[group_detail_info]/[info_introduce]" })
				Scene.Make(card, edit + "/[btn_edit]", typeof(UIButton));
			string[] popups = { "[pop_nick]", "[pop_town]", "[pop_gender]", "[pop_personality]", "[pop_introduce]", "[pop_desc]" };
			for (int i = 0; i < popups.Length; i++)
			{
				GameObject popup = Scene.Make(root, "Root/[view_popup]/" + popups[i]);
				if (i < 4)
					Scene.Labels(popup, "[btn_confirm]/lbl_value");
				if (i == 2 || i == 3)
					Scene.Make(popup, "[group_list]/item0");
				if (i < 2 || i == 4)
				{
					Scene.Make(popup, "[group_input]/icon_status");
					Scene.Labels(popup, "[group_input]/[group_term]/lbl_value");
					Scene.Make(popup, "[group_input]", typeof(UIInput));
				}
				if (i == 5)
					Scene.Labels(popup, "[desc_group]/lbl_title;[desc_group]/lbl_desc");
				popup.SetActive(false);
			}
			rootview_UserWindow window = root.AddComponent<rootview_UserWindow>();
			window.OpenMyInfoCard();
			return window;
		}

		static UIInput NickInput(rootview_UserWindow arg_Window)
		{
			return ObjectFinder.Seek(arg_Window.gameObject, "[pop_nick]", "[group_input]").GetComponent<UIInput>();
		}

		[Fact]
		public void ChangingTheNicknameSendsItWithMyStarsAndShowsTheNewName()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				UserInfoManager.m_NickName = "Oldname";
				UserInfoManager.prop_Cash = 100;
				world.Server.On<ChangeUserNameRequest>((request, paired) =>
				{
					var answer = (ChangeUserNameResponse)paired;
					answer.ChangedUserName = request.AfterUserName;
					answer.CurrentCash = request.CurrentCash - int.Parse(GameSettings.change_user_name_with_cash);
					return answer;
				});
				rootview_UserWindow window = UserWindow();
				window.OpenUserName();
				Assert.Equal(GameSettings.change_user_name_with_cash, Scene.Text(window.gameObject, "[pop_nick]", "[btn_confirm]", "lbl_value"));

				NickInput(window).value = "Newname";
				window.OnChangeNick();
				window.OnClick_Nick();
				GameWorld.Step(() => Scene.Text(window.gameObject, "[group_basic_info]", "lbl_name") == "Newname");
				ChangeUserNameRequest sent = world.Server.Received.OfType<ChangeUserNameRequest>().Single();
				Assert.Equal("Oldname", sent.BeforeUserName);
				Assert.Equal(100, sent.CurrentCash);
				Assert.Equal(90, UserInfoManager.prop_Cash);
				Assert.Equal("Newname", Scene.Text(GameObject.Find("rootview_UserInfo"), "[group_user_info]", "lbl_name"));
			}
		}

		[Fact]
		public void AnInvalidNicknameIsRefusedByTheValidatorBeforeAnyRequest()
		{
			using (var world = new GameWorld())
			{
				Scene.Town();
				Scene.Hud();
				UserInfoManager.m_NickName = "Oldname";
				rootview_UserWindow window = UserWindow();
				window.OpenUserName();
				foreach (string name in new[] { "a", "two words", "waytoolongname", "bad!" })
				{
					NickInput(window).value = name;
					window.OnChangeNick();
					Assert.True(ObjectFinder.Seek(window.gameObject, "[pop_nick]", "icon_status").activeSelf);
					window.OnClick_Nick();
				}
				GameWorld.Step(() => world.Server.Received.OfType<UserVisitCountRequest>().Any());
				Assert.Empty(world.Server.Received.OfType<ChangeUserNameRequest>());
			}
		}
	}
}
