/*
 * Mirrors the visited car park's four stalls from server packets and works out what a parked car
 * earns. Awake fills slots 1 to 4 with null. PacketProc, added in Start and removed in OnDestroy,
 * replaces the whole park on a data or refresh packet, fills or empties single stalls and stores
 * report counts. After each change it tells CRScenePark or the car-port screen when they exist. A
 * parked car that the player owns takes its MsgCar from CRCarManager.ownCars.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using VALDENOR.Car;
using Msg;

/// <summary>
/// Result of GetParkIncom: the upgrade and looks counts plus the two incomes.
/// </summary>
public class ParkIncom
{
	public int makePro;
	public int outPro;
	public float silverIncom;
	public float goldIncom;
}

/// <summary>
/// Keeps the car park being visited: its owner and its four stalls (1 to 4, null when empty).
/// </summary>
public class CRCarParkManager : MonoBehaviour {

	/// <summary>
	/// Static, so the stall map outlives this component; keys 1 to 4 exist from Awake on, holding
	/// null for an empty stall.
	/// </summary>
	public static Dictionary<uint, Msg.CarPark> m_CarParks = new Dictionary<uint, Msg.CarPark>();
	public static Msg.CarParkData m_CarParkData = new Msg.CarParkData();
	const int MAX_SLOT = 4;

	void Awake()
	{
		for (uint i = 1; i <= MAX_SLOT; i++)
		{
			m_CarParks[i] = null;
		}
	}

	void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}

	void OnDestroy()
	{
		if (NetworkMgr.instance)
		{
			NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
		}
	}

	protected virtual void PacketProc(int id, Stream body)
	{
		switch ((Msg.MsgId)id)
		{
			case Msg.MsgId.ID_CarParkData:
			case Msg.MsgId.ID_FreshParkData:
				{
					CarParkData msg = new CarParkData();
					CarParkData.Deserialize(body, msg);
					m_CarParkData = msg;
					// Every stall is emptied first so that stalls missing from the new list show
					// as empty; a slot outside 1 to 4 in the list adds a new key.
					for (uint i = 1; i <= MAX_SLOT; i++)
					{
						m_CarParks[i] = null;
					}
					foreach (CarPark cp in msg.Parklist)
					{
						m_CarParks[cp.Slot] = cp;
					}
					if (CRScenePark.instance != null)
					{
						CRScenePark.instance.resetCars();
					}
				}
				break;
			case Msg.MsgId.ID_CarStop:
				{
					CarStop msg = new CarStop();
					CarStop.Deserialize(body, msg);
					CarPark cp = new CarPark();
					cp.Slot = msg.Slot;
					cp.Starttime = msg.Startime;
					cp.Name = msg.Name;
					cp.Img = msg.Img;
					// Car data is attached only for the player's own car; otherwise Car stays
					// unset.
					if (CRCarManager.ownCars.ContainsKey(msg.Carid))
					{
						cp.Car = CRCarManager.ownCars[msg.Carid].carData;
					}
					m_CarParks[msg.Slot] = cp;
					if (CRScenePark.instance != null)
					{
						CRScenePark.instance.showTheCar(cp);
					}
				}
				break;
			case Msg.MsgId.ID_CarSeal:
				{
					CarSeal msg = new CarSeal();
					CarSeal.Deserialize(body, msg);
					RemoveSlot(msg.Slot);
				}
				break;
			case Msg.MsgId.ID_CarBack:
				{
					CarBack msg = new CarBack();
					CarBack.Deserialize(body, msg);
					// The stall is emptied only when the packet names the park being viewed, while
					// the owned car's park state is reset either way.
					if (msg.Parkid == m_CarParkData.Cid)
					{
						RemoveSlot(msg.Slot);
					}
					if (CRCarManager.ownCars.ContainsKey(msg.Id))
					{
						CRCarManager.ownCars[msg.Id].carData.Park = new Msg.MsgPark();
					}
				}
				break;
			case Msg.MsgId.ID_CarReport:
				{
					CarReport msg = new CarReport();
					CarReport.Deserialize(body, msg);
					// Counts are stored only for an occupied stall.
					if (m_CarParks.ContainsKey(msg.Slot) && m_CarParks[msg.Slot] != null)
					{
						m_CarParks[msg.Slot].Count = msg.Count;
						m_CarParks[msg.Slot].Time = msg.Time;
					}
					if (CRScenePark.instance != null && UI_carPort.instance != null && UI_carPort.instance.isShow())
					{
						UI_carPort.instance.SetValue();
					}
				}
				break;
			case Msg.MsgId.ID_CarParkState:
				{
					CarParkState msg = new CarParkState();
					CarParkState.Deserialize(body, msg);
					if (CRCarManager.ownCars.ContainsKey(msg.Carid))
					{
						CRCarManager.ownCars[msg.Carid].carData.Park = msg.Park;
					}
				}
				break;
		}
	}

	private void RemoveSlot(uint slot)
	{
		m_CarParks[slot] = null;
		if (CRScenePark.instance != null)
		{
			CRScenePark.instance.removeTheCar((int)slot);
		}
	}

	/// <summary>
	/// What a parked car earns. makePro counts the part upgrades above level 1 (25 is full), outPro
	/// the looks changed from the factory ones (4 is full); the hourly income grows with the car's
	/// tier and with both.
	/// </summary>
	public static ParkIncom GetParkIncom(Msg.MsgCar car)
	{
		ParkIncom income = new ParkIncom();
		Msg.MsgEquipt e = car.Equipt;
		uint carId = car.Carsdb.Modelid;
		// Five parts at level 1 sum to 5, so make is the number of upgrade steps above that.
		int make = (int)(e.Engine + e.N2o + e.GearboxManual + e.Wheel + e.Spoiler) - 5;
		income.makePro = Mathf.Clamp(make, 0, 25);
		int looks = 0;
		if (e.Color != CRConfigManager.cfg_Cars[carId].car_color) looks++;
		if (e.Paster != 0) looks++;
		if (e.WheelType > 1) looks++;
		if (e.SpoilerType != 0) looks++;
		income.outPro = looks;
		int tier = CRConfigManager.cfg_Cars[carId].car_tier;
		// For example, tier 3 with makePro 10 and outPro 2 gives 100 * 3 * (1 + 0.4 + 0.5) = 570
		// silver and 5.7 gold.
		income.silverIncom = 100f * tier * (1f + income.makePro * 4 / 100f + income.outPro * 25 / 100f);
		income.goldIncom = income.silverIncom / 100f;
		return income;
	}
}
