/*
 * Handles a house filter option in the inventory. A click flips its checker, shows bg only while
 * checked, and tints every sprite under img white or grey to match. It then calls the inventory's
 * ChangeTab for the house tab.
 */
using UnityEngine;

public class view_HouseOption : MonoBehaviour
{
    private rootview_Inventory m_Inventory;

    private void OnEnable()
	{
		m_Inventory = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Inventory").GetComponent<rootview_Inventory>();
	}

    public void OnClick_Option(GameObject arg_Obj)
    {
        GameObject checker = ObjectFinder.Seek(arg_Obj, "Checker");
        checker.SetActive(!checker.activeSelf);

        GameObject imageGroup = ObjectFinder.Seek(arg_Obj, "img");
        ObjectFinder.Seek(arg_Obj, "bg").SetActive(checker.activeSelf);
        // Every direct child of img must carry a UISprite, or the colour assignment throws.
        for (int i = 0; i < imageGroup.transform.childCount; ++i)
        {
            imageGroup.transform.GetChild(i).GetComponent<UISprite>().color = checker.activeSelf ? Color.white : new Color(0.5019608f, 0.5019608f, 0.5019608f);
        }

		m_Inventory.ChangeTab(Category.HOUSE);
    }
}
