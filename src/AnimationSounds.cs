/*
 * Plays one of four assigned clips through one shared AudioSource, each call swapping in its clip
 * and restarting playback.
 */
using UnityEngine;

public class AnimationSounds : MonoBehaviour
{
    public AudioClip slideLeft, slideRight, slideUp, fadeIn;
    public AudioSource source;

    public void PlayLeft()
    {
        source.clip = slideLeft;
        source.Play();
    }

    public void PlayRight()
    {
        source.clip = slideRight;
        source.Play();
    }

    public void PlayUp()
    {
        source.clip = slideUp;
        source.Play();
    }

    public void PlayFade()
    {
        source.clip = fadeIn;
        source.Play();
    }

    /// <summary>
    /// Forwards a pass click to the GameController singleton instance.
    /// </summary>
    public void OnPassClicked() => SingletonComponent<GameController>.Instance.OnPassClicked();
}
