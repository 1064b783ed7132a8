using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using FOM.GameServer;
using UnityEngine;
using Xunit;

namespace FOMClient.Tests
{
	/// the engine stand-in is one global world: its tests run one at a time
	[CollectionDefinition("Engine", DisableParallelization = true)]
	public class EngineCollection
	{
	}

	/// <summary>
	/// A fresh engine with what every scene has: the game server stand-in on free ports of this machine (the shipped
	/// DevSettings pointed at them), the "UI" root
	/// with its input blocker, the message box prefab (the tests press its buttons), Undisposables with the network
	/// manager, and the local data loaded through its bundle. Scenes are not written: a test builds the objects its
	/// script seeks.
	/// </summary>
	public sealed class GameWorld : IDisposable
	{
		public readonly GameServerStandIn Server;
		public readonly GameObject UI;

		public static readonly string ContentRoot = typeof(GameWorld).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(arg_Attribute => arg_Attribute.Key == "ContentRoot").Value;

		public GameWorld(bool arg_LocalDB = true)
		{
			PlayerLoopStandIn.Reset();
			ObjectFinder.ClearObjectLookupTable();
			PlayerLoopStandIn.ContentRoot = ContentRoot;
			PlayerLoopStandIn.LogToConsole = false;
			PlayerLoopStandIn.PersistentDataPath = Path.Combine(Path.GetTempPath(), "FOMClientTests", Guid.NewGuid().ToString("N"));
			Server = new GameServerStandIn(0, 0);
			Server.PatchFolder = Path.Combine(ContentRoot, "004_Assets", "src", "AssetBundle", "Patch");
			DevSettingsSO settings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
			settings.m_url_gameserver_Private = string.Format("127.0.0.1:{0}", Server.TcpPort);
			settings.m_url_webserver_Private = string.Format("http://127.0.0.1:{0}", Server.HttpPort);
			settings.m_url_resserver_Private = string.Format("http://127.0.0.1:{0}/Patch", Server.HttpPort);
			Resources.Register("DevSettings/DevSettings", settings);

			UI = new GameObject("UI");
			new GameObject("rootview_MainCollider").transform.SetParent(UI.transform);
			GameObject box = new GameObject("mbox_Window_Confirm");
			box.AddComponent<Animator>();
			box.AddComponent<mbox_Window_Confirm>();
			GameObject view = new GameObject("view_mbox");
			view.transform.SetParent(box.transform);
			new GameObject("lbl_Normal", typeof(UILabel)).transform.SetParent(view.transform);
			new GameObject("btn_Text_Cancel").transform.SetParent(view.transform);
			new GameObject("lbl_Background_Resource").transform.SetParent(view.transform);
			Resources.Register("Prefabs/MessageBoxes/mbox_Window_Confirm", box);

			new GameObject("Undisposables").AddComponent<Undisposables>();
			Undisposables.m_NetworkManager.Initialize();

			if (arg_LocalDB)
				LoadLocalDB();
		}

		/// the bundles come from the patch server (after the download box's OK), then LocalDBManager opens its bundle
		void LoadLocalDB()
		{
			AssetBundleManager bundles = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
			bool downloaded = false;
			bundles.Initialize(() => { }, () => downloaded = true, arg_Message => { throw new InvalidOperationException(arg_Message); });
			Step(() => downloaded || ConfirmBox != null);
			if (!downloaded)
				ConfirmBox.Confirm();
			Step(() => downloaded);

			bool loaded = false;
			LocalDBManager.Initialize((arg_Result, arg_Params) => loaded = arg_Result);
			Step(() => loaded);
		}

		public mbox_Window_Confirm ConfirmBox
		{
			get { return UI.GetComponentInChildren<mbox_Window_Confirm>(); }
		}

		/// steps frames until the condition holds, each frame as long as the real time it took (as the player does:
		/// network answers arrive in real time)
		public static void Step(Func<bool> arg_Until, float arg_TimeoutSeconds = 20f)
		{
			Stopwatch watch = Stopwatch.StartNew();
			TimeSpan last = TimeSpan.Zero;
			while (!arg_Until())
			{
				Assert.True(watch.Elapsed.TotalSeconds < arg_TimeoutSeconds, "the frames ran out before the condition held");
				Thread.Sleep(2);
				TimeSpan now = watch.Elapsed;
				PlayerLoopStandIn.Step((float)(now - last).TotalSeconds);
				last = now;
			}
		}

		public void Dispose()
		{
			Server.Dispose();
			PlayerLoopStandIn.Reset();
			ObjectFinder.ClearObjectLookupTable();
		}
	}
}
