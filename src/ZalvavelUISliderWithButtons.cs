/*
 * Wires two image buttons to the UISlider on the same object: the min button sets the slider to 0
 * and the max button sets it to 1. In Start, each button's UIButtonMessage is retargeted to this
 * object's click handlers. The min button's enabled state follows the slider value and is
 * refreshed in Start, on each re-enable and on OnSliderChange.
 */
using UnityEngine;





[RequireComponent(typeof(UISlider))]
public class ZalvavelUISliderWithButtons : MonoBehaviour
{
    public UIImageButton minButton;
    public UIImageButton maxButton;

    UISlider _slider;
    bool _started = false;

    // Use this for initialization
    void Start ()
    {
        _slider = GetComponent<UISlider>();
        _started = true;
        // Both buttons must carry a UIButtonMessage.
        UIButtonMessage minB = minButton.GetComponent<UIButtonMessage>();
        minB.target = gameObject;
        minB.functionName = "OnMinButtonClick";
        UIButtonMessage maxB = maxButton.GetComponent<UIButtonMessage>();
        maxB.target = gameObject;
        maxB.functionName = "OnMaxButtonClick";
        SetButtons(_slider.sliderValue);
	}

    protected void OnEnable()
    {
        // On the first enable, OnEnable runs before Start, when _slider isn't set yet; the flag
        // skips that call.
        if (_started)
        {
            SetButtons(_slider.sliderValue);
        }
    }

    public void OnSliderChange(float value)
    {
        SetButtons(value);
    }

    public void OnMinButtonClick(GameObject sender)
    {
        _slider.sliderValue = 0f;
    }

    public void OnMaxButtonClick(GameObject sender)
    {
        _slider.sliderValue = 1f;
    }

    void SetButtons(float value)
    {
        // A value of 0 or below disables the min button.
        if (value <= 0f)
        {
            minButton.isEnabled = false;
        }
        else
        {
            minButton.isEnabled = true;
        }
    }
}
