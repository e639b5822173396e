using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/* The VolumeSlider_UI script is responsible for handling the volume slider in the options UI. It allows the player 
 * to adjust the volume of the game. It uses the Unity Audio Mixer to set the volume based on the slider value with
 * a logarithmic scale and a multiplier. The script is attached to a Slider UI component in the options menu.
 */
public class VolumeSlider_UI : MonoBehaviour
{
    public Slider slider;
    public string parameter;
    [SerializeField] private AudioMixer audioMixer;
    [SerializeField] private float multiplier;

    /// <summary>
    /// Sets the parameter of the audio mixer to the specified value.
    /// </summary>
    /// <param name="_value">The value to set the parameter to.</param>
    public void SetMixerParameter(float _value)
    {
        audioMixer.SetFloat(parameter, Mathf.Log10(_value) * multiplier);
        //Why do we need log10 & multiplier?
        //Because loudness is perceived on a logarithmic scale, not a linear one.
        //log10 turns the linear slider value into that scale,
        //and the multiplier scales the result into the mixer's decibel range.
    }
}
