/*
 * Writes the coin, desire and experience reward strings into three labels, each found under its
 * own named cell below this object.
 */
using UnityEngine;
/* ------------------------------------------
 * view_HouseQuestReward
 * ------------------------------------------ */
public class view_HouseQuestReward : MonoBehaviour 
{
    public void SetReward(string arg_Coin, string arg_Desire, string arg_Exp)
    {
        // Each label is looked up by name path on every call, so all three cells must exist under
        // these names.
        ObjectFinder.Seek(base.gameObject, "Cell_Coin", "lbl_Normal").GetComponent<UILabel>().text = arg_Coin;
        ObjectFinder.Seek(base.gameObject, "Cell_Desire", "lbl_Normal").GetComponent<UILabel>().text = arg_Desire;
        ObjectFinder.Seek(base.gameObject, "Cell_Exp", "lbl_Normal").GetComponent<UILabel>().text = arg_Exp;
    }
}
