/*
 * Builds and runs the isometric town map: its child tiles, the land collider, and queries over the
 * houses, factories and decorations kept under the scene's Viewport object. Generate creates n×n
 * tile children named Tile_<index>, with local positions taken from m_TilesPosList. Active then
 * shows only the first width×height of them, so later tile loops can stop at the first hidden
 * child. Tile lookups go by that name, neighbour checks go through the position list, and the UID
 * getters and setters and the walkability checks all share the TileSet UID on each tile.
 * CreateBuilding places objects, SetHouseInfo and SetFactoryInfo feed them data, and
 * LoadObjectAsset then attaches their Spine animations and tile sprites.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class Map : MonoBehaviour
		{
      /// <summary>
      /// Found under Viewport in Init; RefreshLandCollider resizes and moves it, and GetRandomPos
      /// moves its RandomIndicator child.
      /// </summary>
      public GameObject LandCollider_Map;
      /// <summary>
      /// Side length passed to Generate; a value of n here means n*n tile children.
      /// </summary>
      public int m_MapSize = 0;
      public int m_ActivatedSize = 0;
      /// <summary>
      /// Set by RefreshLandCollider from MapManager.prop_Size and 0 until Active runs, so
      /// GetRandomPos called before then returns the indicator's center.
      /// </summary>
      float m_AvailableFieldSizeX;
      float m_AvailableFieldSizeY;

      /// <summary>
      /// Horizontal and vertical step between neighbouring tiles; the ±38, ±19 neighbour offsets in
      /// the walkability checks only find tiles while these keep these values.
      /// </summary>
      public static float m_TileWidth = 38;
      public static float m_TileHeight = 19;
      /// <summary>
      /// Local position of each tile by index, filled by MakeTilesPosList. List.IndexOf compares
      /// exactly, which works here because every entry is a whole multiple of the tile sizes.
      /// </summary>
      private List< UnityEngine.Vector2 > m_TilesPosList = new List< Vector2 > ();
      /// <summary>
      /// Lets LoadObjectAsset run Init when it is called before Awake, and keeps Init from running
      /// twice.
      /// </summary>
      bool m_Init = false;

      public Map () {}
			private void Awake()
			{
				if (!m_Init)
				{
					Init();
				}
			}

			private void Init()
			{
				m_Init = true;
        LandCollider_Map = ObjectFinder.Seek( GameObject.Find("Viewport"), new[]{"LandCollider_Map"} );
        // Every tile's MainCollider starts hidden; ToggleTileCollider(true) is what shows those of
        // placed tiles.
        ToggleTileCollider( false );
			}

      /// <summary>
      /// Goes over every tile child, active or not, and shows or hides its MainCollider; tiles with
      /// a UID of 0 or less always get it hidden. Each child needs a TileSet and a MainCollider
      /// child.
      /// </summary>
      public void ToggleTileCollider( bool arg_Show)
      {
        for(int i=0; i<transform.childCount; i++)
        {
          Transform t = transform.GetChild( i );
          if(t.GetComponent<TileSet>().prop_UID> 0)
            t.Find( "MainCollider" ).gameObject.SetActive( arg_Show );
          else
            t.Find( "MainCollider" ).gameObject.SetActive( false );
        }
      }

      public void Generate( int arg_MapSize )
      {
        // The child count is read once. DestroyImmediate removes a child at once, so deleting
        // index 0 that many times clears them all, and none are skipped as the indices shift.
        for (int i = transform.childCount, j = 0; j < i; j++)
        {
          DestroyImmediate(transform.GetChild(0).gameObject);
        }

        // For arg_MapSize 3 this is 9 tiles, Tile_0 to Tile_8, which MakeTilesPosList lays out as
        // a full 3×3 diamond.
        int countOfTiles = arg_MapSize * arg_MapSize;
        m_MapSize = arg_MapSize;
        MakeTilesPosList( countOfTiles );
        CreateTile( 0 , countOfTiles  );
      }

      /// <summary>
      /// Resizes the playable map without creating or destroying tiles: the first
      /// arg_Width*arg_Height children are shown and the rest hidden. Only as many tiles as
      /// Generate made can be shown.
      /// </summary>
      public void Active( int arg_Width , int arg_Height )
      {
        int countOfTiles = arg_Width * arg_Height;
        // Set before RefreshLandCollider, which reads the size back from MapManager.prop_Size.
        MapManager.SetMapSize( arg_Width, arg_Height );
        RefreshLandCollider();
        // The position list shrinks to the active count, so GetTilePositionByIndex throws for the
        // indices of hidden tiles and neighbour lookups treat those tiles as off the map.
        MakeTilesPosList( countOfTiles );

        for (int i = 0; i < transform.childCount; i++)
        {
          if (i < countOfTiles)
          {
            // Only tiles that were hidden are reset to UID 0 with a fresh sprite; tiles that
            // stayed active keep what is placed on them.
            if(!transform.GetChild(i).gameObject.activeSelf)
            {
              transform.GetChild(i).gameObject.SetActive(true);
              SetTileUID(i , 0 );
            }

          }
          else
            transform.GetChild(i).gameObject.SetActive(false);
        }
      }

      /// <summary>
      /// Collects the storage slot keys of objects in one category. An arg_Id of 0 takes every
      /// eligible object and any other value keeps only matching ones. Town halls, and houses or
      /// factories not in the NORMAL state, are left out, and an unhandled category gives an empty
      /// list.
      /// </summary>
      public List<int> GetObjectMapStorageSlotKey( ItemCategory arg_Type, int arg_Id = 0 )
      {
        List<int> mapStorageSlotKeyList = new List<int>();

        // Viewport and its groups are looked up by name on each call, so the result reflects the
        // scene at the moment of the call.
        GameObject Objects = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new [] { "Objects" } );
        GameObject Houses = ObjectFinder.Seek( Objects, new [] { "Houses" } );
        GameObject Decoes = ObjectFinder.Seek( Objects, new [] { "Decoes" } );
        GameObject Factories = ObjectFinder.Seek( Objects, new [] { "Factories" } );
        GameObject Tiles = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new [] { "Map" } );

        switch( arg_Type )
        {
        case ItemCategory.HOUSE:
          {
            for( int i = 0; i < Houses.transform.childCount; i++ )
            {
              House temp = Houses.transform.GetChild( i ).GetComponent<House>();

              if( temp.m_IsTownHall )
                continue;

              if( temp.m_CurrentState != HouseState.NORMAL )
                continue;

              if( arg_Id == 0 || temp.m_Info.HouseId == arg_Id )
                mapStorageSlotKeyList.Add( temp.m_Info.m_MapStorageSlotKey );
            }
            break;
          }
        case ItemCategory.TILE:
          {
            for( int i = 0; i < Tiles.transform.childCount; i++ )
            {
              // Stops rather than skips at the first hidden tile, because Active keeps the active
              // tiles as the leading children.
              if(!Tiles.transform.GetChild(i).gameObject.activeSelf)
                break;
              TileSet temp = Tiles.transform.GetChild( i ).GetComponent<TileSet>();

              // Empty tiles (UID 0 or less) never add a key.
              if( temp.prop_UID <= 0 )
                continue;

              if( arg_Id == 0 || temp.prop_UID == arg_Id )
                mapStorageSlotKeyList.Add( temp.prop_StorageSlotKey );
            }
            break;
          }
        case ItemCategory.TILESET:
          {
            for( int i = 0; i < Tiles.transform.childCount; i++ )
            {
              if(!Tiles.transform.GetChild(i).gameObject.activeSelf)
                break;
              TileSet temp = Tiles.transform.GetChild( i ).GetComponent<TileSet>();

              if( temp.prop_UID <= 0 )
                continue;

              // TILESET matches by the set ID looked up from the tile's UID, not by the UID
              // itself, so several tile UIDs can match one arg_Id.
              if( arg_Id == 0 || dbwrapper_TileSet.GetTileSetID( temp.prop_UID ) == arg_Id )
                mapStorageSlotKeyList.Add( temp.prop_StorageSlotKey );
            }
            break;
          }
        case ItemCategory.FACTORY:
          {
            for( int i = 0; i < Factories.transform.childCount; i++ )
            {
              Factory temp = Factories.transform.GetChild( i ).GetComponent<Factory>();
              if( temp.m_CurrentState != HouseState.NORMAL )
                continue;

              if( arg_Id == 0 || temp.m_Info.m_UID == arg_Id )
                mapStorageSlotKeyList.Add( temp.m_Info.m_MapStorageSlotKey );
            }
            break;
          }
        case ItemCategory.DECO:
          {
            for( int i = 0; i < Decoes.transform.childCount; i++ )
            {
              Deco temp = Decoes.transform.GetChild( i ).GetComponent<Deco>();
              if( arg_Id == 0 || temp.prop_UID == arg_Id )
                mapStorageSlotKeyList.Add( temp.GetMapIndex() );
            }
            break;
          }
        default:
          {
            break;
          }
        }
        return mapStorageSlotKeyList;
      }

      /// <summary>
      /// Counts objects of one category with the same state filters as GetObjectMapStorageSlotKey.
      /// Here, though, any arg_Id of 0 or less means no ID filter, and decorations named
      /// "Purchasing" are skipped.
      /// </summary>
      public int GetObjectCountOnMap( ItemCategory arg_Type, int arg_Id = 0 )
      {
        int count = 0;

        GameObject Objects = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new [] { "Objects" } );
        GameObject Houses = ObjectFinder.Seek( Objects, new [] { "Houses" } );
        GameObject Decoes = ObjectFinder.Seek( Objects, new [] { "Decoes" } );
        GameObject Factories = ObjectFinder.Seek( Objects, new [] { "Factories" } );
        GameObject Tiles = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new [] { "Map" } );

        switch( arg_Type )
        {
        case ItemCategory.HOUSE:
          {
            for( int i = 0; i < Houses.transform.childCount; i++ )
            {
              House temp = Houses.transform.GetChild( i ).GetComponent<House>();

              if( temp.m_IsTownHall )
                continue;

              if( temp.m_CurrentState != HouseState.NORMAL )
                continue;

              if( arg_Id > 0 )
              {
                if( temp.m_Info.HouseId == arg_Id )
                  count++;
              }
              else
                count++;
            }
            break;
          }
        case ItemCategory.TILE:
          {
            for( int i = 0; i < Tiles.transform.childCount; i++ )
            {
              if(!Tiles.transform.GetChild(i).gameObject.activeSelf)
                break;
              TileSet temp = Tiles.transform.GetChild( i ).GetComponent<TileSet>();

              // With an ID filter a tile counts on its UID alone; without one, only tiles with a
              // UID above 0 count.
              if( arg_Id > 0 )
              {
                if( temp.prop_UID == arg_Id )
                  count++;
              }
              else if( temp.prop_UID > 0 )
                count++;
            }
            break;
          }
        case ItemCategory.TILESET:
          {
            for( int i = 0; i < Tiles.transform.childCount; i++ )
            {
              if(!Tiles.transform.GetChild(i).gameObject.activeSelf)
                break;
              TileSet temp = Tiles.transform.GetChild( i ).GetComponent<TileSet>();
              if(arg_Id > 0) {
                // With arg_Id above 0, every active tile whose set ID matches counts, with no
                // separate UID check.
                if( dbwrapper_TileSet.GetTileSetID( temp.prop_UID ) == arg_Id )
                  count++;
              }
              else if( temp.prop_UID > 0 )
                count++;
            }
            break;
          }
        case ItemCategory.FACTORY:
          {
            for( int i = 0; i < Factories.transform.childCount; i++ )
            {
              Factory temp = Factories.transform.GetChild( i ).GetComponent<Factory>();
              if( temp.m_CurrentState != HouseState.NORMAL )
                continue;

              if( arg_Id > 0 )
              {
                if( temp.m_Info.m_UID == arg_Id )
                  count++;
              }
              else
                count++;
            }
            break;
          }
        case ItemCategory.DECO:
          {
            for( int i = 0; i < Decoes.transform.childCount; i++ )
            {
              Deco temp = Decoes.transform.GetChild( i ).GetComponent<Deco>();
              if( temp.gameObject.name.Equals( "Purchasing" ) )
                continue;
              if( arg_Id > 0 )
              {
                if( temp.prop_UID == arg_Id )
                  count++;
              }
              else
                count++;
            }
            break;
          }
        default:
          {
            break;
          }
        }
        return count;
      }

      /// <summary>
      /// Counts houses other than the town hall, optionally by HouseId (0 means any). With
      /// arg_BuildingState true, houses in every state count; otherwise only NORMAL ones do. Any
      /// category other than HOUSE returns 0.
      /// </summary>
      public int GetHouseCountOnMap( ItemCategory arg_Type, int arg_Id, bool arg_BuildingState )
      {
        int count = 0;

        GameObject Objects = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new [] { "Objects" } );
        GameObject Houses = ObjectFinder.Seek( Objects, new [] { "Houses" } );

        switch( arg_Type )
        {
        case ItemCategory.HOUSE:
          {
            for( int i = 0; i < Houses.transform.childCount; i++ )
            {
              House temp = Houses.transform.GetChild( i ).GetComponent<House>();

              if( temp.m_IsTownHall )
                continue;

              if( arg_Id == 0 || temp.m_Info.HouseId == arg_Id )
              {
                if( arg_BuildingState )
                  count++;
                else if( temp.m_CurrentState == HouseState.NORMAL )
                  count++;
              }
            }
            break;
          }

        default:
          {
            break;
          }
        }
        return count;
      }

			/// <summary>
			/// Tiles are found by their Tile_&lt;index&gt; name, so for an index with no such child
			/// Find returns null and the next line throws.
			/// </summary>
			public int GetTileUID(int arg_Index)
			{
        Transform tile = transform.Find( string.Format("Tile_{0}", arg_Index) );
        return tile.GetComponent<TileSet>().prop_UID;
			}
			public bool GetTileFlipped(int arg_Index)
			{
        GameObject tile = GetTileObject( arg_Index );
        return tile.GetComponent<tk2dSprite>().FlipX;
			}
			public GameObject GetTileObject(int arg_Index)
			{
        Transform tile = transform.Find( string.Format("Tile_{0}", arg_Index) );
        return tile.gameObject;
			}
			/// <summary>
			/// Stores the UID on the tile and, in edit mode, shows its MainCollider only for a
			/// non-zero UID. The sprite is reloaded from the TILE atlas unless arg_LoadAsset is
			/// false, but FlipX is set in every case, so a call with default arguments also clears
			/// an earlier flip.
			/// </summary>
			public GameObject SetTileUID(int arg_Index, int arg_UID, bool arg_Flipped = false, bool arg_LoadAsset = true)
			{
        GameObject tile = transform.Find( string.Format("Tile_{0}", arg_Index) ).gameObject;
        tile.GetComponent<TileSet>().prop_UID = arg_UID;
        if (SystemStatus.IsEditMode()) {
          ObjectFinder.Seek( tile, new [] { "MainCollider" } ).SetActive( arg_UID != 0 );
        }
        
        if(arg_LoadAsset)
          Undisposables.m_ResourcePool.SetTk2dSprite( tile.GetComponent<tk2dSprite>(), AssetResourcePool.AtlasType.TILE, arg_UID);
          
        tile.GetComponent<tk2dSprite>().FlipX = arg_Flipped;
        return tile;
			}

      /// <summary>
      /// Draws a point uniformly within a box centered on LandCollider_Map's local origin, with the
      /// same axis sizes as the BoxCollider2D set in RefreshLandCollider. It parks the
      /// RandomIndicator child at that point and returns the child's world position.
      /// </summary>
      public UnityEngine.Vector2 GetRandomPos()
      {
        float x = UnityEngine.Random.Range(-(m_AvailableFieldSizeY * .5f) , m_AvailableFieldSizeY * .5f);
        float y = UnityEngine.Random.Range(-(m_AvailableFieldSizeX * .5f) , m_AvailableFieldSizeX * .5f);

        ObjectFinder.Seek( LandCollider_Map , new [] { "RandomIndicator" } ).transform.localPosition = new Vector2( x, y);

        return ObjectFinder.Seek( LandCollider_Map , new [] { "RandomIndicator" } ).transform.position;
      }

      /// <summary>
      /// Places one object at a tile index according to its type. The town hall is an existing
      /// object that is only moved, turned and re-sorted. Houses, factories and decorations are new
      /// prefab instances parented under their group, and tiles go through SetTileUID. Other types
      /// do nothing.
      /// </summary>
      public void CreateBuilding ( VELROVIK.BuildingTypes arg_Type, int arg_TileIndex, int arg_Uid , bool arg_Flipped)
      {
        GameObject Objects = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new [] { "Objects" } );
        GameObject Houses = ObjectFinder.Seek( Objects, new [] { "Houses" } );
        GameObject Decoes = ObjectFinder.Seek( Objects, new [] { "Decoes" } );
        GameObject Factories = ObjectFinder.Seek( Objects, new [] { "Factories" } );
        switch( arg_Type )
        {
        case VELROVIK.BuildingTypes.TOWN_HALL:
          {
            GameObject go = ObjectFinder.Seek( Houses , new []{"TownHall"} );
            go.transform.position = go.GetComponent<House>().GetPosition(arg_TileIndex);

            // A town hall that is already flipped is rotated once first, and then once more if
            // arg_Flipped asks for it.
            if(go.GetComponent<House>().m_Side == Side.FLIPPED)
            {
              go.GetComponent<House>().Rotate();
            }

            if( arg_Flipped )
            {
              go.GetComponent<House>().Rotate();
            }

            go.GetComponent<House>().SortBuilding();
            break;
          }
        case VELROVIK.BuildingTypes.MANDRAKE_HOUSE:
          {
            GameObject go = (GameObject) UnityEngine.Object.Instantiate( UnityEngine.Resources.Load("Prefabs/Seed") );
            go.GetComponent<House>().Initialize( arg_Uid );
            go.transform.SetParent( Houses.transform );
            if( arg_Flipped )
            {
              go.GetComponent<House>().Rotate();
            }
            // Houses get a world position; the factories and decorations below get a local one
            // under their parent.
            go.transform.position = go.GetComponent<House>().GetPosition( arg_TileIndex );
            // Houses and factories are named by UID and decorations by tile index, which is what
            // GetDecoByMapIndex matches on.
            go.name = arg_Uid.ToString();
            break;
          }
        case VELROVIK.BuildingTypes.TILE:
          {
            SetTileUID( arg_TileIndex, arg_Uid, arg_Flipped );
            break;
          }
        case VELROVIK.BuildingTypes.FACTORY:
          {
            GameObject go = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Seed_Factory"));
            go.GetComponent<Factory>().Initialize(arg_Uid, isUpgrade:false);
            go.transform.SetParent(Factories.transform);

            if (arg_Flipped)
            {
              go.GetComponent<Factory>().Rotate();
            }
            go.transform.localPosition = go.GetComponent<Factory>().GetPosition(arg_TileIndex);

            go.name = arg_Uid.ToString();
            break;
          }
        case VELROVIK.BuildingTypes.DECO:
          {
            GameObject go = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Deco"));
            go.GetComponent<Deco>().Initialize(arg_Uid, isUpgrade:false);
            go.transform.SetParent(Decoes.transform);

            if (arg_Flipped)
            {
              go.GetComponent<Deco>().Rotate();
            }
            go.transform.localPosition = go.GetComponent<Deco>().GetPosition(arg_TileIndex);
            go.name = arg_TileIndex.ToString();
            // Load runs only after the decoration has its parent, side and position.
            go.GetComponent<Deco>().Load();
            break;
          }
        default:
          {
            break;
          }
        }
      }

      /// <summary>
      /// Checks for the file directly under Application.persistentDataPath; the name passed in is
      /// not changed.
      /// </summary>
      bool CheckExist_AssetFile(ref string asset_name)
      {
        Debug.Log("CheckExist_AssetFile : " + Application.persistentDataPath  + "/" + asset_name );
        return System.IO.File.Exists(Application.persistentDataPath  + "/" + asset_name);
      }

      /// <summary>
      /// Attaches downloaded Spine data to every active house, factory and decoration, and reloads
      /// the sprite of every active tile. Town halls, objects still growing up, missing database
      /// rows and missing local bundles are skipped. Animations start only in the SetDataAsset
      /// callbacks, which turn on the AniClip once its data is set.
      /// </summary>
      public void LoadObjectAsset()
      {
        if (!m_Init)
        {
          Init();
        }
        GameObject Viewport = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new string[0] );

        GameObject Houses = ObjectFinder.Seek( Viewport, new[]{ "Objects", "Houses" } );
        for( int i = 0; i < Houses.transform.childCount; i++ )
        {
          if(Houses.transform.GetChild(i).gameObject.activeSelf)
          {
            House house = Houses.transform.GetChild( i ).GetComponent<House>();
            if( house.m_IsTownHall )
              continue;
            if( house.m_CurrentState == HouseState.GROWING_UP )
              continue;

            // Picks the row with the highest level not above the house's own: with rows at levels
            // 1, 3 and 5, a level 4 house gets the level 3 respath.
            string cond = string.Format( "uid={0} AND lv=(select max(lv) from houseconstructing where uid = {0} and lv <= {1})", house.m_Info.HouseId, house.m_Info.Level );
            SQLiteQuery qr = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "HouseConstructing", cond, false, new string[] { "respath" } );
            if(!qr.Step())
            {
              Debug.Log("Map.LoadObjectAsset.House : qr : " + house.m_Info.HouseId + ", " + house.m_Info.Level);
              qr.Release();
              continue;
            }
            // Both names come from respath: a respath "x" gives bundle "x.unity3d" and data asset
            // "x_SkeletonData".
            string asset_name = qr.GetString("respath") + ".unity3d";
            string dataAssetName = qr.GetString("respath") + "_SkeletonData";
            // Released before the file check, so the query is freed on both the skip path and the
            // load path.
            qr.Release();
            
            if(!CheckExist_AssetFile(ref asset_name))
            {
              Debug.Log("LoadObjectAsset is not exist in local : " + asset_name);              
              continue;              
            }
            
            SkeletonAnimation SkelAnim = ObjectFinder.Seek( house.gameObject, new[]{"AniClip"} ).GetComponent<SkeletonAnimation>();

            Undisposables.m_ResourcePool.SetDataAsset( SkelAnim, asset_name, dataAssetName, delegate()
            {
              SkelAnim.loop = true;
              SkelAnim.AnimationName = "animation";
              SkelAnim.gameObject.SetActive( true );
            } );
          }
        }

        GameObject factories = ObjectFinder.Seek(Viewport,new[]{"Objects","Factories"});

        // Every factory reads from one shared bundle, and unlike houses and decorations, no local
        // file check is made for it.
        string facAssetFile = "factories.unity3d";        

        for (int i = 0; i < factories.transform.childCount; i++)
        {
          if(factories.transform.GetChild(i).gameObject.activeSelf)
          {
            Factory factory = factories.transform.GetChild(i).GetComponent<Factory>();

            if (factory.m_CurrentState == HouseState.GROWING_UP)
            {
              continue;
            }

            SkeletonAnimation SkelAnim = ObjectFinder.Seek(factory.gameObject, new[] { "AniClip" }).GetComponent<SkeletonAnimation>();
            string dataAssetName = string.Format( "fac_{0}_SkeletonData", factory.m_Info.m_UID);

            Undisposables.m_ResourcePool.SetDataAsset( SkelAnim, facAssetFile, dataAssetName, delegate()
            {
              SkelAnim.loop = true;
              SkelAnim.AnimationName = "normal";
              SkelAnim.gameObject.SetActive( true );
            } );            
          }
        }

        GameObject decoes = ObjectFinder.Seek(Viewport, new[] { "Objects", "Decoes" });

        for (int i = 0; i < decoes.transform.childCount; i++)
        {
          if(decoes.transform.GetChild(i).gameObject.activeSelf)
          {
            Deco deco = decoes.transform.GetChild(i).GetComponent<Deco>();
            SQLiteQuery qr = dbwrapper_DecoSet.GetSingleRecord( deco.prop_UID, new [] { "ani" } );
            
            if(!qr.Step())
            {
              Debug.Log("Map.LoadObjectAsset.House : qr : " + deco.prop_UID + ", " + "ani" );
              qr.Release();
              continue;
            }           

            // The ani field holds two numbers joined by an underscore: "3_7" loads deco_3.unity3d
            // with data asset 3_obj_7_SkeletonData. A value without an underscore, or with
            // non-numeric parts, throws here.
            int set = int.Parse(qr.GetString("ani").Split('_')[0]);
            int obj = int.Parse(qr.GetString("ani").Split('_')[1]);
            qr.Release();

            string decoFileName = string.Format("deco_{0}.unity3d", set);            
            if(!CheckExist_AssetFile(ref decoFileName))
            {
              Debug.Log("LoadObjectAsset is not exist in local : " + decoFileName);
              continue;              
            }

            SkeletonAnimation SkelAnim = ObjectFinder.Seek(deco.gameObject, new[] { "AniClip" }).GetComponent<SkeletonAnimation>();
            string dataAssetName = string.Format("{0}_obj_{1}_SkeletonData", set, obj);

            Undisposables.m_ResourcePool.SetDataAsset( SkelAnim, decoFileName, dataAssetName, delegate()
            {
              SkelAnim.loop = true;
              SkelAnim.AnimationName = "animation";
              SkelAnim.gameObject.SetActive( true );
            } );
          }
         
        }

        // Unlike the counting methods, this loop skips hidden tiles instead of stopping at the
        // first one, and tiles with UID 0 also get their sprite set.
        GameObject tiles = ObjectFinder.Seek( Viewport, new[] { "Map" } );
        for (int i = 0; i < tiles.transform.childCount; i++)
        {
          if(tiles.transform.GetChild(i).gameObject.activeSelf)
          {
            TileSet tile = tiles.transform.GetChild(i).GetComponent<TileSet>();
            tk2dSprite sprite = tiles.transform.GetChild(i).GetComponent<tk2dSprite>();
            int uid = tile.prop_UID;
            Undisposables.m_ResourcePool.SetTk2dSprite( sprite, AssetResourcePool.AtlasType.TILE, uid);
          }
        }
      }

			/// <summary>
			/// Updates the first active house whose HouseId matches. Remaining times from the
			/// incoming data are turned into absolute times based on DateTime.Now before House.Load
			/// runs.
			/// </summary>
			public void SetHouseInfo(VELROVIK.ShareDataFormat.UserHouseOnMap arg_Info)
			{				
				GameObject Houses = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new[]{"Objects", "Houses" } );				
        
				for (int i = 0; i < Houses.transform.childCount; i++)
				{
          if(Houses.transform.GetChild(i).gameObject.activeSelf)
          {
            House house = Houses.transform.GetChild(i).GetComponent<House>();

            if( house.m_Info.HouseId != arg_Info.HouseId )
              continue;

            HouseInfo info = new HouseInfo();
            info.HouseId = arg_Info.HouseId;
            info.Level = arg_Info.Level;
            info.m_Desirability = arg_Info.Exp;
            info.m_MapStorageSlotKey = arg_Info.MapStorageSlotKey;
            info.m_QuestReadyTime = DateTime.Now.Add(arg_Info.NextQuestAcquireLeftTime);

            house.m_BuildCompleteTime = System.DateTime.Now.Add( arg_Info.BuildCompleteLeftTime );
            // An empty condition list marks the requirements to be fetched again.
            house.m_RequirementMustRefresh = (arg_Info.QuestConditions.Count == 0);
            house.m_QuestRequirements = arg_Info.QuestConditions;
            house.SetTag( arg_Info.QuestConditionTag );
            house.Load(info , arg_Info.IsBuildState);
            break;
          }
				}
			}

			/// <summary>
			/// Loads every factory with the matching UID, not only the first one and not only
			/// active ones. Waiting items are queued with the shortest remaining time first. None
			/// are queued while the friend-invite flag on MakeCity_Friend is set, and
			/// ProduceComplete is called in either case.
			/// </summary>
			public void SetFactoryInfo(VELROVIK.ShareDataFormat.UserFactoryOnMap arg_Info)
			{
				GameObject Factories = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new[]{"Objects", "Factories" } );
        bool friend = ObjectFinder.Seek( GameObject.Find( "Undisposables" ), new[]{"MakeCity_Friend" } ).GetComponent<MakeCity_Friend>().m_FriendInvite;
        
				for (int i = 0; i < Factories.transform.childCount; i++)
				{
					Factory factory = Factories.transform.GetChild(i).GetComponent<Factory>();

					if (factory.m_Info.m_UID == arg_Info.FactoryId)
					{
						FactoryInfo info = new FactoryInfo();
						info.m_UID = arg_Info.FactoryId;
						info.m_MapStorageSlotKey = arg_Info.MapStorageSlotKey;
						info.m_QueueSize = arg_Info.UnlockWaitingQueueCount;
            factory.m_BuildCompleteTime = System.DateTime.Now.Add( arg_Info.BuildCompleteLeftTime );
						factory.Load(info , arg_Info.IsBuildState);
            
            var tempList = arg_Info.MakeItemQueue;            
            // Orders the items by CompleteLeftTime, ascending.
            tempList.Sort(delegate(VELROVIK.ShareDataFormat.UserFactoryMakeItem a, VELROVIK.ShareDataFormat.UserFactoryMakeItem b)
            {
              if (a.CompleteLeftTime < b.CompleteLeftTime) return -1;
              else return 1;
            });

            for (int j = 0; j < tempList.Count; j++)
            {
              if(!friend)
                factory.AddProducingQueueItem(tempList[j]);
            }
            
            factory.ProduceComplete();
					}
				}
			}

      /// <summary>
      /// Runs CheckEcoPoint(false) on each child House that is not the town hall, then has
      /// TownHallManager re-check its upgrade condition. Children without a House component are
      /// skipped.
      /// </summary>
      public void CheckHousesEcoPoint(bool arg_Initialize = false )
      {
        Transform Houses = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new[] { "Objects", "Houses" } ).transform;
        bool bSatisfied = false;
        for (int i = 0; i < Houses.childCount; i++)
        {
          var h = Houses.GetChild(i).GetComponent<House>();
          if (h != null && !h.m_IsTownHall)
          {
            if (h.CheckEcoPoint(false))
              bSatisfied = true;
          }
        }
        TownHallManager.CheckUpgradeCondition();
      }


			/// <summary>
			/// Returns -1 for a position not in the active list, which the walkability checks use
			/// to skip neighbours off the map.
			/// </summary>
			public int GetTileIndexByPosition(Vector2 arg_Pos)
			{
				return m_TilesPosList.IndexOf(arg_Pos);
			}

			public Vector2 GetTilePositionByIndex(int arg_Index)
			{
        return m_TilesPosList[ arg_Index ];
			}

      /// <summary>
      /// Decorations are named by tile index in CreateBuilding. If several share a name, the last
      /// one wins, and null comes back when none matches.
      /// </summary>
      public Deco GetDecoByMapIndex(int arg_Index)
      {
        Transform Decoes = ObjectFinder.Seek( GameObject.Find( "Viewport" ), new[] { "Objects", "Decoes" } ).transform;
        Deco result = null;
        for (int i = 0; i < Decoes.childCount; i++)
        {
          if (Decoes.GetChild(i).gameObject.name.Equals(arg_Index.ToString()))
          {
            result = Decoes.GetChild(i).gameObject.GetComponent<Deco>();
          }
        }

        return result;
      }

      /// <summary>
      /// Walks the tiles in index order and stops at the first hidden one, relying on Active
      /// keeping the active tiles as a prefix.
      /// </summary>
      public void CheckTileWalkableAll()
      {
        for (int i = 0; i < transform.childCount; i++)
        {
          if(transform.GetChild(i).gameObject.activeSelf)
          {
            CheckTileWalkableLoad( transform.GetChild(i).gameObject, transform.GetChild(i).gameObject.GetComponent<TileSet>().prop_UID );
          }
          else
            break;

        }
      }
      public void editor_Generate()
      {
      }

      /// <summary>
      /// Lays out tiles ring by ring: ring r holds 2r+1 tiles centered on index e = r(r+1), so the
      /// first n*n indices fill an n×n diamond. The offset d = e - i runs from r to -r across a
      /// ring, giving x = 38d and y = 19(|d| - 2r). Traced: index 0 → (0, 0), 1 → (38, -19), 2 →
      /// (0, -38), 3 → (-38, -19), 4 → (76, -38).
      /// </summary>
      void MakeTilesPosList(int arg_Size)
      {
        m_TilesPosList.Clear();

        for (int i = 0; i < arg_Size; i++)
        {

          int e = 0;
          int r = 0;

          // Grows r until index i lies within r of the ring's center e; e rises by 2r each step,
          // giving 0, 2, 6, 12.
          while (Mathf.Abs(e - i) > r)
          {
            r++;
            e += r * 2;
          }

          Vector2 temp = new Vector2( m_TileWidth * ( e - i ), r * m_TileHeight * -2 + m_TileHeight * Mathf.Abs( e - i ) );
          m_TilesPosList.Add( temp );
        }
      }
      /// <summary>
      /// Creates tiles for indices from arg_Before up to but not including arg_After. Each child is
      /// appended, so child order matches index, which CheckTileWalkableInstall relies on.
      /// Positions come from m_TilesPosList, which must therefore cover arg_After - 1.
      /// </summary>
      void CreateTile( int arg_Before , int arg_After )
      {
        for( int i = arg_Before; i < arg_After; i++ )
        {
          GameObject obj = GameObject.Instantiate<GameObject>( Resources.Load<GameObject>( "Prefabs/TileSet_1" ) );
          obj.name = string.Format( "Tile_{0}" , i);
          obj.transform.parent = transform;
          obj.transform.localPosition = GetTilePositionByIndex( i );
        }
      }

      /// <summary>
      /// Sizes the land collider from the map size. For Width 10 and Height 8, X = 53.74012 × 8 +
      /// 10 = 439.92 and Y = 53.74012 × 6 + 10 = 332.44. The box gets size (332.44, 439.92) and is
      /// moved 19 × Width (190) down. For a non-square map it is also moved 27 to the right in its
      /// own space.
      /// </summary>
      void RefreshLandCollider()
      {
        Debug.Log("##RefreshLandCollider " + MapManager.prop_Size.Width + " // " + MapManager.prop_Size.Height );
        m_AvailableFieldSizeX = 53.74012f * (MapManager.prop_Size.Width - 2) + 10;
        m_AvailableFieldSizeY = 53.74012f * (MapManager.prop_Size.Height - 2) + 10;

        LandCollider_Map.GetComponent<BoxCollider2D>().size = new Vector2(m_AvailableFieldSizeY, m_AvailableFieldSizeX);
        LandCollider_Map.transform.localPosition = Vector2.down * 19 * MapManager.prop_Size.Width;
        if( MapManager.prop_Size.Width != MapManager.prop_Size.Height )
        {
          LandCollider_Map.transform.Translate(Vector3.right*27 , Space.Self);
        }
      }

      /// <summary>
      /// Sets the tile's own path colliders from the walkable column and returns whether the tile
      /// is walkable. The tile's own value must be "Y" (in any case) to count as walkable, while a
      /// neighbour blocks only when its value is "N". The index comes from the name, so "Tile_12"
      /// gives 12.
      /// </summary>
      bool CheckTileWalkableLoad(GameObject arg_Tile, int arg_UID)
      {
        bool result;
        int tileIndex = int.Parse(arg_Tile.name.Split('_')[1]);

        SQLiteQuery qr = dbwrapper_TileSet.GetInfo(arg_UID, new string[] { "ani", "walkable" });
        qr.Step();
        if (qr.GetString("walkable").ToUpper().Equals("Y"))
        {
          ObjectFinder.Seek( arg_Tile, new[] { "PathCollider" } ).SetActive( false );
          ObjectFinder.Seek( arg_Tile, new[] { "PathCollider_x" }).SetActive(false);
          ObjectFinder.Seek( arg_Tile, new[] { "PathCollider_y" } ).SetActive( false );

          result = true;
        }
        else  // check around tiles are walkable? only checkable when loaded current tile.
        {
          ObjectFinder.Seek( arg_Tile, new[] { "PathCollider" } ).SetActive( true );
          result = false;

          // These are the up-right and up-left neighbours. For tile 2 at (0, -38), they are tile 1
          // at (38, -19), which drives PathCollider_x, and tile 3 at (-38, -19), which drives
          // PathCollider_y.
          Vector2[] checkDirections = new Vector2[] { new Vector2(38, 19), new Vector2(-38, 19)};
          for(int i = 0; i < checkDirections.Length; i++)
          {
            string colName = (i == 0) ? "PathCollider_x" : "PathCollider_y";

            Vector2 checkPos = GetTilePositionByIndex(tileIndex) + checkDirections[i];
            int checkIdx = GetTileIndexByPosition(checkPos);
            if(checkIdx == -1)
              continue;

            int checkUID = GetTileUID(checkIdx);
            SQLiteQuery qr2 = dbwrapper_TileSet.GetInfo(checkUID, new string[] { "ani", "walkable" });
            qr2.Step();
            if (qr2.GetString("walkable").ToUpper().Equals("N"))
            {
              ObjectFinder.Seek( arg_Tile, new[] { colName } ).SetActive( true );
            }
            else
            {
              ObjectFinder.Seek( arg_Tile, new[] { colName } ).SetActive( false );
            }
            qr2.Release();
          }
        }
        qr.Release();


        return result;
      }

      /// <summary>
      /// After reloading this tile, updates the facing colliders of its two lower neighbours. The
      /// down-left one sets its PathCollider_x and the down-right one its PathCollider_y, matching
      /// the directions CheckTileWalkableLoad uses from their side. A neighbour's collider is
      /// turned on when this tile is walkable or the neighbour's own value is "N".
      /// </summary>
      void CheckTileWalkableInstall(GameObject arg_Tile, int arg_UID)
      {
        bool result = CheckTileWalkableLoad(arg_Tile, arg_UID);
        int tileIndex = int.Parse(arg_Tile.name.Split('_')[1]);

        Vector2[] checkDirections = new Vector2[] { new Vector2(-38, -19), new Vector2(38, -19)};
        for(int i = 0; i < checkDirections.Length; i++)
        {
          string colName = (i == 0) ? "PathCollider_x" : "PathCollider_y";

          Vector2 checkPos = GetTilePositionByIndex(tileIndex) + checkDirections[i];
          int checkIdx = GetTileIndexByPosition(checkPos);
          if(checkIdx == -1)
            continue;

          int checkUID = GetTileUID(checkIdx);
          SQLiteQuery qr = dbwrapper_TileSet.GetInfo(checkUID, new string[] { "ani", "walkable" });
          qr.Step();

          // Takes the neighbour by child position, which matches its index because CreateTile
          // appends the tiles in order.
          GameObject checkTile = transform.GetChild(checkIdx).gameObject;

          if (result || qr.GetString("walkable").ToUpper().Equals("N"))
          {
            ObjectFinder.Seek( checkTile, new[] { colName } ).SetActive( true );
          }
          else
          {
            ObjectFinder.Seek( checkTile, new[] { colName } ).SetActive( false );
          }
          qr.Release();
        }
      }
		}
