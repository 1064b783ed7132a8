using System;
using UnityEngine;

/// <summary>
/// Put by AssetResourcePool on an object that shows a pooled asset:
/// Next (the registration with the pool) runs when the object starts, and the pool lets go of the object when it is destroyed.
/// </summary>
public class AssetDestroySender : MonoBehaviour
{
	public Action Next;

	void Start()
	{
		if (Next != null)
			Next();
	}

	void OnDestroy()
	{
		Destroy();
	}

	// lets go of the pooled assets of this object now
	public void Destroy()
	{
		if (Undisposables.m_ResourcePool == null)
			return;
		foreach (MonoBehaviour target in GetComponents<MonoBehaviour>())
		{
			if (target != this)
				Undisposables.m_ResourcePool.AssetDestroy(target);
		}
	}
}
