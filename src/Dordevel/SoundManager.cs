using System.Collections.Generic;
using UnityEngine;

namespace Dordevel
{
    /// <summary>
    /// Plays clips loaded from Resources by name, one AudioSource per clip on a "SoundManager"
    /// object. Clips named "...music" follow the music level, the others the sound level.
    /// </summary>
    public static class SoundManager
    {
        static GameObject holder;
        static readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

        /// <summary>
        /// A clip that is already playing goes on, unless restart is set: then it starts again.
        /// </summary>
        public static void Play(string name, bool loop = false, bool restart = false)
        {
            AudioSource source = GetSource(name);
            if (source.isPlaying && !restart)
                return;
            source.loop = loop;
            source.volume = Level(name);
            source.Play();
        }

        public static bool IsPlaying(string name)
        {
            AudioSource source;
            return sources.TryGetValue(name, out source) && source != null && source.isPlaying;
        }

        public static float GetMusicLevel()
        {
            return PlayerPrefs.GetFloat("music_level", 1f);
        }

        public static void SetMusicLevel(float level)
        {
            PlayerPrefs.SetFloat("music_level", level);
            UpdateVolumes();
        }

        public static float GetSoundLevel()
        {
            return PlayerPrefs.GetFloat("sound_level", 1f);
        }

        public static void SetSoundLevel(float level)
        {
            PlayerPrefs.SetFloat("sound_level", level);
            UpdateVolumes();
        }

        static float Level(string name)
        {
            return name.EndsWith("music") ? GetMusicLevel() : GetSoundLevel();
        }

        static void UpdateVolumes()
        {
            foreach (var s in sources)
            {
                if (s.Value != null)
                    s.Value.volume = Level(s.Key);
            }
        }

        /// <summary>
        /// The holder goes with its scene, so it and the sources are made again after a load.
        /// </summary>
        static AudioSource GetSource(string name)
        {
            if (holder == null)
            {
                holder = new GameObject("SoundManager");
                sources.Clear();
            }
            AudioSource source;
            if (!sources.TryGetValue(name, out source))
            {
                source = holder.AddComponent<AudioSource>();
                source.clip = Resources.Load<AudioClip>(name);
                sources[name] = source;
            }
            return source;
        }
    }
}
