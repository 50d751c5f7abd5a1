/*
 * Tints an Image to match a Slider's value. Start finds the Slider on the same object, takes the
 * first Image below it when target is unset, subscribes OnValueChanged and applies the current
 * value once. If there is no Slider, it logs an error and never subscribes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider Colors script: Changes the color of the slider based on its value.
/// </summary>

[AddComponentMenu("SUGUI/Interaction/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	/// <summary>
	/// Target that will have its color modified.
	/// </summary>

	public Image target;

	/// <summary>
	/// Colors that should be used based on the slider, from empty to full.
	/// </summary>

	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

    Slider mSlider;

    void Start()
    {
        mSlider = GetComponent<Slider>();

        if (mSlider == null)
        {
            Debug.LogError("Slider null");
            return;
        }

        if (target == null)
        {
            // GetComponentInChildren also checks the slider's own object before its children.
            target = mSlider.GetComponentInChildren<Image>();
        }


		UnityEngine.Events.UnityAction<float> callback = new UnityEngine.Events.UnityAction<float>(OnValueChanged);
        mSlider.onValueChanged.AddListener(callback);

        // Applies the colour once so it matches the starting value before any change is made.
        OnValueChanged(mSlider.value);
    }

    /// <summary>
	/// On value changes set the color on the target.
	/// </summary>

    public void OnValueChanged(float value)
    {
		// The value's position in the slider's range is scaled across the colour entries. With three
		// colours, a position of 0.75 gives val 1.5 and index 1, which lerps colours 1 and 2 at t 0.5;
		// 1.0 gives index 2 and uses the last colour as it is.
		float t = (mSlider != null) ? Mathf.InverseLerp(mSlider.minValue, mSlider.maxValue, value) : Mathf.Clamp01(value);
		float val = t * (colors.Length - 1);
		int index = Mathf.FloorToInt(val);

		// This first colour is a fallback only; the clamped position keeps index below Length.
		Color color = colors[0];

		if (index + 1 < colors.Length)
		{
			color = Color.Lerp(colors[index], colors[index + 1], val - index);
		}
		else if (index < colors.Length)
		{
			color = colors[index];
		}

		target.color = color;
    }
}
