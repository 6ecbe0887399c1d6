/*
 * Draws a bar by scaling the width of a sprite to a value clamped between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CustomSlider : MonoBehaviour
{
    public SpriteRenderer sliderBackgroundImage;
    public SpriteRenderer sliderValueImage;

    private float value;

    public void Slider(float changeValue)
    {
        value = changeValue;
        // Out-of-range input is clamped rather than rejected: 1.3 scales to 1 and -0.2 to 0, while
        // y and z scale stay 1.
        if (value < 0f)
        {
            value = 0f;
        }
        if (value > 1f)
        {
            value = 1f;
        }
        sliderValueImage.transform.localScale = new Vector3(value, 1, 1);

    }

    public void Slider(double changeValue)
    {
        // Uses the same clamp and scale, with the double narrowed to float first.
        value = (float)changeValue;
        if (value < 0f)
        {
            value = 0f;
        }
        if (value > 1f)
        {
            value = 1f;
        }
        sliderValueImage.transform.localScale = new Vector3(value, 1, 1);
    }

    IEnumerator SliderChange(float changeValue)
    {
        yield return null;
    }
}
