/*
 * Converts a Color to hue, saturation and luminance fractions plus its unchanged alpha, lets
 * callers adjust each component through get and set pairs, and turns the stored values back into a
 * Color; ToColor derives two bounds p and q from luminance and saturation and calls HueToRgb once
 * per channel with the hue shifted by a third of a turn.
 */
using System;
using System.Drawing;
namespace Interop;
internal struct HslColor
{
	private float Hue;

	private float Saturation;

	private float Luminance;

	private int Alpha;

	public HslColor(Color color)
	{
		float hue;
		float saturation;
		float red = color.R / 255f;
		float green = color.G / 255f;
		float blue = color.B / 255f;
		float min = Math.Min(red, Math.Min(green, blue));
		float max = Math.Max(red, Math.Max(green, blue));
		float delta = max - min;
		float luminance = (max + min) / 2f;
		// Equal channels give delta 0, so the colour is grey and hue and saturation are set to 0
		// rather than dividing by delta below.
		if (delta == 0f)
		{
			hue = 0f;
			saturation = 0f;
		}
		else
		{
			if (luminance < 0.5f)
			{
				saturation = delta / (max + min);
			}
			else
			{
				saturation = delta / (2f - max - min);
			}
			float scaledDelta = delta * 6f;
			float deltaRed = ((max - red) / scaledDelta) + 0.5f;
			float deltaGreen = ((max - green) / scaledDelta) + 0.5f;
			float deltaBlue = ((max - blue) / scaledDelta) + 0.5f;
			// Hue is a fraction of a full turn; for pure red (1,0,0), max is 1, luminance 0.5,
			// saturation 1/(2-1-0)=1, and deltaGreen and deltaBlue are both 1/6+0.5, so hue = 0.
			if (red == max)
			{
				hue = deltaBlue - deltaGreen;
			}
			else if (green == max)
			{
				hue = (0.33333334f + deltaRed) - deltaBlue;
			}
			else
			{
				hue = (0.6666667f + deltaGreen) - deltaRed;
			}
			if (hue < 0f)
			{
				hue++;
			}
			else if (hue > 1f)
			{
				hue--;
			}
		}
		this.Hue = hue;
		this.Saturation = saturation;
		this.Luminance = luminance;
		this.Alpha = color.A;
	}

	public float GetHue()
	{
		return this.Hue;
	}

	public void SetHue(float value)
	{
		this.Hue = value;
	}

	public float GetSaturation()
	{
		return this.Saturation;
	}

	public void SetSaturation(float value)
	{
		this.Saturation = value;
	}

	public float GetLuminance()
	{
		return this.Luminance;
	}

	public void SetLuminance(float value)
	{
		this.Luminance = value;
	}

	public int GetAlpha()
	{
		return this.Alpha;
	}

	public void SetAlpha(int value)
	{
		this.Alpha = value;
	}

	public Color ToColor()
	{
		// Only values above 1 are clamped, and the clamp is written back to the stored fields.
		if (this.Hue > 1f)
		{
			this.Hue = 1f;
		}
		if (this.Saturation > 1f)
		{
			this.Saturation = 1f;
		}
		if (this.Luminance > 1f)
		{
			this.Luminance = 1f;
		}
		float red;
		float green;
		float blue;
		if (this.Saturation == 0f)
		{
			red = this.Luminance;
			green = this.Luminance;
			blue = this.Luminance;
		}
		else
		{
			float q;
			if (this.Luminance < 0.5f)
			{
				q = this.Luminance * (1f + this.Saturation);
			}
			else
			{
				q = (this.Luminance * (1f - this.Saturation)) + this.Saturation;
			}
			float p = (2f * this.Luminance) - q;
			// For hue 0, saturation 1 and luminance 0.5: q=1 and p=0; red uses t=1/3 and gets q,
			// green uses t=0 and gets p, and blue's t=-1/3 wraps to 2/3 and gets p, giving
			// (255,0,0).
			red = this.HueToRgb(p, q, this.Hue + 0.33333334f);
			green = this.HueToRgb(p, q, this.Hue);
			blue = this.HueToRgb(p, q, this.Hue - 0.33333334f);
		}
		return Color.FromArgb(this.Alpha, (int)(red * 255f), (int)(green * 255f), (int)(blue * 255f));
	}

	private float HueToRgb(float p, float q, float t)
	{
		// After wrapping t by one turn, the result rises linearly from p to q below 1/6, holds q
		// until 1/2, falls back toward p until 2/3, and is p after that.
		if (t < 0f)
		{
			t++;
		}
		else if (t > 1f)
		{
			t--;
		}
		if (3f * t < 2f)
		{
			if (2f * t < 1f)
			{
				if (6f * t < 1f)
				{
					return p + ((q - p) * 6f * t);
				}
				return q;
			}
			return p + ((q - p) * (4f - (t * 6f)));
		}
		return p;
	}
}
