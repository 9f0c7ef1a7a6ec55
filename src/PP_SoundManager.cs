/*
 * Plays sound effects and lobby music through static calls that go to whichever instance ran Awake
 * last; each call throws a null reference until some instance has woken.
 */
using UnityEngine;

public class PP_SoundManager : MonoBehaviour {
	public AudioSource mEffectSource;
	public AudioSource mBGMSource;
	public AudioClip Clip_ButtonClick;
	public AudioClip Clip_GetCoin;
	public AudioClip Clip_BGMLobby;

	static PP_SoundManager instance;

	void Awake() {
		instance = this;
	}

	public static void PlaySound_ButtonClick() {
		instance.mEffectSource.PlayOneShot(instance.Clip_ButtonClick);
	}

	public static void PlaySound_GetCoin() {
		instance.mEffectSource.PlayOneShot(instance.Clip_GetCoin);
	}

	public static void PlaySound_BGMLobby() {
		instance.mBGMSource.clip = instance.Clip_BGMLobby;
		instance.mBGMSource.Play();
	}
}
