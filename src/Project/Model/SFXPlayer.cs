/*
 * Sound effect player created on first access from a Resources prefab named SFXPlayer and kept
 * across scene loads. Each played clip adds its length to a cooldown list that Update counts down
 * and prunes, so the list size is roughly the number of clips still sounding. New plays are
 * dropped once 50 are counted, and the volume is set to one over the count after each play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Project.Model
{
    public class SFXPlayer : MonoBehaviour
    {
        private static SFXPlayer instance = null;

        public static SFXPlayer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Instantiate(Resources.Load<SFXPlayer>(typeof(SFXPlayer).Name));
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        [SerializeField] private AudioClip[] audioClips;

        private AudioSource audioSource;
        private List<float> audioCooldowns = new List<float>();

        public void Play(AudioClip clip)
        {
            PlayOneShot(clip);
        }

        public void Play(string clipName)
        {
            // Looks clips up by exact name; an unknown name gives null, which PlayOneShot ignores.
            var Clip = Array.Find(audioClips, (x) => x.name.Equals(clipName));
            PlayOneShot(Clip);
        }

        void Awake()
        {
            this.audioSource = this.gameObject.AddComponent<AudioSource>();
            this.audioSource.loop = false;
            this.audioSource.playOnAwake = false;
        }

        void Update()
        {
            for (int i = 0; i < audioCooldowns.Count; i++)
            {
                audioCooldowns[i] = Mathf.Max(audioCooldowns[i] - Time.deltaTime, 0);
            }
            // Mathf.Max clamps each entry to exactly zero, so finished clips are matched and
            // removed here.
            this.audioCooldowns.RemoveAll((x) => x.Equals(0));
        }

        void PlayOneShot(AudioClip clip)
        {
            if (!clip) return;
            if (50 <= this.audioCooldowns.Count) return;
            this.audioSource.PlayOneShot(clip);
            this.audioCooldowns.Add(clip.length);
            // Lerp(0, 1, 1/n) equals 1/n, so with 4 clips counted the shared source's volume
            // becomes 0.25.
            this.audioSource.volume = Mathf.Lerp(0, 1, 1f / this.audioCooldowns.Count);
        }
    }
}
