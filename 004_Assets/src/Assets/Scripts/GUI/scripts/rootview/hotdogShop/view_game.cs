/*
 * Runs a hotdog queue minigame on the children of a "characters" object, each child standing in a
 * fixed slot. Initialize caches the slot positions and scales and fills the queue, Begin starts
 * the Move coroutine, and SetHotdogNumber records the player's pick, which is judged against the
 * front character each round. Each round, Move loads speed, fake rate and points for the current
 * score, then Success either shifts the queue (Tick) or lets a runner cut in (Event). A failed
 * check resets the queue, reports the result and ends the coroutine.
 */
using UnityEngine;
using System.Collections;

using ShareLogic;
using JsonFx.Json;
using Spine;

public class view_game : MonoBehaviour
{
	/// <summary>
	/// Rounds last 1 / timeScale seconds, and the same value is passed to every SetTransform call.
	/// </summary>
	private float timeScale;

	/// <summary>
	/// Probability from 0 to 1, used both to trigger a cut-in after a success and to give the
	/// newcomer a fake uid.
	/// </summary>
	private float eventRate;

	private int point;

	public Transform Goal;
	public Transform Steal;

	private Transform characters;
	private Vector2[] positions;
	private Vector2[] scales;

	private rootview_HotdogShop rootview;
	private int[] mandrakeUids;
	/// <summary>
	/// currentHotdogNumber is what the runner carries. nextHotdogNumber is the pending pick,
	/// cleared to -1 after each check.
	/// </summary>
	private int currentHotdogNumber;
	private int nextHotdogNumber;
	private int currentMandId;
	private int score;

	public void Initialize(rootview_HotdogShop rootview, int[] mandrakeUids)
	{
		this.rootview = rootview;
		characters = transform.Find("characters");

		// Slots are captured only on the first call, so later calls put characters back in the
		// original layout even after they have moved.
		if (positions == null)
		{
			positions = new Vector2[characters.childCount];
			scales = new Vector2[characters.childCount];
			for (var i = 0; i < characters.childCount; ++i)
			{
				positions[i] = characters.GetChild(i).localPosition;
				scales[i] = characters.GetChild(i).localScale;
			}
		}

		SetMandrakes(mandrakeUids);
	}

	public void Begin()
	{
		score = 0;
		rootview.Score(score);
		StartCoroutine(Move());
	}

	private void SetMandrakes(int[] mandrakeUids)
	{
		this.mandrakeUids = mandrakeUids;

		for (var i = 0; i < characters.childCount; ++i)
		{
			characters.GetChild(i).GetComponent<character>().SetTransform(positions[i], positions[i], scales[i], scales[i], timeScale);
			characters.GetChild(i).GetComponent<character>().SetUid(GetRandomMandrake());
			characters.GetChild(i).GetComponent<character>().SetState(character.State.STAND, true);
			characters.GetChild(i).GetComponent<character>().SetAnimationTimeScale(1);
		}
	}

	public void SetHotdogNumber(int number)
	{
		nextHotdogNumber = number;
		currentHotdogNumber = number;
	}

	private IEnumerator Move()
	{
		while (true)
		{
			SetTimeScale();

			if (GetResult())
			{
				Success();

				yield return new WaitForSeconds(1 / timeScale);
			}
			else
			{
				Fail();
				rootview.Talk(currentMandId);
				break;
			}
		}
	}

	private void SetTimeScale()
	{
		// Picks the row with the highest score threshold not above the current score. For example,
		// thresholds 0, 100 and 300 with a score of 250 give the 100 row. If no row matches, the
		// previous values stay.
		var query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HotdogGameInfo", "score = (select max(score) from HotdogGameInfo where score <= " + score + ")", false, "speed", "fake", "point");
		if (query.Step())
		{
			timeScale = float.Parse(query.GetString("speed"), System.Globalization.CultureInfo.InvariantCulture);
			eventRate = float.Parse(query.GetString("fake"), System.Globalization.CultureInfo.InvariantCulture);
			point = query.GetInteger("point");
			query.Release();
		}
	}

	/// <summary>
	/// Plain round: the front character runs to Goal with the hotdog, the others step one slot
	/// forward, and the last child gets a new uid and walks up from the back slot.
	/// </summary>
	private void Tick()
	{
		characters.GetChild(0).GetComponent<character>().SetTransform(positions[0], Goal.localPosition, scales[0], scales[0], timeScale);
		characters.GetChild(0).GetComponent<character>().SetState(character.State.RUN_HOTDOG);
		characters.GetChild(0).GetComponent<character>().SetHotdog(currentHotdogNumber);

		for (var i = 1; i < characters.childCount - 1; ++i)
		{
			characters.GetChild(i).GetComponent<character>().SetTransform(positions[i], positions[i - 1], scales[i], scales[i - 1], timeScale);
			characters.GetChild(i).GetComponent<character>().Move();
			characters.GetChild(i).GetComponent<character>().SetState(character.State.WALK);
		}

		if (GetFake())
		{
			characters.GetChild(characters.childCount - 1).GetComponent<character>().SetFakeUid(GetRandomMandrake(), mandrakeUids[Random.Range(0, 2)]);
		}
		else
		{
			characters.GetChild(characters.childCount - 1).GetComponent<character>().SetUid(GetRandomMandrake());
		}
		characters.GetChild(characters.childCount - 1).GetComponent<character>().SetTransform(positions[characters.childCount - 1], positions[characters.childCount - 2], scales[characters.childCount - 1], scales[characters.childCount - 2], timeScale);
		characters.GetChild(characters.childCount - 1).GetComponent<character>().Move();
		characters.GetChild(characters.childCount - 1).GetComponent<character>().SetState(character.State.WALK, true);

		// ReSharper disable once PossibleNullReferenceException
		characters.GetChild(0).SetAsLastSibling();
	}

	/// <summary>
	/// Cut-in round with index 0 to 3: children 1 to index step forward, those behind stay put, and
	/// the last child runs from Steal into slot index. With six children and index 2, the reorder
	/// gives c1, c2, c5, c3, c4, c0.
	/// </summary>
	private void Event(int index)
	{
		var additiveTimeScale = (index < 2) ? (timeScale * 0.8f) : timeScale;

		characters.GetChild(0).GetComponent<character>().SetTransform(
			positions[0],
			Goal.localPosition,
			scales[0], scales[0],
			additiveTimeScale);
		characters.GetChild(0).GetComponent<character>().SetState(character.State.RUN_HOTDOG);
		characters.GetChild(0).GetComponent<character>().SetHotdog(currentHotdogNumber);
		characters.GetChild(0).GetComponent<character>().SetAnimationTimeScale(timeScale);

		for (var i = 1; i < index + 1; ++i)
		{
			characters.GetChild(i).GetComponent<character>().SetTransform(positions[i], positions[i - 1], scales[i], scales[i - 1], additiveTimeScale);
			characters.GetChild(i).GetComponent<character>().SetState(character.State.WALK);
			characters.GetChild(i).GetComponent<character>().SetAnimationTimeScale(timeScale);
		}

		for (var i = index + 1; i < characters.childCount; ++i)
		{
			characters.GetChild(i).GetComponent<character>().SetTransform(positions[i], positions[i], scales[i], scales[i], additiveTimeScale);
			characters.GetChild(i).GetComponent<character>().Move();
			characters.GetChild(i).GetComponent<character>().SetState(character.State.WALK);
			characters.GetChild(i).GetComponent<character>().SetAnimationTimeScale(timeScale);
		}

		if (GetFake())
		{
			characters.GetChild(characters.childCount - 1).GetComponent<character>().SetFakeUid(GetRandomMandrake(), mandrakeUids[Random.Range(0, 2)]);
		}
		else
		{
			characters.GetChild(characters.childCount - 1).GetComponent<character>().SetUid(GetRandomMandrake());
		}
		characters.GetChild(characters.childCount - 1).GetComponent<character>().SetTransform(
			(Vector2) Steal.localPosition,
			positions[index],
			scales[characters.childCount - 1], scales[index],
			additiveTimeScale);
		characters.GetChild(characters.childCount - 1).GetComponent<character>().SetState(character.State.RUN, true);
		characters.GetChild(characters.childCount - 1).GetComponent<character>().SetAnimationTimeScale(timeScale * 2);

		// ReSharper disable once PossibleNullReferenceException
		characters.GetChild(0).SetAsLastSibling();
		// ReSharper disable once PossibleNullReferenceException
		characters.GetChild(characters.childCount - 2).SetSiblingIndex(index);

		// For index 0 or 1 the stored timeScale also drops by 20%. This lengthens this round's
		// wait in Move until SetTimeScale reloads it.
		this.timeScale *= (index < 2) ? 0.8f : 1f;
	}

	private void Success()
	{
		score += point;
		rootview.Score(score);

		if (Random.Range(0.0f, 1.0f) < eventRate)
		{
			Event(Random.Range(0, 4));
		}
		else
		{
			Tick();
		}
	}

	private void Fail()
	{
		score = 0;

		characters.GetChild(0).GetComponent<character>().SetTransform(positions[0], positions[0], scales[0], scales[0], 1);
		characters.GetChild(0).GetComponent<character>().SetState(character.State.UNHAPPY);

		for (var i = 1; i < characters.childCount; ++i)
		{
			characters.GetChild(i).GetComponent<character>().SetTransform(positions[i], positions[i], scales[i], scales[i], 1);
			characters.GetChild(i).GetComponent<character>().SetState(character.State.STAND);
		}
		rootview.Result();
	}

	private bool GetResult()
	{
		var get = false;

		currentMandId = characters.GetChild(0).GetComponent<character>().GetUid();

		if (nextHotdogNumber == -1)
		{
			get = false;
		}
		else if(nextHotdogNumber == 2)
		{
			// A pick of 2 succeeds only for a uid that is neither of the first two uids, while
			// other picks need an exact match. For example, with uids {5, 9}, a front uid of 9 and
			// a pick of 1 give true.
			if (mandrakeUids[0] != currentMandId && mandrakeUids[1] != currentMandId)
			{
				get = true;
			}
			else
			{
				get = false;
			}
		}
		else
		{
			if (mandrakeUids[nextHotdogNumber] == currentMandId)
			{
				get = true;
			}
			else
			{
				get = false;
			}
		}

		// The pick is consumed here, so a round with no new SetHotdogNumber call fails.
		nextHotdogNumber = -1;

		return get;
	}

	private int GetRandomMandrake()
	{
		// Integer range 0 to 2: two times in three it returns one of the first two uids, otherwise
		// a uid from the rootview.
		var rand = Random.Range(0, 3);

		if (rand < 2)
		{
			return mandrakeUids[rand];
		}

		return rootview.GetRandomMandrake();
	}

	private bool GetFake()
	{
		if (Random.Range(0.0f, 1.0f) < eventRate)
		{
			return true;
		}

		return false;
	}
}
