/*
 * Loads hive_buzz.wav from an Audio folder next to the plugin assembly, waiting in a loop until
 * the read is done. Returns null when the file is absent.
 */
using System.IO;
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public static class HiveWillAudio
	{
		public static AudioClip LoadBuzz()
		{
			string dir = Path.GetDirectoryName(typeof(HiveWillAudio).Assembly.Location);

			string path = Path.Combine(
				dir,
				"Audio",
				"hive_buzz.wav"
			);

			if (!File.Exists(path))
				return null;

			WWW www = new WWW("file:///" + path);
			while (!www.isDone)
			{
			}

			return www.GetAudioClip(false, false);
		}
	}
}
