/*
 * Pooled sources are reused only while idle, and PauseAll keeps a list of the sources it paused so
 * that resuming touches only those. Each play raises OnBeginPlayAudio and then checks that list
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plays clips on AudioSources added to its own object. Mutex clips share one source, so a new
/// one stops the last.
/// </summary>
public class SoundManager : UnitySingleton<SoundManager>
{
	public Action<AudioSource> OnBeginPlayAudio;

	public AudioSource LastPlayMutex { get; private set; }

	private List<AudioSource> sources = new List<AudioSource>();
	private List<AudioSource> pausedSources = new List<AudioSource>();

	public AudioSource Play (AudioClip clip)
	{
		// A paused source reports isPlaying as false, so the pausedSources check stops its paused
		// clip from being overwritten. The mutex source is left out so ordinary clips never cut
		// off a mutex clip.
		AudioSource source = sources.Find (s => s != LastPlayMutex && !s.isPlaying && !pausedSources.Contains (s));
		if (source == null) {
			source = AddSource ();
		}
		return Play (source, clip);
	}

	public AudioSource PlayMutex (AudioClip clip)
	{
		if (LastPlayMutex == null) {
			LastPlayMutex = AddSource ();
		}
		// The mutex source restarts with the new clip, so it leaves the paused list and a later
		// PauseAll(false) does not act on it again.
		pausedSources.Remove (LastPlayMutex);
		return Play (LastPlayMutex, clip);
	}

	public void Stop (AudioClip clip)
	{
		foreach (AudioSource source in sources) {
			if (source.clip == clip) {
				source.Stop ();
				pausedSources.Remove (source);
			}
		}
	}

	public void PauseAll (bool pause)
	{
		if (pause) {
			foreach (AudioSource source in sources) {
				if (source.isPlaying) {
					source.Pause ();
					pausedSources.Add (source);
				}
			}
		} else {
			// Only the sources this class paused are resumed. Stop has already dropped any that
			// were stopped in the meantime.
			foreach (AudioSource source in pausedSources) {
				source.UnPause ();
			}
			pausedSources.Clear ();
		}
	}

	AudioSource AddSource ()
	{
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		sources.Add (source);
		return source;
	}

	AudioSource Play (AudioSource source, AudioClip clip)
	{
		source.clip = clip;
		source.Play ();
		// isPlaying is read before the callback. The check below can then tell a listener's pause
		// apart from a clip that never started; a clip that never started is not queued for
		// resuming.
		bool playing = source.isPlaying;
		if (OnBeginPlayAudio != null) {
			OnBeginPlayAudio (source);
		}
		// A listener may pause it at once; PauseAll(false) resumes it then.
		if (playing && !source.isPlaying) {
			pausedSources.Add (source);
		}
		return source;
	}
}
