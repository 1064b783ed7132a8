/*
 * On Start, asks the resource pool in Undisposables to load a character into this object's
 * SkeletonAnimation, but only when that component has no skeleton data asset yet.
 */
using UnityEngine;
using Spine.Unity;

public class CharacterLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Load ();
	}

	public void Load ()
	{
		SkeletonAnimation T_SkeletonAnimation = GetComponent<SkeletonAnimation>();
		
		if (T_SkeletonAnimation.SkeletonDataAsset == null)
		{
			Undisposables.m_ResourcePool.LoadCharacter (GetComponent<SkeletonAnimation>());
		}
	}
}
