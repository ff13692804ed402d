/*
 * Plays named sound effects and music clips, each looked up by name in its own inspector list.
 * Each effect gets a temporary GameObject with its own AudioSource at the given position,
 * destroyed once the clip's length has passed. Music uses the single AudioSource required on this
 * object. A coroutine watches each music play and, when a pass ends, either stops the source or,
 * in replay mode, starts a fresh coroutine for another random track. MusicPlayCount lets a newer
 * play end the older watching coroutines, and the toggle methods take inverted flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoundItem
{
    /// <summary>
    /// Lookup key for PlaySound and PlayMusic; if names repeat, the first entry in the list wins.
    /// </summary>
    public string SoundName = string.Empty;
    public AudioClip Sound;

    public SoundItem(string soundname, AudioClip sound)
    {
        SoundName = soundname;
        Sound = sound;
    }
}

/// <summary>
/// Unity adds an AudioSource when this component is added; Awake fetches it as the music player.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    private AudioSource MainMusicSource;//music player

    [SerializeField]
    private bool SoundFXEnabled = true;

    [Range(0, 1)]
    [SerializeField]
    private float SoundFXVolume = 1f;

    [SerializeField]
    private List<SoundItem> SoundList = new List<SoundItem>();

    [SerializeField]
    private bool MusicEnabled = true;

    [Range(0, 1)]
    [SerializeField]
    private float MusicVolume = 1f;

    public List<SoundItem> MusicList = new List<SoundItem>();

    private int MusicPlayCount;//tracks started so far; only the newest track's coroutine follows the source

    private void Awake()
    {
        MainMusicSource = GetComponent<AudioSource>();
    }

    public void PlaySoundSimple(string SoundName)
    {
        PlaySound(SoundName, gameObject.transform.position);
    }

    //Play sound method
    public void PlaySound(string SoundName, Vector3 SoundPosition)
    {
        // An unknown name or disabled effects make the call do nothing.
        SoundItem Sound = SoundList.Find(item => item.SoundName == SoundName);

        GameObject ObjectToDestroy = null;

        if (Sound != null && SoundFXEnabled)
        {
            // A separate object per play lets effects overlap and sit at SoundPosition.
            ObjectToDestroy = new GameObject();
            ObjectToDestroy.name = SoundName;

            ObjectToDestroy.transform.position = SoundPosition;

            AudioSource SoundSource = ObjectToDestroy.AddComponent<AudioSource>();
            SoundSource.clip = Sound.Sound;

            SoundSource.volume = SoundFXVolume;

            SoundSource.Play();

            // Removal depends on this manager's coroutine; if the manager is disabled or destroyed
            // first, the object remains.
            StartCoroutine(DestroyClip(ObjectToDestroy, SoundSource.clip.length));
        }
    }

    private IEnumerator DestroyClip(GameObject Obj, float waitSec)
    {
        yield return new WaitForSeconds(waitSec);
        Destroy(Obj);
    }

    //play music
    public void SimplePlayMusicWithReplay(string MusicName)
    {
        // NeedReplay and RandomNext are both true: the source keeps looping at the end of a pass,
        // and another random track follows.
        StartCoroutine(PlayMusic(MusicName, true, true));
    }

    public void SimplePlayMusic(string MusicName)
    {
        // Single play: the source loops, but the coroutine stops it once the pass is done, and no
        // track follows.
        StartCoroutine(PlayMusic(MusicName, false, false));
    }

    //Coroutine to play music
    private IEnumerator PlayMusic(string MusicName, bool NeedReplay = false, bool RandomNext = false)
    {
        SoundItem Music = MusicList.Find(item => item.SoundName == MusicName);

        if (Music != null && MusicEnabled)
        {
            if (MainMusicSource != null)
            {
                // Looping stays on even for single plays so the source does not stop on its own;
                // the watching loop below decides when a pass ends.
                MainMusicSource.loop = true;

                MainMusicSource.volume = MusicVolume;
                MainMusicSource.clip = Music.Sound;

                MainMusicSource.Play();
                // Example: track A gets number 1; starting track B raises the count to 2, so A's
                // coroutine sees 1 != 2 and exits on its next check.
                int MusicPlayNumber = ++MusicPlayCount;

                // For a 60 s clip, the loop below ends once the source time passes 59.9 s.
                float MusicLength = MainMusicSource.clip.length;
                float CurrentMusicTime = 0;

                // Progress is tracked from the source time plus 0.1 s, so a pass counts as done
                // just before the clip wraps. While paused the time stays the same, so the wait
                // lasts as long as the pause. A track started since then ends this coroutine.
                while (CurrentMusicTime < MusicLength)
                {
                    if (MusicPlayNumber != MusicPlayCount)
                    {
                        yield break;
                    }

                    if (MainMusicSource.isPlaying)
                    {
                        CurrentMusicTime = MainMusicSource.time + 0.1f;
                    }

                    yield return new WaitForEndOfFrame();
                }

                // Only single plays are stopped; in replay mode the source loops the old clip
                // until the next coroutine sets a new one.
                if (!NeedReplay)
                {
                    MainMusicSource.Stop();
                }

                if (RandomNext)
                {
                    List<SoundItem> TempMusicList = new List<SoundItem>(MusicList);
                    // Removing the current track avoids an immediate repeat unless it is the only
                    // track, in which case it is chosen again.
                    if(TempMusicList.Count > 1)
                    {
                        TempMusicList.Remove(Music);
                    }

                    SoundItem[] MusicArr = TempMusicList.ToArray();
                    // The list is never empty here because Music was found in MusicList; the index
                    // runs from 0 to Count-1.
                    SoundItem RandomMusic = MusicArr[Random.Range(0, TempMusicList.Count)];
                    // Each next track starts a new coroutine, so the chain continues until a track
                    // name is missing, music is disabled or another track is started.
                    StartCoroutine(PlayMusic(RandomMusic.SoundName, NeedReplay, RandomNext));
                    
                }
            }
        }
    }


    public void PauseMusic()
    {
        if (MainMusicSource != null)
        {
            MainMusicSource.Pause();
        }
    }

    public void UnPauseMusic()
    {
        if (MainMusicSource != null)
        {
            MainMusicSource.UnPause();
        }
    }

    public void SFXToggle(bool b_SFX)
    {
        // Inverted: true turns effects off and false turns them on.
        SoundFXEnabled = !b_SFX;
    }

    public void MusicToggle(bool b_Music)
    {
        // Without a music source the call changes nothing, not even MusicEnabled.
        if (MainMusicSource != null)
        {
            b_Music = !b_Music;

            MusicEnabled = b_Music;

            if (!b_Music)
            {
                // Pausing keeps the position, and PlayMusic's coroutine waits through the pause,
                // so re-enabling resumes the same track.
                MainMusicSource.Pause();
            }
            else
            {
                MainMusicSource.UnPause();
            }
        }
    }

    public void ChangeMusicVolume(float MusicVolumeSlider)
    {
        if (MainMusicSource != null)
        {
            // Applies to the playing track at once, and PlayMusic copies it onto later tracks.
            MusicVolume = MusicVolumeSlider;
            MainMusicSource.volume = MusicVolume;
        }
    }

    public void ChangeSFXVolume(float SFXVolumeSlider)
    {
        // Affects only effects started after this call.
        SoundFXVolume = SFXVolumeSlider;
    }
}
