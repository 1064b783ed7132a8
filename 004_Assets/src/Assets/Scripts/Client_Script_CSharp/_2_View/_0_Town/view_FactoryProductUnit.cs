/*
 * Shows one product's icon. SetUid stores the uid and swaps the icon sprite while keeping its
 * size, SetLocked stores the flag and switches the frame sprite, and SetSelected turns the pointer
 * on or off.
 */
using UnityEngine;

public class view_FactoryProductUnit : MonoBehaviour
{
    [HideInInspector]
    public int m_Uid;

    [HideInInspector]
    public bool m_Locked;

    // Interface methods

    public void SetUid(int arg_Uid)
    {
        m_Uid = arg_Uid;

        UISprite icon = ObjectFinder.Seek(gameObject, "spr_Resource").GetComponent<UISprite>();
        icon.spriteName = "resourcesicon_" + arg_Uid;

        int width = icon.width;
        int height = icon.height;

        // MakePixelPerfect resizes the icon to its sprite's own size, so the width and height
        // saved earlier are put back to keep the layout size.
        icon.MakePixelPerfect();

        icon.width = width;
        icon.height = height;
    }

    public void SetLocked(bool arg_Locked)
    {
        m_Locked = arg_Locked;

        ObjectFinder.Seek(gameObject, "frame_Unsliced").GetComponent<UISprite>().spriteName = arg_Locked ? "GlareGray" : "GlareBlue";
    }

    public void SetSelected(bool arg_Selected)
    {
        ObjectFinder.Seek(gameObject, "spr_Pointer").SetActive(arg_Selected);
    }
}
