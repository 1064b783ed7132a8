// UI 문구의 TextConvertor 번호
public enum eTextUI
{
	ui_cannot_use_1s_now = 1091,
	ui_do_you_buy_this_using_premium = 1092,
	ui_building_limit_reach = 1093,
}
