/*
 * Plays pooled visual effects either in the world or over the UI, and flies collected items toward
 * HUD icons. Initialize must run first: it finds the effect parents under "Viewport", caches the
 * HUD icon positions, then loads the "vfx.unity3d" bundle once and creates one inactive copy for
 * each VfxList row. The play methods reuse an inactive child whose name matches the effect type.
 * If none is free, LoadAndPlay builds a new instance from the same database row, so the pool grows
 * with demand. The stop methods deactivate matching children, which frees them for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class VFXManager
{
	/// <summary>
	/// Null until the first bundle callback; once set, later loads skip the bundle request.
	/// </summary>
	private static AssetBundle m_Asset;
	private static bool m_Busy = false;
	private static AssetResourcePool m_ResourcePool = null;
	/// <summary>
	/// Parent for effects whose database position is "local"; vui_VFXParent holds all other
	/// effects.
	/// </summary>
	private static GameObject m_VFXParent;
	private static GameObject vui_VFXParent;
	private static GameObject vui_VFX;
	/// <summary>
	/// Read once in Initialize and not refreshed afterwards.
	/// </summary>
	private static Vector2 BagIconPosition;
	private static Vector2 CoinIconPosition;
	private static Vector2 CashIconPosition;
	private static Vector2 ExpIconPosition;

	/// <summary>
	/// Sets the parents, the pool and the icon positions that every other method reads, then fills
	/// the pool.
	/// </summary>
	public static void Initialize ()
	{
		m_list_WorkingObj.Clear ();

		GameObject T_Viewport = GameObject.Find("Viewport");
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_VFXParent = ObjectFinder.Seek (T_Viewport, "Objects", "VFXs");
		vui_VFXParent = ObjectFinder.Seek (T_Viewport, "UIFX");
		vui_VFX = ObjectFinder.Seek (vui_VFXParent, "VFX");

		GameObject T_UI = ObjectFinder.Seek (GameObject.Find ("UI"), "rootview_UserInfo");
		BagIconPosition = ObjectFinder.Seek (T_UI, "[group_inven]", "img_icon").transform.position;
		CoinIconPosition = ObjectFinder.Seek (T_UI, "[group_coin]", "img_icon").transform.position;
		CashIconPosition = ObjectFinder.Seek (T_UI, "[group_star]", "img_icon").transform.position;
		ExpIconPosition = ObjectFinder.Seek (T_UI, "[group_user_info]", "[pb_exp]").transform.position;

		LoadAsset ();
	}

	/// <summary>
	/// Takes the first inactive child whose name equals the lowercased enum name, since an active
	/// copy counts as busy; with none free, one new instance is created.
	/// </summary>
	public static void PlayFXWorld (VFXType arg_Type, Vector2 arg_Position)
	{
		bool T_IsSuccess = false;
		
		for (int i=0;i<m_VFXParent.transform.childCount;i++)
		{
			if (m_VFXParent.transform.GetChild(i).gameObject.name.Equals(arg_Type.ToString().ToLower()) &&
			    !m_VFXParent.transform.GetChild(i).gameObject.activeSelf)
			{
				// Assigning a Vector2 sets z to 0.
				m_VFXParent.transform.GetChild(i).position = arg_Position;
				m_VFXParent.transform.GetChild(i).GetComponent<VFX>().Play();
				T_IsSuccess = true;
				break;
			}
		}

		if (!T_IsSuccess)
		{
			LoadAndPlay(arg_Type, arg_Position);
		}
	}

	public static void PlayFXUI (VFXType arg_Type, Vector2 arg_Position, string layer = "none")
	{
		bool T_IsSuccess = false;
		
		foreach (Transform T_T in vui_VFXParent.transform)
		{
			if (T_T.gameObject.name.Equals(arg_Type.ToString().ToLower()) &&
			    !T_T.gameObject.activeSelf)
			{
				T_T.position = arg_Position;
				// A reused copy gets the requested layer, or "Char" by default; an instance made
				// by the fallback keeps the layer picked from its database row.
				if (layer != "none")
					ChangeLayersRecursively(T_T, layer);
				else
					ChangeLayersRecursively(T_T, "Char");

				T_T.GetComponent<VFX>().Play();
				T_IsSuccess = true;
				break;
			}
		}

		if (!T_IsSuccess)
		{
			LoadAndPlay(arg_Type, arg_Position);
		}
	}

	/// <summary>
	/// Deactivates every active child of that type, not just one, which returns them all to the
	/// free pool.
	/// </summary>
	public static void StopFX (VFXType arg_Type)
	{
		foreach (Transform T_T in m_VFXParent.transform)
		{
			if (T_T.gameObject.name.Equals(arg_Type.ToString().ToLower()) &&
				T_T.gameObject.activeSelf)
			{
				T_T.gameObject.SetActive(false);
			}
		}
	}

	public static void StopFXUI (VFXType arg_Type)
	{
		foreach (Transform T_T in vui_VFXParent.transform)
		{
			if (T_T.gameObject.name.Equals(arg_Type.ToString().ToLower()) &&
			    T_T.gameObject.activeSelf)
			{
				T_T.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Spawns a new prefab on each call, shows the sprite for arg_Uid from the resource atlas, and
	/// animates from arg_StartPos toward the bag icon.
	/// </summary>
	public static void PlayCollectResource (int arg_Uid, Vector2 arg_StartPos)
	{
		GameObject T_Object = (GameObject)Object.Instantiate (Resources.Load("Prefabs/ProductAnimation"));
		ProductAnimation T_ProductAnimation = ObjectFinder.Seek (T_Object, "Ani").GetComponent<ProductAnimation> ();
		UISprite T_Sprite = ObjectFinder.Seek (T_Object, "Ani", "ProductImage").GetComponent<UISprite> ();
		m_ResourcePool.SetSprite (T_Sprite, AssetResourcePool.AtlasType.RESOURCE, arg_Uid, false);
		T_ProductAnimation.Animate (arg_StartPos, BagIconPosition, true);
	}

	public static void PlayCollectExp (Vector2 arg_StartPos)
	{
		GameObject T_Object = (GameObject)Object.Instantiate (Resources.Load("Prefabs/ProductAnimation2"));
		ProductAnimation T_ProductAnimation = ObjectFinder.Seek (T_Object, "Ani").GetComponent<ProductAnimation> ();
		T_ProductAnimation.Animate (arg_StartPos, ExpIconPosition, false);
	}

	public static void PlayCollectCoin (Vector2 arg_StartPos)
	{
		GameObject T_Object = (GameObject)Object.Instantiate (Resources.Load("Prefabs/ProductAnimation"));
		ProductAnimation T_ProductAnimation = ObjectFinder.Seek (T_Object, "Ani").GetComponent<ProductAnimation> ();
		UISprite T_Sprite = ObjectFinder.Seek (T_Object, "Ani", "ProductImage").GetComponent<UISprite> ();
		// Uses currency entry 1 here; PlayCollectCash uses entry 2.
		m_ResourcePool.SetSprite (T_Sprite, AssetResourcePool.AtlasType.CURRENCY, 1, false);
		T_ProductAnimation.Animate (arg_StartPos, CoinIconPosition, false);
	}

	public static void PlayCollectCash (Vector2 arg_StartPos)
	{
		GameObject T_Object = (GameObject)Object.Instantiate (Resources.Load("Prefabs/ProductAnimation"));
		ProductAnimation T_ProductAnimation = ObjectFinder.Seek (T_Object, "Ani").GetComponent<ProductAnimation> ();
		UISprite T_Sprite = ObjectFinder.Seek (T_Object, "Ani", "ProductImage").GetComponent<UISprite> ();
		m_ResourcePool.SetSprite (T_Sprite, AssetResourcePool.AtlasType.CURRENCY, 2, false);
		T_ProductAnimation.Animate (arg_StartPos, CashIconPosition, false);
	}

	private static List<GameObject> m_list_WorkingObj = new List<GameObject> ();

	private static void LoadAsset ()
	{
		// With the bundle cached the pool fills at once; otherwise it fills in the callback, and
		// effects played before then go through LoadAndPlay.
		if (m_Asset != null)
		{
			InstantiateObj ();
		}
		else
		{
			ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle("vfx.unity3d",
		                                                                                                (AssetBundle arg_AssetBundle, object arg_Param) => {
				Debug.Log ("VFX");
				m_Asset = arg_AssetBundle;
				InstantiateObj();
			}, null);
		}
	}

	private static void InstantiateObj ()
	{
		// The empty filter selects every VfxList row, giving one pooled copy per row.
		SQLiteQuery T_Query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "VfxList", string.Empty,
		                                                     false, "filename", "type", "position", "time");

		while (T_Query.Step())
		{
			string T_FileName = T_Query.GetString("filename");

			GameObject T_Prefab = (GameObject)m_Asset.LoadAsset(T_FileName);
			// "local" rows go under the world parent on layer "Movable"; any other value goes
			// under the UI parent on layer "Char".
			Transform T_Parent = T_Query.GetString("position").Equals("local") ? m_VFXParent.transform : vui_VFXParent.transform;

			GameObject T_Object = (GameObject)Object.Instantiate(T_Prefab);
			ChangeLayersRecursively(T_Object.transform, T_Query.GetString("position").Equals("local") ? "Movable" : "Char");

			T_Object.AddComponent(typeof(VFX));
			// Invariant culture makes a value such as "0.5" parse the same whatever the device
			// locale is.
			T_Object.GetComponent<VFX>().m_Time = float.Parse(T_Query.GetString("time"), System.Globalization.CultureInfo.InvariantCulture);
			T_Object.GetComponent<VFX>().Initialize();

            // The name is the lookup key for the play and stop methods, so the type value must
            // equal the lowercased enum name for reuse to find it.
            T_Object.name = T_Query.GetString("type");
			T_Object.transform.parent = T_Parent;

			// An inactive copy counts as free to the play methods.
			T_Object.SetActive(false);
		}

		T_Query.Release ();
	}

	/// <summary>
	/// Uses the same bundle check as LoadAsset, but creates and plays a single new instance instead
	/// of filling the pool.
	/// </summary>
	private static void LoadAndPlay (VFXType arg_Type, Vector2 arg_Position)
	{
		if (m_Asset != null)
		{
			Play (arg_Type, arg_Position);
		}
		else
		{
			ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle("vfx.unity3d",
		                                                                                                (AssetBundle arg_AssetBundle, object arg_Param) => {
				Debug.Log ("VFX");
                m_Asset = arg_AssetBundle;
				Play (arg_Type, arg_Position);
			}, null);
		}
	}

	private static void Play (VFXType arg_Type, Vector2 arg_Position)
	{
		SQLiteQuery T_Query = LocalDBManager.GetQueryResult (QueryBuilder.Style.SELECT, "VfxList",
		                                                     string.Format ("type='{0}'", arg_Type.ToString ().ToLower ()),
		                                                     false, "filename", "type", "position", "time");

		// Only the first row with this type is used.
		T_Query.Step();
		
		string T_FileName = T_Query.GetString("filename");
		
		GameObject T_Prefab = (GameObject)m_Asset.LoadAsset(T_FileName);
		Transform T_Parent = T_Query.GetString("position").Equals("local") ? m_VFXParent.transform : vui_VFXParent.transform;

		GameObject T_Object = (GameObject)Object.Instantiate(T_Prefab);
		ChangeLayersRecursively(T_Object.transform, T_Query.GetString("position").Equals("local") ? "Movable" : "Char");

		T_Object.AddComponent(typeof(VFX));
		T_Object.GetComponent<VFX>().m_Time = float.Parse(T_Query.GetString("time"), System.Globalization.CultureInfo.InvariantCulture);
		T_Object.GetComponent<VFX>().Initialize();

		T_Object.name = T_Query.GetString("type");
		T_Object.transform.parent = T_Parent;
		// Set after parenting, so this is a world position.
		T_Object.transform.position = arg_Position;
		T_Object.GetComponent<VFX>().Play();

		T_Query.Release ();
	}

	/// <summary>
	/// Depth first: sets the layer on this node, then on every descendant.
	/// </summary>
	private static void ChangeLayersRecursively(Transform arg_T, string arg_LayerName)
	{
		arg_T.gameObject.layer = LayerMask.NameToLayer (arg_LayerName);
		foreach (Transform T_T in arg_T)
		{
			ChangeLayersRecursively(T_T, arg_LayerName);
		}
	}
}
