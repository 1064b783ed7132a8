// Stand-in for NGUI (Tasharen's UI kit): the widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel) hold their state and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set => mColor.a = value; }
	public Pivot pivot { get => mPivot; set => mPivot = value; }
	public virtual int width { get => mWidth; set => mWidth = Math.Max(2, value); }
	public virtual int height { get => mHeight; set => mHeight = Math.Max(2, value); }
	public int depth { get => mDepth; set => mDepth = value; }
	/// <summary>
	/// Gives null for every widget but UITexture, so a UISprite does not return its atlas texture
	/// as it does in NGUI.
	/// </summary>
	public virtual Texture mainTexture { get => null; set { } }

	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	[SerializeField] string mText = string.Empty;
	[SerializeField] Effect mEffectStyle;
	[SerializeField] NGUIText.Alignment mAlignment;

	public string text { get => mText; set => mText = value ?? string.Empty; }
	public Effect effectStyle { get => mEffectStyle; set => mEffectStyle = value; }
	public NGUIText.Alignment alignment { get => mAlignment; set => mAlignment = value; }
}

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList { get => mSprites; set => mSprites = value ?? new List<UISpriteData>(); }
}

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
	public string spriteName { get => mSpriteName; set => mSpriteName = value; }

	// The project's own addition to NGUI: draws the sprite in gray (nothing is drawn here).
	public void GrayScale(bool arg_Gray) { }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture { get => mTexture; set => mTexture = value; }

	public override void MakePixelPerfect()
	{
		if (mTexture != null && mTexture.width > 0 && mTexture.height > 0)
		{
			width = mTexture.width;
			height = mTexture.height;
		}
	}
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] int mSortingOrder;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
	public int depth { get => mDepth; set => mDepth = value; }
	public int sortingOrder { get => mSortingOrder; set => mSortingOrder = value; }
	public Vector4 baseClipRegion { get => mClipRange; set => mClipRange = value; }
	public Vector2 clipOffset { get => mClipOffset; set => mClipOffset = value; }

	public void Refresh() { }
}

public class UIDrawCall : MonoBehaviour
{
	/// <summary>
	/// Does nothing; NGUI destroys the draw calls that are no longer active.
	/// </summary>
	public static void ReleaseInactive() { }
}
