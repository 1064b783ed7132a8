// Stand-in for Spine's BoundingBoxFollower (spine-unity 3.x): with no skeleton to read, the follower holds one bounding box, named after
// its slot (or its GameObject), and the PolygonCollider2D on its GameObject (added if missing) as that box's collider.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class BoundingBoxAttachment
	{
		public BoundingBoxAttachment(string name) { Name = name; }

		public string Name { get; }
	}
}

namespace Spine.Unity
{
	public class BoundingBoxFollower : MonoBehaviour
	{
		public string slotName;

		public readonly Dictionary<BoundingBoxAttachment, PolygonCollider2D> colliderTable = new Dictionary<BoundingBoxAttachment, PolygonCollider2D>();
		public readonly Dictionary<BoundingBoxAttachment, string> attachmentNameTable = new Dictionary<BoundingBoxAttachment, string>();

		BoundingBoxAttachment m_Current;

		public BoundingBoxAttachment CurrentAttachment { get { Initialize(); return m_Current; } }

		void Awake() => Initialize();

		void Initialize()
		{
			if (m_Current != null)
				return;
			string name = string.IsNullOrEmpty(slotName) ? gameObject.name : slotName;
			m_Current = new BoundingBoxAttachment(name);
			PolygonCollider2D collider = GetComponent<PolygonCollider2D>() ?? gameObject.AddComponent<PolygonCollider2D>();
			colliderTable.Add(m_Current, collider);
			attachmentNameTable.Add(m_Current, name);
		}
	}
}
