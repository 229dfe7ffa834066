/*
 * Simulates one car in a race. It turns four stat points into acceleration, top speed and shift
 * tolerances, then runs a per-tick speed model driven by gear, RPM, nitrous and drift state. The
 * race itself plays by setting the speed of an animation clip that carries the car along its path.
 * OnInit starts three coroutines that load audio, wheel and body animations and particle effects;
 * flags set when they finish gate the parts of each tick that use them. Tick does nothing until
 * InitCarData has run, and it needs addRacePath first because SetSpeed writes to the race clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CarRun : CRCar
{
	public UInt32 gearID = 0;
	public UInt32 engineID = 0;
	public UInt32 n2oID = 0;

	/// <summary>
	/// Raw stat points that InitCarData scales into the derived values below; 5000 is the reference
	/// value each formula divides by.
	/// </summary>
	public ObscuredInt acceleratePoint = 5000;
	public ObscuredInt topSpeedPoint = 5000;
	public ObscuredInt giftPoint = 5000;
	public ObscuredInt controlPoint = 5000;
	/// <summary>
	/// Derived by InitCarData; with all four points at 5000 they come out as accelerate 50,
	/// topSpeed 500, gift 1, control 1 and shiftWindow 2.5.
	/// </summary>
	public ObscuredFloat accelerate = 0f;
	public ObscuredFloat topSpeed = 0f;
	public ObscuredFloat gift = 0f;
	public ObscuredFloat control = 0f;
	public ObscuredFloat shiftWindow = 0f;

	public ObscuredBool powerOn = false;
	public ObscuredInt gear = 0;
	public ObscuredInt maxGear = 6;
	public ObscuredInt RPM = 0;
	public ObscuredInt max_RPM = 8000;
	public ObscuredInt best_RPM = 7500;
	public ObscuredFloat accelerateReal = 0f;
	/// <summary>
	/// speed is what the car actually moves at; engineSpeed is the target that move pushes speed
	/// towards, so speed lags behind it.
	/// </summary>
	public ObscuredFloat speed = 0f;
	public ObscuredFloat engineSpeed = 0;
	/// <summary>
	/// Per-gear fraction of topSpeed, indexed by gear from 0 to 7; initGear overwrites these
	/// defaults from the gearbox table.
	/// </summary>
	public ObscuredFloat[] gear_TP = {0.25f, 0.381f, 0.627f, 0.786f, 0.887f, 0.954f, 1.0f, 1.0f};
	/// <summary>
	/// Per-gear acceleration multiplier, indexed like gear_TP, so higher gears accelerate less.
	/// </summary>
	public ObscuredFloat[] gear_A = {1.0f, 1.0f, 0.647f, 0.418f, 0.266f, 0.177f, 0.117f, 0.100f};

	/// <summary>
	/// Power multiplier that GearUp lowers after a poor shift and move raises back towards 1 while
	/// power is on.
	/// </summary>
	public ObscuredFloat powerTrun = 1f;
	/// <summary>
	/// Extra fraction added to the speed cap and acceleration while nitrous is active; 0.4 means
	/// 1.4 times.
	/// </summary>
	public ObscuredFloat nitrousPower = 0.4f;

	public ObscuredBool isNitrous = false;
	public ObscuredBool isDrift = false;
	/// <summary>
	/// Set by Drift when the drift began above the drift speed threshold; it picks the timed-decay
	/// branch in move.
	/// </summary>
	ObscuredBool isDriftHight;
	ObscuredFloat driftBeginSpeed = 0f;
	ObscuredFloat driftEndSpeed = 0f;
	ObscuredFloat driftBeginTime = 0f;
	public ObscuredFloat qte = 0f;

	/// <summary>
	/// Time.time of the last gear change; move withholds power for 0.1 s after it, and ShiftEffect
	/// stops the sparks 0.2 s after it.
	/// </summary>
	public ObscuredFloat shiftDely;

	public engineaudio engineSound;
	public AudioSource turboSound;
	public AudioSource gearSound;
	public AudioSource nitrousSound;
	public AudioSource tyerSound;
	public AudioSource tyerBreakSound;
	/// <summary>
	/// Remembers play or stop requests so that initAudioSource, which finishes later, honours a
	/// stopSound made while it was still loading.
	/// </summary>
	bool isPlaySound = true;

	/// <summary>
	/// Only InitCarData sets this, and Tick skips all work until it is true.
	/// </summary>
	bool carInit = false;

	public CarControl myControl;

	public Transform cameraPoint;

	string nitrousEffectName = "nitrous";
	string shiftEffectName = "spark";
	string tyersEffectName = "smoke";
	String trailEffectName = "trail";

	Transform carBody;
	Transform carWheels;
	Transform carWheelLeft;
	Transform carWheelRight;
	GameObject carTailLight;

	Rigidbody ridBody;
	AnimationState raceAni;
	AnimationState ani_carBody;
	List<AnimationState> aniRoll_f = new List<AnimationState>(2);
	List<AnimationState> aniRoll_r = new List<AnimationState>(2);

	List<ParticleEmitter> parNitrous = new List<ParticleEmitter>(2);
	List<ParticleEmitter> parSpark = new List<ParticleEmitter>(2);
	List<ParticleEmitter> parSmokeTyers = new List<ParticleEmitter>(2);
	List<TrailRenderer> parTrails = new List<TrailRenderer>(2);
	List<ParticleSystem> parBreaks = new List<ParticleSystem>(4);
	List<ParticleSystem> parSmokes = new List<ParticleSystem>(2);

	bool isloadAnimation;
	bool isloadEffect;
	/// <summary>
	/// Camera point position at init, kept so moveCam(float) can bring the camera back to it.
	/// </summary>
	Vector3 cpOrigin;

	/// <summary>
	/// Caches the camera point and its start position, makes sure the root has an Animation
	/// component for the race clip, and finds the body, wheel and tail light nodes that setAngle,
	/// Drift and carStart use.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();

		cameraPoint = getCameraPoint(CarPoint.CP_Race);
		cpOrigin = cameraPoint.localPosition;

		if (!animation)
		{
			gameObject.AddComponent<Animation>();
		}
		initRigidBody();

		// These run concurrently over later frames, so their results are not ready when OnInit
		// returns.
		StartCoroutine(initAudioSource());
		StartCoroutine(initCarAnimation());
		StartCoroutine(initCarEffect());

		Transform toukui = mTram.FindChild("car/carbody/car/toukui");
		if (toukui && toukui.renderer)
		{
			toukui.renderer.enabled = true;
		}

		carBody = transform.FindChild("car/carbody");
		carWheels = transform.FindChild("car/wheels");
		carWheelLeft = transform.FindChild("car/wheels/Control_left");
		carWheelRight = transform.FindChild("car/wheels/Control_right");
		carTailLight = transform.FindChild("car/carbody/carEnd_light").gameObject;
	}

	void initRigidBody()
	{
	}

	/// <summary>
	/// Finds or adds the audio source under each named child, then loads each clip in turn, waiting
	/// for one to finish before starting the next.
	/// </summary>
	IEnumerator initAudioSource()
	{
		Transform sound = mTram.FindChild("car/carbody/sound/Engine_Audio");
		engineSound = sound.gameObject.AddComponent<engineaudio>();
		engineSound.set2D(false);

		sound = mTram.FindChild("car/carbody/sound/Gear_Audio");
		gearSound = sound.GetComponent<AudioSource>();
		if (!gearSound)
		{
			gearSound = sound.gameObject.AddComponent<AudioSource>();
		}
		gearSound.panLevel = 0.0f;
		gearSound.playOnAwake = false;
		yield return StartCoroutine(loadAudio("Gear2", gearSound));

		sound = mTram.FindChild("car/carbody/sound/Nitrous_Audio");
		nitrousSound = sound.GetComponent<AudioSource>();
		if (!nitrousSound)
		{
			nitrousSound = sound.gameObject.AddComponent<AudioSource>();
		}
		nitrousSound.playOnAwake = false;
		yield return StartCoroutine(loadAudio("Nitrous", nitrousSound));

		sound = mTram.FindChild("car/carbody/sound/Turbo_Audio");
		turboSound = sound.GetComponent<AudioSource>();
		if (!turboSound)
		{
			turboSound = sound.gameObject.AddComponent<AudioSource>();
		}
		turboSound.loop = true;
		yield return StartCoroutine(loadAudio("Turbo", turboSound));

		sound = mTram.FindChild("car/carbody/sound/Tyer_Audio");
		tyerSound = sound.GetComponent<AudioSource>();
		if (!tyerSound)
		{
			tyerSound = sound.gameObject.AddComponent<AudioSource>();
		}
		tyerSound.bypassEffects = true;
		tyerSound.loop = true;
		yield return StartCoroutine(loadAudio("Tyer", tyerSound));

		sound = mTram.FindChild("car/carbody/sound/TyerBreak_Audio");
		tyerBreakSound = sound.GetComponent<AudioSource>();
		if (!tyerBreakSound)
		{
			tyerBreakSound = sound.gameObject.AddComponent<AudioSource>();
		}
		tyerBreakSound.bypassEffects = true;
		tyerBreakSound.loop = true;
		yield return StartCoroutine(loadAudio("Tyer", tyerBreakSound));
		// The brake-tyre loop starts silent; SoundControl raises its volume only while drifting.
		tyerBreakSound.volume = 0f;

		// Applies whichever sound state was last requested while the clips loaded.
		if (isPlaySound)
		{
			playSound();
		}
		else
		{
			stopSound();
		}
	}

	/// <summary>
	/// Polls once per frame until the asset has downloaded and the clip reports it is ready, and
	/// only then assigns it to the source.
	/// </summary>
	IEnumerator loadAudio(string sName, AudioSource source)
	{
		WWWElement element = CRVoiceManager.GetAudioWWWElement(sName.ToLower());
		while (!element.IsLoaded)
		{
			yield return 0;
		}

		AudioClip clip = element.GetAsset() as AudioClip;
		while (!clip.isReadyToPlay)
		{
			yield return 0;
		}
		source.clip = clip;
	}

	/// <summary>
	/// Adds a clamped body clip to the car body, plus one roll clip instance per wheel child named
	/// wheel_left or wheel_right under each Control_ node; the roll states start at speed 0, and
	/// AnimationEffect drives them by speed later.
	/// </summary>
	IEnumerator initCarAnimation()
	{
		AnimationClip aniClip_cbody = Instantiate(Resources.Load("Prefab/Animation/g_carbody")) as AnimationClip;
		AnimationClip aniClip_r = Instantiate(Resources.Load("Prefab/Animation/g_roll")) as AnimationClip;

		aniClip_cbody.wrapMode = WrapMode.ClampForever;

		Transform trm = mTram.FindChild("car/carbody");
		ani_carBody = AddAnimatinClip(aniClip_cbody, trm);

		trm = mTram.FindChild("car/wheels");
		if (trm)
		{
			foreach (Transform t in trm)
			{
				if (t.name.StartsWith("Control_"))
				{
					foreach (Transform tc in t)
					{
						if (tc.name.StartsWith("wheel_left") || tc.name.StartsWith("wheel_right"))
						{
							AnimationClip aniClip = Instantiate(aniClip_r) as AnimationClip;
							aniClip.wrapMode = WrapMode.ClampForever;
							AnimationState s = AddAnimatinClip(aniClip, tc);
							s.speed = 0f;
							// Wheel names ending in rear go to the rear list, which
							// AnimationEffect spins differently in gear 0.
							if (tc.name.EndsWith("rear"))
							{
								aniRoll_r.Add(s);
							}
							else
							{
								aniRoll_f.Add(s);
							}
						}
					}
				}
			}
		}

		isloadAnimation = true;
		yield return 0;
	}

	/// <summary>
	/// Adds the clip under its own name to the node's Animation, creating the component if needed,
	/// starts it, and returns its state so callers can control speed.
	/// </summary>
	AnimationState AddAnimatinClip(AnimationClip clip, Transform pos)
	{
		Animation ani = pos.GetComponent<Animation>();
		if (!ani)
		{
			ani = pos.gameObject.AddComponent<Animation>();
		}

		ani.AddClip(clip, clip.name);
		ani.Play(clip.name);
		AnimationState state = ani[clip.name];

		return state;
	}

	/// <summary>
	/// Waits for seven particle assets one after another, then attaches instances to matching nodes
	/// under the effect node.
	/// </summary>
	IEnumerator initCarEffect()
	{
		WWWElement p_nitrous = CRDownLoadManager.GetWWWAsset("effect_nitrous", DownLoadType.DT_Particle);
		while (!p_nitrous.IsLoaded)
		{
			yield return 0;
		}

		WWWElement p_smokeTyers = CRDownLoadManager.GetWWWAsset("effect_smoke3", DownLoadType.DT_Particle);
		while (!p_smokeTyers.IsLoaded)
		{
			yield return 0;
		}

		WWWElement p_spark = CRDownLoadManager.GetWWWAsset("effect_spark", DownLoadType.DT_Particle);
		while (!p_spark.IsLoaded)
		{
			yield return 0;
		}

		WWWElement t1 = CRDownLoadManager.GetWWWAsset("effect_trail1", DownLoadType.DT_Particle);
		while (!t1.IsLoaded)
		{
			yield return 0;
		}

		WWWElement t2 = CRDownLoadManager.GetWWWAsset("effect_trail2", DownLoadType.DT_Particle);
		while (!t2.IsLoaded)
		{
			yield return 0;
		}

		WWWElement b1 = CRDownLoadManager.GetWWWAsset("effect_smoke_break", DownLoadType.DT_Particle);
		while (!b1.IsLoaded)
		{
			yield return 0;
		}

		WWWElement b2 = CRDownLoadManager.GetWWWAsset("effect_smoke_break2", DownLoadType.DT_Particle);
		while (!b2.IsLoaded)
		{
			yield return 0;
		}

		// Nodes are matched by exact name; nodes whose names start with light are switched off
		// instead.
		Transform effect = mTram.FindChild("car/carbody/car/effect");
		int num = effect.childCount;
		for (int key = 0; key < num; key++)
		{
			Transform node = effect.GetChild(key);
			if (node.name == "effect_trail1")
			{
				parTrails.Add(AddTrailRenderer(t1, node));
			}
			else if (node.name == "effect_trail2")
			{
				parTrails.Add(AddTrailRenderer(t2, node));
			}
			else if (node.name == nitrousEffectName)
			{
				parNitrous.Add(AddParticleEmitter(p_nitrous, node));
			}
			else if (node.name == shiftEffectName)
			{
				parSpark.Add(AddParticleEmitter(p_spark, node));
			}
			else if (node.name.StartsWith("light"))
			{
				node.gameObject.SetActive(false);
			}
		}

		// One brake-smoke instance from effect_smoke_break2 goes under each of the four wheel
		// control nodes.
		effect = mTram.FindChild("car/wheels/Control_left/effect_smoke_break");
		parBreaks.Add(AddParticleEmitter1(b2, effect));
		effect = mTram.FindChild("car/wheels/Control_right/effect_smoke_break");
		parBreaks.Add(AddParticleEmitter1(b2, effect));
		effect = mTram.FindChild("car/wheels/Control_left2/effect_smoke_break");
		parBreaks.Add(AddParticleEmitter1(b2, effect));
		effect = mTram.FindChild("car/wheels/Control_right2/effect_smoke_break");
		parBreaks.Add(AddParticleEmitter1(b2, effect));

		// A second smoke from effect_smoke_break goes under the two rear controls only; carStart
		// later destroys these.
		effect = mTram.FindChild("car/wheels/Control_left2/effect_smoke_break");
		parSmokes.Add(AddParticleEmitter1(b1, effect));
		effect = mTram.FindChild("car/wheels/Control_right2/effect_smoke_break");
		parSmokes.Add(AddParticleEmitter1(b1, effect));

		// Everything starts off; isloadEffect then lets AudioAndAnimations drive the effects each
		// tick.
		stopAllEffects();
		NitrouEffect();

		isloadEffect = true;
	}

	ParticleEmitter AddParticleEmitter(WWWElement element, Transform pos)
	{
		if (!pos)
		{
			return null;
		}
		GameObject obj = Instantiate(element.GetAsset()) as GameObject;
		obj.transform.parent = pos;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;

		return obj.GetComponent<ParticleEmitter>();
	}

	ParticleSystem AddParticleEmitter1(WWWElement element, Transform pos)
	{
		if (!pos)
		{
			return null;
		}
		GameObject obj = Instantiate(element.GetAsset()) as GameObject;
		obj.transform.parent = pos;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;

		return obj.GetComponentInChildren<ParticleSystem>();
	}

	TrailRenderer AddTrailRenderer(WWWElement element, Transform pos)
	{
		if (!pos)
		{
			return null;
		}
		GameObject obj = Instantiate(element.GetAsset()) as GameObject;
		obj.transform.parent = pos;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;

		return obj.GetComponent<TrailRenderer>();
	}

	/// <summary>
	/// Example with topSpeedPoint 6000 and acceleratePoint 4000 (mean 5000) and gift and control
	/// points of 5000: accelerate 40, topSpeed 600, gift ratio 1 squared to 1, control 1, and
	/// shiftWindow 1 + 2 = 3, clamped to 2.5. Gift is clamped to 0.1..1 and control to 0.5..1.2.
	/// </summary>
	public bool InitCarData()
	{
		float pTopSpeed = topSpeedPoint;
		float pAccelerate = acceleratePoint;
		float pGift = giftPoint;
		float pControl = controlPoint;

		accelerate = pAccelerate * 50f / 5000f;
		topSpeed = pTopSpeed * 500f / 5000f;
		gift = pGift / ((pTopSpeed + pAccelerate) * 0.5f);
		gift = gift * gift;
		if (gift > 1)
		{
			gift = 1.0f;
		}
		if (gift < 0.1f)
		{
			gift = 0.1f;
		}

		control = pControl / ((pTopSpeed + pAccelerate) * 0.5f);
		control = control * control;
		if (control > 1.2f)
			control = 1.2f;
		if (control < 0.5f)
			control = 0.5f;

		// Ratio to the mean plus twice the control point over 5000, clamped to 0.75..2.5; GearTip
		// scales its RPM bands by this value.
		shiftWindow = pControl / ((pTopSpeed + pAccelerate) * 0.5f) + 2f * pControl / 5000f;
		if (shiftWindow > 2.5f)
			shiftWindow = 2.5f;
		if (shiftWindow < 0.75f)
			shiftWindow = 0.75f;

		carInit = true;
		return carInit;
	}

	/// <summary>
	/// Looks up the module row, takes the gearbox id from md_other2 and the gear count from
	/// md_other1, and fills both gear arrays from the gearbox table in thousandths.
	/// </summary>
	public void initGear(UInt32 id)
	{
		gearID = id;
		Debuger.Log("@@@------------>gearID=" + gearID);
		CRConfigManager.ModulesObj config = CRConfigManager.cfg_Modules[gearID];
		int gearBoxID = (int)config.md_other2;
		Debuger.Log("######===========>abs=" + gearBoxID);
		CRConfigManager.GearBoxObj data = CRConfigManager.cfg_GearBoxs[(UInt32)gearBoxID];


		maxGear = config.md_other1;
		// Reads as many entries as gear_TP holds, so both gearbox arrays need at least that many.
		for (int i = 0; i < gear_TP.Length; i++)
		{
			gear_TP[i] = data.gb_topspeed[i] / 1000f;
			gear_A[i] = data.gb_accelerate[i] / 1000f;
		}
	}

	public void initEngine(UInt32 id)
	{
		engineID = id;
		CRConfigManager.ModulesObj config = CRConfigManager.cfg_Modules[id];
		max_RPM = config.md_other1;
		best_RPM = config.md_other2;
	}

	/// <summary>
	/// Example: md_other2 of 200 gives 200 * 2 / 1000 = 0.4.
	/// </summary>
	public void initN2o(UInt32 id)
	{
		n2oID = id;
		CRConfigManager.ModulesObj config = CRConfigManager.cfg_Modules[id];
		nitrousPower = config.md_other2 * 2f / 1000f;
	}

	/// <summary>
	/// Sets the path clip as the root animation without playing it automatically; later, SetSpeed
	/// drives its speed and GetDistance reads its time.
	/// </summary>
	public void addRacePath(AnimationClip path)
	{
		if (!animation)
		{
			gameObject.AddComponent<Animation>();
		}
		animation.AddClip(path, path.name);
		animation.playAutomatically = false;
		animation.Stop();
		animation.clip = path;
		raceAni = animation[path.name];
	}

	/// <summary>
	/// Destroys the rear smoke instances and clears the list so SmokeEffect and stopAllEffects no
	/// longer touch them.
	/// </summary>
	public void carStart()
	{
		foreach (ParticleSystem ps1 in parSmokes)
		{
			if (ps1)
			{
				Destroy(ps1.gameObject);
			}
		}
		parSmokes.Clear();
		carTailLight.SetActive(false);
	}

	// 停止移动
	public void stopMove()
	{
		// Freezes every state on the root Animation, including the race path, which halts the car
		// along its route.
		foreach (AnimationState item in animation)
		{
			item.speed = 0;
		}
		stopSound();
		stopAllEffects();
	}

	public void stopSound()
	{
		isPlaySound = false;
		if (engineSound)
		{
			engineSound.Stop();
		}
		if (turboSound)
		{
			turboSound.Stop();
		}
		if (gearSound)
		{
			gearSound.Stop();
		}
		if (nitrousSound)
		{
			nitrousSound.Stop();
		}
		if (tyerSound)
		{
			tyerSound.Stop();
		}
		if (tyerBreakSound)
		{
			tyerBreakSound.Stop();
		}
	}

	public void playSound()
	{
		isPlaySound = true;
		if (engineSound)
		{
			engineSound.Play();
		}
		if (tyerBreakSound)
		{
			tyerBreakSound.Play();
		}
	}

	/// <summary>
	/// The body and the wheel group tween to y angle; the two steering nodes, which are children of
	/// the wheel group, tween to -angle so their world heading stays as it was. The second tween
	/// uses the default ease type.
	/// </summary>
	public void setAngle(float angle, float time, iTween.EaseType ease)
	{
		Hashtable ht = new Hashtable();
		ht.Add("y", angle);
		ht.Add("time", time);
		ht.Add("islocal", true);
		ht.Add("easetype", ease);
		iTween.RotateTo(carBody.gameObject, ht);
		iTween.RotateTo(carWheels.gameObject, ht);

		ht = new Hashtable();
		ht.Add("y", -angle);
		ht.Add("time", time);
		ht.Add("islocal", true);
		iTween.RotateTo(carWheelLeft.gameObject, ht);
		iTween.RotateTo(carWheelRight.gameObject, ht);
	}

	/// <summary>
	/// Example with max_RPM 8000, best_RPM 7500 and shiftWindow 2.5: W is 20000, so Perfect is
	/// within 600 RPM of 7500, Excellent within 1000, Good within 1800 and Well within 3000;
	/// anything else, or a shift that is not allowed, is Bad.
	/// </summary>
	public GearState GearTip()
	{
		if (gear < maxGear && !isDrift)
		{
			float PM = Mathf.Abs(RPM - best_RPM);
			float W = max_RPM * shiftWindow;
			if (PM < W * 0.03f)
			{
				return GearState.GS_Perfect;
			}
			else if (PM < W * 0.05f)
			{
				return GearState.GS_Excellent;
			}
			else if (PM < W * 0.09f)
			{
				return GearState.GS_Good;
			}
			else if (PM < W * 0.15f)
			{
				return GearState.GS_Well;
			}
		}
		return GearState.GS_Bad;
	}

	/// <summary>
	/// Rates the shift before changing gear, because GearTip reads the current gear and RPM; the
	/// rating sets how much power is lost, and move recovers it afterwards.
	/// </summary>
	public bool GearUp()
	{
		if (gear < maxGear && !isDrift)
		{
			shiftDely = Time.time;
			GearState tip = GearTip();
			switch (tip)
			{
				case GearState.GS_Perfect:
					powerTrun = 1f;
					break;
				case GearState.GS_Excellent:
					powerTrun = 0.9f * control;
					break;
				case GearState.GS_Good:
					powerTrun = 0.8f * control;
					break;
				case GearState.GS_Well:
					powerTrun = 0.8f * control;
					break;
				case GearState.GS_Bad:
					powerTrun = 0.7f * control;
					break;
			}
			if (gearSound)
			{
				gearSound.Play();
			}
			Shift(gear + 1);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only shifts down to gear 1, so gear 0 is never re-entered this way.
	/// </summary>
	public void GearDown()
	{
		if (gear > 1 && !isDrift)
		{
			shiftDely = Time.time;
			if (gearSound)
			{
				gearSound.Play();
			}
			Shift(gear - 1);
		}
	}
	/// <summary>
	/// Turns sparks on; ShiftEffect turns them off once 0.2 s have passed since shiftDely.
	/// </summary>
	void Shift(int a)
	{
		gear = a;
		ParticleSet(parSpark, true);
	}

	/// <summary>
	/// Allowed only in a forward gear, outside a drift and when nitrous is not already running; the
	/// effects follow on the next tick through NitrouEffect.
	/// </summary>
	public bool Nitrous()
	{
		if (!isNitrous && gear > 0 && !isDrift)
		{
			isNitrous = true;
			nitrousSound.Play();
			return true;
		}
		return false;
	}
	public void EndNitrous()
	{
		isNitrous = false;
		if (nitrousSound)
		{
			nitrousSound.Stop();
		}
	}

	public void Finish()
	{
	}

	/// <summary>
	/// Forwards only when a control is attached.
	/// </summary>
	void QTE_ID(int id)
	{
		if (myControl)
		{
			myControl.QTE(id);
		}
	}

	public void QTE_Tip(int id)
	{
		myControl.QTE_Tip(id);
	}

	/// <summary>
	/// Records the entry speed and starts the drift clock that move's drift branches use; the
	/// engine sound stops and the tail light shows until DriftEnd.
	/// </summary>
	public void Drift()
	{
		if (myControl)
		{
			myControl.Drift(true);
		}

		driftBeginSpeed = speed;
		isDriftHight = false;
		// Threshold is 70 percent of the gear-3 top speed, e.g. 500 * 0.786 * 0.7 = 275.1 with
		// defaults.
		float gearMaxSpeed = topSpeed * gear_TP[3] * 0.7f;
		if (driftBeginSpeed > gearMaxSpeed)
		{
			// With the values above and both points at 5000: 220.08 + 75 + 25 = 320.08, which move
			// scales by qte to get the speed the drift decays towards.
			driftEndSpeed = gearMaxSpeed * 0.8f + controlPoint * 0.15f / 10f + giftPoint * 0.05f / 10f;
			isDriftHight = true;
		}

		isDrift = true;

		// Gears above 3 drop to 3, matching the gear-3 values the drift formulas use.
		if (gear > 3)
		{
			Shift(3);
		}
		driftBeginTime = Time.time;
		engineSound.Stop();
		carTailLight.SetActive(true);

	}

	/// <summary>
	/// Shifts up while speed exceeds about 92 percent of the current gear's top (7500 / 8000 *
	/// 0.985 = 0.923), stopping at maxGear, so the car leaves the drift in a fitting gear.
	/// </summary>
	public void DriftEnd()
	{
		float lRPM = best_RPM / (float)max_RPM * 0.985f;
		while (speed > topSpeed * gear_TP[gear] * lRPM)
		{
			if (gear < maxGear)
			{
				Shift(gear + 1);
			}
			else
			{
				break;
			}
		}
		isDrift = false;
		qte = 0f;
		if (myControl)
		{
			myControl.Drift(false);
		}
		engineSound.Play();
		carTailLight.SetActive(false);
	}

	public void SetCamera(String cam)
	{
		if (myControl)
		{
			myControl.SetCamera(cam);
		}
	}

	public float getMaxSpeed()
	{
		return topSpeed * gear_TP[gear];
	}

	/// <summary>
	/// Top speed of the current gear scaled by best_RPM over max_RPM, e.g. 500 * 0.786 * 0.9375 in
	/// gear 3 with defaults.
	/// </summary>
	public float getBestRMPSpeed()
	{
		return getMaxSpeed() * (best_RPM / (float)max_RPM);
	}

	public float getAccelerateReal()
	{
		return accelerate * gear_A[gear] * gift;
	}

	/// <summary>
	/// Runs one step of the simulation and then updates feedback; move reads Time.deltaTime, so
	/// this is meant to run once per frame.
	/// </summary>
	public void Tick()
	{
		if (carInit)
		{
			move();

			AudioAndAnimations();
		}
	}

	/// <summary>
	/// Updates engineSpeed from power, gear, nitrous and drift state, derives RPM from it, moves
	/// speed towards engineSpeed and passes the result to the race clip.
	/// </summary>
	void move()
	{
		float pAccelerate = 1f;
		float nitrousAdd = 1.0f;
		if (isNitrous)
		{
			nitrousAdd = nitrousPower + 1.0f;
		}
		float gearMaxSpeed = topSpeed * gear_TP[gear] * nitrousAdd;

		// Within 0.1 s of a shift this fails, and the car coasts in the else branch.
		if (powerOn && (Time.time - shiftDely) > 0.1f)
		{
			// Recovers at 0.5 * gear_A per second, e.g. 0.7 to 1.0 takes 0.6 s in gear 0 or 1.
			if (powerTrun < 1.0f)
			{
				powerTrun += 0.5f * gear_A[gear] * Time.deltaTime;
				if (powerTrun > 1.0f)
				{
					powerTrun = 1.0f;
				}
			}
			float Temp1 = 1f;
			if (!isDrift)
			{
				// Below the gear cap engineSpeed rises; above it, for instance after nitrous ends,
				// it falls faster the further it is over.
				if (engineSpeed <= gearMaxSpeed)
				{
					if (gear == 0)
					{
						// Gear 0 keeps at least 10 * gear_A[0] of acceleration.
						float accMin = 10.0f * gear_A[gear];
						float accTemp = accelerate * gear_A[gear] * Temp1 * powerTrun * gift * nitrousAdd;
						accelerateReal = Mathf.Max(accMin, accTemp);
					}
					else
					{
						accelerateReal = accelerate * gear_A[gear] * Temp1 * powerTrun * gift * nitrousAdd;
					}

					engineSpeed += Time.deltaTime * accelerateReal;
				}
				else
				{
					accelerateReal = -(accelerate * gear_A[gear] * Temp1 * powerTrun * gift * nitrousAdd) * (engineSpeed / gearMaxSpeed);
					engineSpeed += Time.deltaTime * accelerateReal;
				}
			}
			else if (isDriftHight)
			{
				// engineSpeed eases from driftBeginSpeed towards driftEndSpeed * qte: the factor
				// is 0 at the start, 0.5 after 0.1 s and tends to 1.
				float speedOffset = driftBeginSpeed - driftEndSpeed * qte;
				float driftTime = Time.time - driftBeginTime;
				engineSpeed = driftBeginSpeed - speedOffset * (1 - 1 / (driftTime * 20 + 2) * 2);
			}
			else
			{
				// Low-speed drift: accelerates in proportion to qte and caps at 60 percent of the
				// gear-3 top speed.
				float driftAccelerate = accelerate * gear_A[3] * powerTrun * gift * qte;
				engineSpeed += Time.deltaTime * driftAccelerate;
				float driftMax = topSpeed * gear_TP[3] * 0.6f;
				if (engineSpeed > driftMax)
				{
					engineSpeed = driftMax;
				}
			}
		}
		else
		{
			// Without power, engineSpeed decays at 10 per second plus a term that grows with the
			// square of its share of the gear cap (gear 0) or of topSpeed.
			if (gear == 0)
			{
				engineSpeed -= Time.deltaTime * (10 * pAccelerate * Mathf.Pow(((float)engineSpeed / gearMaxSpeed), 2) + 10);
			}
			else
			{
				engineSpeed -= Time.deltaTime * (15 * pAccelerate * Mathf.Pow(((float)engineSpeed / topSpeed), 2) + 10);
			}
		}

		if (engineSpeed < 0)
		{
			engineSpeed = 0;
		}

		float velocityRPM = 0f;
		// Dividing by nitrousAdd removes the boost, so RPM is measured against the unboosted gear
		// top and hits the max_RPM clamp while nitrous pushes past it.
		float calcRPM = max_RPM * (float)engineSpeed / ((float)gearMaxSpeed / nitrousAdd);

		// velocityRPM restarts at zero each call, so this is a single damped step towards calcRPM
		// rather than a continuous smoothing.
		RPM = (int)Mathf.Round(Mathf.SmoothDamp(RPM, calcRPM, ref velocityRPM, 0.1f));

		// RPM stays between 800 and max_RPM.
		if (RPM < 800)
		{
			RPM = 800;
		}
		if (RPM > max_RPM)
		{
			RPM = max_RPM;
		}

		if (!isDrift)
		{
			if (gear > 0 && powerOn && speed <= gearMaxSpeed)
			{
				float rpmtemp1 = 1.0f;
				// Above best_RPM without nitrous, speed follows more slowly: at 7750 with best
				// 7500 and max 8000, (250 / 500)^2 = 0.25 gives 0.75, with 0.25 as the floor.
				if (!isNitrous && RPM > best_RPM)
				{
					rpmtemp1 = 1 - Mathf.Pow((float)(RPM - best_RPM) / (float)(max_RPM - best_RPM), 2);
					if (rpmtemp1 < 0.25f)
					{
						rpmtemp1 = 0.25f;
					}
				}
				// Speed closes 95 percent of the gap per second, scaled by the RPM factor.
				speed += Time.deltaTime * ((engineSpeed - speed) * 0.95f * rpmtemp1);
			}
			else
			{
				// Coasting or above the gear cap: speed drops at 10 per second plus 15 times its
				// squared share of topSpeed.
				speed -= Time.deltaTime * (15 * pAccelerate * Mathf.Pow((speed / topSpeed), 2) + 10);
			}
		}
		else
		{
			speed += Time.deltaTime * ((engineSpeed - speed) * 0.95f);
		}

		if (speed < 0)
		{
			speed = 0;
		}

		// The race clip's playback speed is proportional to speed, so clip time is distance along
		// the path.
		SetSpeed(speed * 0.0028f);
	}

	/// <summary>
	/// Sound and animation run every tick; effects wait until initCarEffect has attached them.
	/// </summary>
	public void AudioAndAnimations()
	{
		SoundControl();
		AnimationEffect();

		if (!isloadEffect) return;

		SmokeEffect();
		NitrouEffect();
		TrailsControl();
		ShiftEffect();
	}

	public float GetDistance()
	{
		return raceAni.time;
	}

	public void SetSpeed(float speed)
	{
		raceAni.speed = speed;
	}

	public void setCamPos(Vector3 pos)
	{
		Transform camPoint = getCameraPoint(CarPoint.CP_Race);
		if (camPoint)
		{
			camPoint.localPosition = pos;
		}
	}

	/// <summary>
	/// Returns the camera to the position stored by OnInit.
	/// </summary>
	public void moveCam(float moveTime)
	{
		moveCam(cpOrigin, moveTime);
	}

	public void moveCam(Vector3 tpos, float moveTime)
	{
		Transform camPoint = getCameraPoint(CarPoint.CP_Race);
		if (camPoint)
		{
			Hashtable ht = new Hashtable();
			ht.Add("position", tpos);
			ht.Add("time", moveTime);
			ht.Add("islocal", true);
			ht.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.MoveTo(camPoint.gameObject, ht);
		}

	}

	/// <summary>
	/// Halts wheel and body animation and stops every particle list apart from sparks and nitrous,
	/// which ParticleSet handles.
	/// </summary>
	void stopAllEffects()
	{
		foreach (AnimationState item in aniRoll_f)
		{
			item.speed = 0f;
		}

		foreach (AnimationState item in aniRoll_r)
		{
			item.speed = 0f;
		}

		if (ani_carBody)
		{
			ani_carBody.speed = 0f;
		}

		foreach (ParticleEmitter ps in parSmokeTyers)
		{
			if (ps)
			{
				ps.emit = false;
			}
		}

		foreach (ParticleSystem ps in parBreaks)
		{
			if (ps)
			{
				ps.Stop();
			}
		}

		foreach (ParticleSystem ps in parSmokes)
		{
			if (ps)
			{
				ps.Stop();
			}
		}
	}

	/// <summary>
	/// Rear wheels spin with engineSpeed, or at a fixed 70 in gear 0 while the fronts stand still;
	/// the body shakes only when nearly stationary, e.g. RPM 4000 of 8000 gives speed 5 * 0.5 + 5 =
	/// 7.5.
	/// </summary>
	void AnimationEffect()
	{
		if (!isloadAnimation) return;

		float RPMPercent = (float)RPM / (float)max_RPM;
		float speedPercent = engineSpeed * 0.28f;
		foreach (AnimationState item in aniRoll_r)
		{
			item.speed = speedPercent;
			if (gear == 0)
			{
				item.speed = 70.0f;
			}
		}

		if (gear == 0)
		{
			speedPercent = 0.0f;
		}
		foreach (AnimationState item in aniRoll_f)
		{
			item.speed = speedPercent;
		}

		if (RPMPercent > 0.1 && speed < 1f)
		{
			ani_carBody.speed = 5 * RPMPercent + 5;
		}
		else
		{
			ani_carBody.speed = 0f;
		}
	}

	void SmokeEffect()
	{
		// Slip ratio 2 * (1 - speed / engineSpeed): engineSpeed 100 and speed 80 give 0.4, squared
		// 0.16, so emission runs from 1.6 to 2.56.
		float speedPercent = (engineSpeed - speed) / (engineSpeed / 2);
		float speedPercent2 = Mathf.Pow((speedPercent > 1 ? 1 : speedPercent), 2);
		foreach (ParticleEmitter ps in parSmokeTyers)
		{
			if (ps)
			{
				if (speedPercent > 0.1)
				{
					ps.emit = true;
					ps.minEmission = speedPercent2 * 5f * 2;
					ps.maxEmission = speedPercent2 * 8f * 2;
					ps.localVelocity = new Vector3(-0.5f * speedPercent2 * 0.50f, 0, 0);
				}
				else
				{
					ps.emit = false;
				}
			}
		}

		// Brake smoke is restarted whenever it has stopped.
		foreach (ParticleSystem ps in parBreaks)
		{
			if (ps && ps.isStopped)
			{
				ps.Play();
			}
		}

		// The rear smoke follows powerOn.
		foreach (ParticleSystem ps in parSmokes)
		{
			if (ps)
			{
				if (powerOn)
				{
					if (ps.isStopped)
					{
						ps.Play();
					}
				}
				else if (ps.isPlaying)
				{
					ps.Stop();
				}
			}
		}
	}

	void ShiftEffect()
	{
		float delay = Time.time - shiftDely;
		if (delay > 0.2f)
		{
			ParticleSet(parSpark, false);
		}
	}

	void ParticleSet(List<ParticleEmitter> particles, bool open)
	{
		foreach (ParticleEmitter ps in particles)
		{
			if (ps)
			{
				ps.emit = open;
			}
		}
	}

	void NitrouEffect()
	{
		if (isNitrous)
		{
			ParticleSet(parNitrous, true);
		}
		else
		{
			ParticleSet(parNitrous, false);
		}
	}

	private void TrailsControl()
	{

	}

	/// <summary>
	/// While drifting with any speed the brake-tyre loop plays at a random volume between 0.5 and
	/// 1, picked again each tick; otherwise it is muted, and the engine sound follows RPM.
	/// </summary>
	void SoundControl()
	{
		if (!engineSound || !isPlaySound) return;

		float RPMPercent = (float)RPM / (float)max_RPM;

		if (isDrift && speed > 0f)
		{
			tyerBreakSound.pitch = 1f;
			tyerBreakSound.volume = 1 - UnityEngine.Random.value * 0.5f;
		}
		else
		{
			tyerBreakSound.volume = 0f;
		}

		engineSound.setrpm(RPM);
	}
}
