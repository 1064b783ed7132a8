// 다른 곳에서 바로 불러 쓰는 화면들. 각 화면이 처음 뜰 때 자기를 등록한다.
public static class RootviewDictionary
{
	public static rootview_Upgrade Upgrade;
	public static rootview_TownHall TownHall;
	public static rootview_Treasure Treasure;
	public static rootview_WanderingMerchant WanderingMerchant;
	public static rootview_Mailbox Mailbox;
	public static rootview_HotdogShop HotdogShop;
	public static rootview_Costume Costume;
}
