/*
 * Tints a sprite from the slider's value by blending neighbouring entries of the color list,
 * keeping the sprite's own alpha; Start caches the slider and applies the color at once.
 */
using UnityEngine;

/// <summary>
/// Slider controls the color of the target widget.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UISlider))]
[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UISlider mSlider;

	void Start ()
	{
		mSlider = GetComponent<UISlider>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0)
			return;
		
		float val = mSlider.sliderValue;
		// Scales the value to color indices: with three colors, 0.75 gives 1.5, so floor 1 blends
		// colors[1] and colors[2] at half; 1 gives 2 and picks colors[2].
		val *= colors.Length - 1;
		int floor = Mathf.FloorToInt(val);

		Color c = colors[0];

		if (floor >= 0) 
		{
			if (floor + 1 < colors.Length)
			{
				float final = val - floor;
				c = Color.Lerp(colors[floor], colors[floor + 1], final);

			}
			else if (floor < colors.Length)
			{
				c = colors[floor];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}
		
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
