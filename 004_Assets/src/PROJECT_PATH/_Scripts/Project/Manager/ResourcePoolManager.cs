/*
 * Loads asset bundles on demand through a scene AssetBundleManager and applies their contents to
 * NGUI sprites and textures, tk2d sprites and Spine skeletons. Public setters work out a bundle
 * name, an atlas or collection name and a sprite name, often from a local SQLite row, and then
 * start a coroutine. The coroutine waits on a busy flag, reuses a cached bundle or requests it,
 * and assigns the asset. Targets that take assets from AssetBundleMap are recorded per bundle, and
 * AssetDestroy unloads a bundle once its last recorded target is removed. Spine bundles are cached
 * separately and released all at once by UnloadSpineData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps bundle caches and per-bundle user lists in instance fields, so every caller should go
/// through the same component instance for the counts to hold.
/// </summary>
public class AssetResourcePool : MonoBehaviour
{
    /// <summary>
    /// Parameterless callback used for completion notifications by the character and Spine loaders.
    /// </summary>
    public delegate void delegate_Atlas_Next();
    public delegate void delegate_Texture_Next(Texture2D arg_Texture);
    
    /// <summary>
    /// One flag shared by ReadCollection, ReadAtlas, LoadDataAsset and LoadIllust, so only one of
    /// their bundle requests is in flight at a time, even for different bundles; the rest poll once
    /// per frame until it clears.
    /// </summary>
    private bool m_Busy = false;
    /// <summary>
    /// Separate from m_Busy, so a character bundle load neither waits on nor blocks the sprite and
    /// texture loads.
    /// </summary>
    private bool m_BusyCharacter = false;

    /// <summary>
    /// Found by GameObject name at runtime by Initialize_Char or the public LoadCharacter; the
    /// coroutines that request bundles rely on it already being set.
    /// </summary>
    private AssetBundleManager AssetBundleManager = null;
    /// <summary>
    /// Bundle name to loaded bundle, for the character, atlas, tk2d collection and illustration
    /// bundles; entries are added in load callbacks and removed by AssetDestroy.
    /// </summary>
    private Dictionary<string, AssetBundle> AssetBundleMap = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Reverse map from a target component to the one bundle it currently uses; a target is in at
    /// most one bundle's list at a time.
    /// </summary>
    private Dictionary<object, string> AssetBundleNameMap = new Dictionary<object, string>();
    /// <summary>
    /// Spine bundles loaded by LoadDataAsset; they are not tracked in TargetListMap and are only
    /// released by UnloadSpineData.
    /// </summary>
    private Dictionary<string, AssetBundle> SpineDataMap = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Bundle name to the targets using it, acting as a reference count: when a list empties in
    /// AssetDestroy, the bundle is unloaded.
    /// </summary>
    private Dictionary<string, List<object>> TargetListMap = new Dictionary<string, List<object>>();
    /// <summary>
    /// Filled and emptied only by SetSpriteDisposable in this class.
    /// </summary>
    private List<UISprite> UnDisposableSprites = new List<UISprite>();

    /// <summary>
    /// Selects which bundle and naming rule SetSprite or SetTk2dSprite applies to a uid.
    /// </summary>
    public enum AtlasType
    {
        CURRENCY,
        HOUSE,
        TENT,
        DECO,
        TILE,
        TILESET,
        FACTORY,
        RESOURCE,
        ECO,
        TOWNHALL,
        BASICFACTORY,
        MAND_FACE,
        CLASSICON,
        THEMESET,
        TREASURE_IMG,
        TREASURE_BG,
        GACHA,
        CONSUMABLE,
        BUILDING,
    }

    /// <summary>
    /// One-shot callback for Initialize_Char; it is cleared after it fires so it runs once.
    /// </summary>
    delegate_Atlas_Next m_CharacterLoadNext;
    /// <summary>
    /// Locates the AssetBundleManager and then loads the character bundle; when ready,
    /// SetCharacterReferences pushes the skeleton to every listed Spine character and fires
    /// arg_Next.
    /// </summary>
    public void Initialize_Char(delegate_Atlas_Next arg_Next = null)
    {
        m_CharacterLoadNext = arg_Next;
        AssetBundleManager = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
        StartCoroutine(LoadCharacter(this.SetCharacterReferences));
    }

    #region Character

    /// <summary>
    /// Applies the character skeleton data to a single renderer, finding the AssetBundleManager
    /// first if Initialize_Char has not run yet.
    /// </summary>
    public void LoadCharacter(Spine.Unity.SkeletonAnimation arg_Renderer)
    {
        if (AssetBundleManager == null)
        {
            AssetBundleManager = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
        }
        StartCoroutine(LoadCharacter(delegate
        {
            // Runs only after LoadCharacter's coroutine has guaranteed the bundle is in
            // AssetBundleMap.
            Spine.Unity.SkeletonDataAsset l_Asset = (Spine.Unity.SkeletonDataAsset)AssetBundleMap["_asset_mandrake_.unity3d"].LoadAsset("1_Stand_SkeletonData");
            arg_Renderer.skeletonDataAsset = l_Asset;
            arg_Renderer.Initialize(false);
        }));
    }

    /// <summary>
    /// Makes sure the character bundle is cached and then calls arg_Next, either at once when
    /// cached or from the load callback.
    /// </summary>
    private IEnumerator LoadCharacter(delegate_Atlas_Next arg_Next)
    {
        // Waits out any character load already in flight; once it finishes the bundle is cached,
        // so this call takes the cached branch instead of requesting the bundle again.
        while (m_BusyCharacter)
        {
            yield return null;
        }
        // Cached path: the callback runs right away without another request.
        if (AssetBundleMap.ContainsKey("_asset_mandrake_.unity3d"))
        {
            if (arg_Next != null)
                arg_Next();
        }
        else
        {
            // Set before the request so other character loads wait; it is cleared only inside the
            // callback.
            m_BusyCharacter = true;
            AssetBundleManager.GetSingleAssetBundle("_asset_mandrake_.unity3d", delegate(AssetBundle arg_AssetBundle, object arg_Param)
            {
                // Clears the flag, caches the bundle and only then invokes arg_Next, which reads
                // the bundle back out of AssetBundleMap.
                m_BusyCharacter = false;
                AssetBundleMap.Add("_asset_mandrake_.unity3d", arg_AssetBundle);
                if (arg_Next != null)
                    arg_Next();
            });
        }
    }

    /// <summary>
    /// Callback for Initialize_Char: loads the skeleton data asset once and assigns it to each
    /// SkeletonAnimation in the scene's ObjectsReference list.
    /// </summary>
    private void SetCharacterReferences()
    {
        List<Spine.Unity.SkeletonAnimation> l_List = GameObject.Find("ObjectsReference").GetComponent<ObjectsReference>().m_list_CharacterSpines;
        List<Spine.Unity.SkeletonAnimation>.Enumerator l_Enumerator = l_List.GetEnumerator();
        // One LoadAsset call shared across the loop, so every character in the list gets the same
        // data asset instance.
        Spine.Unity.SkeletonDataAsset l_Asset = (Spine.Unity.SkeletonDataAsset)AssetBundleMap["_asset_mandrake_.unity3d"].LoadAsset("1_Stand_SkeletonData");
        while (l_Enumerator.MoveNext())
        {
            l_Enumerator.Current.skeletonDataAsset = l_Asset;
            l_Enumerator.Current.Initialize(false);
        }

        // Invoked and then nulled so a later call of this method does not fire the same callback
        // again.
        if (m_CharacterLoadNext != null)
        {
            m_CharacterLoadNext.Invoke();
            m_CharacterLoadNext = null;
        }
    }
    #endregion

    #region Texture

    /// <summary>
    /// Waits for the shared busy flag, then sets a tk2d sprite from the named collection prefab in
    /// the bundle, loading and caching the bundle first if needed.
    /// </summary>
    private IEnumerator ReadCollection(tk2dSprite arg_Target, string arg_AssetbundleName, string arg_AtlasName, string arg_UID)
    {
        // Re-checks the cache after waiting, so a request for a bundle that another coroutine was
        // loading is served from the cache.
        while (m_Busy)
        {
            yield return null;
        }
        // Cached path: loads the collection prefab again from the cached bundle and registers the
        // target against that bundle before setting the sprite.
        if (AssetBundleMap.ContainsKey(arg_AssetbundleName))
        {
            tk2dSpriteCollectionData l_data = ((GameObject)AssetBundleMap[arg_AssetbundleName].LoadAsset(arg_AtlasName)).GetComponent<tk2dSpriteCollectionData>();
            AddTargetList(arg_AssetbundleName, arg_Target);
            arg_Target.SetSprite(l_data, arg_UID);
        }
        else
        {
            // Held until the callback runs; every other waiting loader stays blocked meanwhile.
            m_Busy = true;
            AssetBundleManager.GetSingleAssetBundle(arg_AssetbundleName, delegate (AssetBundle arg_AssetBundle, object arg_Param)
            {
                m_Busy = false;
                // The asset is cast to GameObject and its tk2dSpriteCollectionData read, so the
                // named asset must be a prefab carrying that component.
                tk2dSpriteCollectionData l_data = ((GameObject)arg_AssetBundle.LoadAsset(arg_AtlasName)).GetComponent<tk2dSpriteCollectionData>();
                {
                    Debug.Log("[AssetPool] " + arg_AssetbundleName + " LOADED");
                    AssetBundleMap.Add(arg_AssetbundleName, arg_AssetBundle);
                    AddTargetList(arg_AssetbundleName, arg_Target);
                    arg_Target.SetSprite(l_data, arg_UID);
                }
            });
        }
    }

    /// <summary>
    /// Waits for the shared busy flag, then assigns the named UIAtlas from the bundle to the NGUI
    /// sprite and optionally resizes it with MakePixelPerfect, loading and caching the bundle first
    /// if needed.
    /// </summary>
    private IEnumerator ReadAtlas(UISprite arg_Target, string arg_AssetbundleName, string arg_AtlasName, bool arg_PixelPerpect)
    {
        while (m_Busy)
        {
            yield return null;
        }
        // Cached path: the atlas prefab is fetched from the cached bundle and the target
        // registered before assigning the atlas.
        if (AssetBundleMap.ContainsKey(arg_AssetbundleName))
        {
            UIAtlas l_Atlas = ((GameObject)AssetBundleMap[arg_AssetbundleName].LoadAsset(arg_AtlasName)).GetComponent<UIAtlas>();
            AddTargetList(arg_AssetbundleName, arg_Target);
            arg_Target.atlas = l_Atlas;
            if (arg_PixelPerpect)
                arg_Target.MakePixelPerfect();
        }
        else
        {
            // Flag stays set until the bundle callback clears it.
            m_Busy = true;
            AssetBundleManager.GetSingleAssetBundle(arg_AssetbundleName,
                delegate (AssetBundle arg_AssetBundle, object arg_Param)
                {
                    m_Busy = false;
                    UIAtlas l_Atlas = ((GameObject)arg_AssetBundle.LoadAsset(arg_AtlasName)).GetComponent<UIAtlas>();
                    // In this callback the target is registered and the atlas applied before the
                    // bundle is added to AssetBundleMap.
                    AddTargetList(arg_AssetbundleName, arg_Target);
                    arg_Target.atlas = l_Atlas;
                    if (arg_PixelPerpect)
                        arg_Target.MakePixelPerfect();
                    Debug.Log("[AssetPool] " + arg_AssetbundleName + " LOADED");
                    AssetBundleMap.Add(arg_AssetbundleName, arg_AssetBundle);
                });
        }
    }
    #endregion

    #region Spine
    /// <summary>
    /// Waits for the shared busy flag, then gives the SkeletonAnimation a new data asset from a
    /// Spine bundle, using SpineDataMap as its own cache, and calls arg_Del when done.
    /// </summary>
    private IEnumerator LoadDataAsset(Spine.Unity.SkeletonAnimation arg_Animation, string arg_AssetBundleName, string arg_ResourceName, 
        delegate_Atlas_Next arg_Del, bool arg_Temp = false)
    {
        while (m_Busy)
        {
            yield return null;
        }
        // Spine bundles are looked up in SpineDataMap only, never in AssetBundleMap, so the same
        // bundle name can sit in both caches independently.
        if (SpineDataMap.ContainsKey(arg_AssetBundleName))
        {
            Spine.Unity.SkeletonDataAsset l_data = (Spine.Unity.SkeletonDataAsset)SpineDataMap[arg_AssetBundleName].LoadAsset(arg_ResourceName);
            arg_Animation.skeletonDataAsset = l_data;
            // Both paths clear AnimationName and then call Initialize(true) after swapping the
            // data asset.
            arg_Animation.AnimationName = null;
            arg_Animation.Initialize(true);
            if (arg_Del != null)
                arg_Del();
        }
        else
        {
            // The requested bundle is stored in SpineDataMap in the callback; no target is
            // registered for it.
            m_Busy = true;
            AssetBundleManager.GetSingleAssetBundle(arg_AssetBundleName, delegate(AssetBundle arg_AssetBundle, object arg_Params)
            {
                m_Busy = false;
                Spine.Unity.SkeletonDataAsset l_data = (Spine.Unity.SkeletonDataAsset)arg_AssetBundle.LoadAsset(arg_ResourceName);
                Debug.Log("[AssetPool] " + arg_AssetBundleName + " LOADED");
                arg_Animation.skeletonDataAsset = l_data;
                arg_Animation.AnimationName = null;
                SpineDataMap.Add(arg_AssetBundleName, arg_AssetBundle);
                arg_Animation.Initialize(true);
                if (arg_Del != null)
                    arg_Del();
            });
        }
    }
    #endregion



    #region Illust
    /// <summary>
    /// Loads an illustration texture from a per-character bundle whose name comes from the second
    /// underscore-separated part of arg_IllustName, and sizes the UITexture.
    /// </summary>
    private IEnumerator LoadIllust(string arg_IllustName, UITexture arg_Target)
    {
        // arg_IllustName needs at least one underscore; with none, strings[1] throws before
        // anything loads.
        var strings = arg_IllustName.Split('_');
        string characterName = strings[1];

        // Example: "a_Hero_1" gives characterName "Hero" and bundle "_asset_illust_hero_.unity3d";
        // the asset inside is still looked up by the full arg_IllustName.
        string assetName = string.Format("_asset_illust_{0}_.unity3d", characterName.ToLower());

        while (m_Busy)
        {
            yield return null;
        }
        if (AssetBundleMap.ContainsKey(assetName))
        {
            Texture2D texture = (Texture2D)AssetBundleMap[assetName].LoadAsset(arg_IllustName);
            AddTargetList(assetName, arg_Target);
            arg_Target.mainTexture = texture;
        }
        else
        {
            m_Busy = true;
            AssetBundleManager.GetSingleAssetBundle(assetName,
                delegate(AssetBundle arg_AssetBundle, object obj)
                {
                    m_Busy = false;
                    Texture2D texture = (Texture2D)arg_AssetBundle.LoadAsset(arg_IllustName);
                    AddTargetList(assetName, arg_Target);
                    var memSize = texture.width * texture.height * 4;
                    arg_Target.mainTexture = texture;
                    Debug.Log("[AssetPool] " + assetName + " LOADED");
                    AssetBundleMap.Add(assetName, arg_AssetBundle);
                });
        }
        // Runs on both branches, and in the uncached one as soon as the bundle request is issued
        // rather than from inside the callback.
        arg_Target.width = 930;
        arg_Target.height = 720;
    }

    /// <summary>
    /// Skips the load when the target already shows a texture whose name equals arg_IllustName;
    /// otherwise starts LoadIllust.
    /// </summary>
    public void ReadIllust(string arg_IllustName, UITexture arg_Target)
    {
        // A target with no texture always loads.
        if(arg_Target.mainTexture != null)
        {
            if (arg_Target.mainTexture.name.Equals(arg_IllustName))
                return;
        }

        StartCoroutine(LoadIllust(arg_IllustName, arg_Target));
    }
    #endregion

    #region tk2dSprite
    /// <summary>
    /// Sets a tk2d sprite for TILE or TILESET uids by reading the "ani" column and splitting it on
    /// underscores; the collection is swapped only when the target does not already use it.
    /// </summary>
    public void SetTk2dSprite(tk2dSprite arg_Target, AtlasType arg_Type, int arg_Uid)
    {
        string assetbundlename = string.Empty;
        string resourcename = string.Empty;
        string spriteName = string.Empty;

        switch (arg_Type)
        {
            // Example: an "ani" value of "forest_grass" gives collection "TileSet_forest" and
            // sprite "grass" in "tilesets_tk2d.unity3d".
            case AtlasType.TILE:
                {
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", "uid=" + arg_Uid, false, new string[] { "ani" });
                    qr.Step();

                    assetbundlename = "tilesets_tk2d.unity3d";
                    // The "ani" value needs at least one underscore, or the index [1] below
                    // throws.
                    string tilesetName = qr.GetString("ani").Split('_')[0];

                    spriteName = qr.GetString("ani").Split('_')[1];

                    resourcename = string.Format("TileSet_{0}", tilesetName);
                    qr.Release();
                }
                break;
            case AtlasType.TILESET:
                {
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", "uid=" + arg_Uid, false, new string[] { "ani" });
                    qr.Step();

                    assetbundlename = "tilesets_tk2d.unity3d";
                    string tilesetName = qr.GetString("ani").Split('_')[0];
                    spriteName = qr.GetString("ani").Split('_')[1];
                    resourcename = string.Format("TileSet_{0}", tilesetName);

                    qr.Release();
                }
                break;
        }
        // When the target's collection already has the wanted name, the sprite is switched at once
        // and no coroutine or registration happens.
        if (arg_Target.Collection != null)
        {
            if (arg_Target.Collection.name.Equals(resourcename))
            {
                arg_Target.SetSprite(arg_Target.Collection, spriteName);
                return;
            }
        }
        // Otherwise the collection is loaded asynchronously and the target registered against the
        // bundle.
        StartCoroutine(ReadCollection(arg_Target, assetbundlename, resourcename, spriteName));
    }
    #endregion

    #region SetSprite
    /// <summary>
    /// Works out bundle, atlas and sprite names for an NGUI sprite from the atlas type and uid,
    /// then assigns the sprite name at once and the atlas through ReadAtlas.
    /// </summary>
    public void SetSprite(UISprite arg_Target, AtlasType arg_Type, int arg_Uid, bool arg_PixelPerpect = false)
    {
        string spriteName = null;
        string assetbundlename = null;
        string resourcename = null;
        switch (arg_Type)
        {
            // Only uids 1 and 2 get a sprite name here; any other uid leaves spriteName null.
            case AtlasType.CURRENCY:
                assetbundlename = "_asset_resourcesicon.unity3d";
                resourcename = "_asset_resourcesicon";
                if (arg_Uid == 1)
                {
                    spriteName = "coin";
                }
                else if(arg_Uid == 2)
                {
                    spriteName = "star";
                }
                break;
            case AtlasType.RESOURCE:
                assetbundlename = "_asset_resourcesicon.unity3d";
                resourcename = "_asset_resourcesicon";
                spriteName = "resourcesicon_" + arg_Uid;
                break;
            // The sprite name is the second underscore-separated part of the row's "image" value,
            // so that value needs at least one underscore.
            case AtlasType.CONSUMABLE:
                {
                    SQLiteQuery consumableQr =
                        LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem",
                            "uid=" + arg_Uid, false, new string[] { "*" });
                    consumableQr.Step();

                    string imageKey = consumableQr.GetString("image");
                    // Example: "x_potion" yields spriteName "potion".
                    var imageKeys = imageKey.Split('_');
                    string skinName = imageKeys[1];
                    spriteName = skinName;

                    consumableQr.Release();

                    assetbundlename = "_asset_resourcesicon.unity3d";
                    resourcename = "_asset_resourcesicon";
                }
                break;
            // Houses are grouped into bundles by rounding the row's mandrakeid down to a multiple
            // of 100.
            case AtlasType.HOUSE:
                {
                    SQLiteQuery qr = dbwrapper_House.GetQR_HouseInfo(arg_Uid, new string[] { "*" });
                    Debug.Log(LocalDBManager.m_LastCalledQueryString);
                    qr.Step();
                    int mandrakeid = qr.GetInteger("mandrakeid");
                    // Integer division does the rounding: mandrakeid 1234 gives 1234 / 100 * 100 =
                    // 1200, bundle "_asset_ui_house_1200.unity3d", sprite "house_1234".
                    int id_1 = mandrakeid / 100 * 100;

                    assetbundlename = string.Format("_asset_ui_house_{0}.unity3d", id_1);
                    qr.Release();

                    resourcename = string.Format("_asset_ui_house_{0}", id_1);
                    spriteName = "house_" + mandrakeid;

                }
                break;
            case AtlasType.TENT:
                {
                    assetbundlename = "_asset_ui_tent.unity3d";
                    resourcename = "_asset_ui_tent";
                    spriteName = "tent_" + arg_Uid;
                }
                break;
            case AtlasType.FACTORY:
                assetbundlename = "ui_factory.unity3d";
                resourcename = "ui_factory";
                spriteName = arg_Uid.ToString();
                break;
            // Deco bundles are normally named by the first part of "ani", but skins above 100 are
            // moved to a bundle derived from the skin number.
            case AtlasType.DECO:
                {
                    SQLiteQuery l_DecoQR = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", "uid=" + arg_Uid, false, new string[] { "ani" });
                    l_DecoQR.Step();
                    string decotype = l_DecoQR.GetString("ani").Split('_')[0];

                    string skinName = l_DecoQR.GetString("ani").Split('_')[1];

                    // Example: "3_250" gives 250 > 100, so decotype is 1000 + 250 / 100 = 1002,
                    // bundle "ui_deco_1002.unity3d" and sprite "1002_obj_250"; "3_50" keeps
                    // decotype "3" and sprite "3_obj_50". The second part must parse as an int.
                    if (int.Parse(skinName) > 100)
                    {
                        decotype = (1000 + (int.Parse(skinName)/ 100)).ToString();
                    }

                    assetbundlename = string.Format("ui_deco_{0}.unity3d", decotype);
                    spriteName = string.Format("{0}_obj_{1}", decotype, skinName);
                    resourcename = string.Format("ui_deco_{0}", decotype);

                    l_DecoQR.Release();
                }
                break;
            // Same "ani" split as SetTk2dSprite, but against the NGUI bundle "tilesets.unity3d"
            // rather than the tk2d one.
            case AtlasType.TILE:
                {
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", "uid=" + arg_Uid, false, new string[] { "ani" });
                    qr.Step();
                    assetbundlename = "tilesets.unity3d";
                    string tilesetName = qr.GetString("ani").Split('_')[0];
                    string uiName = qr.GetString("ani").Split('_')[1];

                    spriteName = string.Format("{0}", uiName);
                    resourcename = string.Format("TileSet_{0}", tilesetName);
                    qr.Release();
                }
                break;
            case AtlasType.TILESET:
                {
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", "uid=" + arg_Uid, false, new string[] { "ani" });
                    qr.Step();
                    assetbundlename = "tilesets.unity3d";
                    string tilesetName = qr.GetString("ani").Split('_')[0];
                    string uiName = qr.GetString("ani").Split('_')[1];

                    spriteName = string.Format("{0}", uiName);
                    resourcename = string.Format("TileSet_{0}", tilesetName);
                    qr.Release();
                }
                break;
            case AtlasType.ECO:
                assetbundlename = "_asset_ecoicon.unity3d";
                resourcename = "_asset_ecoicon";
                spriteName = DBWrapper.GetEcopointSprite(arg_Uid);
                break;
            // The sprite prefix is "en" only for English; every other language maps to "kr".
            case AtlasType.GACHA:
                assetbundlename = "_asset_gacha.unity3d";
                resourcename = "_asset_gacha";
                var languageName = UserInfoManager.m_Language == VELROVIK.LanguageTypes.ENGLISH ? "en" : "kr";
                // The literal 0 is prepended to the uid: uid 3 gives "en_gacha_03", uid 12 gives
                // "en_gacha_012".
                spriteName = string.Format("{0}_gacha_0{1}", languageName, arg_Uid);
                break;
            case AtlasType.TOWNHALL:
                assetbundlename = "ui_townhall.unity3d";
                resourcename = "ui_townhall";
                spriteName = "level_" + arg_Uid;
                break;
            case AtlasType.BASICFACTORY:
                assetbundlename = "ui_basicfactory.unity3d";
                resourcename = "ui_basicfactory";
                spriteName = "BasicFactory_" + arg_Uid;
                break;
            case AtlasType.MAND_FACE:
                {
                    SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", "uid=" + arg_Uid, false, new string[] { "image" });
                    qr.Step();
                    assetbundlename = "_asset_mandrakeicon.unity3d";
                    resourcename = "_asset_mandrakeicon";
                    string l_Skin = qr.GetString("image");
                    spriteName = l_Skin;
                    qr.Release();
                }
                break;
            case AtlasType.CLASSICON:
                assetbundlename = "_asset_classicon.unity3d";
                resourcename = "_asset_classicon";
                spriteName = string.Format("icon_class_{0}",arg_Uid);
                break;
            case AtlasType.THEMESET:
                assetbundlename = "ui_themeset.unity3d";
                resourcename = "ui_themeset";
                spriteName = "" + arg_Uid;
                break;
            // Sprite name comes straight from the row's "img" column; the bundle is fixed.
            case AtlasType.TREASURE_IMG:
                assetbundlename = "_asset_tamhumarea.unity3d";
                resourcename = "_asset_tamhumarea";
                SQLiteQuery l_Qr1 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", "uid = " + arg_Uid, false, new string[] { "img" });
                l_Qr1.Step();
                spriteName = l_Qr1.GetString("img");
                l_Qr1.Release();
                break;
            // The bundle number is the third underscore-separated part of "bgimg", which therefore
            // needs at least two underscores and an integer there.
            case AtlasType.TREASURE_BG:
                SQLiteQuery l_Qr2 = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", "uid = " + arg_Uid, false, new string[] { "*" });
                l_Qr2.Step();
                // Example: a "bgimg" value of "tb_bg_5" gives bgNo 5, bundle
                // "_asset_treasure_bg_5.unity3d", while the full "tb_bg_5" stays the sprite name.
                int bgNo = int.Parse(l_Qr2.GetString("bgimg").Split('_')[2]);
                assetbundlename = string.Format("_asset_treasure_bg_{0}.unity3d", bgNo);
                resourcename = string.Format("_asset_treasure_bg_{0}", bgNo);
                spriteName = l_Qr2.GetString("bgimg");
                l_Qr2.Release();
                break;
            // Only uids 1 and 2 set a sprite name; others leave it null.
            case AtlasType.BUILDING:
                {
                    assetbundlename = "_asset_buildings.unity3d";
                    resourcename = "_asset_buildings";
                    switch(arg_Uid)
                    {
                        case 1:
                            spriteName = "Tavern";
                            break;
                        case 2:
                            spriteName = "WanderingMerchant";
                            break;
                    }
                }
                break;
        }
        // Returns early only when both the atlas name and the sprite name already match; a
        // matching atlas with a different sprite still goes through a full reload.
        if (arg_Target.atlas != null)
        {
            if (arg_Target.atlas.name.Equals(resourcename) && arg_Target.spriteName.Equals(spriteName))
                return;
        }
        // The sprite name is set and the atlas cleared at once, so the sprite shows nothing until
        // ReadAtlas assigns the atlas.
        arg_Target.spriteName = spriteName;
        arg_Target.atlas = null;

        StartCoroutine(ReadAtlas(arg_Target, assetbundlename, resourcename, arg_PixelPerpect));
    }

    /// <summary>
    /// Maps storage types onto atlas types; NONE and any type not listed do nothing, and both map
    /// and inventory variants share one atlas type.
    /// </summary>
    public void SetSprite(UISprite arg_Target, VELROVIK.StorageTypes arg_Type, int arg_Uid, bool arg_PixelPerpect = false)
    {
        switch (arg_Type)
        {
            case VELROVIK.StorageTypes.NONE:
                break;
            case VELROVIK.StorageTypes.CURRENCY:
                SetSprite(arg_Target, AtlasType.CURRENCY, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.StorageTypes.RESOURCE_INVENTORY:
                SetSprite(arg_Target, AtlasType.RESOURCE, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.StorageTypes.HOUSE_INVENTORY:
            case VELROVIK.StorageTypes.HOUSE_MAP_STORAGE:
                SetSprite(arg_Target, AtlasType.HOUSE, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.StorageTypes.FACTORY_INVENTORY:
            case VELROVIK.StorageTypes.FACTORY_MAP_STORAGE:
                // This call does not pass arg_PixelPerpect, so factory sprites use the default of
                // false.
                SetSprite(arg_Target, AtlasType.FACTORY, arg_Uid);
                break;
            case VELROVIK.StorageTypes.DECO_INVENTORY:
            case VELROVIK.StorageTypes.DECO_MAP_PIECE:
                SetSprite(arg_Target, AtlasType.DECO, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.StorageTypes.TILE_INVENTORY:
            case VELROVIK.StorageTypes.TILE_MAP_PIECE:
                SetSprite(arg_Target, AtlasType.TILE, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.StorageTypes.CONSUMABLE_ITEM_INVENTORY:
                SetSprite(arg_Target, AtlasType.CONSUMABLE, arg_Uid, arg_PixelPerpect);
                break;
        }
    }

    /// <summary>
    /// Maps reward types onto the StorageTypes overload, which then picks the atlas type; types not
    /// listed do nothing.
    /// </summary>
    public void SetSprite(UISprite arg_Target, VELROVIK.RewardTypes arg_Type, int arg_Uid, bool arg_PixelPerpect = false)
    {
        switch (arg_Type)
        {
            case VELROVIK.RewardTypes.NONE:
                SetSprite(arg_Target, VELROVIK.StorageTypes.NONE, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.RewardTypes.CURRENCY:
                SetSprite(arg_Target, VELROVIK.StorageTypes.CURRENCY, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.RewardTypes.RESOURCE_INVENTORY:
                SetSprite(arg_Target, VELROVIK.StorageTypes.RESOURCE_INVENTORY, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.RewardTypes.HOUSE_INVENTORY:
                SetSprite(arg_Target, VELROVIK.StorageTypes.HOUSE_INVENTORY, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.RewardTypes.FACTORY_INVENTORY:
                SetSprite(arg_Target, VELROVIK.StorageTypes.FACTORY_INVENTORY, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.RewardTypes.DECO_INVENTORY:
                SetSprite(arg_Target, VELROVIK.StorageTypes.DECO_INVENTORY, arg_Uid, arg_PixelPerpect);
                break;
            case VELROVIK.RewardTypes.TILE_INVENTORY:
                SetSprite(arg_Target, VELROVIK.StorageTypes.TILE_INVENTORY, arg_Uid, arg_PixelPerpect);
                break;
            // Consumables go straight to the AtlasType overload instead of through the
            // StorageTypes step.
            case VELROVIK.RewardTypes.CONSUMABLE_ITEM_INVENTORY:
                SetSprite(arg_Target, AtlasType.CONSUMABLE, arg_Uid, arg_PixelPerpect);
                break;
        }
    }
    #endregion


    #region SetSpine
    /// <summary>
    /// Public entry for LoadDataAsset; arg_Del fires after the skeleton is re-initialised.
    /// </summary>
    public void SetDataAsset(Spine.Unity.SkeletonAnimation arg_Animation, string arg_AssetBundleName, string arg_ResourceName, 
        delegate_Atlas_Next arg_Del)
    {
        StartCoroutine(LoadDataAsset(arg_Animation, arg_AssetBundleName, arg_ResourceName, arg_Del));
    }
    #endregion

    #region AssetDestroy
    /// <summary>
    /// Unregisters a target from its bundle and, when no targets are left on that bundle, unloads
    /// it with Unload(true) and drops it from AssetBundleMap; objects that were never registered
    /// are ignored.
    /// </summary>
    public void AssetDestroy(object obj)
    {
        if (AssetBundleNameMap.ContainsKey(obj))
        {
            string v_AssetbundleName = AssetBundleNameMap[obj];
            AssetBundleNameMap.Remove(obj);
            // The map entry is removed first, so a repeated call for the same object falls through
            // the ContainsKey check.
            TargetListMap[v_AssetbundleName].Remove(obj);
            if (TargetListMap[v_AssetbundleName].Count == 0)
            {
                TargetListMap.Remove(v_AssetbundleName);
                // Unload(true) also destroys assets already loaded from the bundle, so anything
                // else still showing them loses them.
                AssetBundleMap[v_AssetbundleName].Unload(true);
                AssetBundleMap.Remove(v_AssetbundleName);
                Debug.Log("[AssetPool] " + v_AssetbundleName + " UNLOADED");
            }
        }
    }

    /// <summary>
    /// Adds the sprite to UnDisposableSprites when arg_Disposable is false and removes it when
    /// true; a sprite is never listed twice.
    /// </summary>
    public void SetSpriteDisposable(UISprite arg_Sprite, bool arg_Disposable)
    {
        if (UnDisposableSprites == null)
        {
            UnDisposableSprites = new List<UISprite>();
        }

        if (!arg_Disposable)
        {
            if (!UnDisposableSprites.Contains(arg_Sprite))
            {
                UnDisposableSprites.Add(arg_Sprite);
            }
        }
        else
        {
            if (UnDisposableSprites.Contains(arg_Sprite))
            {
                UnDisposableSprites.Remove(arg_Sprite);
            }
        }

    }

    /// <summary>
    /// Unloads every cached Spine bundle with Unload(true) and empties SpineDataMap, so the next
    /// LoadDataAsset requests its bundle again.
    /// </summary>
    public void UnloadSpineData()
    {
        Dictionary<string, AssetBundle>.Enumerator v_Enumerator = SpineDataMap.GetEnumerator();
        while (v_Enumerator.MoveNext())
        {
            Debug.Log("[AssetPool] " + v_Enumerator.Current.Value.name + " UNLOADED");
            v_Enumerator.Current.Value.Unload(true);
        }
        SpineDataMap.Clear();
    }
    #endregion

    #region Etc
    /// <summary>
    /// Registers the target against a bundle via SetTargetList: at once if it already has an
    /// AssetDestroySender and its GameObject is active, otherwise through the Next callback of a
    /// newly added sender.
    /// </summary>
    private void AddTargetList(string arg_AssetbundleName, MonoBehaviour arg_Target)
    {
        // The first time, the sender is added and registration is left to its Next callback
        // instead of happening here.
        if (arg_Target.gameObject.GetComponent<AssetDestroySender>() == null)
        {
            arg_Target.gameObject.AddComponent<AssetDestroySender>().Next = delegate ()
            {
                SetTargetList(arg_AssetbundleName, arg_Target);
            };
        }
        else if(arg_Target.gameObject.activeSelf)
        {
            // An existing sender on an inactive GameObject leads to no registration from this
            // call.
            SetTargetList(arg_AssetbundleName, arg_Target);
        }
    }

    /// <summary>
    /// Records that arg_Target uses arg_AssetbundleName, first releasing any other bundle it was
    /// recorded against.
    /// </summary>
    private void SetTargetList(string arg_AssetbundleName, MonoBehaviour arg_Target)
    {
        // Re-registering with the same bundle is a no-op, which keeps each target counted once per
        // bundle.
        if (AssetBundleNameMap.ContainsKey(arg_Target))
        {
            if (AssetBundleNameMap[arg_Target].Equals(arg_AssetbundleName))
                return;
            // Switching bundles goes through AssetDestroy, so the old bundle is unloaded if this
            // target was its last user.
            AssetDestroy(arg_Target);
        }
        // Safe to Add here: the target is either new or was just removed from AssetBundleNameMap
        // by AssetDestroy.
        AssetBundleNameMap.Add(arg_Target, arg_AssetbundleName);
        if (!TargetListMap.ContainsKey(arg_AssetbundleName))
        {
            TargetListMap.Add(arg_AssetbundleName, new List<object>());
        }
        if (!TargetListMap[arg_AssetbundleName].Contains(arg_Target))
        {
            TargetListMap[arg_AssetbundleName].Add(arg_Target);
        }
    }
    #endregion
}
