/*
 * Plays named audio clips that are loaded from Resources under soundFolderPath on first use and
 * then cached in a pool. A single persistent instance plays one-shot effects on the first
 * AudioSource and BGM on a looping second one. Repeating and exclusive sounds each get their own
 * looping AudioSource per name. Mute flags make later play calls return early, and setting them
 * stops current playback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 声音管理
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    #region Static fields.
    /// <summary>
    /// 静态实例
    /// 
    /// <para>在Awake方法中进行赋值。</para>
    /// </summary>
    public static SoundManager Instance;
    #endregion
    #region Private fields.
    /// <summary>
    /// 声音池
    /// </summary>
    private Dictionary<string, AudioClip> soundPool;
    /// <summary>
    /// 重复播放的声音的声源
    /// </summary>
    private Dictionary<string, AudioSource> repeatingSounds;
    /// <summary>
    /// 独占播放的声音的声源
    /// </summary>
    private Dictionary<string, AudioSource> exclusiveSounds;
    /// <summary>
    /// The first AudioSource component on this object, looked up on first use.
    /// </summary>
    private AudioSource oneShotAudioSource;
    /// <summary>
    /// Assigned in Awake; if it is lost, the getter falls back to the second AudioSource component.
    /// </summary>
    private AudioSource bgmAudioSource;
    #endregion
    /// <summary>
    /// The play methods check these flags; set them through SetMuteBGM or SetMuteSFX so that sound
    /// already playing also stops.
    /// </summary>
    public bool MuteBGM;
    public bool MuteSFX;
    /// <summary>
    /// A folder relative to Resources: the name "BreakRecord" loads from "Sounds/BreakRecord".
    /// </summary>
    [SerializeField]
    private string soundFolderPath = "Sounds";

    #region Public properties.
    /// <summary>
    /// 声音池
    /// </summary>
    public Dictionary<string, AudioClip> SoundPool
    {
        get
        {
            // Created on first access, so the property works even before Awake has run.
            if (soundPool == null)
            {
                soundPool = new Dictionary<string, AudioClip>();
            }
            return soundPool;
        }
    }
    /// <summary>
    /// 重复播放的声音的声源
    /// </summary>
    public Dictionary<string, AudioSource> RepeatingSounds
    {
        get
        {
            if (repeatingSounds == null)
            {
                repeatingSounds = new Dictionary<string, AudioSource>();
            }
            return repeatingSounds;
        }
    }
    /// <summary>
    /// 独占播放的声音的声源
    /// </summary>
    public Dictionary<string, AudioSource> ExclusiveSounds
    {
        get
        {
            if (exclusiveSounds == null)
            {
                exclusiveSounds = new Dictionary<string, AudioSource>();
            }
            return exclusiveSounds;
        }
    }
    public AudioSource OneShotAudioSource
    {
        get
        {
            if (oneShotAudioSource == null)
            {
                // Needs at least one AudioSource on the object, which the RequireComponent
                // attribute provides.
                oneShotAudioSource = GetComponents<AudioSource>()[0];
            }
            return oneShotAudioSource;
        }
    }
    public AudioSource BgmAudioSource
    {
        get
        {
            if (bgmAudioSource == null)
            {
                // Index 1 is the source Awake adds after the required one.
                bgmAudioSource = GetComponents<AudioSource>()[1];
            }
            return bgmAudioSource;
        }
    }
    #endregion

    #region Unity methods.
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // A second manager destroys its own GameObject so that the first, persistent instance
        // stays the only one.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        // Keeps the pool and its sources alive across scene loads.
        DontDestroyOnLoad(gameObject);

        Instance = this;

        //添加新的AudioSource，因为播放BGM时音频源必须是循环的(loop = true)
        bgmAudioSource = gameObject.AddComponent<AudioSource>();

        //BGM要循环播放
        bgmAudioSource.loop = true;
    }
    #endregion

    #region Public methods.
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="name">声音的名称</param>
    /// <param name="repeat">是否重复播放</param>
    /// <param name="forcePlay">当声音重复播放时，强制重新播放</param>
    public void Play(string name, bool repeat = false, bool forcePlay = false)
    {
        //如果声音池中不存在指定名称的声音
        if (!SoundPool.ContainsKey(name) && !addSoundToBank(name))
        {
            // A name that fails to load is ignored without any error.
            return;
        }

        // The check comes after loading, so a muted call still caches the clip for later.
        if (MuteSFX)
            return;

        // A repeating sound gets its own looping AudioSource, created on first use and reused
        // afterwards; a sound that does not repeat uses PlayOneShot, so several can overlap on the
        // shared source.
        if (repeat)//如果重复播放
        {

            if (!RepeatingSounds.ContainsKey(name))//如果重复播放声音的AudioSource不存在
            {
                //添加新的AudioSource
                AudioSource own = gameObject.AddComponent<AudioSource>();

                //允许重复播放
                own.loop = true;

                //将该AudioSource加入重复播放声音的AudioSource字典
                RepeatingSounds.Add(name, own);

                //为该AudioSource配置声音
                own.clip = SoundPool[name];

                //播放声音
                own.Play();
            }
            else if (!RepeatingSounds[name].isPlaying || forcePlay)//如果声音没在播放 ||  强制播放
            {
                //先让该AudioSource停止播放
                RepeatingSounds[name].Stop();

                //再进行一次播放
                RepeatingSounds[name].Play();
            }
        }
        else//如果不是重复播放
        {
            //播放声音
            OneShotAudioSource.PlayOneShot(SoundPool[name]);
        }
    }

    /// <summary>
    /// 播放BGM
    /// </summary>
    /// <param name="name">BGM名称</param>
    public void PlayBGM(string name)
    {
        // Loads the clip the same way Play does, so it is cached even while BGM is muted.
        if (!SoundPool.ContainsKey(name) && !addSoundToBank(name))
        {
            return;
        }

        if (MuteBGM)
            return;

        //停止当前播放的BGM
        BgmAudioSource.Stop();

        //更换音源的音频剪辑为目标BGM音频剪辑
        BgmAudioSource.clip = SoundPool[name];

        //播放BGM
        BgmAudioSource.Play();
    }

    /// <summary>
    /// 独占播放某一个声音，在声音播放完成之前不会重置，不能被打断
    /// </summary>
    /// <param name="name"></param>
    public void PlayExclusively(string name)
    {
        if (!SoundPool.ContainsKey(name) && !addSoundToBank(name))
        {
            return;
        }

        if (MuteSFX)
            return;

        // Unlike the repeating branch of Play, an existing source is restarted only after it has
        // stopped and never while it is playing, so a call cannot cut the sound short.
        if (!ExclusiveSounds.ContainsKey(name))
        {
            //添加新的AudioSource
            AudioSource own = gameObject.AddComponent<AudioSource>();

            //允许重复播放
            own.loop = true;

            //将该AudioSource加入独占播放声音的AudioSource字典
            ExclusiveSounds.Add(name, own);

            //为该AudioSource配置声音
            own.clip = SoundPool[name];

            //播放声音
            own.Play();
        }
        else if (!ExclusiveSounds[name].isPlaying)
        {
            //播放声音
            ExclusiveSounds[name].Play();
        }
    }

    /// <summary>
    /// 停止播放所有声音源
    /// </summary>
    public void StopAll()
    {
        //停止单次播放
        StopOneShotAudioSource();
        //停止重复播放
        StopRepeatingSounds();
        //停止排他播放
        StopExclusiveSounds();
    }

    /// <summary>
    /// 停止单次播放
    /// </summary>
    public void StopOneShotAudioSource()
    {
        OneShotAudioSource.Stop();
    }

    /// <summary>
    /// 停止重复播放声音
    /// </summary>
    /// <param name="name">声音名称</param>
    public void StopRepeatingSounds(string name = "")
    {
        // With no name, every repeating source is stopped and its component destroyed. With a
        // name, only that source is stopped, and it stays registered for the next Play.
        if (string.IsNullOrEmpty(name))
        {
            foreach (AudioSource source in RepeatingSounds.Values)
            {
                // Skips components that were already destroyed.
                if (source != null)
                {
                    source.Stop();
                    Destroy(source);
                }
            }
            // The dictionary is emptied and its AudioSource components destroyed; the next
            // repeating Play adds a new one.
            RepeatingSounds.Clear();
        }
        else if (RepeatingSounds.ContainsKey(name))
        {
            RepeatingSounds[name].Stop();
        }
    }

    /// <summary>
    /// 停止独占播放声音
    /// </summary>
    /// <param name="name"></param>
    public void StopExclusiveSounds(string name = "")
    {
        // Works like StopRepeatingSounds: the empty name tears down every source, while a named
        // stop keeps the source for reuse.
        if (string.IsNullOrEmpty(name))
        {
            foreach (AudioSource source in ExclusiveSounds.Values)
            {
                if (source != null)
                {
                    source.Stop();
                    Destroy(source);
                }
            }
            // Without clearing, the next PlayExclusively would find the destroyed component under
            // its name instead of adding a new one.
            ExclusiveSounds.Clear();
        }
        else if (ExclusiveSounds.ContainsKey(name))
        {
            ExclusiveSounds[name].Stop();
        }
        
    }

    /// <summary>
    /// 改变BGM的静音值
    /// </summary>
    /// <param name="mute"></param>
    public void SetMuteBGM(bool mute)
    {
        MuteBGM = mute;
        // Only muting acts on playback; unmuting does not resume the BGM, so a later PlayBGM call
        // is needed.
        if (mute)
        {
            bgmAudioSource.Stop(); 
        }
    }

    /// <summary>
    /// 改变SFX的静音值
    /// </summary>
    /// <param name="mute"></param>
    public void SetMuteSFX(bool mute)
    {
        MuteSFX = mute;
        // Muting stops one-shot, repeating and exclusive sounds and destroys the repeating and
        // exclusive sources; unmuting resumes nothing.
        if (mute)
        {
            StopAll();
        }
    }
    #endregion

    #region Private methods.
    /// <summary>
    /// 添加声音
    /// </summary>
    /// <param name="name">声音名称</param>
    /// <returns>是否添加成功</returns>
    private bool addSoundToBank(string name)
    {
        // Resources.Load returns null for a missing clip, so setting sfx.name throws and the catch
        // returns false. A name already in the pool makes Add throw and also returns false.
        try
        {
            //将声音以指定名称加入声音池
            AudioClip sfx = Resources.Load<AudioClip>(soundFolderPath + "/" + name);
            sfx.name = name;
            SoundPool.Add(name, sfx);

            return true;
        }
        catch (Exception)
        {

            return false;
        }
    }
    #endregion
}
