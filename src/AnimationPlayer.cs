/*
 * Plays a named clip on an assigned Animation component.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour
{
    public Animation anim;

    public void PlayAnim(string animation)
    {
        anim.Play(animation);
    }
}
