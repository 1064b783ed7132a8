using System;

// 레벨업으로 해금된 컨텐츠 1개 (rootview_EnabledContents 팝업의 한 칸)
public class EnabledContent
{
    // 팝업 안의 view 이름: "view_" + ContentType
    public enum ContentType
    {
        BUILDING,
        SHOP,
        TREASURE,
        RESOURCE,
    }

    public ContentType m_Type;

    public string m_Title;
    public string m_Name;
    public string m_Desc;

    public AssetResourcePool.AtlasType m_AtlasType;
    public int m_SpriteId;

    // 팝업의 메인 버튼을 누르면 해당 컨텐츠로 이동
    public Action m_OnClick_Main;
}
