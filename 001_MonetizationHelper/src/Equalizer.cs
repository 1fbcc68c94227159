/*
 * Plays music on the attached AudioSource and sends spectrum readings to a row of equalizer bars.
 * Start registers spectrumReturned as the SpectrumAnalyzer callback, then either reads a path from
 * PlayerPrefs or selects the first default clip. Update runs a small state machine on shared
 * flags. mbFinishedLoadingTrack makes checkIfMusicStarted start the clip, mbTrackPlayMode counts
 * trackLength down, and mbTrackCompleted moves to the next clip and re-arms loading. NextTrack and
 * PreviousTrack reset the same flags, so a switch takes effect on the next Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Equalizer : MonoBehaviour
{
	
	public List<AudioClip> _DefaultAudioClip = new List<AudioClip>();
	public EqualizerBar[] _EqualizerBars;
    public bool _PlayFromLibrary;
	private float count;
	private float trackLength;
	private string mediaFilePath = string.Empty;
    public bool mbTrackCompleted;
    public bool mbFinishedLoadingTrack;
    public bool mbTrackPlayMode;
	private bool mbPaused;
	
	private float countChangeCount = 2;
	private float trackLengthStart = 1;
	private int i;
	
	void Start ()
	{
		GetComponent<SpectrumAnalyzer>().delegateFunction = spectrumReturned;

        if( _PlayFromLibrary ) {
            mediaFilePath = PlayerPrefs.GetString("MusicURL");
            playSelectedMusic();
        }
        else
        {
            // At least one default clip is required here, because an empty list throws.
            GetComponent<AudioSource>().clip = _DefaultAudioClip[0];
            mbFinishedLoadingTrack = true;
        }
	}
	
	void playSelectedMusic()
	{
		bool canPlayTrack =  true;

		if (mediaFilePath.Length==0)
		{
			canPlayTrack = false;
		} else if (!mediaFilePath.EndsWith("mp3") && !mediaFilePath.EndsWith("wav"))
		{
			canPlayTrack = false;
		} else if(!canPlayTrack)
		{
            mbFinishedLoadingTrack = false;
		}
	}

	/// <summary>
	/// Each value goes to the bar at the same index, so _EqualizerBars needs at least as many
	/// entries as the analyzer sends, which is six for SpectrumAnalyzer.
	/// </summary>
	void spectrumReturned( float[] volumeArray )
	{
		for(int i = 0; i<volumeArray.Length; i++)
		{
			_EqualizerBars[i].setVolumeLevel(volumeArray[i]);
		}

		if( count >= countChangeCount )
		{
			count = 0;
		}
	}

	void Update()
	{
        if ( mbFinishedLoadingTrack )
        {
			checkIfMusicStarted();
        }

        if(!mbTrackPlayMode) {
            return;
        }
		
		//Update TrackLengthLeft
		if(trackLength > 0 )
		{
			trackLength -= Time.deltaTime;
			
		} else {
            if (!mbTrackCompleted)
            {
                mbTrackCompleted = true;
            }
		}
		
        if(mbTrackCompleted)
        {
            i ++;
            // The index wraps to the first clip: with three clips, i of 2 becomes 3 and then 0.
            i %= _DefaultAudioClip.Count;
            GetComponent<AudioSource>().clip = _DefaultAudioClip[i];
            mbTrackCompleted = false;
			mbFinishedLoadingTrack = true;
			mbTrackPlayMode = false;
        }
		
        if(mbTrackPlayMode)
        {
            count +=  Time.deltaTime;
        }
			
	}

    public void NextTrack()
    {
        i ++;
		if(i > _DefaultAudioClip.Count -1)
		{
			i = 0;
		}
        GetComponent<AudioSource>().clip = _DefaultAudioClip[i];
        mbTrackCompleted = false;
		mbFinishedLoadingTrack = true;
		mbTrackPlayMode = false;
    }

    public void PreviousTrack()
    {
        i --;
		// The index wraps backwards: with three clips, i of 0 becomes -1 and is then set to 2.
		if(i < 0)
		{
			i = _DefaultAudioClip.Count -1;
		}
        GetComponent<AudioSource>().clip = _DefaultAudioClip[i];
        mbTrackCompleted = false;
		mbFinishedLoadingTrack = true;
		mbTrackPlayMode = false;
    }

    public void PauseGame(bool pBoolState)
    {
		if(pBoolState)
		{
			mbPaused = true;
            GetComponent<AudioSource>().Pause();
		} else {
			mbPaused = false;
            GetComponent<AudioSource>().Play();
		}
    }

    public void SetVolume(bool pBoolState)
    {
		if(pBoolState)
		{
            GetComponent<AudioSource>().volume = 0.0f;
		} else {
            GetComponent<AudioSource>().volume = 1.0f;
		}
    }

	private void checkIfMusicStarted()	
	{
		// This waits until the source is idle and the clip has loaded, and then starts playback
		// only once, because it clears mbFinishedLoadingTrack.
		if(!GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip.isReadyToPlay) 
		{
			if(!_PlayFromLibrary) {
				trackLength = GetComponent<AudioSource>().clip.length;
			} else {
				trackLength = PlayerPrefs.GetFloat("MusicDuration");
			}
						
			trackLengthStart = trackLength;
            mbFinishedLoadingTrack = false;
            // Volume returns to 1 here, so a mute set by SetVolume lasts only until the next track
            // starts.
            GetComponent<AudioSource>().volume  = 1.0f;
            GetComponent<AudioSource>().loop = false;
            // A paused player stays silent but still enters play mode, so trackLength counts down
            // from the next Update.
            if (!mbPaused)
            {
                GetComponent<AudioSource>().Play();
            }
            mbTrackPlayMode = true;
		}
	}
}
