/*
 * Loads two WAV clips once at startup from an Audio folder beside the mod's assembly, then plays
 * them on request through short-lived GameObjects. Init must run before PlayWind or
 * PlayPterosaurRoar. A clip that failed to load stays null, and its play call then only logs.
 */
using System.IO;
using UnityEngine;

namespace GALROVIA.WindsBlessing;

public static class WindBlessingAudio
{
    private static AudioClip windSound;
    private static AudioClip pterosaurRoar;

    public static void Init()
    {
        Debug.Log("Loading Wind Blessing Audio...");

        windSound = LoadAudio("fentevo.wav");
        pterosaurRoar = LoadAudio("galrovia_pterosaur_roar.wav");

        Debug.Log("Wind sound = " + windSound);
        Debug.Log("Pterosaur roar = " + pterosaurRoar);
    }

    public static void PlayWind(Vector3 position)
    {
        Debug.Log("Playing wind sound");

        if (windSound == null)
        {
            Debug.Log("Wind sound missing");
            return;
        }

        PlayClip(windSound, position);
    }

    public static void PlayPterosaurRoar(Vector3 position)
    {
        Debug.Log("Playing pterosaur roar");

        if (pterosaurRoar == null)
        {
            Debug.Log("Pterosaur roar missing");
            return;
        }

        PlayClip(pterosaurRoar, position);
    }

    private static void PlayClip(AudioClip clip, Vector3 position)
    {
        // Each play gets its own GameObject and AudioSource, so overlapping sounds do not cut each
        // other off.
        GameObject obj = new GameObject("WindBlessingAudio");
        obj.transform.position = position;

        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = 1.0f;
        Debug.Log("Audio length:" + clip.length);

        // force 2d audio
        source.spatialBlend = 0f;

        source.Play();

        // The object is destroyed 0.2 s after the clip's length; for example, a 1.5 s clip lives
        // 1.7 s, so playback is not cut short.
        Object.Destroy(obj, clip.length + 0.2f);
    }

    private static AudioClip LoadAudio(string fileName)
    {
        Debug.Log("LoadAudio called: " + fileName);
        var path = Path.Combine(
            Path.GetDirectoryName(typeof(WindBlessingAudio).Assembly.Location),
            "Audio",
            fileName
        );

        if (!File.Exists(path))
        {
            Debug.Log("Missing audio: " + path);
            return null;
        }

        // WWW takes a URL, so the absolute file path is prefixed with a file scheme.
        var www = new WWW("file:///" + path);

        // Blocks until the request completes, so LoadAudio returns either a finished clip or null,
        // never a pending one.
        while (!www.isDone)
        {
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Audio load error: " + www.error);
            return null;
        }

        AudioClip clip = www.GetAudioClip(false, false);

        if (clip == null)
        {
            Debug.Log("AudioClip creation failed: " + fileName);
            return null;
        }

        Debug.Log("Loaded audio " + fileName + " length=" + clip.length);

        return clip;
    }
}
