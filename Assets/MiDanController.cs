/*
 * Switches a model's animator between a timed dance when clicked and a talk animation. The talk
 * animation lasts as long as a sound raised through FaYinManager's OnPlayingSoundJS keeps playing.
 * A talk request cancels the dance by name, while a click cancels everything and starts the dance
 * again. Disabling unhooks the event, clears IsTalk and stops a still-playing clip whose name
 * contains JS.
 */
using System.Collections;
using UnityEngine;

public class MiDanController : ModelController
{
    public float DanceTime = 10;

    protected override void OnEnable()
    {
        base.OnEnable();
        UnitySingleton<FaYinManager>.Instance.OnPlayingSoundJS += OnPlayingSoundJS;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnitySingleton<FaYinManager>.Instance.OnPlayingSoundJS -= OnPlayingSoundJS;

        if (modelAnimator != null)
        {
            modelAnimator.SetBool("IsTalk", false);
        }

        AudioSource audioSource = UnitySingleton<SoundManager>.Instance.LastPlayMutex;
        if (audioSource != null && audioSource.isPlaying && audioSource.clip.name.IndexOf("JS") != -1)
        {
            //如果是讲述声音=>关闭
            audioSource.Stop();
        }
    }

    public override void DoModelClick()
    {
        base.DoModelClick();
        // base.DoModelClick has just started PlayRunAnimation. Stopping all coroutines here ends
        // it, along with any talk loop, before it can reset IsRun, so IsTalk has to be cleared by
        // hand.
        StopAllCoroutines();
        modelAnimator.SetBool("IsTalk", false);
        StartCoroutine("PlayDanceAnimation");
    }

    void OnPlayingSoundJS (AudioSource audioSource)
    {
        if (audioSource == null)
        {
            return;
        }

        StartCoroutine(PlayTalkAnimation(audioSource));
    }

    IEnumerator PlayTalkAnimation (AudioSource audioSource)
    {
        if (modelAnimator == null)
        {
            yield break;
        }

        StopCoroutine("PlayDanceAnimation");

        modelAnimator.SetBool("IsRun", false);
        modelAnimator.SetBool("IsTalk", true);

        while (true)
        {
            // The wait comes before the first check, so the talk pose holds for at least one fixed
            // step even if the source has already stopped.
            yield return new WaitForFixedUpdate();

            if (audioSource == null || audioSource.clip == null || audioSource.isPlaying == false)
            {
                break;
            }
        }

        modelAnimator.SetBool("IsTalk", false);
    }

    IEnumerator PlayDanceAnimation()
    {
        modelAnimator.SetBool("IsRun", true);

        yield return new WaitForSeconds(DanceTime);

        modelAnimator.SetBool("IsRun", false);
    }
}
