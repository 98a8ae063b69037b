// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel) and UIAtlas: they hold their values, nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	int mDepth = 0;
	int mWidth = 100;
	int mHeight = 100;
	Texture mTexture;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	// Size in the widget's own space.
	public Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	// Left, bottom, right, top edges around the widget's centre.
	public Vector4 drawingDimensions
	{
		get { return new Vector4(-0.5f * mWidth, -0.5f * mHeight, 0.5f * mWidth, 0.5f * mHeight); }
	}

	public virtual Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Snaps the widget onto whole pixels; with no art to measure, its size stays as set.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		transform.localPosition = pos;
	}
}

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	string mText = "";
	int mFontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}
}

public class UIAtlas : MonoBehaviour
{
}
