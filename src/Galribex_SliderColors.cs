using UnityEngine;

/// <summary>
/// Slider colors script allows you to tint the specified UI element depending on the value of the progress bar.
/// </summary>

public class Galribex_SliderColors : MonoBehaviour
{
    public UISprite sprite;
    public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	private UIProgressBar mBar;
	private UIBasicSprite mSprite;

    void Start()
    {
		mBar = GetComponent<UIProgressBar>();
		mSprite = GetComponent<UIBasicSprite>();
		Update();
	}

	void Update()
	{
        // With no target sprite or no colours there is nothing to tint.
        if (sprite == null || colors.Length == 0)
            return;

		// Figure out the index
		float val = (mBar != null) ? mBar.value : mSprite.fillAmount;
		// Spreads the 0..1 value over the colour steps; with three colours 0.6 becomes 1.2, giving
		// index 1 (yellow).
		val *= (colors.Length - 1);

		// Calculate the index
		int index = Mathf.FloorToInt(val);
		var color = colors[0];

		// Wrap the indices
		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
                color = colors[index];
			}
			else if (index < colors.Length)
			{
                color = colors[index];
			}
			else
			{
                // A value above 1 clamps to the last colour; a negative value keeps the first.
                color = colors[(colors.Length - 1)];
            }
		}

        // Keeps the sprite's own alpha so fades are not overwritten.
        color.a = sprite.color.a;
        sprite.color = color;
    }
}
