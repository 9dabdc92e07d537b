// Stand-in for the sound package (no sound output here): plays each clip through an AudioSource of its
// own object, which logs what plays; persistent music is kept across scene loads.
using UnityEngine;

public static class SoundManager
{
	static AudioSource music, sound;

	public static void PlayMusic(AudioClip clip, float volume, bool loop, bool persist, float fadeInSeconds, float fadeOutSeconds)
	{
		if (music == null) music = new GameObject("Music").AddComponent<AudioSource>();
		if (persist) Object.DontDestroyOnLoad(music.gameObject);
		music.clip = clip;
		music.volume = volume;
		music.loop = loop;
		music.Play();
	}

	public static void PlaySound(AudioClip clip, bool loop)
	{
		if (sound == null) sound = new GameObject("Sound").AddComponent<AudioSource>();
		sound.clip = clip;
		sound.loop = loop;
		sound.Play();
	}
}
