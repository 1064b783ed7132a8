using UnityEngine;

// 화면을 덮는 창 뒤에 까는 배경 (씬의 "VirtualUI" 아래 vui_*).
public static class VirtualUI
{
	// 마을회관 배경이 켜져 있는지
	public static bool m_TownHallBG = false;

	public static void SetTownhallVUI(bool arg_Show)
	{
		m_TownHallBG = arg_Show;
		SetVUI("vui_TownHall", arg_Show);
	}

	public static void SetUpgradeVUI(bool arg_Show)
	{
		SetVUI("vui_Upgrade", arg_Show);
	}

	public static void SetFactoryVUI(bool arg_Show)
	{
		SetVUI("vui_Factory", arg_Show);
	}

	public static void SetWanderingMerchantVUI(bool arg_Show)
	{
		SetVUI("vui_WanderingMerchant", arg_Show);
	}

	static void SetVUI(string arg_Name, bool arg_Show)
	{
		GameObject vui = ObjectFinder.Seek(GameObject.Find("VirtualUI"), arg_Name);
		if (vui != null)
			vui.SetActive(arg_Show);
	}
}
