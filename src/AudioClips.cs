/*
 * Plays short sound effects through the AudioSource on its own object, setting that source's clip
 * before each Play, so a new effect replaces the one sounding. Awake points the static instance at
 * the newest copy and keeps its object through scene loads.
 */
using System;
using UnityEngine;

namespace JigsawPro {

    // Plays the game's sound effects once each through the AudioSource beside it; lives across scenes.
    public class AudioClips : MonoBehaviour {

        public static AudioClips instance;

        public AudioClip buttonClip;
        public AudioClip poppingBubbleClip;
        public AudioClip[] jigsawClips;

        void Awake() {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void ButtonSFX() {
            Play(buttonClip);
        }

        public void JigsawSFX(string clipName) {
            Play(Array.Find(jigsawClips, clip => clip.name == clipName));
        }

        public void PlayPoppingBubbleSFX() {
            Play(poppingBubbleClip);
        }

        private void Play(AudioClip clip) {
            AudioSource source = GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }
}
