/*
 * Plays looping background music through one AudioSource and fades its volume between 0.2 in game
 * and 1.0 on menus and while searching. Each Play method first starts a fade. It returns early if
 * the wanted clip is already playing; otherwise it restarts the source on clip 0 or 1. It pauses
 * at once when GlobalData reports music off, so Resume can later start it. Awake sets the static
 * share and needs an AudioSource on the same object, and bmgClips needs at least two entries.
 */
using UnityEngine;
using System.Collections;

public class GameBMGController : MonoBehaviour
{
    public static GameBMGController share;
    public AudioClip[] bmgClips;

    private AudioSource audioSource;

    private void Awake()
    {
        share = this;

        audioSource = GetComponent<AudioSource>();
        audioSource.volume = 0.2f;
    }

    //----------------------------------------
    public void PlayOutGame()
    {
        SmoothVolume(1.0f);
        // PlayInGame uses the same clip 0, so moving between menu and game only changes the volume
        // and keeps the track position.
        if (audioSource.isPlaying && audioSource.clip == bmgClips[0])
        {
            return;
        }
        Stop();
        audioSource.clip = bmgClips[0];
        audioSource.loop = true;
        audioSource.Play();
        if (!GlobalData.share.IsBMGOn())
        {
            Pause();
        }
    }
    
    public void PlayInGame()
    {
        SmoothVolume(0.2f);
        if (audioSource.isPlaying && audioSource.clip == bmgClips[0])
        {
            return;
        }
        Stop();
        audioSource.clip = bmgClips[0];
        audioSource.loop = true;
        audioSource.Play();
        if (!GlobalData.share.IsBMGOn())
        {
            Pause();
        }
    }

    public void PlaySearching()
    {
        SmoothVolume(1.0f);
        if (audioSource.isPlaying && audioSource.clip == bmgClips[1])
        {
            return;
        }
        Stop();
        audioSource.clip = bmgClips[1];
        audioSource.loop = true;
        audioSource.Play();
        if (!GlobalData.share.IsBMGOn())
        {
            Pause();
        }
    }

    //-------------------------
    private void SmoothVolume(float to)
    {
        // A fade still running is dropped, so only the newest target is faded to.
        StopAllCoroutines();
        StartCoroutine(VolumeTimer(to));
    }

    private IEnumerator VolumeTimer(float to)
    {
        // The sign of t fixes the direction once: going from 0.2 to 1.0 gives t = -0.8, so the
        // volume rises by each frame's deltaTime until it is clamped to 1.0.
        float t = audioSource.volume - to;
        while (true)
        {
            // Each step adds or subtracts the frame time, so the fade runs at roughly one volume
            // unit per second; 0.2 to 1.0 takes about 0.8 seconds.
            yield return new WaitForSeconds(Time.deltaTime);
            if (t > 0)
            {
                audioSource.volume -= Time.deltaTime;
                if (audioSource.volume <= to)
                {
                    audioSource.volume = to;
                    break;
                }
            }
            else
            {
                audioSource.volume += Time.deltaTime;
                if (audioSource.volume >= to)
                {
                    audioSource.volume = to;
                    break;
                }
            }
        }
    }
   
    public void Stop()
    {
        audioSource.Stop();
    }

    public void Pause()
    {
        audioSource.Pause();
    }

    public void Resume()
    {
        // The source is only started when it is not playing, so a running track is not restarted.
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }
}
