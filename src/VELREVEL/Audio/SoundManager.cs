/*
 * Keeps a master sound flag and separate SFX and music flags consistent, and maps them onto one of
 * four audio mixer snapshots. SetModeValue and the property setters adjust the flags under
 * coupling rules, and every change calls Refresh. Refresh restarts a coroutine that waits one
 * frame, transitions to the matching snapshot and then raises OnChange. SetEnabled writes all
 * three flags without the coupling rules.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;

namespace VELREVEL.Audio
{

    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Seconds that each snapshot transition takes.
        /// </summary>
        [SerializeField] private float transitionDuration = 0.1f;
        [SerializeField, Space] private AudioMixerSnapshot both;
        [SerializeField] private AudioMixerSnapshot sfx;
        [SerializeField] private AudioMixerSnapshot music;
        [SerializeField] private AudioMixerSnapshot none;

        public UnityAction OnChange;

        private bool mSoundsEnabled = true, mSFXEnabled = true, mMusicEnabled = true;

        /// <summary>
        /// Method to set an associated toggle mode.
        /// </summary>
        /// <param name="mode">Toggle Mode</param>
        /// <param name="value">Toggle Value</param>
        public void SetModeValue(SoundToggleMode mode, bool value)
        {
            switch (mode)
            {
                case SoundToggleMode.Both:
                    soundsEnabled = value;
                    break;
                case SoundToggleMode.SFX:
                    // Turning SFX on while master is off first clears music, which leaves master
                    // off, so only SFX becomes audible once the sfxEnabled setter turns master
                    // back on.
                    if (value && !soundsEnabled)
                    {
                        musicEnabled = false;
                    }
                    sfxEnabled = value;
                    break;
                case SoundToggleMode.Music:
                    if (value && !soundsEnabled)
                    {
                        sfxEnabled = false;
                    }
                    musicEnabled = value;
                    break;
            }
        }

        /// <summary>
        /// Method to get the value of an associated toggle mode.
        /// </summary>
        /// <param name="mode">Toggle Mode</param>
        /// <returns>Toggle Value</returns>
        public bool GetModeValue(SoundToggleMode mode)
        {
            switch (mode)
            {
                case SoundToggleMode.Both:
                    return soundsEnabled;
                case SoundToggleMode.SFX:
                    // A channel reads as on only while master is also on, so a channel flag left
                    // true under a muted master reports false.
                    return sfxEnabled && soundsEnabled;
                case SoundToggleMode.Music:
                    return musicEnabled && soundsEnabled;
            }
            return false;
        }

        #region Accessors
        public bool soundsEnabled
        {
            get
            {
                return mSoundsEnabled;
            }
            set
            {
                bool wasEnabled = mSoundsEnabled;
                mSoundsEnabled = value;
                // Turning master on while both channels are off restores both channels, since
                // master alone would otherwise stay silent under the none snapshot.
                if (!wasEnabled && value && !mSFXEnabled && !mMusicEnabled)
                {
                    mSFXEnabled = mMusicEnabled = true;
                }
                Refresh();
            }
        }

        public bool sfxEnabled
        {
            get
            {
                return mSFXEnabled;
            }
            set
            {
                mSFXEnabled = value;
                // Switching a channel on switches master on; switching off the last channel also
                // switches master off, and switching one off never switches master on.
                mSoundsEnabled = value || (mSoundsEnabled && mMusicEnabled);
                Refresh();
            }
        }

        public bool musicEnabled
        {
            get
            {
                return mMusicEnabled;
            }
            set
            {
                mMusicEnabled = value;
                // Mirrors the sfxEnabled rule: music on forces master on, and music off keeps
                // master only if it was on and SFX is still on.
                mSoundsEnabled = value || (mSoundsEnabled && mSFXEnabled);
                Refresh();
            }
        }
        #endregion Accessors

        /// <summary>
        /// Method to set all sound modes at once.
        /// </summary>
        /// <param name="sounds">Sounds Mode</param>
        /// <param name="sfx">SFX Mode</param>
        /// <param name="music">Music Mode</param>
        public void SetEnabled(bool sounds, bool sfx, bool music)
        {
            // The fields are written directly, skipping the setters' coupling, so combinations
            // such as master on with both channels off are kept as given.
            mSoundsEnabled = sounds;
            mSFXEnabled = sfx;
            mMusicEnabled = music;
            Refresh();
        }

        /// <summary>
        /// Perform a refresh of the current sound state.
        /// </summary>
        private void Refresh()
        {
            // Dropping the pending coroutine means several flag changes in one frame, such as the
            // two setters SetModeValue may call, end in a single transition to the final state.
            StopAllCoroutines();
            StartCoroutine(RefreshCor());
        }

        /// <summary>
        /// Refresh Coroutine
        /// </summary>
        /// <returns>IEnumerator</returns>
        private IEnumerator RefreshCor()
        {
            // Waits one frame so that changes made in the same frame are gathered first.
            yield return 0;
            if (mSoundsEnabled)
            {
                if (mSFXEnabled && mMusicEnabled)
                {
                    both.TransitionTo(transitionDuration);
                }
                else if (mSFXEnabled && !mMusicEnabled)
                {
                    sfx.TransitionTo(transitionDuration);
                }
                else if (!mSFXEnabled && mMusicEnabled)
                {
                    music.TransitionTo(transitionDuration);
                }
                else
                {
                    none.TransitionTo(transitionDuration);
                }
            }
            else
            {
                // Master off selects the none snapshot, whatever the channel flags hold.
                none.TransitionTo(transitionDuration);
            }

            // Listeners run once the transition has been started, not when it has finished.
            if (OnChange != null)
            {
                OnChange();
            }

            yield break;
        }
    }
}
