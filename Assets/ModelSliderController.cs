/*
 * Singleton that relays rotation and scale slider changes to Action<float> subscribers and lets
 * code set both sliders.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ModelSliderController : UnitySingleton<ModelSliderController>
{
    public Slider RotationSlider;
    public Slider ScaleSlider;

    public Action<float> OnRotationSliderValueChanged;
    public Action<float> OnScaleSliderValueChanged;

    void Start()
    {
        // Listeners are added in Start, so slider changes made before then are not relayed.
        RotationSlider.onValueChanged.AddListener(RotationSliderValueChanged);
        ScaleSlider.onValueChanged.AddListener(ScaleSliderValueChanged);
    }

    void RotationSliderValueChanged(float value)
    {
        if (OnRotationSliderValueChanged != null)
        {
            OnRotationSliderValueChanged(value);
        }
    }

    void ScaleSliderValueChanged(float value)
    {
        if (OnScaleSliderValueChanged != null)
        {
            OnScaleSliderValueChanged(value);
        }
    }

    public void AllBackSliderDefault ()
    {
        // Setting Slider.value raises onValueChanged when the value changes, so resetting to the
        // 0.5 midpoint also notifies subscribers, as does SetSliderValue.
        RotationSlider.value = 0.5f;
        ScaleSlider.value = 0.5f;
    }

    public void SetSliderValue(float rotationValue, float scaleValue)
    {
        RotationSlider.value = rotationValue;
        ScaleSlider.value = scaleValue;
    }
}
