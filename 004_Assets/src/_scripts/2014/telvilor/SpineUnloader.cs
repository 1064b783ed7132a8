/*
 * When the object is disabled, unloads the main texture of the first material of its Spine
 * skeleton's first atlas asset.
 */
using UnityEngine;

using Spine;
using Spine.Unity;


public class SpineUnloader : MonoBehaviour
{
    void OnDisable()
    {
        SkeletonAnimation sa = this.GetComponent<SkeletonAnimation>();
        if( sa.SkeletonDataAsset != null)
        {
            Resources.UnloadAsset( sa.SkeletonDataAsset.atlasAssets[0].materials[0].mainTexture);      
        }
    }
}
