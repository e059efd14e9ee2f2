/*
 * Sets the mixer's exposed MusicVol parameter in decibels from a linear slider value.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;

    public void SetLevel(float sliderValue)
    {
        // The formula 20·log10 turns linear gain into decibels, so 1 gives 0 dB and 0.1 gives -20
        // dB.
        mixer.SetFloat("MusicVol", Mathf.Log10(sliderValue) * 20);
    }
}
