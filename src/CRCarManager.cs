/*
 * Holds the player's owned cars in a static dictionary filled from server packets, and keeps each
 * car's stats, which come from its fitted part levels and its saved tuning. PacketProc is
 * registered with the network manager in Start and removed in OnDestroy. It deserializes each car
 * message and routes it to AddCar, to CarChange or to direct field updates, then recomputes stats
 * through CarAdjust and tells open screens or registered handlers. The garage car and the shop
 * preview are loaded by coroutines that wait on a download element before attaching a CRCar
 * component and applying the car info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;

/// <summary>
/// Keeps the player's cars (keyed by model id), the car on show in the garage and the shop's new-car preview.
/// </summary>
public class CRCarManager : MonoBehaviour {

	/// <summary>
	/// Awake sets this unconditionally, so a second instance replaces the first after logging an
	/// error.
	/// </summary>
	public static CRCarManager instance;
	/// <summary>
	/// Static, so it is shared with other managers such as the car park, which reads carData from
	/// it. Keyed by Carsdb.Modelid, so a second message for the same model replaces the entry.
	/// </summary>
	public static Dictionary<uint, CarInfo> ownCars = new Dictionary<uint, CarInfo>();
	/// <summary>
	/// Set by SetCurrCar and ChangeShowCar; stays null while no car is owned.
	/// </summary>
	public static CarInfo currCarInfo;
	/// <summary>
	/// The model on the garage stand; LoadShowCar destroys the previous one before replacing it.
	/// </summary>
	public static CRCar showCar;
	/// <summary>
	/// Non-null only while LoadShowCar waits on its download; cleared once the asset is released.
	/// </summary>
	public static WWWElement currCarWWWElement;

	/// <summary>
	/// Shop preview objects, destroyed by ClearNewCar and ClearNewCarLogo before each new preview.
	/// </summary>
	private CRCar newCar;
	private GameObject newCarLogo;

	public delegate void RepairHandler();
	/// <summary>
	/// Multicast delegates that stay null until a handler is added, which is why each call site
	/// checks for null first.
	/// </summary>
	private RepairHandler _RepairHandler;
	public delegate void CarAdjustHandler();
	private CarAdjustHandler _CarAdjustHandler;

	/// <summary>
	/// The *_base fields hold the sum of the fitted modules only, and the plain fields add the
	/// saved tuning on top, so their difference is the tuning gain.
	/// </summary>
	public class CarAttribute
	{
		public ObscuredInt speed;
		public ObscuredInt accelerate;
		public ObscuredInt grip;
		public ObscuredInt handling;
		public ObscuredInt speed_base;
		public ObscuredInt accelerate_base;
		public ObscuredInt grip_base;
		public ObscuredInt handling_base;
	}

	/// <summary>
	/// car_id repeats carData.Carsdb.Modelid, and attribute is only as current as the last
	/// CreateCarInfo or CarAdjust call on this object.
	/// </summary>
	public class CarInfo
	{
		public ObscuredUInt car_id;
		public Msg.MsgCar carData;
		public CarAttribute attribute;
	}

	void Awake()
	{
		if (instance != null)
		{
			Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
		}
		instance = this;
	}

	void Start()
	{
		// Relies on NetworkMgr.instance existing by Start; OnDestroy removes the same delegate.
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}

	void OnDestroy()
	{
		// The Unity object check is false when the network manager is gone or destroyed, and then
		// there is nothing to remove.
		if (NetworkMgr.instance)
		{
			NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
		}
	}

	/// <summary>
	/// Receives every packet id; ids not listed fall through the switch and are ignored.
	/// </summary>
	protected virtual void PacketProc(int id, Stream body)
	{
		switch ((Msg.MsgId)id)
		{
			case Msg.MsgId.ID_CarsData:
				{
					CarsData msg = new CarsData();
					CarsData.Deserialize(body, msg);
					// The full list replaces the cache: clearing first drops cars the server no
					// longer lists, and each AddCar re-picks the current car.
					ownCars.Clear();
					foreach (MsgCar car in msg.Car)
					{
						AddCar(car);
					}
				}
				break;
			case Msg.MsgId.ID_MsgCar:
				{
					MsgCar msg = new MsgCar();
					MsgCar.Deserialize(body, msg);
					AddCar(msg);
				}
				break;
			case Msg.MsgId.ID_MsgAddCar:
				{
					MsgAddCar msg = new MsgAddCar();
					MsgAddCar.Deserialize(body, msg);
					AddCar(msg.Car);
				}
				break;
			case Msg.MsgId.ID_MsgCarChange:
				{
					MsgCarChange msg = new MsgCarChange();
					MsgCarChange.Deserialize(body, msg);
					CarChange(msg);
				}
				break;
			case Msg.MsgId.ID_MsgCarRepair:
				{
					MsgCarRepair msg = new MsgCarRepair();
					MsgCarRepair.Deserialize(body, msg);
					// A repair update for a car not in the cache is dropped, but the repair
					// handlers still run.
					if (ownCars.ContainsKey(msg.Carid))
					{
						ownCars[msg.Carid].carData.Carsdb.RepairCd = msg.RepairCd;
						ownCars[msg.Carid].carData.Carsdb.RepairState = msg.RepairState;
					}
					if (_RepairHandler != null)
						_RepairHandler();
				}
				break;
			case Msg.MsgId.ID_CarExtendChange:
				{
					CarExtendChange msg = new CarExtendChange();
					CarExtendChange.Deserialize(body, msg);
					if (ownCars.ContainsKey(msg.Carid))
					{
						// Only the pending tuning changes; stats are built from ExtendSave, so
						// attribute is not recalculated here.
						ownCars[msg.Carid].carData.ExtendNew = msg.Value;
					}
					if (_CarAdjustHandler != null)
						_CarAdjustHandler();
				}
				break;
			case Msg.MsgId.ID_SaveExtendChange:
				{
					SaveExtendChange msg = new SaveExtendChange();
					SaveExtendChange.Deserialize(body, msg);
					if (ownCars.ContainsKey(msg.Carid))
					{
						// Saving moves the values into ExtendSave and resets ExtendNew to an empty
						// ExtendVal, then CarAdjust rebuilds attribute so the stats include the
						// saved tuning.
						ownCars[msg.Carid].carData.ExtendSave = msg.Value;
						ownCars[msg.Carid].carData.ExtendNew = new Msg.ExtendVal();
						CarAdjust(msg.Carid);
					}
					if (_CarAdjustHandler != null)
						_CarAdjustHandler();
				}
				break;
		}
	}

	/// <summary>
	/// An owned car from the server, kept by model id; the player's current car follows it.
	/// </summary>
	private void AddCar(MsgCar car)
	{
		// The stats are computed once here, from the message's parts and ExtendSave.
		ownCars[car.Carsdb.Modelid] = CreateCarInfo(car);
		// Runs on each add, so the current car switches to PlayerData.Curcar as soon as that car
		// arrives.
		SetCurrCar();
	}

	/// <summary>
	/// Prefers Curcar when that car is owned. Otherwise it keeps an existing currCarInfo and calls
	/// GetDefaultCar only when there is none, which leaves it null on an empty cache.
	/// </summary>
	private void SetCurrCar()
	{
		if (CRPlayerManager.mPlayerData != null && ownCars.ContainsKey(CRPlayerManager.mPlayerData.Curcar))
		{
			currCarInfo = ownCars[CRPlayerManager.mPlayerData.Curcar];
		}
		else if (currCarInfo == null)
		{
			currCarInfo = GetDefaultCar();
		}
	}

	/// <summary>
	/// Numeric parts go through uint.Parse, so a non-numeric Value for them throws; Color and the
	/// plate (CMI_Num) stay text. An unlisted module index changes no part, but UpgradeCd is still
	/// stored and the stats are still rebuilt.
	/// </summary>
	private void CarChange(MsgCarChange msg)
	{
		if (!ownCars.ContainsKey(msg.Carid))
		{
			return;
		}
		CarInfo info = ownCars[msg.Carid];
		MsgEquipt equipt = info.carData.Equipt;
		switch ((CarModuleIndex)msg.Equipt)
		{
			case CarModuleIndex.CMI_Spoiler: equipt.Spoiler = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_N20: equipt.N2o = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_Wheel: equipt.Wheel = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_Engine: equipt.Engine = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_Gearbox_manual: equipt.GearboxManual = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_Color: equipt.Color = msg.Value; break;
			case CarModuleIndex.CMI_Paster: equipt.Paster = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_WheelType: equipt.WheelType = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_SpoilerType: equipt.SpoilerType = uint.Parse(msg.Value); break;
			case CarModuleIndex.CMI_Num: equipt.Licenseplate = msg.Value; break;
			case CarModuleIndex.CMI_Watch: equipt.DialType = uint.Parse(msg.Value); break;
		}
		info.carData.Carsdb.UpgradeCd = msg.UpgradeCd;
		// Stats are rebuilt before the garage model and the open screens read them.
		CarAdjust(msg.Carid);
		// The stand is refreshed only when it shows the changed car; the Unity bool check skips a
		// missing or destroyed model.
		if (showCar && showCar.carID == msg.Carid)
		{
			showCar.setCarConfig(info);
		}
		if (UI_carGrade.instance != null && UI_carGrade.instance.isShow())
		{
			UI_carGrade.instance.SetChangeValue();
		}
		if (UI_carDress.instance != null && UI_carDress.instance.isShow())
		{
			UI_carDress.instance.CheckSet();
		}
		if (UI_carStopwatch.instance != null && UI_carStopwatch.instance.isShow())
		{
			UI_carStopwatch.instance.SetValue();
		}
	}

	public bool hasCar(uint carID)
	{
		return ownCars.ContainsKey(carID);
	}

	/// <summary>
	/// Keeps the message object itself, so later edits to its fields, such as CarChange's, are seen
	/// through this info; attribute stays as computed here until CarAdjust runs.
	/// </summary>
	public CarInfo CreateCarInfo(Msg.MsgCar carData)
	{
		CarInfo info = new CarInfo();
		info.car_id = carData.Carsdb.Modelid;
		info.carData = carData;
		info.attribute = CalcAttribute(info.car_id, carData.Equipt, carData.ExtendSave);
		return info;
	}

	/// <summary>
	/// A car as the shop sells it: every part at level 1, the config colour, no tuning.
	/// </summary>
	public CarInfo CreateCarDefaultInfo(uint carID)
	{
		// Level 1 is passed for all five part levels, and the empty ExtendVal gives zero tuning.
		return CreateCarInfo(CreateCarData(carID, 1, new Msg.ExtendVal()));
	}

	/// <summary>
	/// A car with every part at its top level and the tuning at its maximum.
	/// </summary>
	public CarInfo CreateBestCarInfo(uint carID)
	{
		Msg.ExtendVal extend = new Msg.ExtendVal();
		// Without a CarAdjust config row the tuning stays at zero; the top part level is the car's
		// car_transform, and a carID missing from cfg_Cars makes that indexer throw.
		if (CRConfigManager.mCarAdjust.ContainsKey(carID))
		{
			extend.Jisu = (int)CRConfigManager.mCarAdjust[carID].carSpeed;
			extend.Jiasu = (int)CRConfigManager.mCarAdjust[carID].carAcc;
			extend.Zhuadili = (int)CRConfigManager.mCarAdjust[carID].carGrip;
			extend.Kongzhi = (int)CRConfigManager.mCarAdjust[carID].carHand;
		}
		return CreateCarInfo(CreateCarData(carID, (uint)(int)CRConfigManager.cfg_Cars[carID].car_transform, extend));
	}

	/// <summary>
	/// The five part levels are set to level and the looks take fixed defaults: paint 0, wheel type
	/// 1, spoiler type 0, dial 1 and an empty plate. The ExtendVal passed in is changed in place to
	/// carry the model id and becomes ExtendSave.
	/// </summary>
	private Msg.MsgCar CreateCarData(uint carID, uint level, Msg.ExtendVal extend)
	{
		Msg.MsgCar car = new Msg.MsgCar();
		car.Carsdb = new Msg.CarsDB();
		car.Carsdb.Modelid = carID;
		Msg.MsgEquipt equipt = new Msg.MsgEquipt();
		equipt.Modelid = carID;
		equipt.Engine = level;
		equipt.N2o = level;
		equipt.GearboxManual = level;
		equipt.Wheel = level;
		equipt.Spoiler = level;
		equipt.Color = CRConfigManager.cfg_Cars[carID].car_color;
		equipt.Paster = 0;
		equipt.WheelType = 1;
		equipt.SpoilerType = 0;
		equipt.DialType = 1;
		equipt.Licenseplate = string.Empty;
		car.Equipt = equipt;
		extend.Modelid = carID;
		car.ExtendSave = extend;
		return car;
	}

	/// <summary>
	/// The car's stats: the sum of its fitted modules (the base), plus the saved tuning.
	/// </summary>
	private CarAttribute CalcAttribute(uint carID, Msg.MsgEquipt equipt, Msg.ExtendVal extend)
	{
		CarAttribute att = new CarAttribute();
		int speed = 0, accelerate = 0, grip = 0, handling = 0;
		// A module id with no config row is skipped and adds nothing.
		foreach (uint module in GetModules(carID, equipt))
		{
			if (!CRConfigManager.cfg_Modules.ContainsKey(module))
				continue;
			CRConfigManager.ModulesObj md = CRConfigManager.cfg_Modules[module];
			speed += md.md_speed;
			accelerate += md.md_accelerate;
			grip += md.md_grip;
			handling += md.md_handling;
		}
		// Base values are taken before tuning is added, so *_base never includes ExtendSave. For
		// example, modules summing to speed 120 with Jisu 15 give speed_base 120 and speed 135.
		att.speed_base = speed;
		att.accelerate_base = accelerate;
		att.grip_base = grip;
		att.handling_base = handling;
		// A null tuning leaves the tuned stats equal to the base.
		if (extend != null)
		{
			speed += extend.Jisu;
			accelerate += extend.Jiasu;
			grip += extend.Zhuadili;
			handling += extend.Kongzhi;
		}
		att.speed = speed;
		att.accelerate = accelerate;
		att.grip = grip;
		att.handling = handling;
		return att;
	}

	/// <summary>
	/// Each part's level selects a row of the car's CarChange table, and the matching module column
	/// of that row is taken (the engine level gives cc_engine, and so on). A level without a row, a
	/// null equipt or a car without a table adds nothing, so the list holds zero to five ids,
	/// possibly repeated.
	/// </summary>
	private List<uint> GetModules(uint carID, Msg.MsgEquipt equipt)
	{
		List<uint> modules = new List<uint>();
		if (equipt == null || !CRConfigManager.cfg_CarChanges.ContainsKey(carID))
			return modules;
		Dictionary<ObscuredUInt, CRConfigManager.CarChangeObj> changes = CRConfigManager.cfg_CarChanges[carID];
		if (changes.ContainsKey(equipt.Engine)) modules.Add(changes[equipt.Engine].cc_engine);
		if (changes.ContainsKey(equipt.N2o)) modules.Add(changes[equipt.N2o].cc_n20);
		if (changes.ContainsKey(equipt.GearboxManual)) modules.Add(changes[equipt.GearboxManual].cc_gearbox_manual);
		if (changes.ContainsKey(equipt.Wheel)) modules.Add(changes[equipt.Wheel].cc_wheel);
		if (changes.ContainsKey(equipt.Spoiler)) modules.Add(changes[equipt.Spoiler].cc_spoiler);
		return modules;
	}

	/// <summary>
	/// The stats of an owned car with one module swapped for another.
	/// </summary>
	public CarAttribute CarModulesModify(uint carId, uint nowModule, uint newModule)
	{
		// Works from the cached attribute without storing anything, and throws if the car is not
		// owned or either module is missing from cfg_Modules. For example, base speed 120 with an
		// old module at 30 and a new one at 40 gives 130, and the tuned speed moves by the same
		// 10.
		CarAttribute now = ownCars[carId].attribute;
		CarAttribute att = new CarAttribute();
		CRConfigManager.ModulesObj oldMd = CRConfigManager.cfg_Modules[nowModule];
		CRConfigManager.ModulesObj newMd = CRConfigManager.cfg_Modules[newModule];
		att.speed_base = now.speed_base - oldMd.md_speed + newMd.md_speed;
		att.accelerate_base = now.accelerate_base - oldMd.md_accelerate + newMd.md_accelerate;
		att.grip_base = now.grip_base - oldMd.md_grip + newMd.md_grip;
		att.handling_base = now.handling_base - oldMd.md_handling + newMd.md_handling;
		att.speed = now.speed - oldMd.md_speed + newMd.md_speed;
		att.accelerate = now.accelerate - oldMd.md_accelerate + newMd.md_accelerate;
		att.grip = now.grip - oldMd.md_grip + newMd.md_grip;
		att.handling = now.handling - oldMd.md_handling + newMd.md_handling;
		return att;
	}

	/// <summary>
	/// The owned car's stats, base and tuned, from its current parts and saved tuning.
	/// </summary>
	public CarAttribute CarAdjust(uint carId)
	{
		// Throws for a car id not in ownCars; the callers in this class check ContainsKey first.
		CarInfo info = ownCars[carId];
		info.attribute = CalcAttribute(info.car_id, info.carData.Equipt, info.carData.ExtendSave);
		return info.attribute;
	}

	/// <summary>
	/// How far the car is modified, in percent: the fitted part levels against the top level of all five parts.
	/// </summary>
	public float CalcChangePro(CarInfo info)
	{
		int maxLv = CRConfigManager.cfg_Cars[info.car_id].car_transform;
		// A top level of zero or less reports 0, which also avoids dividing by zero.
		if (maxLv <= 0)
			return 0;
		Msg.MsgEquipt e = info.carData.Equipt;
		// For example, a top level of 5 and parts at 3, 3, 2, 4 and 5 sum to 17, and 17 * 100 / 25
		// gives 68.
		float levels = e.Engine + e.N2o + e.GearboxManual + e.Wheel + e.Spoiler;
		return Mathf.Round(levels * 100f / (5 * maxLv));
	}

	public CarInfo GetDefaultCar()
	{
		if (CRPlayerManager.mPlayerData != null && ownCars.ContainsKey(CRPlayerManager.mPlayerData.Curcar))
		{
			return ownCars[CRPlayerManager.mPlayerData.Curcar];
		}
		// Falls back to the first value in the dictionary's enumeration order, and returns null
		// when nothing is owned.
		foreach (CarInfo info in ownCars.Values)
		{
			return info;
		}
		return null;
	}

	/// <summary>
	/// Owned cars of one tier.
	/// </summary>
	public List<CarInfo> GetTierCarList(int tier)
	{
		List<CarInfo> list = new List<CarInfo>();
		foreach (CarInfo info in ownCars.Values)
		{
			// Every owned car needs a cfg_Cars row, or this lookup throws.
			if ((int)CRConfigManager.cfg_Cars[info.car_id].car_tier == tier)
				list.Add(info);
		}
		return list;
	}

	/// <summary>
	/// Owned cars of the highest tier, up to the current race tier, that has any.
	/// </summary>
	public List<CarInfo> GetTierCarsList()
	{
		// Counts down from the current race tier to 1. If none of those tiers has an owned car, or
		// the tier is 0 or below, every owned car is returned. For example, race tier 3 with cars
		// only in tiers 1 and 5 returns the tier 1 cars.
		for (int tier = (int)CRRaceManager.currTier; tier > 0; tier--)
		{
			List<CarInfo> list = GetTierCarList(tier);
			if (list.Count > 0)
				return list;
		}
		return new List<CarInfo>(ownCars.Values);
	}

	/// <summary>
	/// Owned cars that may enter a race of the given tier: those of that tier or below.
	/// </summary>
	public List<CarInfo> GetTierRaceCarList(int tier)
	{
		List<CarInfo> list = new List<CarInfo>();
		foreach (CarInfo info in ownCars.Values)
		{
			if ((int)CRConfigManager.cfg_Cars[info.car_id].car_tier <= tier)
				list.Add(info);
		}
		return list;
	}

	public void AddRepairHandler(RepairHandler handler)
	{
		// Delegates combine, so adding the same handler twice makes it run twice until it is
		// removed once per add.
		_RepairHandler += handler;
	}

	public void DelRepairHandler(RepairHandler handler)
	{
		_RepairHandler -= handler;
	}

	public void AddCarAdjustHandler(CarAdjustHandler handler)
	{
		_CarAdjustHandler += handler;
	}

	/// <summary>
	/// Shows the current car in the garage again, with its saved parts.
	/// </summary>
	public void ChangeShowCar()
	{
		// Reapplies the cached config to the existing model without reloading it, and does nothing
		// when no model is shown or its car is not owned.
		if (showCar && ownCars.ContainsKey(showCar.carID))
		{
			showCar.setCarConfig(ownCars[showCar.carID]);
		}
	}

	/// <summary>
	/// Loads an owned car's model onto the garage stand.
	/// </summary>
	public void ChangeShowCar(uint carID)
	{
		if (!ownCars.ContainsKey(carID))
		{
			return;
		}
		// currCarInfo changes at once, before the model has loaded.
		currCarInfo = ownCars[carID];
		StartCoroutine(LoadShowCar(ownCars[carID]));
	}

	IEnumerator LoadShowCar(CarInfo info)
	{
		string name = CRConfigManager.cfg_Cars[info.car_id].car_model;
		WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_Car);
		currCarWWWElement = element;
		// Polls once per frame until the download reports that it is loaded.
		while (!element.IsLoaded)
		{
			yield return 0;
		}
		// The old stand car is destroyed only once the new asset is ready, so the stand is not
		// empty during the wait.
		if (showCar)
		{
			Destroy(showCar.gameObject);
		}
		// The position offset and the cube map are applied only when those garage scene objects
		// exist.
		GameObject car = (GameObject)element.GetAsset();
		showCar = car.AddComponent<CRCar>();
		showCar.setCarConfig(info);
		if (CRSceneGarage.pGarageLTP)
		{
			showCar.setPostionOffset(CRSceneGarage.pGarageLTP.position);
		}
		if (CRSceneGarage.instance && CRSceneGarage.instance.cubeMap_Garage)
		{
			showCar.setCubeMap(CRSceneGarage.instance.cubeMap_Garage);
		}
		// The download element is released once its asset has been taken.
		CRDownLoadManager.RemoveWWWAsset(element);
		currCarWWWElement = null;
	}

	/// <summary>
	/// Shows a shop car and its brand logo on the new-car stand.
	/// </summary>
	public void ChangeNewCar(uint carID)
	{
		// Clears the current preview at once so the old car is not shown while the new one loads.
		ClearNewCar();
		ClearNewCarLogo();
		StartCoroutine(LoadNewCar(carID));
	}

	IEnumerator LoadNewCar(uint carID)
	{
		// An owned car is previewed with its own parts, and an unowned one with the shop defaults.
		CarInfo info = ownCars.ContainsKey(carID) ? ownCars[carID] : CreateCarDefaultInfo(carID);
		CRConfigManager.CarObj carObj = CRConfigManager.cfg_Cars[carID];
		WWWElement element = CRDownLoadManager.GetWWWAsset(carObj.car_model, DownLoadType.DT_Car);
		WWWElement logo = null;
		// The logo is requested only when the brand has a config row; otherwise the wait covers
		// the car alone.
		if (CRConfigManager.cfg_Brands.ContainsKey(carObj.car_brand))
		{
			logo = CRDownLoadManager.GetWWWAsset(CRConfigManager.cfg_Brands[carObj.car_brand].model, DownLoadType.DT_CarLogo);
		}
		while (!element.IsLoaded || (logo != null && !logo.IsLoaded))
		{
			yield return 0;
		}
		// Clearing again after the wait removes a preview that another LoadNewCar finished during
		// it.
		ClearNewCar();
		ClearNewCarLogo();
		GameObject car = (GameObject)element.GetAsset();
		newCar = car.AddComponent<CRCar>();
		newCar.setCarConfig(info);
		if (CRSceneGarage.pNewCarLTP)
		{
			newCar.setPostion(CRSceneGarage.pNewCarLTP);
		}
		CRDownLoadManager.RemoveWWWAsset(element);
		if (logo != null)
		{
			newCarLogo = (GameObject)logo.GetAsset();
			if (CRSceneGarage.pNewCarLTP)
			{
				// The logo is parented to the new-car stand when that stand exists.
				newCarLogo.transform.parent = CRSceneGarage.pNewCarLTP;
			}
			CRDownLoadManager.RemoveWWWAsset(logo);
		}
	}

	public void ClearNewCar()
	{
		if (newCar)
		{
			Destroy(newCar.gameObject);
		}
		// Setting null after Destroy drops the reference, so the next Unity bool check sees no
		// preview.
		newCar = null;
	}

	public void ClearNewCarLogo()
	{
		if (newCarLogo)
		{
			Destroy(newCarLogo);
		}
		newCarLogo = null;
	}
}
