// Stand-in for 2D Toolkit (tk2d): tk2dSprite keeps the collection it is given; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] bool flipX;
	public Color color = Color.white;

	public tk2dSpriteCollectionData Collection => collection;
	public bool FlipX { get => flipX; set => flipX = value; }

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string newSpriteName)
	{
		collection = newCollection;
		return true;
	}
}
