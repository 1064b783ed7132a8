/*
 * Plays background music per theme and pooled sound effects through AudioSource components on one
 * GameObject. Audio_Init must run first: it takes the existing AudioSource for music, adds a pool
 * of effect sources, creates the per-clip resume-time table and applies default volumes.
 * PlayBGM(theme) saves the current clip's position and unloads its data, then loads the new
 * theme's clip from an asset bundle named after the theme and resumes it from its stored time.
 * Whether music and effects play at all is read from local settings into GameSettings on the first
 * themed music request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class THEMA_Extension
{
    /// <summary>
    /// Gives the name part used for both the asset bundle and the clip file; COSTUME maps to a name
    /// unlike its enum label, so bundle names follow this string, not the enum name. Any other
    /// value yields null.
    /// </summary>
    public static string ToCustomString(this AudioManager.THEMA thema)
    {
        switch (thema)
        {
        case AudioManager.THEMA.MORNING:
            return "Morning";
        case AudioManager.THEMA.ADVENTURE:
            return "Adventure";
        case AudioManager.THEMA.COSTUME:
            return "Astroman";
        case AudioManager.THEMA.HOTDOG:
            return "Hotdog";
        }

        return null;
    }
}


public class AudioManager : MonoBehaviour {
    // 배경음
    public enum THEMA
    {
        MORNING,
        ADVENTURE,
        COSTUME,
        HOTDOG
    };

    // 효과음 리스트
    public AudioClip[] Fx_BuiltIn;
    /// <summary>
    /// Pool index of the source that last started an effect; SkipFX stops that one.
    /// </summary>
    private int FX_current_index;

    // 오디오 플레이 관련 컴포턴트
    private AudioSource Audio_BGM;
    private List<AudioSource> Audio_Fx;
    /// <summary>
    /// Playback position in seconds per clip name, so a theme switched away from resumes where it
    /// left off.
    /// </summary>
    private Dictionary<string, float> Audio_BGM_stoppedTime;

    private bool m_DontPlayFX = false;

    /// <summary>
    /// Set by Init so the saved sound toggles are read only once, on the first themed PlayBGM.
    /// </summary>
    private bool m_Init = false;


    private float m_MasterVolume = 0.5f;
    private float m_BGMVolume = 1;
    private float m_FXVolume = 1;

    private THEMA m_Theme;
    private readonly int FX_Pool_Count = 10;


    /// <summary>
    /// Stays empty until the first effect plays; SkipFX does nothing while it is empty.
    /// </summary>
    private string m_FXname = string.Empty;

    public void Audio_Init()
    {
        if (Audio_BGM == null)
        {
            // Music uses the AudioSource already on this GameObject, so one must exist before
            // Audio_Init runs.
            Audio_BGM = gameObject.GetComponent<AudioSource>();
            m_Theme = THEMA.ADVENTURE;
			Audio_BGM.Play();
        }
        if (Audio_Fx == null)
        {
            Audio_Fx = new List<AudioSource>();
            // Effects get their own sources so up to ten can overlap without cutting off the music
            // or each other.
            for (int i = 0; i < FX_Pool_Count; i++)
            {
                Audio_Fx.Add(gameObject.AddComponent<AudioSource>());
                Audio_Fx[i].loop = false;
                Audio_Fx[i].playOnAwake = false;
            }
        }

        // Recreated on every call, so calling Audio_Init again forgets all saved resume times.
        Audio_BGM_stoppedTime = new Dictionary<string, float>();

        // Master volume is set first because the other two setters multiply by it; 0.2 master
        // times 1 FX gives each effect source a volume of 0.2.
        SetMasterVolume(0.2f);
        SetBGMVolume(1);
        SetFxVolume(1);
	}

    private void Init()
    {
        // Any stored value other than the exact string "False" turns the matching sound on.
        LocalDataHandler _local = new LocalDataHandler("AudioManage", false);
        if (_local.Read("bgm") == "False")
        {
            GameSettings.sound_BGM = false;
        }
        else
        {
            GameSettings.sound_BGM = true;
        }

        if (_local.Read("sfx") == "False")
        {
            GameSettings.sound_FX = false;
        }
        else
        {
            GameSettings.sound_FX = true;
        }

        m_Init = true;
    }

    #region BGM
    public void PlayBGM(THEMA theme, bool restart = false)
    {
        if (m_Init == false)
        {
            Init();
        }
        Debug.Log("AudioManager.PlayBGM " + theme);

        // Asking for the theme that is already playing returns early, even when restart is true.
        if (Audio_BGM.isPlaying && m_Theme == theme) return;
        
        if (Audio_BGM.clip != null)
        {
            // Only a clip whose data is loaded has its position saved and its data unloaded before
            // the switch.
            if( Audio_BGM.clip.loadState == AudioDataLoadState.Loaded)
            {
                if (Audio_BGM_stoppedTime.ContainsKey(Audio_BGM.clip.name) == false)
                {
                    Audio_BGM_stoppedTime.Add(Audio_BGM.clip.name, 0);
                }

                Audio_BGM_stoppedTime[Audio_BGM.clip.name] = Audio_BGM.time;
                Audio_BGM.clip.UnloadAudioData();
            }
        }

        // The name is lowercased below; HOTDOG gives bgm_hotdog.unity3d, and inside it the clip
        // Hotdog.mp3.
        string assetbundlename = string.Format("bgm_{0}.unity3d", theme.ToCustomString());
        ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle(assetbundlename.ToLower(),
            delegate(AssetBundle arg_AssetBundle, System.Object arg_Param)
            {
                // m_Theme changes only once the bundle arrives, so the early-return check above
                // compares against the old theme until then.
                m_Theme = theme;
                string _bgmname = string.Format("{0}.mp3", m_Theme.ToCustomString());
                Debug.Log("AudioManager : After GetSingleAssetBundle() : " + _bgmname);
                Audio_BGM.clip = arg_AssetBundle.LoadAsset(_bgmname, typeof(AudioClip)) as AudioClip;
                // Unload(false) frees the bundle but keeps the clip already loaded from it.
                arg_AssetBundle.Unload(false);

				// restart zeroes the stored position so PlayBGM starts the clip from the
				// beginning.
				if (restart)
				{
					Audio_BGM_stoppedTime[Audio_BGM.clip.name] = 0;
				}

                PlayBGM();
            }, null);
    }

    public void PlayBGM()
    {
        // With music off the new clip is assigned but not started.
        if (!GameSettings.sound_BGM) return;

        if (Audio_BGM_stoppedTime.ContainsKey(Audio_BGM.clip.name) == false)
        {
            Audio_BGM_stoppedTime.Add(Audio_BGM.clip.name, 0);
        }

        // A clip seen for the first time gets a stored time of 0, so it starts at the beginning.
        Audio_BGM.time = Audio_BGM_stoppedTime[Audio_BGM.clip.name];
        Audio_BGM.Play();
    }

    public void StopBGM()
    {
        Debug.Log("StopBGM ");

        Audio_BGM.Stop();
        if (Audio_BGM_stoppedTime.ContainsKey(Audio_BGM.clip.name) == false)
        {
            Audio_BGM_stoppedTime.Add(Audio_BGM.clip.name, 0);
        }
        Audio_BGM_stoppedTime[Audio_BGM.clip.name] = Audio_BGM.time;
    }

    #endregion

    #region Sound Effect
    public void PlayFX(string arg_Name)
    {
        if (!GameSettings.sound_FX) return;

        foreach (AudioClip clip in Fx_BuiltIn)
        {
            // Matching is by substring, so the first clip in array order whose name contains
            // arg_Name wins; "click" would also match a clip named "click_long".
            if (clip.name.Contains(arg_Name))
            {
                m_FXname = arg_Name;

                // Takes the first idle source in the pool.
                int i = Audio_Fx.FindIndex(x => x.isPlaying == false);
                Audio_Fx[i].clip = clip;
                Audio_Fx[i].Play();
                FX_current_index = i;
                return;                
            }
        }
        
        DebugHelper.Log("AudioManager.PlayFX : Not exist in 'Fx_BuiltIn' List.");
    }

    public void SkipFX()
    {
        if (m_FXname == string.Empty)
            return;

        Audio_Fx[FX_current_index].Stop();
    }

    #endregion

    public void SetMasterVolume(float arg_Volume)
    {
        m_MasterVolume = Mathf.Clamp01(arg_Volume);
    }

    public void SetBGMVolume(float arg_Volume)
    {
        m_BGMVolume = Mathf.Clamp01(arg_Volume);
        Audio_BGM.volume = m_MasterVolume * arg_Volume;
    }

    public void SetFxVolume(float arg_Volume)
    {
        m_FXVolume = Mathf.Clamp01(arg_Volume);
        foreach (AudioSource source in Audio_Fx)
        {
            // Every pooled effect source gets master times FX volume.
            source.volume = m_MasterVolume * m_FXVolume;
        }
    }
}
