using UnityEngine;

/// <summary>
/// 인벤토리에서 여는 팝업(판매 팝업)을 "UI" 아래에 띄운다.
/// </summary>
public class PopupManager
{
	public enum SellerType
	{
		DECO,
		TILE,
	}

	// 판매 결과: 성공 여부, uid, 개수, 가격
	public delegate void delegate_popup_Seller(bool arg_Result, int arg_UID, int arg_Count, int arg_Price);

	const string PREFAB_SELLER = "Prefabs/Popups/popup_Seller";

	public static void showpopup_Seller(SellerType arg_Type, int arg_UID, delegate_popup_Seller arg_Delegate)
	{
		// Every call loads the prefab and makes a new popup.
		GameObject go_Seller = (GameObject)Object.Instantiate(Resources.Load(PREFAB_SELLER));
		go_Seller.name = "popup_Seller";
		// Passing false keeps the prefab's local position and scale under UI instead of its world
		// pose.
		go_Seller.transform.SetParent(GameObject.Find("UI").transform, false);
		go_Seller.SetActive(true);
		// Initialize comes after the object is active, so the popup's Awake and OnEnable have
		// already run.
		go_Seller.GetComponent<popup_Seller>().Initialize(arg_Type, arg_UID, arg_Delegate);
	}
}
