/*
 * Plays one-shot clips on the singleton's AudioSource, so sounds can overlap.
 */
using UnityEngine;
using PelbeLor.Library;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : TMonoSingleton<SoundManager>
{
    public void PlaySFX(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
