/*
 * Feeds chat, park and car-return packets through Managers.Receive and checks the static lists and
 * tables kept by the chat and park managers, as well as the income CRCarParkManager.GetParkIncom
 * computes for one car. Those statics persist between tests, so the chat test compares the unread
 * counter with the value it read before sending rather than with a fixed number.
 */
using System.Collections.Generic;
using Msg;
using Xunit;

public class ChatAndParkTests
{
    public ChatAndParkTests() { Assert.True(Managers.Host); }

    [Fact]
    public void APrivateMessageGoesToBothListsCountsUnreadAndIsAnnounced()
    {
        List<Say> heard = new List<Say>();
        Callback<Say> listener = s => heard.Add(s);
        // The listener is removed in the finally block, so a receive that throws cannot leave it
        // attached for later tests.
        Messenger.AddListener<Say>("PriMsg", listener);
        int before = CRChatManager.mainMsgNum;
        try
        {
            // Type 2 is the private message and type 1 the public one, as the list assertions
            // below expect.
            Managers.Receive(MsgId.ID_Say, new Say { Type = 2, Sid = 7, Sname = "Ann", S = "hi", Tid = 10001 });
            Managers.Receive(MsgId.ID_Say, new Say { Type = 1, Sid = 8, Sname = "Bob", S = "all" });
        }
        finally { Messenger.RemoveListener<Say>("PriMsg", listener); }
        Assert.Equal("hi", Assert.Single(heard).S);
        Assert.Contains(CRChatManager.priList, s => s.S == "hi");
        Assert.DoesNotContain(CRChatManager.priList, s => s.S == "all");
        Assert.Contains(CRChatManager.pubList, s => s.S == "all");
        // Both messages raise the main unread count, not only the private one.
        Assert.Equal(before + 2, CRChatManager.mainMsgNum);
    }

    [Fact]
    public void ParkIncomeGrowsWithTierUpgradesAndLooks()
    {
        MsgCar car = new MsgCar
        {
            Carsdb = new CarsDB { Modelid = 1000001 },
            Equipt = new MsgEquipt { Engine = 3, N2o = 1, GearboxManual = 1, Wheel = 1, Spoiler = 1, Color = "DC143C", WheelType = 1 },
        };
        ParkIncom factory = CRCarParkManager.GetParkIncom(car);
        Assert.Equal(2, factory.makePro);
        Assert.Equal(0, factory.outPro);
        // The third argument is the decimal precision used for the float comparison.
        Assert.Equal(108f, factory.silverIncom, 3);

        // Changing the colour and adding a paster raise outPro from 0 to 2 and silver income from
        // 108 to 158; gold income is one hundredth of that, 1.58.
        car.Equipt.Color = "FFFFFF";
        car.Equipt.Paster = 2;
        ParkIncom painted = CRCarParkManager.GetParkIncom(car);
        Assert.Equal(2, painted.outPro);
        Assert.Equal(158f, painted.silverIncom, 3);
        Assert.Equal(1.58f, painted.goldIncom, 3);
    }

    [Fact]
    public void ParkDataFillsTheFourStallsAndATakenBackCarEmptiesItsStall()
    {
        CarParkData data = new CarParkData { Cid = 42, Name = "Ann", Img = "", Parklist = new List<CarPark>() };
        data.Parklist.Add(new CarPark { Slot = 2, Name = "Bob", Img = "", Car = new MsgCar { Carsdb = new CarsDB { Modelid = 1000002 } } });
        Managers.Receive(MsgId.ID_CarParkData, data);
        // All four stalls exist as keys even though the packet lists only slot 2; stalls with no
        // car hold null.
        Assert.Equal(new uint[] { 1, 2, 3, 4 }, CRCarParkManager.m_CarParks.Keys);
        Assert.Null(CRCarParkManager.m_CarParks[1]);
        Assert.Equal("Bob", CRCarParkManager.m_CarParks[2].Name);

        // The return names the car, the stall and the park owner 42; the stall goes back to null
        // and is not removed from the table.
        Managers.Receive(MsgId.ID_CarBack, new CarBack { Id = 1000002, Slot = 2, Parkid = 42 });
        Assert.Null(CRCarParkManager.m_CarParks[2]);
    }
}
