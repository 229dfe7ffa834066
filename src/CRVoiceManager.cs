/*
 * Plays background music and one-shot sounds from assets downloaded through CRDownLoadManager. Two
 * static AudioSources are created on first use: a looping one for music and one for effects. The
 * music name is kept in currBGM so that turning music back on can reload it. Effect clips are
 * cached in a static dictionary after their first load by PlayAudio or PreLoadAudio. The two
 * settings flags are saved through CRPlayerPrefs when changed. The voice flag mutes through
 * AudioListener.volume, which the music source ignores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CRVoiceManager : MonoBehaviour
{
	public static CRVoiceManager instance;
	
	public static bool isPlayBGM = true;
	public static bool isPlayVoice = true;
	
	private string currBGM = string.Empty;
	
	/// <summary>
	/// Static and shared by all instances; the shown code only adds entries.
	/// </summary>
	private static Dictionary<string,AudioClip> mAudioClips = new Dictionary<string, AudioClip>();
	
	private void Awake()
	{
		if (instance != null)
		{
			Debug.LogError(GetType().ToString()+" more than one! at GameObject:"+ gameObject);
		}
		instance = this;
	}

	public static WWWElement GetAudioWWWElement(string name)
	{
		return CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_Voice);
	}
	
	public static void SetBGMConfig()
	{
		SetBGMConfig(isPlayBGM);
	}
	
	/// <summary>
	/// Needs instance to be set, since it calls SetBGM on it.
	/// </summary>
	public static void SetBGMConfig(bool flag)
	{
		isPlayBGM = flag;
		CRPlayerPrefs.instance.SaveVoice();
		instance.SetBGM(isPlayBGM);
	}
	
	public static void SetVoiceConfig()
	{
		SetVoiceConfig(isPlayVoice);
	}

	public static void SetVoiceConfig(bool flag)
	{
		isPlayVoice = flag;
		CRPlayerPrefs.instance.SaveVoice();
		instance.SetAudio(isPlayVoice);
	}

	public void PlayBGM(string name)
	{
		if(string.IsNullOrEmpty(name))
		{
			return;
		}
		currBGM = name;
		if(isPlayBGM)
		{
			StartCoroutine(LoadAndPlayBGM(name));
		}
		else
		{
			// The clip is dropped but currBGM is kept, so a later SetBGM(true) reloads it.
			mBGMPlay.clip = null;
		}
	}
	
	public void SetBGM(bool flag)
	{
		if(flag)
		{
			// Reloads only when no clip is assigned; otherwise it resumes the current clip.
			if(mBGMPlay.clip == null && !string.IsNullOrEmpty(currBGM))
			{
				StartCoroutine(LoadAndPlayBGM(currBGM));
			}
			else
			{
				mBGMPlay.Play();
			}
		}
		else
		{
			mBGMPlay.Stop();
		}
	}

	private static AudioSource _mBGMPlay;
	public static AudioSource mBGMPlay
	{
		get
		{
			if (_mBGMPlay == null)
			{
				GameObject obj = new GameObject("AudioPlay_BGM");
				AudioSource tSource = obj.AddComponent(typeof(AudioSource)) as AudioSource;
				tSource.loop = true;
				tSource.playOnAwake = false;
				// Keeps music audible when SetAudio sets AudioListener.volume to 0.
				tSource.ignoreListenerVolume = true;
				tSource.panLevel = 0;
				_mBGMPlay = tSource;
			}
			return _mBGMPlay;
		}
	}
	
	IEnumerator LoadAndPlayBGM(string name)
	{
		WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_Voice);
		while(!element.IsLoaded)
		{
			yield return 0;
		}
		
		AudioClip clip = element.GetAsset() as AudioClip;
		while(!clip.isReadyToPlay)
		{
			yield return 0;
		}
		
		CRDownLoadManager.RemoveWWWAsset(element);
		
		mBGMPlay.clip = clip;
		// Re-reads isPlayBGM so that music turned off during the load stays stopped.
		SetBGM(isPlayBGM);
	}
	
	
	public void PlayAudio(string name)
	{
		if (!isPlayVoice)
		{
			return;
		}
		if (mAudioClips.ContainsKey(name))
		{
			mAudioPlay.PlayOneShot(mAudioClips[name]);
		}
		else
		{
			// On a cache miss the clip is loaded and cached, then LoadAndPlayAudio calls PlayAudio
			// again, which now hits the cache.
			StartCoroutine(LoadAndPlayAudio(name));
		}
	}

	public void SetAudio(bool flag)
	{
		if(flag)
		{
			// Listener volume scales every source except the music source.
			AudioListener.volume = 1.0f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
	}
	
	private static AudioSource _mAudioPlay = null;
	public static AudioSource mAudioPlay
	{
		get
		{
			if (_mAudioPlay == null)
			{
				GameObject obj = new GameObject("AudioPlay");
				AudioSource tSource = obj.AddComponent(typeof(AudioSource)) as AudioSource;
				tSource.loop = false;
				tSource.playOnAwake = false;
				tSource.panLevel = 0;
				_mAudioPlay = tSource;
			}
			return _mAudioPlay;
		}
	}
	
	IEnumerator LoadAndPlayAudio(string name)
	{
		WWWElement element = CRDownLoadManager.GetWWWAsset(name,DownLoadType.DT_Voice);
		
		while (!element.IsLoaded)
		{
			yield return 0;
		}
		
		AudioClip clip = element.GetAsset() as AudioClip;
		while(!clip.isReadyToPlay)
		{
			yield return 0;
		}
		
		CRDownLoadManager.RemoveWWWAsset(element);
		mAudioClips[name] = clip;
		
		PlayAudio(name);
	}
	
	/// <summary>
	/// Caches the clip without playing it; the caller must run it as a coroutine.
	/// </summary>
	public IEnumerator PreLoadAudio(string name)
	{
		if(!mAudioClips.ContainsKey(name))
		{
			WWWElement element = CRDownLoadManager.GetWWWAsset(name,DownLoadType.DT_Voice);
			while (!element.IsLoaded)
			{
				yield return 0;
			}
			AudioClip clip = element.GetAsset() as AudioClip;
			while(!clip.isReadyToPlay)
			{
				yield return 0;
			}
			CRDownLoadManager.RemoveWWWAsset(element);
			mAudioClips[name] = clip;
		}
	}
}
