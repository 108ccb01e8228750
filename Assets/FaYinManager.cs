/*
 * Loads clips from Resources by root path, clip name and a two-letter suffix, and plays them
 * through SoundManager's PlayMutex. Buttons call PlaySoundOnClick, which records the chosen type
 * in CurrentPlayType and raises an event; listeners such as FaYinAction answer by calling
 * PlaySoundCN or PlaySoundEN with their own name. PlaySoundOnActive later reuses the recorded
 * type, and StopSoundOnDisactive stops every suffixed variant of a name.
 */
using UnityEngine;
using System;

public class FaYinManager : UnitySingleton<FaYinManager>
{


	public enum Type
	{
		CN,
		EN,
		FX,
		JS
	}

	public Action OnPlaySoundCN;
	public Action OnPlaySoundEN;
	public Action OnPlaySoundJS;
	public Action<AudioSource> OnPlayingSoundJS;

	public string SoundRootPath = "Sound";

	public Type CurrentPlayType{ get; private set;}


	// Use this for initialization
	void Start () {

		CurrentPlayType = Type.CN;
	}


	protected virtual void DoPlaySoundCN()
	{
		CurrentPlayType = Type.CN;

		if (OnPlaySoundCN != null) {
			OnPlaySoundCN ();
		}
	}

	protected virtual void DoPlaySoundEN()
	{
		CurrentPlayType = Type.EN;

		if (OnPlaySoundEN != null) {
			OnPlaySoundEN ();
		}

	}

	protected virtual void DoPlaySoundJS()
	{
		if (OnPlaySoundJS != null) {
			OnPlaySoundJS();
		}
	}




	public void PlaySoundCN(string clipName)
	{
		// Path example: root "Sound" and clip "Apple" load "Sound/AppleCN"; if no such asset
		// exists, Resources.Load returns null and that null is passed on to PlayMutex.
		AudioClip clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}CN", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.PlayMutex (clip);
	}

	public void PlaySoundEN(string clipName)
	{
		AudioClip clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}EN", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.PlayMutex (clip);
	}

	public void PlaySoundFX(string clipName)
	{
		AudioClip clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}FX", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.PlayMutex (clip);
	}

	public void PlaySoundJS(string clipName)
	{
		AudioClip clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}JS", SoundRootPath, clipName));
		// Unlike the other players, this one keeps the AudioSource that PlayMutex returns and
		// hands it to OnPlayingSoundJS listeners.
		AudioSource source = UnitySingleton<SoundManager>.Instance.PlayMutex (clip);
		if (OnPlayingSoundJS != null) {
			OnPlayingSoundJS (source);
		}
	}

	public void PlaySound(Type type, string clipName)
	{
		// JS has no branch here, so PlaySound with Type.JS plays nothing.
		if (type == Type.CN) {
			PlaySoundCN (clipName);
		} else if (type == Type.EN) {
			PlaySoundEN (clipName);
		} else if (type == Type.FX) {
			PlaySoundFX (clipName);
		}
	}


	public void PlaySoundOnClick(Type type)
	{
		if (type == Type.CN) {
			DoPlaySoundCN ();
		} else if (type == Type.EN) {
			DoPlaySoundEN ();
		} else if (type == Type.JS) {
			DoPlaySoundJS ();
		}
	}

	public void PlaySoundOnActive(string clipName)
	{

		// When IsExistMiDan holds and clipName is not the IsMiDanName match, the JS clip plays
		// instead and CurrentPlayType is ignored.
		if (UnitySingleton<MultiModelManager>.Instance.IsExistMiDan () && !UnitySingleton<MultiModelManager>.Instance.IsMiDanName(clipName)) {
			PlaySoundJS (clipName);
			return;
		}

		if (CurrentPlayType == Type.CN) {
			PlaySoundCN (clipName);
		} else if (CurrentPlayType == Type.EN) {
			PlaySoundEN (clipName);
		}
	}


	public void StopSoundOnDisactive(string clipName)
	{
		AudioClip clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}JS", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.Stop (clip);

		clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}FX", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.Stop (clip);

		clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}CN", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.Stop (clip);

		clip =  Resources.Load<AudioClip> (string.Format ("{0}/{1}EN", SoundRootPath, clipName));
		UnitySingleton<SoundManager>.Instance.Stop (clip);

	}

}
