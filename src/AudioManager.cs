/*
 * Plays background music and sound effects through two AudioSources, loading each clip by path
 * from ResourcesFactory. Other scripts reach it through MonoInstanceBase's GetInstance, which the
 * base Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 音频播放管理类
/// </summary>
public class AudioManager : MonoInstanceBase<AudioManager>
{
    public static AudioManager Instance;

    [HideInInspector] public AudioSource SoundAudio;
    [HideInInspector] public AudioSource MusicAudio;

    /// <summary>
    /// 泛型类唯一继承了awake，声明protected确保子类只能重写不能修改，以免影响单例
    /// 子类调用需保证调用泛型类
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    #region "播放音乐及控制音量大小"

    public void PlayMusic(string path)
    {
        // A call while music is already playing is ignored, so StopMusic must run first to change
        // tracks.
        if (MusicAudio.isPlaying == false)
        {
            MusicAudio.clip = ResourcesFactory.GetInstance().GetAudioClip(path);
            MusicAudio.Play();
        }
    }

    public void SetMusicVolume(float volume)
    {
        MusicAudio.volume = volume;
    }

    public void StopMusic()
    {
        if (MusicAudio.isPlaying)
        {
            MusicAudio.Stop();
        }
    }

    #endregion

    #region "播放音效及控制音量大小"

    public void PlaySound(string path)
    {
        // PlayOneShot lets effects overlap on the one source, and StopSound stops all of them
        // together.
        SoundAudio.PlayOneShot(ResourcesFactory.GetInstance().GetAudioClip(path));
    }
    
    public void SetSoundVolume(float volume)
    {
        SoundAudio.volume = volume;
    }
    
    public void StopSound()
    {
        if (SoundAudio.isPlaying)
        {
            SoundAudio.Stop();
        }
    }
    #endregion
}
