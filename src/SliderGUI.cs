/*
 * Draws a scaled slider with immediate-mode GUI, so Draw belongs in an OnGUI call. The caller sets
 * the position, value and active flag. SetValue clamps the value to 0..1, and each Draw call
 * derives the fill and knob rectangles from it.
 */
using UnityEngine;

// A slider drawn with GUI textures: the bar, the bar filled up to the value, and the knob at the value.
// Horizontal sliders fill from the left, vertical ones from the top.
public class SliderGUI
{
	Texture2D barTexture;
	Texture2D knobTexture;
	Texture2D fillTexture;
	bool vertical;
	Rect barRect;
	Vector2 knobSize;
	float value;
	bool active;

	public SliderGUI(Texture2D _bar, Texture2D _knob, Texture2D _fill, float _scale, bool _vertical)
	{
		barTexture = _bar;
		knobTexture = _knob;
		fillTexture = _fill;
		vertical = _vertical;
		// Sizes are the texture's pixel size times the scale, e.g. a 100 by 20 bar at scale 2
		// becomes 200 by 40.
		barRect = new Rect(0, 0, _bar.width * _scale, _bar.height * _scale);
		knobSize = new Vector2(_knob.width * _scale, _knob.height * _scale);
	}

	public void SetPosition(float _x, float _y)
	{
		barRect.x = _x;
		barRect.y = _y;
	}

	public float GetWidth()
	{
		return barRect.width;
	}

	public float GetHeight()
	{
		return barRect.height;
	}

	public float GetPositionY()
	{
		return barRect.y;
	}

	public void SetActive(bool _active)
	{
		active = _active;
	}

	public bool IsActive()
	{
		return active;
	}

	public void SetValue(float _value)
	{
		value = Mathf.Clamp(_value, 0f, 1f);
	}

	public float GetValue()
	{
		return value;
	}

	public void Draw()
	{
		if(!active)
		{
			return;
		}
		Rect fillRect = barRect;
		Rect knobRect = new Rect(0, 0, knobSize.x, knobSize.y);
		if(vertical)
		{
			fillRect.height = barRect.height * value;
			knobRect.x = barRect.x + barRect.width / 2 - knobSize.x / 2;
			knobRect.y = barRect.y + fillRect.height - knobSize.y / 2;
		}
		else
		{
			fillRect.width = barRect.width * value;
			// The knob is centred on the fill's end: a bar 200 wide at value 0.25 fills 50, so a
			// 20 wide knob starts at x + 40.
			knobRect.x = barRect.x + fillRect.width - knobSize.x / 2;
			knobRect.y = barRect.y + barRect.height / 2 - knobSize.y / 2;
		}
		GUI.DrawTexture(barRect, barTexture);
		// The group clips the full-size fill texture to fillRect, so the fill is cut off rather
		// than squashed.
		GUI.BeginGroup(fillRect);
		GUI.DrawTexture(new Rect(0, 0, barRect.width, barRect.height), fillTexture);
		GUI.EndGroup();
		GUI.DrawTexture(knobRect, knobTexture);
	}
}
