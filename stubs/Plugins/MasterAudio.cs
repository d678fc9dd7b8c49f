// Stand-in for Master Audio (DarkTonic.MasterAudio): there is no sound here, so each sound the
// game plays prints "Sound: <name>" (after its delay, if it has one); the master and playlist
// volumes are kept so settings can be read back. Own code.
using System;
using UnityEngine;
using StandinPlugins;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        private static float masterVolume = 1f;
        private static float playlistMasterVolume = 1f;

        static MasterAudio()
        {
            Engine.OnReset += () =>
            {
                masterVolume = 1f;
                playlistMasterVolume = 1f;
            };
        }

        /// Volume of every sound effect, 0..1.
        public static float MasterVolumeLevel
        {
            get { return masterVolume; }
            set { masterVolume = Mathf.Clamp01(value); }
        }

        /// Volume of the music playlists, 0..1.
        public static float PlaylistMasterVolume
        {
            get { return playlistMasterVolume; }
            set { playlistMasterVolume = Mathf.Clamp01(value); }
        }

        /// Plays a sound group: prints "Sound: <name>" now, or once the delay has passed.
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null,
                float delaySoundTime = 0f, string variationName = null)
        {
            if (delaySoundTime > 0f) PluginClock.After(delaySoundTime, () => Print(sType));
            else Print(sType);
        }

        public static void StopAllOfSound(string sType)
        {
        }

        /// There is no music here to fade.
        public static void FadePlaylistToVolume(string playlistControllerName, float targetVolume, float fadeTime)
        {
        }

        private static void Print(string name)
        {
            Console.WriteLine("Sound: " + name);
        }
    }
}
