/*
 * Runs the dandelion exchange screen. Open stores the remaining point count, greys out the present
 * when no box can be opened, fills the two count labels and shows the view. Tapping the present
 * sends one trade request and blocks further requests through m_Touched until a response allows
 * another. The response handler updates the counts, the labels and the scene's Dandelion exchange
 * object, and adds the rewards to the inventory. While the view is shown, a coroutine rotates the
 * comment label through a fixed range of text ids, and tapping the dialogue advances it at once.
 */
using UnityEngine;
using System.Collections;

using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;

/// <summary>
/// Awake must run before Open, because Open and the response handler use the labels and animators
/// it looks up.
/// </summary>
public class rootview_Dandelion : View
{
    #region Public
    public UITexture            m_Illust;
    public UILabel              m_Comments;
    public UILabel              m_DandelionCount;
    public UILabel              m_OpenBoxCount;
    #endregion Public

    #region Private
    private Animator            m_Present;
    private Animator            m_Present_Bg;
    /// <summary>
    /// Current comment text id. UpdateDialogue and OnClick_Dialogue both advance it and wrap it
    /// back to 6003 once it passes 6007, so five texts cycle.
    /// </summary>
    private int                 m_Count = 6003;
    /// <summary>
    /// Seconds since the comment last changed. Starting at 4 makes the first coroutine tick exceed
    /// 3, so a comment appears at once.
    /// </summary>
    private int                 m_DialogueTime = 4;
    /// <summary>
    /// Set by Open. OnClick_Present refuses to trade only when this and the openable box count are
    /// both zero.
    /// </summary>
    private int                 m_RemainPoint;
    /// <summary>
    /// Set when a trade request is sent, so a second tap sends nothing. It is cleared on a failed
    /// result and on an empty reward.
    /// </summary>
    public bool                 m_Touched;
    #endregion Private

    #region View
    public override void Show(params object[] arg_Params)
    {
        base.Show(arg_Params);
        // The quest button and quest icon stay hidden while this view is open, and Hide restores
        // them.
        MapManager.EnableQuestButton(false, true);
        MandrakeManager.SetActiveQuestIcon(false);
        m_Prefab = true;
        // The coroutine belongs to this MonoBehaviour, so Unity stops it when the object is
        // deactivated or destroyed.
        StartCoroutine(UpdateDialogue());
    }

    public override void Hide()
    {
        MapManager.EnableQuestButton(true, true);
        MandrakeManager.SetActiveQuestIcon(true);

        base.Hide();
    }

    private void Awake()
    {
        // Every lookup below goes through layer2 except the comment label, which sits under
        // layer1. m_Illust is not looked up and must already be assigned.
        var __obj = ObjectFinder.Seek(gameObject, "Root", "layer2");
        
        m_Present = ObjectFinder.Seek(__obj, "img_present").GetComponent<Animator>();
        m_Present_Bg = ObjectFinder.Seek(__obj, "[window]", "img_present_bg").GetComponent<Animator>();

        m_Comments = ObjectFinder.Seek(gameObject, "Root", "layer1", "lbl_Normal_Comment").GetComponent<UILabel>();
        m_DandelionCount = ObjectFinder.Seek(__obj, "[window]", "DandelionCount").GetComponent<UILabel>();

        m_OpenBoxCount = ObjectFinder.Seek(__obj, "[window]", "BoxCount").GetComponent<UILabel>();

        Undisposables.m_ResourcePool.ReadIllust(TextConvertor.Load(6008), m_Illust);
    }
    #endregion View

    #region Methods
    public void Open(int remainpoint)
    {
        m_RemainPoint = remainpoint;
        // Integer division gives the number of boxes that can be opened. For example, 7 dandelions
        // at a trade point of 5 give 1, while 4 give 0, which greys out the present.
        if (UserInfoManager.m_DandelionCount / GameSettings.dandelion_trade_point == 0)
        {
            m_Present_Bg.enabled = false;

            m_Present.GetComponent<UISprite>().GrayScale(true);
            m_Present.GetComponent<UISprite>().alpha = 0.5f;
            
            // Every child of the background is greyed, so each child needs a UISprite.
            for (int i = 0; i < m_Present_Bg.transform.childCount; i++)
            {
                /* 불꽃 놀이용 오브젝트는 비활성화 */
                if (m_Present_Bg.transform.GetChild(i).name.Equals("img_present_touch_1"))
                {
                    m_Present_Bg.transform.GetChild(i).gameObject.SetActive(false);
                }

                m_Present_Bg.transform.GetChild(i).GetComponent<UISprite>().GrayScale(true);
            }
        }

        // Both labels are formatted from text templates, one with the raw count and one with the
        // same integer quotient.
        m_DandelionCount.text = string.Format(TextConvertor.Load(6012), UserInfoManager.m_DandelionCount);
        m_OpenBoxCount.text = string.Format(TextConvertor.Load(6013), (UserInfoManager.m_DandelionCount / GameSettings.dandelion_trade_point));

        Show();
    }

    public void Close()
    {
        Hide();
    }

        #region Protocol check
        private IEnumerator UpdateDialogue()
        {
            while(true)
            {
                // The loop ticks once per second. From 0 the counter must climb past 3 again, so
                // the comment changes about every four seconds.
                if (m_DialogueTime > 3)
                {
                    m_DialogueTime = 0;
                    m_Comments.text = TextConvertor.Load(m_Count);
                    m_Count++;
                    if (m_Count > 6007)
                        m_Count = 6003;
                }
                m_DialogueTime++;
                yield return new WaitForSeconds(1f);
            }
        }
        
        public void OnClick_Present()
        {
            // The client refuses only when the remaining points and the box quotient are both
            // zero. In every other case the request goes to the server, which decides.
            if( m_RemainPoint == 0 && ( UserInfoManager.m_DandelionCount / GameSettings.dandelion_trade_point ) == 0 )
            {
                MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 6016 ) );
                return;
            }

            if (!m_Touched)
            {
                m_Touched = true;
                
                // The request carries the network manager's current transaction serial, and a
                // successful response replaces it with the serial the server returns.
                var __Request = new DandelionTradeRequest
                    {
                        TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial
                    };
                
                Undisposables.m_NetworkManager.Send<DandelionTradeRequest, DandelionTradeResponse>
                (
                    __Request,
                    new PacketParserObjectEx< BinaryPacket < DandelionTradeResponse >, PacketBinaryHeader, DandelionTradeResponse >.PacketHandler( response_DandelionTradeResponse )
                );
            }
        }

        private void response_DandelionTradeResponse( BinaryPacket<DandelionTradeResponse> packet )
        {
            // A ResultNumber of zero is success. Any other value takes the else branch.
            if( packet.Data.ResultNumber == 0 )
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Dandelion_Trade");

                Debug.Log( "DandelionTradeResponse Success" );

                Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

                // The server's Point becomes the new dandelion count, and both labels are
                // recomputed from it.
                UserInfoManager.m_DandelionCount = packet.Data.Point;
                m_DandelionCount.text = string.Format(TextConvertor.Load(6012), UserInfoManager.m_DandelionCount);
                m_OpenBoxCount.text = string.Format(TextConvertor.Load(6013), (UserInfoManager.m_DandelionCount / GameSettings.dandelion_trade_point));


                // A first reward of type NONE means nothing was won. The code shows a message,
                // allows another touch and, if no box is left, greys the present exactly as Open
                // does.
                if( packet.Data.RewardUnitList[0].AcquireRewardSlot.RewardType == VELROVIK.RewardTypes.NONE )
                {
                    MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 6015 ) );
                    m_Touched = false;
                    if (UserInfoManager.m_DandelionCount / GameSettings.dandelion_trade_point == 0)
                    {
                        m_Present_Bg.enabled = false;

                        m_Present.GetComponent<UISprite>().GrayScale(true);
                        m_Present.GetComponent<UISprite>().alpha = 0.5f;

                        for (int i = 0; i < m_Present_Bg.transform.childCount; i++)
                        {
                            /* 불꽃 놀이용 오브젝트는 비활성화 */
                            if (m_Present_Bg.transform.GetChild(i).name.Equals("img_present_touch_1"))
                            {
                                m_Present_Bg.transform.GetChild(i).gameObject.SetActive(false);
                            }

                            m_Present_Bg.transform.GetChild(i).GetComponent<UISprite>().GrayScale(true);
                        }
                    }
                    return;
                }

                // Copies the next reset time, the remaining points and the first reward onto the
                // Dandelion component found at Objects/Dandelion/Exchange.
                Dandelion dandelion = ObjectFinder.Seek( GameObject.Find( "Objects" ), "Dandelion", "Exchange" ).GetComponent<Dandelion>();
                dandelion.m_InitTime = packet.Data.NextInitTime;
                dandelion.m_RemainPoint = packet.Data.RemainPoint;
                dandelion.m_Reward = packet.Data.RewardUnitList[0];

                // Plays the present's touch trigger, then adds every reward in the list to the
                // inventory.
                m_Present.SetTrigger( "touch" );

                for( int i = 0; i < packet.Data.RewardUnitList.Count; ++i )
                {
                    InventoryManager.AddItem( packet.Data.RewardUnitList[i] );
                }
            }
            else
            {
                // Any nonzero result clears the guard so the player can try again. Only result
                // 7100 also shows a message.
                DebugHelper.Log( packet.Data.ResultNumber.ToString() );
                m_Touched = false;

                if( packet.Data.ResultNumber == 7100 )
                {
                    MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 6014 ) );
                }
                //Resopnse fail
            }
        }
        #endregion Protocol check

    /// <summary>
    /// Advances the comment with the same wrap as the coroutine but leaves m_DialogueTime alone, so
    /// the next automatic change may follow soon after.
    /// </summary>
    public void OnClick_Dialogue()
    {
        m_Count++;
        if (m_Count > 6007)
            m_Count = 6003;

        m_Comments.text = TextConvertor.Load(m_Count);
    }
    #endregion Methods
}
