/*
 * Manages a store filter panel. When enabled, it finds the store root view and loads each of the
 * four eco toggles' background sprites from the eco atlas. Each option click flips that option's
 * checker and resizes and tints its icon to show whether it is on. Every click then ends by asking
 * the store to change to the deco tab.
 */
using UnityEngine;

public class view_DecoOption : MonoBehaviour
{
    private rootview_Store m_Store;

    private void OnEnable()
    {
        m_Store = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Store").GetComponent<rootview_Store>();

        // i runs 1 to 4 and is used both in the child name Eco_1..Eco_4 and as the eco atlas
        // sprite id.
        for (int i = 1; i <= 4; ++i)
        {
            UISprite ecoFX = ObjectFinder.Seek(gameObject, string.Format("Eco_{0}", i), "toggle_Normal", "img_Background").GetComponent<UISprite>();
            Undisposables.m_ResourcePool.SetSprite(ecoFX, AssetResourcePool.AtlasType.ECO, i);
        }
    }

    public void OnClick_Option(GameObject arg_Obj)
    {
        GameObject checker = ObjectFinder.Seek(arg_Obj, "Checker");
        checker.SetActive(!checker.activeSelf);

        UISprite tex = ObjectFinder.Seek(arg_Obj, "toggle_Normal", "img_Background").GetComponent<UISprite>();
        // Coin and Star icons use a smaller size pair (45 checked, 35 unchecked) than other
        // options (50 and 40); unchecked icons of both kinds are tinted mid-grey.
        if (arg_Obj.name.Equals("Coin") || arg_Obj.name.Equals("Star"))
        {
            tex.width = checker.activeSelf ? 45 : 35;
            tex.height = checker.activeSelf ? 45 : 35;
            tex.color = checker.activeSelf ? Color.white : new Color(0.5019608f, 0.5019608f, 0.5019608f);
        }
        else
        {
            tex.width = checker.activeSelf ? 50 : 40;
            tex.height = checker.activeSelf ? 50 : 40;
            tex.color = checker.activeSelf ? Color.white : new Color(0.5019608f, 0.5019608f, 0.5019608f);
        }
        m_Store.ChangeTab(Category.DECO);
    }
}
