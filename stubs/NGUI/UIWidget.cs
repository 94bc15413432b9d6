// Small working replacement of NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): they hold what they show; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;

	public Material material
	{
		get { if (mMat == null) mMat = new Material(); return mMat; }
		set { mMat = value; }
	}
}
