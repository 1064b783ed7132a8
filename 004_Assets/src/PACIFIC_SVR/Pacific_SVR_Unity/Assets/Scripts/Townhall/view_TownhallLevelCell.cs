/*
 * Draws one town hall level entry. Awake gives the cell's town image the same skeleton data as the
 * town hall in the scene. SetInfo shows either a tile group or that animated building, by the
 * info's type, and shows one of three state views for previous, current or next. Level and
 * description texts are written into all three state views, so switching the visible one needs no
 * rewrite.
 */
using UnityEngine;
using Spine.Unity;

public class view_TownhallLevelCell : MonoBehaviour 
{
    void Awake()
    {
        // Needs the Viewport path down to the town hall's AniClip to exist when the cell wakes, or
        // the lookup fails.
        SkeletonDataAsset a_TownSkeletonAsset = ObjectFinder.Seek(GameObject.Find("Viewport"), new string[] { "Objects", "Houses", "TownHall", "AniClip" }).GetComponent<SkeletonAnimation>().SkeletonDataAsset;
        ObjectFinder.Seek(gameObject, new string[] { "img_town" }).GetComponent<SkeletonAnimation>().skeletonDataAsset = a_TownSkeletonAsset;
        // Reinitializes with overwrite so the newly assigned data asset takes effect.
        ObjectFinder.Seek(gameObject, new string[] { "img_town" }).GetComponent<SkeletonAnimation>().Initialize(true);
    }

    public void SetInfo(TownhallLevelInfo arg_Info)
    {
        ObjectFinder.Seek(gameObject, new string[] { "[group_tile]" }).SetActive(arg_Info.m_Type == TownhallLevelInfo.Type.TILE);
        ObjectFinder.Seek(gameObject, new string[] { "img_town" }).SetActive(arg_Info.m_Type == TownhallLevelInfo.Type.BUILDING);

        // State -1, 0 and 1 select previous, current and next; any other value leaves all three
        // hidden.
        ObjectFinder.Seek(gameObject, new string[] { "view_Previous" }).SetActive(arg_Info.m_State == -1);
        ObjectFinder.Seek(gameObject, new string[] { "view_Current" }).SetActive(arg_Info.m_State == 0);
        ObjectFinder.Seek(gameObject, new string[] { "view_Next" }).SetActive(arg_Info.m_State == 1);

        ObjectFinder.Seek(gameObject, new string[] { "view_Previous", "lbl_Normal_Level" }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Info.m_Level);
        ObjectFinder.Seek(gameObject, new string[] { "view_Current", "lbl_Normal_Level" }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Info.m_Level);
        ObjectFinder.Seek(gameObject, new string[] { "view_Next", "lbl_Normal_Level" }).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37), arg_Info.m_Level);
      
        // Types other than TILE and BUILDING change neither the description nor the type-specific
        // content.
        switch (arg_Info.m_Type)
        {
            case TownhallLevelInfo.Type.TILE:
                {
                    ObjectFinder.Seek(gameObject, new string[] { "view_Previous", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = TextConvertor.Load(2014);
                    ObjectFinder.Seek(gameObject, new string[] { "view_Current", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = TextConvertor.Load(2014);
                    ObjectFinder.Seek(gameObject, new string[] { "view_Next", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = TextConvertor.Load(2014);

                    // Map size and its added size are shown as the strings held in the info.
                    ObjectFinder.Seek(gameObject, new string[] { "[group_tile]", "[value]", "lbl_value_result" }).GetComponent<UILabel>().text = arg_Info.m_MapSize;
                    ObjectFinder.Seek(gameObject, new string[] { "[group_tile]", "[value]", "[value_add]", "lbl_value" }).GetComponent<UILabel>().text = arg_Info.m_AddedMapSize;
                }
                break;
            case TownhallLevelInfo.Type.BUILDING:
                {
                    ObjectFinder.Seek(gameObject, new string[] { "view_Previous", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = TextConvertor.Load(2013);
                    ObjectFinder.Seek(gameObject, new string[] { "view_Current", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = TextConvertor.Load(2013);
                    ObjectFinder.Seek(gameObject, new string[] { "view_Next", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = TextConvertor.Load(2013);

                    // The animation name comes from the info, so each building level can show its
                    // own state on the shared skeleton.
                    ObjectFinder.Seek(gameObject, new string[] { "img_town" }).GetComponent<SkeletonAnimation>().AnimationName = arg_Info.m_AniName;
                }
                break;
        }
    }
}
