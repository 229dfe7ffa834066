/*
 * Builds an engine sound from four looping clips (idle, low, mid and high) whose rpm bands
 * overlap. Awake creates a child AudioSource for each clip, loads the clips from Resources, sets
 * the band limits, then starts all four muted. setrpm then sets each source's volume and pitch
 * from the rpm. In each overlap two clips cross-fade linearly, and pitch is rpm divided by the
 * clip's org rpm.
 */
using UnityEngine;

public class engineaudio : MonoBehaviour {
	/// <summary>
	/// 轮询音效
	/// </summary>
	public AudioSource idle;
	/// <summary>
	/// 低转速音效
	/// </summary>
	public AudioSource low;
	/// <summary>
	/// 中转速音效
	/// </summary>
	public AudioSource mid;
	/// <summary>
	/// 高转速音效
	/// </summary>
	public AudioSource high;
	/// <summary>
	/// 实时转速（0，10000）
	/// </summary>
	public int rpm;
	/// <summary>
	/// 是否能播音效
	/// </summary>
	private bool canPlay;
	
	//声音切入参考范围
	public struct Sec_Para{
		/// <summary>
		/// 最低转速
		/// </summary>
		public int low;
		/// <summary>
		/// 最高转速
		/// </summary>
		public int high;
		/// <summary>
		/// 音源原始转速
		/// </summary>
		public int org;
	}
	//声音播放参数
	Sec_Para Para_Idle 		= new Sec_Para();//轮询
	/// <summary>
	/// Each band is active between low and high; org is the rpm at which its clip plays at pitch 1.
	/// </summary>
	Sec_Para Para_low 		= new Sec_Para();//低
	Sec_Para Para_mid 		= new Sec_Para();//中
	Sec_Para Para_high 		= new Sec_Para();//高

	// Use this for initialization
	void Awake(){		
		string ap = "audio/engine/";
		
		GameObject soundIdle = new GameObject("sound_idle");
        soundIdle.transform.parent = transform;
        soundIdle.transform.localPosition = new Vector3(0, 0, 0);
        idle = soundIdle.AddComponent<AudioSource>();
        idle.clip = Resources.Load(ap + "idle") as AudioClip;
        idle.loop = true;
		
		GameObject soundLow = new GameObject("sound_low");
        soundLow.transform.parent = transform;
        soundLow.transform.localPosition = new Vector3(0, 0, 0);
        low = soundLow.AddComponent<AudioSource>();
        low.clip = Resources.Load(ap + "onlow") as AudioClip;
        low.loop = true;
		
		GameObject soundMid = new GameObject("sound_mid");
        soundMid.transform.parent = transform;
        soundMid.transform.localPosition = new Vector3(0, 0, 0);
        mid = soundMid.AddComponent<AudioSource>();
        mid.clip = Resources.Load(ap + "onmid") as AudioClip;
        mid.loop = true;
		
		GameObject soundHigh = new GameObject("sound_high");
        soundHigh.transform.parent = transform;
        soundHigh.transform.localPosition = new Vector3(0, 0, 0);
        high = soundHigh.AddComponent<AudioSource>();
        high.clip = Resources.Load(ap + "onhigh") as AudioClip;
        high.loop = true;
		
		// Stays false unless all four sources exist; while false, SetMute and setrpm do nothing.
		if (idle != null && low != null && mid != null && high != null) {
			canPlay = true;
		}
		
		//设置声音参数
		Para_Idle.low	= 0;
		Para_Idle.high	= 1800;
		Para_Idle.org	= 1135;
		
		Para_low.low	= 1400;
		Para_low.high	= 4900;
		Para_low.org	= 3000;
		
		Para_mid.low	= 3900;
		Para_mid.high	= 7500;
		Para_mid.org	= 4000;
		
		Para_high.low	= 6300;
		Para_high.high	= 10000;
		Para_high.org	= 6000;
		
		// All clips keep playing, so a change in rpm only changes their volume and pitch.
		SetMute();
		Play();
	}
	
	//音效声音消除
	private void SetMute(){
		if (canPlay) {
			idle.volume =	0;
			low.volume	=	0;
			mid.volume	=	0;
			high.volume	=	0;
		}
	}
	
	//音效停止
	public void Stop(){
		idle.Stop();
		low.Stop();
		mid.Stop();
		high.Stop();
	}
	
	//音效播放
	public void Play(){
		idle.Play();
		low.Play();
		mid.Play();
		high.Play();
	}
	
	//through panLevel class to control 3D && 2D
	#region 接口
	public void set2D(bool flag)
	{
		int v;
		if(flag)
		{
			// With panLevel 0 the sound is 2D; with 1 it is fully 3D positioned.
			v = 0;
		}
		else
		{
			v = 1;
		}
		
		idle.panLevel = v;
		low.panLevel = v;
		mid.panLevel = v;
		high.panLevel = v;
	}
	
	//改变转速
	public void setrpm(int rpm)
	{
		// Below 0 rpm all clips are muted. Example at 1600: idle volume is (1800-1600)/(1800-1400)
		// = 0.5 at pitch about 1.41, and low volume is (1600-1400)/400 = 0.5 at pitch about 0.53.
		// At 4500, low is (4900-4500)/1000 = 0.4 and mid is 0.6, so each pair of volumes sums to
		// 1.
		if(!canPlay){return;}
		
		if(rpm < Para_Idle.low)
		{
			//当转速小于轮询音时，声音为0
			SetMute();
			return ;
		}
		else if(rpm <= Para_Idle.high)
		{
			//当转速大于轮询音，小于下一音效时，
			//转速在最低转速和下一音效最低转速中间时，相差音量为线性比列；
			if(rpm < Para_low.low)
			{
				idle.volume = 1;
			}
			else
			{
				idle.volume = (Para_Idle.high - rpm)
					/(Para_Idle.high - Para_low.low + 0.0f);
			}
			
			idle.pitch = rpm / (Para_Idle.org + 0.0f);
		}
		else
		{
			idle.volume = 0;
		}
		
		//当转速在一级音效之间时
		if(rpm > Para_low.low
			&& rpm <= Para_low.high)
		{
			//线性改变音效频率
			low.pitch = rpm / (Para_low.org + 0.0f);
			
			//判断当前音效需要增加还是减少
			//当转速小于轮询最高时，转速在低转速最低和轮询最高中间时，
			//相差音量为线性比列；
			//而当转速大于中转速最低转速时，有轮询最高转速和中转速最低转速中间时，
			//相差音量为线性比列
			if(rpm <= Para_Idle.high)
			{
				low.volume = (rpm - Para_low.low)
					/(Para_Idle.high - Para_low.low + 0.0f);
			}
			else if(rpm > Para_mid.low)
			{
				low.volume = (Para_low.high - rpm)
					/(Para_low.high - Para_mid.low + 0.0f);
			}
			else
			{
				low.volume = 1;
			}
		}
		else
		{
			low.volume = 0;
		}
		
		//以下二级号的，三级音效非常的的类似，具体步骤看上文关于一级音效代码的注释
		if(rpm > Para_mid.low
			&& rpm <= Para_mid.high)
		{
			mid.pitch = rpm / (Para_mid.org + 0.0f);
			
			if(rpm <= Para_low.high)
			{
				mid.volume = (rpm - Para_mid.low) /(Para_low.high - Para_mid.low + 0.0f);
			}
			else if(rpm > Para_high.low)
			{
				mid.volume = (Para_mid.high - rpm) /(Para_mid.high - Para_high.low + 0.0f);
			}
			else
			{
				mid.volume = 1;
			}
		}
		else
		{
			mid.volume = 0;
		}
		
		// The high band has no upper limit; above 7500 its volume stays 1 and its pitch keeps
		// rising with rpm.
		if(rpm > Para_high.low)
		{
			high.pitch = rpm/(Para_high.org + 0.0f);
			
			if(rpm <= Para_mid.high)
			{
				high.volume = (rpm - Para_high.low) /(Para_mid.high - Para_high.low + 0.0f);
			}
			else
			{
				high.volume = 1;
			}
		}
		else
		{
			high.volume = 0;
		}
	}
	#endregion
}
