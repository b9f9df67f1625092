/*
 * Plays sound effects through one AudioSource. Awake caches the source on this object, and
 * AudioPlay picks a clip from allSourse by index and plays it. Instance finds the scene object
 * lazily, on first access.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManger : MonoBehaviour {
    public static AudioManger _instance;
    private AudioSource _audioSource;
    private AudioClip _audioClip;
    public List<AudioClip> allSourse = new List<AudioClip>();
    /// <summary> 
    /// 单例模式 
    /// </summary>        
    public static AudioManger Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(AudioManger)) as AudioManger;
            }
            return _instance;
        }
    }

    void Awake()
    {
        _audioSource = transform.GetComponent<AudioSource>();
        _audioClip = transform.GetComponent<AudioSource>().clip;
    }

    /// <summary> 
    /// 播放音效 
    /// </summary> 
    /// <param name="index">音效序号</param> 
    public void AudioPlay(int index)
    {
        // index must lie within allSourse. PlayOneShot lets overlapping effects play together
        // instead of cutting each other off.
        _audioClip = allSourse[index];
        _audioSource.PlayOneShot(_audioClip);
    }
}
