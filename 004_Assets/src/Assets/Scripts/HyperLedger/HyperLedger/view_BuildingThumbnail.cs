/*
 * Loads the named bundle through AssetBundleManager; in the callback it puts the named texture on
 * the child tex_Building UITexture, unloads the bundle and shows the texture.
 */
using UnityEngine;
using System;

// View 빌딩 : 빌딩 썸네일을 출력한다.
public class view_BuildingThumbnail : MonoBehaviour
{
	public void SetTexture(string arg_AssetName, string arg_TextureName)
	{
		ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle(arg_AssetName, delegate(AssetBundle arg_AssetBundle, System.Object arg_Param){
			UITexture _Texture = ObjectFinder.Seek(this.gameObject, "tex_Building").GetComponent<UITexture>();
			_Texture.mainTexture = (Texture) arg_AssetBundle.LoadAsset(arg_TextureName);
			// Unload(false) releases the bundle but keeps the already loaded texture alive.
			arg_AssetBundle.Unload(false);
			_Texture.gameObject.SetActive(true);
		});
	}
};
