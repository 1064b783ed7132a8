/*
 * Exercises core client services against the engine that GameWorld sets up: the boot from the logo
 * scene to the update scene in the system language, cached local database queries and how an
 * update drops them, the level's max experience read from the level table, a value kept per key in
 * a local data file, the nested object search, and the step executor. Each engine test opens a
 * GameWorld in a using block so it is disposed at the end. The class joins the "Engine"
 * collection, so xUnit runs it one test at a time with the other classes in that collection, which
 * share the same static managers.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using VELROVIK;
using Xunit;

namespace FOMClient.Tests
{
	[Collection("Engine")]
	public class CoreTests
	{
		[Fact]
		public void StartGoesFromLogoToUpdateWithTheSystemLanguage()
		{
			using (new GameWorld(false))
			{
				// The language is set before Start so the boot can read it. Once the update scene
				// is active, UserInfoManager is expected to hold ENGLISH.
				PlayerLoopStandIn.Language = SystemLanguage.English;
				FOM.Host.Player.Start("0_Logo");
				GameWorld.Step(() => SceneManager.GetActiveScene().name == "1_Update");
				Assert.Equal(LanguageTypes.ENGLISH, UserInfoManager.m_Language);
				Assert.NotNull(GameObject.Find("SceneManager_Update").GetComponent<SceneManager_Update>());
			}
		}

		[Fact]
		public void LocalDBAnswersThroughQueryBuilderAndDropsCacheOnUpdate()
		{
			using (new GameWorld())
			{
				SQLiteQuery first = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "level=2", true, "exp");
				// The same instance comes back for identical arguments, which shows the SELECT
				// result is cached.
				Assert.Same(first, LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "level=2", true, "exp"));
				Assert.True(first.Step());
				int exp = first.GetInteger("exp");

				// An UPDATE on the same table raises exp by 50, and stepping it runs the write.
				// The next identical SELECT must then be a new query whose row has exp + 50.
				LocalDBManager.GetQueryResult(QueryBuilder.Style.UPDATE, "PlayerLevel", "level=2", true, "exp", (exp + 50).ToString(), "0").Step();
				SQLiteQuery again = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "level=2", true, "exp");
				Assert.NotSame(first, again);
				Assert.True(again.Step());
				Assert.Equal(exp + 50, again.GetInteger("exp"));
			}
		}

		[Fact]
		public void LevelReadsItsMaxExpFromTheLevelTable()
		{
			using (new GameWorld())
			{
				GameObject objects = new GameObject("Objects");
				objects.transform.SetParent(new GameObject("Viewport").transform);
				new GameObject("BasicFactories").transform.SetParent(objects.transform);
				// Setting level 1 is expected to load the max exp from the row for level 2, the
				// next level. The Viewport/Objects/BasicFactories chain above is built before the
				// level is set.
				UserInfoManager.prop_Level = 1;
				SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "PlayerLevel", "level=2", false, "exp");
				query.Step();
				Assert.Equal(query.GetInteger("exp"), UserInfoManager.m_MaxExp);
			}
		}

		[Fact]
		public void LocalDataHandlerKeepsAValueInItsFile()
		{
			using (new GameWorld(false))
			{
				new LocalDataHandler("AudioManage").Write("bgm", "False");
				// A second handler with the same name reads the value, so the value comes from the
				// file and not from the first instance.
				Assert.Equal("False", new LocalDataHandler("AudioManage").Read("bgm"));
			}
		}

		[Fact]
		public void ObjectFinderSeeksANestedPath()
		{
			using (new GameWorld(false))
			{
				GameObject root = new GameObject("Viewport");
				GameObject objects = new GameObject("Objects");
				objects.transform.SetParent(root.transform);
				GameObject houses = new GameObject("Houses");
				houses.transform.SetParent(objects.transform);
				// Houses is inactive, and GameObject.Find would skip it, but Seek must still reach
				// it through the path.
				houses.SetActive(false);

				Assert.Same(houses, ObjectFinder.Seek(root, "Objects", "Houses"));
				Assert.Null(ObjectFinder.Seek(root, "Objects", "Factories"));
				Assert.Same(root, ObjectFinder.Seek("Viewport"));
			}
		}

		[Fact]
		public void ExecutorRunsStepsInOrderAndStopsOnAFailedStep()
		{
			var order = new List<int>();
			var executor = new Executor();
			executor.Add(new Execution(arg_Next => { order.Add(1); arg_Next(true); }));
			executor.Add(new Execution(arg_Next => { order.Add(2); arg_Next(false); }));
			executor.Add(new Execution(arg_Next => { order.Add(3); arg_Next(true); }));
			executor.ExecuteNext();
			// Step 2 passes false to its continuation, so step 3 never runs. All of this happens
			// inside the one ExecuteNext call.
			Assert.Equal(new[] { 1, 2 }, order);
		}
	}
}
