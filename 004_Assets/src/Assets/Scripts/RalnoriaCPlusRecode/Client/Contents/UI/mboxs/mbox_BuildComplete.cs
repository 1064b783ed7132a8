/*
 * Fills a build-complete box with the factory name, a Spine animation, the product sprite and the
 * product's name. It then registers Close with the escape-key closer and calls cam_Main's
 * ActiveObject(false). Close undoes both steps and destroys the box, so the two calls must stay
 * paired.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class mbox_BuildComplete : View
{
	public void SetBuildComplete(string factoryname, SkeletonDataAsset spine, int productId)
	{
		ObjectFinder.Seek(gameObject, "view_buildcomplete", "[group_title]", "lbl_desc").GetComponent<UILabel>().text = factoryname;
		SkeletonAnimation spineanim = ObjectFinder.Seek(gameObject, "view_buildcomplete", "item").GetComponent<SkeletonAnimation>();
		spineanim.skeletonDataAsset = spine;
		// Initialize(true) rebuilds the skeleton so that the newly assigned data asset takes
		// effect.
		spineanim.Initialize(true);
		UISprite sp = ObjectFinder.Seek(gameObject, "view_buildcomplete", "[group_info]", "[product]", "img_product").GetComponent<UISprite>();
		Undisposables.m_ResourcePool.SetSprite(sp, AssetResourcePool.AtlasType.RESOURCE, productId, false);
		UILabel lbl = ObjectFinder.Seek(gameObject, "view_buildcomplete", "[group_info]", "[product]", "lbl_value").GetComponent<UILabel>();
		lbl.text = DBWrapper.GetResourceName(productId);
		ESCWindowCloser.Register(gameObject, Close, false);
		GameObject.Find("cam_Main").GetComponent<cam_Main>().ActiveObject(false);
	}
	
	public void Close()
	{
		ESCWindowCloser.Remove(Close);
		GameObject.Find("cam_Main").GetComponent<cam_Main>().ActiveObject(true);
		GameObject.Destroy(gameObject);
	}
}
