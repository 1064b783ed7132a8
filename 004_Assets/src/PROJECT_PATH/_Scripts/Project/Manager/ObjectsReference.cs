using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene object "ObjectsReference": the character Spine renderers AssetResourcePool gives the mandrake skeleton to.
/// </summary>
public class ObjectsReference : MonoBehaviour
{
	public List<Spine.Unity.SkeletonAnimation> m_list_CharacterSpines = new List<Spine.Unity.SkeletonAnimation>();
}
