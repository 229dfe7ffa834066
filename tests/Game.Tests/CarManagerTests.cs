/*
 * Drives the car manager directly, without any UI session: each test either feeds server packets
 * through Managers.Receive or calls CRCarManager methods, then checks the static owned-car table,
 * the current car and the computed attributes. The managers and their statics live for the whole
 * test process, so a test sets CRPlayerManager.mPlayerData and resends the car list before reading
 * them. Car builds a message with one level for every fitted part and one tuning value for every
 * saved stat.
 */
using System.Collections.Generic;
using Msg;
using Xunit;

public class CarManagerTests
{
    /// <summary>
    /// Touching Managers.Host builds the shared host once, loading the config tables that the
    /// attribute sums below depend on.
    /// </summary>
    public CarManagerTests() { Assert.True(Managers.Host); }

    static MsgCar Car(uint model, uint level, int tuning)
    {
        return new MsgCar
        {
            Carsdb = new CarsDB { Modelid = model, PlayerList = "" },
            Equipt = new MsgEquipt { Modelid = model, Engine = level, N2o = level, GearboxManual = level, Wheel = level, Spoiler = level, Color = "FFFFFF", WheelType = 1, DialType = 1, Licenseplate = "" },
            ExtendSave = new ExtendVal { Modelid = model, Jisu = tuning, Jiasu = tuning, Zhuadili = tuning, Kongzhi = tuning },
            Park = new MsgPark { Name = "", Img = "" },
        };
    }

    [Fact]
    public void CarsFromTheServerBecomeOwnedAndThePlayersCurrentCarIsCurrent()
    {
        CRPlayerManager.mPlayerData = new PlayerData { Curcar = 1000002, Nickname = "" };
        Managers.Receive(MsgId.ID_CarsData, new CarsData { Car = new List<MsgCar> { Car(1000001, 1, 0), Car(1000002, 2, 0) } });
        Assert.Equal(new uint[] { 1000001, 1000002 }, CRCarManager.ownCars.Keys);
        Assert.Equal(1000002u, (uint)CRCarManager.currCarInfo.car_id);
        Assert.False(CRCarManager.instance.hasCar(1000028));

        Managers.Receive(MsgId.ID_MsgAddCar, new MsgAddCar { Car = Car(1000028, 1, 0) });
        Assert.True(CRCarManager.instance.hasCar(1000028));
        Assert.Equal(1000002u, (uint)CRCarManager.instance.GetDefaultCar().car_id);
    }

    [Fact]
    public void AttributesAreTheFittedModulesPlusTheSavedTuning()
    {
        CRCarManager.CarInfo info = CRCarManager.instance.CreateCarInfo(Car(1000001, 2, 7));
        // Level 2 fits modules 1102, 1202, 1302, 1402, 1502: each speed 140, accelerate 130, grip 120, handling 124.
        Assert.Equal(5 * 140, (int)info.attribute.speed_base);
        // The saved tuning is added on top of the module sum: 700 + 7 = 707.
        Assert.Equal(5 * 140 + 7, (int)info.attribute.speed);
        Assert.Equal(5 * 130 + 7, (int)info.attribute.accelerate);
        Assert.Equal(5 * 124, (int)info.attribute.handling_base);

        CRCarManager.CarInfo best = CRCarManager.instance.CreateBestCarInfo(1000001);
        // The best version of the car is written as five modules at 200 plus 200 of tuning, 1200
        // speed in all.
        Assert.Equal(5 * 200 + 200, (int)best.attribute.speed);
    }

    [Fact]
    public void ChangePercentageAndAPartUpgradeFromTheServer()
    {
        CRPlayerManager.mPlayerData = new PlayerData { Curcar = 1000001, Nickname = "" };
        Managers.Receive(MsgId.ID_CarsData, new CarsData { Car = new List<MsgCar> { Car(1000001, 1, 0) } });
        CRCarManager.CarInfo car = CRCarManager.ownCars[1000001];
        // All five parts at level 1 give 20; raising only the engine to 5 gives 36.
        Assert.Equal(20f, CRCarManager.instance.CalcChangePro(car));

        // The change names the part by CarModuleIndex and carries the new level as a string; the
        // test reads the same CarInfo object it fetched before, so the update has to land on that
        // object.
        Managers.Receive(MsgId.ID_MsgCarChange, new MsgCarChange { Carid = 1000001, Equipt = (uint)CarModuleIndex.CMI_Engine, Value = "5" });
        Assert.Equal(5u, car.carData.Equipt.Engine);
        Assert.Equal(36f, CRCarManager.instance.CalcChangePro(car));
        // The sum is four parts at 120 plus the raised engine at 200, giving 680.
        Assert.Equal(4 * 120 + 200, (int)car.attribute.speed);

        // CarModulesModify returns the attributes with module 1101 replaced by 1103; the assertion
        // checks that this adds 40 to speed.
        CRCarManager.CarAttribute swapped = CRCarManager.instance.CarModulesModify(1000001, 1101, 1103);
        Assert.Equal((int)car.attribute.speed + 40, (int)swapped.speed);
    }
}
