/*
 * Creates one persistent Audio object with three AudioSources on the first Init and drives them
 * through static methods, which do nothing until Init has run. Music loops through _PlayOn and
 * effects go through PlayOneShot, with clips loaded from Resources on each call. The two switches
 * are read from PlayerPrefs on every access, and setting either one saves it and reapplies mute to
 * all three speakers.
 */
using UnityEngine;

namespace Basic.Managers
{
    // The game's speakers: speaker1 plays the music, speaker2 the sound effects, speaker3 a second music track (battle).
    // Clips are loaded from Resources by name; music and effects can be switched off (kept in PlayerPrefs).
    public class Audio : MonoBehaviour
    {
        private const string _KEY_MUSIC = "music_active";
        private const string _KEY_SFX = "sfx_active";

        private static Audio _instance;
        public static Audio Instance
        {
            get { return _instance; }
        }

        public AudioSource speaker1 { get; private set; }
        public AudioSource speaker2 { get; private set; }
        public AudioSource speaker3 { get; private set; }

        /// <summary>
        /// On unless 0 was saved: with no key yet it reads true, and after setting false it stores
        /// 0 and reads false.
        /// </summary>
        public static bool musicActive
        {
            get { return !PlayerPrefs.HasKey(_KEY_MUSIC) || PlayerPrefs.GetInt(_KEY_MUSIC) == 1; }
            set
            {
                PlayerPrefs.SetInt(_KEY_MUSIC, value ? 1 : 0);
                PlayerPrefs.Save();
                _Mute();
            }
        }

        public static bool sfxActive
        {
            get { return !PlayerPrefs.HasKey(_KEY_SFX) || PlayerPrefs.GetInt(_KEY_SFX) == 1; }
            set
            {
                PlayerPrefs.SetInt(_KEY_SFX, value ? 1 : 0);
                PlayerPrefs.Save();
                _Mute();
            }
        }

        /// <summary>
        /// A second call returns at once, so the speakers are made only once; the three sources are
        /// added in order and then muted as the saved switches say.
        /// </summary>
        public static void Init()
        {
            if (_instance != null)
            {
                return;
            }
            GameObject go = new GameObject("Audio");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<Audio>();
            _instance.speaker1 = go.AddComponent<AudioSource>();
            _instance.speaker2 = go.AddComponent<AudioSource>();
            _instance.speaker3 = go.AddComponent<AudioSource>();
            _Mute();
        }

        private static void _Mute()
        {
            if (_instance == null)
            {
                return;
            }
            _instance.speaker1.mute = !musicActive;
            _instance.speaker2.mute = !sfxActive;
            // The second music track follows the music switch, not the effects one.
            _instance.speaker3.mute = !musicActive;
        }

        // Music and effect clips are both loaded by name.
        public static AudioClip GetClip(string name, bool isSfx)
        {
            return Resources.Load<AudioClip>(name);
        }

        /// <summary>
        /// Stops whatever the speaker played before replacing its clip; a name with no clip in
        /// Resources leaves the speaker with no clip, so nothing plays.
        /// </summary>
        private static void _PlayOn(AudioSource speaker, string name, bool loop)
        {
            if (_instance == null)
            {
                return;
            }
            speaker.Stop();
            speaker.clip = GetClip(name, false);
            speaker.loop = loop;
            speaker.Play();
        }

        // Music on speaker1.
        public static void Play(string name, bool loop)
        {
            if (_instance != null)
            {
                _PlayOn(_instance.speaker1, name, loop);
            }
        }

        /// <summary>
        /// The town, battle and login tracks all loop on speaker1, so each one replaces the music
        /// playing.
        /// </summary>
        public static void PlayBGM()
        {
            Play("town", true);
        }

        public static void PlayFightBGM()
        {
            Play("fight", true);
        }

        public static void PlayLoginBGM()
        {
            Play("login_b", true);
        }

        /// <summary>
        /// Only speaker1 stops; a track on speaker3 goes on until StopThree.
        /// </summary>
        public static void StopMusic()
        {
            if (_instance != null)
            {
                _instance.speaker1.Stop();
            }
        }

        public static void PlaySpeakerThree(string name, bool loop)
        {
            if (_instance != null)
            {
                _PlayOn(_instance.speaker3, name, loop);
            }
        }

        public static void StopThree()
        {
            if (_instance != null)
            {
                _instance.speaker3.Stop();
            }
        }

        // Sound effects on speaker2.
        public static void PlayClip(string name)
        {
            PlayClip(GetClip(name, true));
        }

        public static void PlayClip(AudioClip clip)
        {
            // PlayOneShot layers the effect over any effect already playing on speaker2 instead of
            // replacing it; a clip that did not load is skipped.
            if (_instance != null && clip != null)
            {
                _instance.speaker2.PlayOneShot(clip);
            }
        }

        public static void PlayClickOk()
        {
            PlayClip("Click");
        }

        public static void PlayClickClose()
        {
            PlayClip("Close");
        }

        public static void PlayClickCancle()
        {
            PlayClip("Cancle");
        }

        public static void PlayClickReturn()
        {
            PlayClip("Return");
        }
    }
}
