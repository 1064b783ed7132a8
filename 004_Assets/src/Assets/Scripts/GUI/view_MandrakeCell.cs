/*
 * Configures one cell to show a mandrake, a decoration, a house, an illustration or a costume
 * preview by toggling its child images and loading the matching Spine skeleton or sprite. Most
 * setters also take a renderer from outside the cell and apply the same change to it, but some do
 * so only when arg_State is 0, the value SetState uses to show view_Current. Costume and house
 * data come from local database queries whose results are released after reading. Level,
 * description and state setters fill or toggle the three parallel label views view_Previous,
 * view_Current and view_Next.
 */
using VELROVIK;
using VELROVIK.ShareDataFormat;
using System;
using System.Collections.Generic;
using UnityEngine;

public class view_MandrakeCell : MonoBehaviour
{
    /// <summary>
    /// Uid of the house last loaded by SetHouse; lets a repeat call with the same uid skip the
    /// query and asset load.
    /// </summary>
    private int m_Uid;

    public void SetMandrake(int arg_MandId, Spine.Unity.SkeletonAnimation arg_Renderer, int arg_State)
    {
        ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).SetActive(true);
        ObjectFinder.Seek(gameObject, new string[] { "img_House" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_avata" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_Illust" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "view_Deco", "img_Deco" }).SetActive(false);

        // The cell's own skeleton is re-initialised before its data asset is checked and its
        // avatar is swapped.
        ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).GetComponent<Spine.Unity.SkeletonRenderer>().Initialize(true);
        // A renderer with no data asset is loaded through its CharacterLoader first, so the avatar
        // change below has a skeleton to act on.
        if (arg_Renderer.SkeletonDataAsset == null)
        {
            arg_Renderer.GetComponent<CharacterLoader>().Load();
        }

        // Only the current-state cell resets the external renderer; for other states that renderer
        // is untouched here and at the avatar change below.
        if (arg_State == 0)
        {
            arg_Renderer.Initialize(false);
        }

        Spine.Unity.SkeletonAnimation mand_renderer = ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).GetComponent<Spine.Unity.SkeletonAnimation>();
        if (mand_renderer.SkeletonDataAsset == null)
        {
            mand_renderer.GetComponent<CharacterLoader>().Load();
        }
        SpineHelper.ChangeMandrakeAvatar(mand_renderer, arg_MandId, true);
        if (arg_State == 0)
        {
            SpineHelper.ChangeMandrakeAvatar(arg_Renderer, arg_MandId, true);
        }
        
        // Only the cell's own skeleton gets the walk animation; the external renderer keeps its
        // animation.
        SpineHelper.ChangeMandrakeAnimation(mand_renderer, Character.Animation.WALK, arg_MandId, true);
    }

    public void SetDeco(UserStorageSlot arg_Slot, UISprite arg_Spr)
    {
        ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_House" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_avata" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_Illust" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "view_Deco", "img_Deco" }).SetActive(true);

        AssetResourcePool pool = Undisposables.m_ResourcePool;
        UISprite img_Deco = ObjectFinder.Seek(gameObject, new string[] { "view_Deco", "img_Deco" }).GetComponent<UISprite>();
        
        // The same storage type and id are applied to the cell image and to the caller's sprite,
        // so both show one item.
        pool.SetSprite(img_Deco, arg_Slot.StorageType, arg_Slot.Id, true);
        pool.SetSprite(arg_Spr, arg_Slot.StorageType, arg_Slot.Id, true);
    }

    public void SetHouse(int arg_Uid, Spine.Unity.SkeletonAnimation arg_Renderer)
    {
        ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_House" }).SetActive(true);
        ObjectFinder.Seek(gameObject, new string[] { "view_Deco", "img_Deco" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_avata" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_Illust" }).SetActive(false);

        // Visibility is set before this check, so a repeat call still shows the house but reloads
        // neither skeleton. Because m_Uid starts at 0, a first call with uid 0 also returns here.
        if (m_Uid == arg_Uid)
        {
            return;
        }

        m_Uid = arg_Uid;

        // Reads the max-level row for the uid; only the first row is stepped. With respath "h1",
        // the names become "h1.unity3d" and "h1_SkeletonData".
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseConstructing", String.Format("uid={0} AND ismaxlevel = 'Yes'", arg_Uid), false, new string[] { "ismaxlevel", "respath" });
        qr.Step();
        string file_name = qr.GetString("respath") + ".unity3d";
        string add_name = qr.GetString("respath") + "_SkeletonData";
        qr.Release();

        Spine.Unity.SkeletonAnimation sa = ObjectFinder.Seek(gameObject, new string[] { "img_House" }).GetComponent<Spine.Unity.SkeletonAnimation>();
        // The old house skeleton is cleared before the pool assigns the new asset.
        sa.skeletonDataAsset = null;
        // The animation name is set in the callback passed to SetDataAsset rather than right away.
        Undisposables.m_ResourcePool.SetDataAsset(sa, file_name, add_name, new AssetResourcePool.delegate_Atlas_Next(() =>
            {
                sa.AnimationName = "animation";
            }));

        Undisposables.m_ResourcePool.SetDataAsset(arg_Renderer, file_name, add_name, new AssetResourcePool.delegate_Atlas_Next(() =>
            {
                arg_Renderer.AnimationName = "animation";
            }));
        
    }

    public void SetIllust()
    {
        ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_House" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_avata" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_Illust" }).SetActive(true);
        ObjectFinder.Seek(gameObject, new string[] { "view_Deco", "img_Deco" }).SetActive(false);
    }
    
    public void SetLevel(int arg_Level)
    {
        // Text entry 37 is a format string filled with the level; all three views get the same
        // text, so whichever SetState shows is current.
        string txt = String.Format(TextConvertor.Load(37), arg_Level);
        ObjectFinder.Seek(gameObject, new string[] { "view_Previous", "lbl_Normal_Level" }).GetComponent<UILabel>().text = txt;
        ObjectFinder.Seek(gameObject, new string[] { "view_Current", "lbl_Normal_Level" }).GetComponent<UILabel>().text = txt;
        ObjectFinder.Seek(gameObject, new string[] { "view_Next", "lbl_Normal_Level" }).GetComponent<UILabel>().text = txt;
    }

    public void SetDescription(string arg_Desc)
    {
        ObjectFinder.Seek(gameObject, new string[] { "view_Previous", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = arg_Desc;
        ObjectFinder.Seek(gameObject, new string[] { "view_Current", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = arg_Desc;
        ObjectFinder.Seek(gameObject, new string[] { "view_Next", "lbl_Normal_Desc" }).GetComponent<UILabel>().text = arg_Desc;
    }

    /// <summary>
    /// -1, 0 and 1 show exactly one view; any other value hides all three.
    /// </summary>
    public void SetState(int arg_State)
    {
        ObjectFinder.Seek(gameObject, new string[] { "view_Previous" }).SetActive(arg_State == -1);
        ObjectFinder.Seek(gameObject, new string[] { "view_Current" }).SetActive(arg_State == 0);
        ObjectFinder.Seek(gameObject, new string[] { "view_Next" }).SetActive(arg_State == 1);
    }

    private void SetMandSkin(int arg_MandId, Spine.Unity.SkeletonAnimation arg_Renderer)
    {
    }

    public void SetCostume(int arg_HouseId, Spine.Unity.SkeletonAnimation mandRenderer, int arg_State)
    {
        ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).SetActive(true);
        ObjectFinder.Seek(gameObject, new string[] { "img_House" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "view_Deco", "img_Deco" }).SetActive(false);
        ObjectFinder.Seek(gameObject, new string[] { "img_avata" }).SetActive(true);
        
        Spine.Unity.SkeletonAnimation cos_renderer = ObjectFinder.Seek(gameObject, new string[] { "img_Mandrake" }).GetComponent<Spine.Unity.SkeletonAnimation>();

        if (cos_renderer.SkeletonDataAsset == null)
        {
            cos_renderer.GetComponent<CharacterLoader>().Load();
        }

        // Clearing the animation and re-initialising resets the skeleton before parts are swapped.
        cos_renderer.AnimationName = null;
        cos_renderer.Initialize(true);

        List<SpineHelper.AvatarPart> costumeList = new List<SpineHelper.AvatarPart>();
        // The query runs now but its rows are only stepped after every part has been disabled.
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems",
            String.Format("itemtype = 'reward' and house_id = {0}", arg_HouseId), false, new string[] { "type", "skin" });
        SpineHelper.SwapAvatarPart(cos_renderer, SpineHelper.AvatarPart.GLASSES, "1_500");

        if (arg_State == 0)
        {
            SpineHelper.SwapAvatarPart(mandRenderer, SpineHelper.AvatarPart.GLASSES, "1_500");
        }

        // Every AvatarPart is disabled, so after the loop only parts named by this house's reward
        // rows are visible.
        foreach (SpineHelper.AvatarPart part in Enum.GetValues(typeof(SpineHelper.AvatarPart)))
        {
            SpineHelper.DisablePart(cos_renderer, part);

            if (arg_State == 0)
            {
                SpineHelper.DisablePart(mandRenderer, part);
            }
        }

        while (qr.Step())
        {
            string type = qr.GetString("type");
            string skin = qr.GetString("skin");
            // The stored type is uppercased to match the enum name, e.g. "hair" becomes HAIR; a
            // type with no matching member makes Enum.Parse throw.
            SpineHelper.AvatarPart part = (SpineHelper.AvatarPart)Enum.Parse(typeof(SpineHelper.AvatarPart), type.ToUpper());
            SpineHelper.SwapAvatarPart(cos_renderer, part, skin);

            if (arg_State == 0)
            {
                SpineHelper.SwapAvatarPart(mandRenderer, part, skin);
            }

            // Records which parts came from the rows, so the HEAD choice below can test for FACE
            // and HAIR.
            costumeList.Add(part);
        }

        qr.Release();

        // 顔服がなかったら髪服が顔になる
        if (costumeList.Contains(SpineHelper.AvatarPart.FACE))
        {
            qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems",
            String.Format("itemtype = 'reward' and type='face' and house_id = {0}", arg_HouseId), false, new string[] { "skinref" });
            qr.Step();
            SpineHelper.SwapAvatarPart(cos_renderer, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
            if (arg_State == 0)
            {
                SpineHelper.SwapAvatarPart(mandRenderer, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
            }
            qr.Release();
        }
        else if (costumeList.Contains(SpineHelper.AvatarPart.HAIR))
        {
            qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems",
            String.Format("itemtype = 'reward' and type='hair' and house_id = {0}", arg_HouseId), false, new string[] { "skinref" });
            qr.Step();
            SpineHelper.SwapAvatarPart(cos_renderer, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));

            if (arg_State == 0)
            {
                SpineHelper.SwapAvatarPart(mandRenderer, SpineHelper.AvatarPart.HEAD, qr.GetString("skinref"));
            }
            qr.Release();
        }
    }
}
