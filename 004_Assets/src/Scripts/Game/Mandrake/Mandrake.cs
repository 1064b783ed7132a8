/*
 * A Unity component for a town character that reads its personality from a local SQLite table,
 * finds its child indicators and talk box, and subscribes to the quest and sudden-event model
 * readers from Awake until OnDestroy. Press and drag input runs a hold-to-pick coroutine that
 * sends state events to the behavior tree. A short release instead sends a friend-help request to
 * the server, opens a sudden event or quest, or toggles the talk box. Initialize must run before
 * Update, the input handlers and the ChangeSkin coroutine, because they use the references it
 * fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

public class Mandrake : Character
{
	public int m_UID;
	BehaviorDesigner.Runtime.BehaviorTree m_AI;
	GameObject m_go_QuestIndicator;
	Transform m_go_TalkIndicator;
	MakeCity_Friend m_Friend;

	/// <summary>
	/// Press state: m_Clicked stays true while the pointer is down, m_Picked turns true after a
	/// long hold, and m_PickedPos is the screen position at press time, used to detect early
	/// movement.
	/// </summary>
	bool m_Dragged;
	bool m_Clicked;
	bool m_Picked;
	Vector2 m_PickedPos;

	char m_Personality;
	Quest m_LinkedQuest;
	/// <summary>
	/// A value above zero means a sudden event is linked, which UpdateIndicators ranks above a
	/// linked quest.
	/// </summary>
	int m_LinkedEventId;
	/// <summary>
	/// Set by ChangeSkin from the avatar swap result; RefreshSkin only swaps the avatar while this
	/// is still false.
	/// </summary>
	bool m_SkinChanged = false;
	Transform m_Talkbox;

	[HideInInspector]
	public GameObject m_HelpIcon;
	[HideInInspector]
	public bool m_Talk = false;

	public int m_Desirability;

	UserCharacter m_UserChar;

	public int prop_UID
	{
		get
		{
			return this.m_UID;
		}
		set
		{
			this.m_UID = value;
		}
	}

	public char prop_Personality
	{
		get
		{
			return this.m_Personality;
		}
		set
		{
			this.m_Personality = value;
		}
	}

	public Quest prop_LinkedQuest
	{
		get
		{
			return m_LinkedQuest;
		}
	}

	public int prop_LinkedEvent
	{
		get
		{
			return m_LinkedEventId;
		}
	}

	void Awake ()
	{
		model_NormalQuest.RegisterReader( refresh_model_NormalQuest );
		MandTalkManager.RegisterReader( refresh_model_SuddenEvent );
	}

	protected override void Start ()
	{
		base.Start();
        StartCoroutine( ChangeSkin() );
    }

	protected override void Update ()
	{
		base.Update();
		// The indicator's x scale copies the character's. With a scale of -1 on a flipped
		// character, the child's -1 cancels the parent's, so the indicator keeps its orientation.
		this.m_go_TalkIndicator.localScale = new Vector3( this.transform.localScale.x, 1, 1 );

		if (m_Talkbox != null && m_Talkbox.gameObject.activeSelf)
		{
			m_Talkbox.localScale = new Vector3(this.transform.localScale.x, 1, 1);
		}
	}

	protected override void OnDestroy ()
	{
		model_NormalQuest.UnregisterReader( refresh_model_NormalQuest );
		MandTalkManager.UnregisterReader( refresh_model_SuddenEvent );
		base.OnDestroy();
	}

	/// <summary>
	/// Fills the scene and child references used by every other member, so it must be called once
	/// after instantiation.
	/// </summary>
	public void Initialize(int arg_UID, int desirability)
	{
		this.m_UserChar = ObjectFinder.Seek(GameObject.Find("Viewport"), new[] { "Objects", "Characters", "UserCharacter" }).GetComponent<UserCharacter>();
		this.m_UID = arg_UID;
		this.m_Desirability = desirability;

		// Only the first matching row is read. char.Parse throws unless the stored personality is
		// exactly one character.
		SQLiteQuery queryData = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Mandrakes", string.Format( "uid={0}", arg_UID ),
			false, new string[] { "personality", "weapon" } );
		queryData.Step();
		m_Personality = char.Parse( queryData.GetString( "personality" ) );
		queryData.Release();

		m_go_QuestIndicator = ObjectFinder.Seek( gameObject, new[] { "QuestIndicator" } );
		m_go_TalkIndicator = ObjectFinder.Seek( gameObject, new[] { "TalkIndicator" } ).transform;
		m_Talkbox = ObjectFinder.Seek( gameObject, new[] { "TalkBox" } ).transform;
		m_AI = GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
		m_HelpIcon = ObjectFinder.Seek(gameObject, new[] { "HelpIcon" });

		m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new[] { "MakeCity_Friend" }).GetComponent<MakeCity_Friend>();	

		m_go_QuestIndicator.SetActive( false );
	}

	/// <summary>
	/// Looks up the dress level of the reward row for this character's house and overwrites
	/// m_Desirability with the house level. For example, with dress 3 and level 3, the front
	/// renderer's avatar is swapped, unless ChangeSkin already succeeded.
	/// </summary>
	public void RefreshSkin()
	{
		SQLiteQuery queryData = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "MandrakeLevelReward", string.Format( "uid=(select uid from houses where mandrakeid = {0})", m_UID ),
			false, new string[] { "dress_level", "dress_image" } );
		queryData.Step();
		int dress = queryData.GetInteger( "dress_level" );
		queryData.Release();

		int level = m_Desirability = MandrakeManager.GetHouseByMandrakeId( m_UID ).m_Info.Level;

		if( level >= dress && m_SkinChanged == false )
		{
			Spine.Unity.SkeletonRenderer renderer = ObjectFinder.Seek( gameObject, new string[] { "aniclip_Front" } ).GetComponent<Spine.Unity.SkeletonRenderer>();
			SpineHelper.ChangeMandrakeAvatar(renderer, m_UID);
		}
	}

	public void oncomplete_Animation( Spine.AnimationState state, int trackIndex, int loopCount )
	{
	}

	/// <summary>
	/// On press it starts PickUp. On release, if no pick happened, the checks run in order: friend
	/// help, then the sudden event, then the quest, then toggling the talk box.
	/// </summary>
	public void onpress_MainHandler( bool arg_IsDown )
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("2_FXS_ui_click");

		if ( arg_IsDown == true )
		{
			m_Dragged = false;
			m_Clicked = true;
			this.m_PickedPos = Input.mousePosition;
			StartCoroutine( this.PickUp() );
		}
		else
		{
			if ( this.m_Picked == false )
			{
				// Help is given only while visiting a friend, with this character's help icon
				// showing and no talk open. The flags are set before sending so a second tap does
				// not resend.
				if (m_Friend.m_FriendInvite && m_HelpIcon.activeSelf && !m_Talk)
				{
					m_Talk = true;

					m_Talkbox.gameObject.SetActive(true);
					m_Talkbox.GetComponent<TalkBoxManager>().Setting(m_AI, TalkBoxManager.TABLE.FRIEND_MAND, m_UID, true);

					this.m_UserChar.RunToMand(gameObject);

					// The friend is the list entry at m_SinkNum, and the house is resolved from
					// this character's uid.
					var data = new FriendUserMandGiveHelpRequest
					{
						TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial,
						FriendUserKey = m_Friend.m_MyFriendsList[m_Friend.m_SinkNum].FriendUserKey,
						MandHelpHouseID = DBWrapper.GetHouseUIDByMandrakeUID(m_UID)
					};

					Undisposables.m_NetworkManager.Send<FriendUserMandGiveHelpRequest, FriendUserMandGiveHelpResponse>(data,
						new PacketParserObjectEx<BinaryPacket<FriendUserMandGiveHelpResponse>, PacketBinaryHeader, FriendUserMandGiveHelpResponse>.PacketHandler(response_FriendUserMandGiveHelpResponse));
					return;
				}
				
				if ( this.m_go_TalkIndicator.gameObject.activeSelf )
				{
					this.onclick_SuddenEvent();
				}
				else if ( this.m_go_QuestIndicator.activeSelf == true )
				{
					ObjectFinder.Seek( gameObject, new[] { "QuestIndicator" } ).GetComponent<QuestIndicator>().onclick_QuestIndicator();
				}
				else
				{
					// In friend-visit mode, a plain tap with no indicator does nothing.
					if (m_Friend.m_FriendInvite)
						return;

					if (m_Talk == false)
					{
						Talk();

						ObjectFinder.Seek(GameObject.Find("Viewport"), new[] { "Objects", "Characters", "UserCharacter" }).GetComponent<UserCharacter>().RunToMand(gameObject);
					}
					else
					{
						m_Talk = false;
						m_Talkbox.gameObject.SetActive(false);
					}					
				}
			}
			m_Clicked = false;
		}
	}
	
	/// <summary>
	/// Each drag event moves the character 30% of the way toward the pointer's world position, so
	/// it eases after the finger. Dragging only moves it once PickUp has set m_Picked.
	/// </summary>
	public void ondrag_MainHandler( Vector2 arg_Delta )
	{
		m_Dragged = true;

		if ( this.m_Picked == true )
		{
			Vector2 mousePosInWorldSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			this.transform.localPosition = Vector3.Lerp( this.transform.localPosition, new Vector3( mousePosInWorldSpace.x, mousePosInWorldSpace.y, 0 ), 0.3f );
		}
	}
	
	public void onclick_SuddenEvent()
	{
		MandTalkManager.ShowSuddenEvent( this.m_LinkedEventId );
	}

	/// <summary>
	/// Passing false hides both indicators and the talk box. Otherwise a linked event shows the
	/// talk indicator, though not in friend-visit mode, and a quest indicator shows only when there
	/// is no event.
	/// </summary>
	public void UpdateIndicators(bool arg_Active = true)
	{
		if ( arg_Active == false )
		{
			m_go_TalkIndicator.gameObject.SetActive( false );
			m_go_QuestIndicator.SetActive( false );
			m_Talkbox.gameObject.SetActive(false);
		}
		else
		{
			if ( m_LinkedEventId > 0 )
			{
				if (!m_Friend.m_FriendInvite)
				{
					m_go_TalkIndicator.gameObject.SetActive( true );
				}
				m_go_QuestIndicator.SetActive( false );
			}
			else
			{
				m_go_TalkIndicator.gameObject.SetActive (false);

				if ( m_LinkedQuest != null )
				{
					m_go_QuestIndicator.SetActive( true );
					UISprite icon = ObjectFinder.Seek( m_go_QuestIndicator, new[] { "MainIcon" } ).GetComponent<UISprite>();

					if ( m_go_TalkIndicator.gameObject.activeSelf == false )
					{
						m_go_QuestIndicator.SetActive( true );
					}
				}
			}
		}
	}

	public void WaitTalk()
	{
		StartCoroutine(Loop_Talk());
	}

	void Talk()
	{
		if (ESCWindowCloser.NothingPopedUp())
		{
			m_Talk = true;

			m_Talkbox.gameObject.SetActive(true);
			m_Talkbox.GetComponent<TalkBoxManager>().Setting(m_AI, TalkBoxManager.TABLE.USER_MAND, m_UID, true, m_Desirability);
		}
	}

	public void StartTalk()
	{
		StartCoroutine(Loop_Talk());
		Talk();
	}
	
	/// <summary>
	/// Waits 10 to 19 whole seconds, since the integer overload of Random.Range excludes the
	/// maximum. It then starts a talk on a random sibling, which may be this character. That
	/// sibling restarts the loop, so talking keeps hopping between siblings, each of which needs a
	/// Mandrake component.
	/// </summary>
	IEnumerator Loop_Talk()
	{
		float interval = Random.Range(10, 20);
		yield return new WaitForSeconds(interval);
		int count = this.transform.parent.childCount;
		int random = Random.Range(0, count);
		Mandrake randomMandrake = this.transform.parent.GetChild(random).GetComponent<Mandrake>();

		randomMandrake.StartTalk();
	}

	/// <summary>
	/// Waits one frame at a time until the skeleton data is assigned before swapping the avatar.
	/// The help icon is shown only when visiting a friend who is flagged for help.
	/// </summary>
	IEnumerator ChangeSkin()
	{
        while( m_Ani.SkeletonDataAsset == null )
        {
            yield return null;
        }

        m_SkinChanged = SpineHelper.ChangeMandrakeAvatar( m_Ani, m_UID );

		if (m_Friend.m_FriendInvite)
		{
			if (m_Friend.m_MyFriend)
			{
				if (m_Friend.m_Help)
				{
					m_HelpIcon.SetActive(true);
				}
				else
				{
					m_HelpIcon.SetActive(false);
				}
			}
			else
			{
				m_HelpIcon.SetActive(false);
			}
		}
	}

	/// <summary>
	/// For example, if the pointer moves more than 10 pixels before 0.75 seconds have passed, the
	/// loop exits without picking. If it is held still past 0.75 seconds, the AI gets "Picked", and
	/// then "Released" once the release clears m_Clicked.
	/// </summary>
	IEnumerator PickUp()
	{
		if (m_Friend.m_FriendInvite)
			yield break;

		float PickedTime = 0f;
		m_Picked = false;
		while( m_Clicked )
		{
			PickedTime += Time.deltaTime;
			if ( m_Picked == false && Vector2.Distance( m_PickedPos, Input.mousePosition ) > 10f )
			{
				break;
			}

			if ( m_Picked == false && PickedTime > 0.75f )
			{
				m_Picked = true;
				m_AI.SendEvent<object>( "evt_ChangeState", "Picked" );
			}
			yield return null;
		}

		if ( m_Picked == true )
		{
			m_AI.SendEvent<object>( "evt_ChangeState", "Released" );
		}
	}

	void refresh_model_NormalQuest ()
	{
		this.UpdateQuestIndicator();
	}

	void refresh_model_SuddenEvent ()
	{
		this.UpdateSuddenEventIndicator();
	}

	void UpdateQuestIndicator()
	{
		// Clears the quest indicator before UpdateIndicators decides again from the newly fetched
		// quest.
		this.m_LinkedQuest = model_NormalQuest.GetProperQuest( this.m_UID );
		this.m_go_QuestIndicator.gameObject.SetActive( false );
		
		UpdateIndicators();
	}

	void UpdateSuddenEventIndicator()
	{
		m_LinkedEventId = MandTalkManager.GetProperSuddenTalk(m_UID);
		UpdateIndicators();
	}

	/// <summary>
	/// Applies to every sibling under the same parent, not just this character.
	/// </summary>
	void ActiveHelpIcon(bool active)
	{
		var myParent = gameObject.transform.parent;
		for (int ix = 0; ix < myParent.childCount; ++ix)
		{
			myParent.GetChild(ix).GetComponent<Mandrake>().m_HelpIcon.SetActive(active);
		}
	}

	/// <summary>
	/// A result of zero means success. It stores the server's new transaction serial, hides all
	/// help icons, clears this friend's help flag, counts the help and applies the changed coin or
	/// cash balance. Any other result shows the icons again.
	/// </summary>
	void response_FriendUserMandGiveHelpResponse(BinaryPacket<FriendUserMandGiveHelpResponse> packet)
	{
		if (packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			ActiveHelpIcon(false);
			m_Friend.m_MyFriendsList[m_Friend.m_SinkNum].IsHelpCheck = false;
			UserInfoManager.m_FriendHelpCount++;
			MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(2743));

			UserCost cost = packet.Data.ChangedCurrency;
			if (cost.CostType == VELROVIK.CostTypes.COIN)
			{
				UserInfoManager.prop_Coin = cost.Cost;
			}
			else if (cost.CostType == VELROVIK.CostTypes.CASH)
			{
				UserInfoManager.prop_Cash = cost.Cost;
			}
		}
		else
		{
			ActiveHelpIcon(true);
			Debug.Log("FriendUserMandGiveHelpResponse " + (FriendUserMandGiveHelpResponse.Result)packet.Data.ResultNumber);
		}
	}
}
