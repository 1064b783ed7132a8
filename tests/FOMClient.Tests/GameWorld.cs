using System;
using System.Collections.Generic;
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

		/// <summary>
		/// Every world fails if the test assembly has no "ContentRoot" metadata, because First
		/// throws.
		/// </summary>
		public static readonly string ContentRoot = typeof(GameWorld).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(arg_Attribute => arg_Attribute.Key == "ContentRoot").Value;

		public GameWorld(bool arg_LocalDB = true)
		{
			// This must run before anything below touches a static. The first call records the
			// untouched first values; later calls put them back.
			GameStatics.Restore();
			PlayerLoopStandIn.Reset();
			ObjectFinder.ClearObjectLookupTable();
			// a box a failed test left open must not hold back this world's boxes
			typeof(MessageBoxManager).GetField("m_Waiting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			((System.Collections.Generic.Queue<Action>)typeof(MessageBoxManager).GetField("m_queue_Waiting", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			PlayerLoopStandIn.ContentRoot = ContentRoot;
			PlayerLoopStandIn.LogToConsole = false;
			// A new folder under the temp path per world, so data saved by one test never reaches
			// the next.
			PlayerLoopStandIn.PersistentDataPath = Path.Combine(Path.GetTempPath(), "FOMClientTests", Guid.NewGuid().ToString("N"));
			Server = new GameServerStandIn(0, 0);
			Server.PatchFolder = Path.Combine(ContentRoot, "004_Assets", "src", "AssetBundle", "Patch");
			DevSettingsSO settings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
			// These are set and registered before Undisposables initializes the network manager.
			settings.m_url_gameserver_Private = string.Format("127.0.0.1:{0}", Server.TcpPort);
			settings.m_url_webserver_Private = string.Format("http://127.0.0.1:{0}", Server.HttpPort);
			settings.m_url_resserver_Private = string.Format("http://127.0.0.1:{0}/Patch", Server.HttpPort);
			Resources.Register("DevSettings/DevSettings", settings);

			UI = new GameObject("UI");
			// The "UI" root's input blocker, named as the scripts seek it.
			new GameObject("rootview_MainCollider").transform.SetParent(UI.transform);
			GameObject box = new GameObject("mbox_Window_Confirm");
			box.AddComponent<Animator>();
			box.AddComponent<mbox_Window_Confirm>();
			GameObject view = new GameObject("view_mbox");
			view.transform.SetParent(box.transform);
			new GameObject("lbl_Normal", typeof(UILabel)).transform.SetParent(view.transform);
			new GameObject("btn_Text_Cancel").transform.SetParent(view.transform);
			new GameObject("lbl_Background_Resource").transform.SetParent(view.transform);
			// The prefab needs only the children the message box script seeks by name.
			Resources.Register("Prefabs/MessageBoxes/mbox_Window_Confirm", box);

			new GameObject("Undisposables").AddComponent<Undisposables>();
			Undisposables.m_NetworkManager.Initialize();

			if (arg_LocalDB)
				LoadLocalDB();
		}

		/// the bundles come from the patch server (after the download box's OK), then LocalDBManager opens its bundle
		void LoadLocalDB()
		{
			// it keeps its loaded state across scenes: under Undisposables
			AssetBundleManager bundles = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
			bundles.transform.SetParent(GameObject.Find("Undisposables").transform);
			bool downloaded = false;
			// A download error throws with its message instead of passing silently.
			bundles.Initialize(() => { }, () => downloaded = true, arg_Message => { throw new InvalidOperationException(arg_Message); });
			// Either the download finishes by itself or the download box appears. OK is pressed
			// only in the second case.
			Step(() => downloaded || ConfirmBox != null);
			if (!downloaded)
				ConfirmBox.Confirm();
			Step(() => downloaded);

			bool loaded = false;
			LocalDBManager.Initialize((arg_Result, arg_Params) => loaded = arg_Result);
			Step(() => loaded);
		}

		/// the newest message box (an answered one stays: nothing plays its closing animation)
		public mbox_Window_Confirm ConfirmBox
		{
			// Null when no box was ever shown.
			get { return UI.GetComponentsInChildren<mbox_Window_Confirm>().LastOrDefault(); }
		}

		/// steps frames until the condition holds, each frame as long as the real time it took (as the player does:
		/// network answers arrive in real time)
		public static void Step(Func<bool> arg_Until, float arg_TimeoutSeconds = 20f)
		{
			Stopwatch watch = Stopwatch.StartNew();
			TimeSpan last = TimeSpan.Zero;
			// The condition is checked before the first frame, so a condition that already holds
			// runs no frame.
			while (!arg_Until())
			{
				Assert.True(watch.Elapsed.TotalSeconds < arg_TimeoutSeconds, "the frames ran out before the condition held");
				// Each frame gets the real time since the previous one. After 2.3 ms the call is
				// Step(0.0023).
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

	/// <summary>
	/// The game keeps its state in static fields (user, inventory, managers). Each world starts from their first values:
	/// the first world records them, later worlds put them back (collections that started empty are emptied again;
	/// tables filled from the start are kept).
	/// </summary>
	static class GameStatics
	{
		// each static field, its first value, and whether that value was a collection holding something
		static List<Tuple<FieldInfo, object, bool>> m_First;

		public static void Restore()
		{
			if (m_First == null)
			{
				m_First = new List<Tuple<FieldInfo, object, bool>>();
				foreach (Type type in typeof(UserInfoManager).Assembly.GetTypes())
				{
					// Open generic types hold no static values, and enum static fields are the
					// enum values themselves. Compiler-generated types are skipped too.
					if (type.ContainsGenericParameters || type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false) || type.IsEnum)
						continue;
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Constants have no storage to set back.
						if (field.IsLiteral || field.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
							continue;
						// A field whose read throws is left out of the snapshot and never
						// restored.
						try
						{
							object value = field.GetValue(null);
							m_First.Add(Tuple.Create(field, value, value is System.Collections.ICollection && ((System.Collections.ICollection)value).Count > 0));
						}
						catch (Exception) { }
					}
				}
				// The first call only records; there is nothing to put back yet.
				return;
			}
			foreach (Tuple<FieldInfo, object, bool> first in m_First)
			{
				// Collections that held items at the start are kept as they are, not emptied.
				if (first.Item3)
					continue;
				// Emptied in place, because a readonly field cannot be given a new instance.
				// Fixed-size and read-only collections are left alone.
				if (first.Item2 is System.Collections.IList && !((System.Collections.IList)first.Item2).IsFixedSize && !((System.Collections.IList)first.Item2).IsReadOnly)
					((System.Collections.IList)first.Item2).Clear();
				else if (first.Item2 is System.Collections.IDictionary && !((System.Collections.IDictionary)first.Item2).IsReadOnly)
					((System.Collections.IDictionary)first.Item2).Clear();
				// Readonly fields rely on the clear above. Value-type fields are always set, since
				// each GetValue returns a new box.
				if (!first.Item1.IsInitOnly && !ReferenceEquals(first.Item1.GetValue(null), first.Item2))
					first.Item1.SetValue(null, first.Item2);
			}
		}
	}
}
