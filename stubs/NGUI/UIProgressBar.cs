// Stand-in for NGUI's UIProgressBar and UISlider: the bar holds its value between 0 and 1.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public UIWidget foregroundWidget;

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UISlider : UIProgressBar
{
}
