/*
 * Looks up the lbl_Background component under this object on every call and passes the given text
 * to it.
 */
using UnityEngine;
using VELROVIK;
using VELROVIK.ShareDataFormat;

public class view_UserResource : MonoBehaviour
{
    public void SetText(string arg_Text)
    {
        var _object = ObjectFinder.Seek(this.gameObject, "lbl_Background");
        _object.GetComponent<lbl_Background>().SetText( arg_Text);
    }

}
