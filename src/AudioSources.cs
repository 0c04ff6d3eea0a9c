/*
 * Hands out the background music's AudioSource through a static instance set in Awake;
 * DontDestroyOnLoad keeps its object through scene loads.
 */
using UnityEngine;

namespace JigsawPro {

    // Holds the background music's AudioSource; lives across scenes.
    public class AudioSources : MonoBehaviour {

        public static AudioSources instance;

        public AudioSource musicSource;

        void Awake() {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public AudioSource MusicAudioSource() {
            return musicSource;
        }
    }
}
