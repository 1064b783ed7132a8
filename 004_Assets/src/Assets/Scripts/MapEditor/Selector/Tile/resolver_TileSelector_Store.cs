using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using Log;
using SyleRen.Collection;
using SyleRen.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class resolver_tileselector_Store : resolver_TileSelector
{
    /*** Variable ***/
    // Model
    private List<TileInfo> m_list_TileInfo;
    private int m_SetID;
    private int m_UID;

    // Instance
    private string[] SlotName = { "Slot_0", "Slot_1" };

    /*** Constructor & Destructor ***/
    // Constructor
    public resolver_tileselector_Store(GameObject arg_go_Root) : base(arg_go_Root)
    {
    }

    /*** Properties ***/
    public int prop_UID { get { return m_UID; } }
    
    /*** Method ***/
    // 어떠한 이유로 알아볼 수 없지만 반드시 상속하여 오버라이드 해야 하는 메서드
    public override void Show()
    {
        m_SelectedTileUid = m_MapEdtior.prop_SelectedTileUid;
        LoadTileSetInfoFromLocalDB();

        base.Show();

        SetTileSetName();

        // 화면 내용물 갱신
        Refresh();
    }

    // 어떠한 이유로 알아볼 수 없지만 반드시 상속하여 오버라이드 해야 하는 메서드
    public override void Hide()
    {
        base.Hide();
    }

    // 어떠한 이유로 알아볼 수 없지만 반드시 상속하여 오버라이드 해야 하는 메서드
    public override void ShowIndicator(int arg_Uid)
    {
        base.ShowIndicator(arg_Uid);
    }

    // Scroll bar가 움직이는 동안
    protected override void UpdateCell(GameObject arg_This, int arg_Wrap, int arg_Real)
    {
        // OnUpdateCell 오버라이딩
        base.UpdateCell(arg_This, arg_Wrap, arg_Real);

        // 노다가다 찾아낸 최종적 대가리 작살내버리는 괴랄한 코드다
        arg_Real = -arg_Real;

        for (int i = 0, j; i < 2; ++i)
        {
            j = arg_Real * 2 + i;

            if (IsVisible(j))
                UpdateSlot(arg_This, i, j);
            else
                CloseSlot(arg_This, i);
        }
    }

    protected override int GetMaxCount()
    {
        // 타일 셋트 아이디로 타일 갯수 리턴
        m_MaxCount = DBHelper.Tile.GetCountOfAllMerchandiseBySetID(m_SetID);

        // 나눠서 올림처리
        return (int)Math.Ceiling((double)m_MaxCount / 2);
    }

    public override void onclick_CellSelected(int arg_UID)
    {
        rootview_MapEditor go_Editor = GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>();
        go_Editor.InstallObject(Category.TILE, arg_UID, InstallType.FROM_STORE);
    }

    public void response_TileBuildOnMapFromInventoryRequest(SyleRen.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TileBuildOnMapFromInventoryResponse> packet)
    {
        Debug.Log("* TileBuildOnMapFromInventoryResponse : " + (TileBuildOnMapFromInventoryResponse.Result)packet.Data.ResultNumber);

        if (packet.Data.ResultNumber == 0)
        {
            // 결과가 성공한경우만 처리
            // ... 인벤토리에서 아이템 제거 처리
            // ... 맵 상에 배치 처리
            
            // 맵의 Position에 따른 오브젝트의 UID를 변경
            Map LoadedMap = GameObject.Find("Map").GetComponent<Map>();
                        
            // 핵심 : 앞서 응답패킷으로 서버로부터 받은 거래직렬값을 내가 들고 있어야 하는것
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

            DebugHelper.Log("[CHANGE] {0},{1}", packet.Data.MapIndex, packet.Data.UsedTileItem.Id);
            // 물리적으로 인벤토리에서 타일을 꺼냄
            InventoryManager.RemoveItem(ItemCategory.TILE, packet.Data.UsedTileItem.Id, packet.Data.UsedTileItem.Count);

            // 영구적으로 타일을 사용했음을 확정함
            LoadedMap.SetTileUID(packet.Data.MapIndex, packet.Data.UsedTileItem.Id, false, true);

            // 사이드 이펙트 : 요구되는 교환 타일이 있을 시 ChangedAcquiredTileItem.Id 값이 있어 해당 타일 획득 해주는 처리
            if (packet.Data.ChangedAcquiredTileItem.Id != 0)
            {
                InventoryManager.AddItem(ItemCategory.TILE, packet.Data.ChangedAcquiredTileItem.Id, 1, packet.Data.ChangedAcquiredTileItem.StorageSlotKey);
            }
            
            Show();
        }
        else
        {
            Debug.Log("TileBuildOnMapFromInventoryResponse " + (TileBuildOnMapFromInventoryResponse.Result)packet.Data.ResultNumber);
        }
    }
    /*** Private Method ***/
    // LocalDB에서 정보 얻어옴
    private void LoadTileSetInfoFromLocalDB()
    {
        // 현재 선택된 UID
        m_UID = m_SelectedTileUid;

        // 현재 선택된 UID의 SET ID 획득
        m_SetID = DBHelper.Tile.GetSetID(m_UID);

        m_list_TileInfo = DBHelper.Tile.GetTileInfoListBySetID(m_SetID);

    }

    // 타일의 세트명을 화면의 제일 상단 중앙에 있는 세트명 레이블에 등록
    private void SetTileSetName()
    {
        ObjectFinder.Seek(m_go_Root, "lbl_SetName").GetComponent<UILabel>().text = DBHelper.Tile.GetSetName(m_SelectedTileUid);
    }

    // Index 가 유효한지 검사하는 메서드
    private bool IsVisible(int arg_RealIndex)
    {
        if (arg_RealIndex < m_MaxCount)
            return true;

        return false;
    }

    // Slot의 활성/비활성화와 Tile & Price 설정
    private void UpdateSlot(GameObject arg_go_View, int arg_SlotIndex, int arg_RealIndex)
    {
        // 범위 체크
        if (arg_RealIndex < 0)
            return;

        // 슬롯 설정
        GameObject go_Slot = ObjectFinder.Seek(arg_go_View, SlotName[arg_SlotIndex]);
        UISprite sprite_Tile = ObjectFinder.Seek(go_Slot, "panel_Tile", "img_Main").GetComponent<UISprite>();
        UILabel lbl_Price = ObjectFinder.Seek(go_Slot, "view_PriceTag", "lbl_Price").GetComponent<UILabel>();

        // 애니메이션 명에서 Size 추출
        int Size = Int32.Parse(DBHelper.Tile.GetAniName(m_SelectedTileUid).Split('_')[0]);

        // RealIndex 보관
        slottag_TileSelector go_Tag = go_Slot.GetComponent<slottag_TileSelector>();

        // 배열에 넣어서 봐도 되고 안넣어도 됨 - 보기 편함 차이
        TileInfo CurrSlotData = m_list_TileInfo[arg_RealIndex];
        
        // 슬롯 활성화
        go_Slot.SetActive(true);

        // 이미지 변경
        m_ResourcePool.SetSprite(sprite_Tile, AssetResourcePool.AtlasType.TILE, CurrSlotData.m_UID, false);

        go_Tag.Value = CurrSlotData.m_UID;
        lbl_Price.text = CurrSlotData.m_Price.ToString();
    }

    // Slot 비활성화
    private void CloseSlot(GameObject arg_go_View, int arg_SlotIndex)
    {
        GameObject go_Slot = ObjectFinder.Seek(arg_go_View, SlotName[arg_SlotIndex]);

        go_Slot.SetActive(false);
    }   
}
