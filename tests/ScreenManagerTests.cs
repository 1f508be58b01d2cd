/*
 * Round-trips boards, rows, areas and devices through ScreenManager against the shared park
 * database, which each test seeds itself through Park. Boards are saved as their driver class name
 * plus serialized parameter and row JSON, and loading rebuilds the matching driver type. Tests
 * also check that failed saves and unreadable rows fail loudly, and that the flag set by Park.Use
 * gates every read.
 */
using System.Collections.Generic;
using System.Linq;
using Led5E2;
using MySql.Data.MySqlClient;
using PartialViewGuideDisplayScreen.Service;
using PartialViewInterface;
using Screen;
using Xunit;

namespace Tests
{
    public class ScreenManagerTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with the flag on and the
        /// park connection set.
        /// </summary>
        public ScreenManagerTests()
        {
            Park.Use();
        }

        [Fact]
        public void SavedBoardsLoadBackAsTheirDrivers()
        {
            List<AbsLed> boards = new List<AbsLed>
            {
                new Led5E2.Led5E2
                {
                    Params = new Led5E2Params { Name = "入口屏", ClassName = "Led5E2", ScreenNo = 3 },
                    RowParams = { new Led5E2RowParams { Text = "总{0}", Extend = "总区" }, new Led5E2RowParams { Text = "欢迎", AreaY = 16 } },
                },
                new LedBX6E1XP.LedBX6E1XP
                {
                    Params = new Led5E2Params { Name = "分区屏", ClassName = "LedBX6E1XP" },
                    RowParams = { new Led5E2RowParams { Text = "A区{0}", Extend = "A区" } },
                },
            };

            // Saving the same list twice yet loading two boards shows a save replaces the stored
            // boards rather than adding to them.
            ScreenManager.SaveDataToDB(boards);
            ScreenManager.SaveDataToDB(boards);
            List<AbsLed> loaded = ScreenManager.LoadAllFromDB(1);

            Assert.Equal(2, loaded.Count);
            // Boards come back in saved order, each as the driver named by its ClassName.
            Assert.IsType<Led5E2.Led5E2>(loaded[0]);
            Assert.IsType<LedBX6E1XP.LedBX6E1XP>(loaded[1]);
            // ScreenNo and AreaY only exist on the Led5E2 types, so seeing them proves the
            // parameters and rows deserialize into those types.
            Assert.Equal(3, ((Led5E2Params)loaded[0].Params).ScreenNo);
            Assert.Equal("LedBX6E1XP", loaded[1].Params.ClassName);
            Assert.Equal(new[] { "总{0}", "欢迎" }, loaded[0].RowParams.Select(x => x.Text));
            Assert.Equal(16, ((Led5E2RowParams)loaded[0].RowParams[1]).AreaY);

            // A board without a class name can't be stored: the save fails and the saved boards stay.
            boards.Insert(0, new Led5E2.Led5E2 { Params = new Led5E2Params() });
            // The whole save fails, and the next line shows the two boards from the earlier save
            // were not removed or partly overwritten.
            Assert.ThrowsAny<System.Exception>(() => ScreenManager.SaveDataToDB(boards));
            Assert.Equal(2, ScreenManager.LoadAllFromDB(1).Count);

            // A board that can't be read fails the load instead of leaving a shorter list.
            Park.Execute("update pms_screen set LedParam = 'x' where ClassName = 'LedBX6E1XP';");
            Assert.ThrowsAny<System.Exception>(() => ScreenManager.LoadAllFromDB(1));
        }

        [Fact]
        public void AreasAreListedWithTheirFreePlaces()
        {
            // The first area has a null parent, which GetParkAreaPlace returns as "".
            Park.Areas(new object[] { "1", "总区", null, 100 }, new object[] { "2", "A区", "1", 30 });

            Assert.Equal(new[] { "总区", "A区" }, ScreenManager.GetParkArea());
            List<PartialViewGuideDisplayScreen.Model.AreaPlace> places = ScreenManager.GetParkAreaPlace();
            Assert.Equal(new[] { "", "1" }, places.Select(x => x.ParentId));
            Assert.Equal(new[] { 100, 30 }, places.Select(x => x.RemainParkingPlace));
        }

        [Fact]
        public void OnlyGuideDevicesAreListed()
        {
            Park.Execute("delete from pms_device;");
            // Only the row whose type text is "引导屏" is expected back; the other device must be
            // filtered out.
            Park.Execute("insert into pms_device values('d1', @Guide, '0207'), ('d2', @Gate, '0101');",
                new MySqlParameter("@Guide", "引导屏"), new MySqlParameter("@Gate", "道闸"));

            Dictionary<string, string> devices = ScreenManager.GetParkDevice();

            Assert.Equal("引导屏", Assert.Single(devices).Value);
        }

        [Fact]
        public void OutsideTheParkSystemNothingIsRead()
        {
            // Every table is seeded first, so the empty results below come from the flag alone and
            // not from empty tables.
            Park.Areas(new object[] { "1", "总区", null, 100 });
            Park.Execute("delete from pms_device;");
            Park.Execute("insert into pms_device values('d1', 'guide', '0207');");
            ScreenManager.SaveDataToDB(new List<AbsLed> { new Led5E2.Led5E2 { Params = new Led5E2Params { ClassName = "Led5E2" } } });
            EnvironmentInfo.IsBraroLix3x = false;
            try
            {
                Assert.Empty(ScreenManager.LoadAllFromDB(1));
                Assert.Empty(ScreenManager.GetParkArea());
                Assert.Empty(ScreenManager.GetParkAreaPlace());
                Assert.Empty(ScreenManager.GetParkDevice());
            }
            finally
            {
                // Restored in finally so later tests, which share this static flag, still read the
                // database.
                EnvironmentInfo.IsBraroLix3x = true;
            }
        }

        [Fact]
        public void RowJsonWithAStrayBackslashStillLoads()
        {
            // This save writes a properly escaped backslash, and its screen row lands under PlanID
            // 1, which the next query relies on.
            ScreenManager.SaveDataToDB(new List<AbsLed>
            {
                new Led5E2.Led5E2 { Params = new Led5E2Params { ClassName = "Led5E2" }, RowParams = { new Led5E2RowParams { Text = @"D:\data {0}" } } },
            });
            int screenID = (int)MySqlHelper.ExecuteScalar(Park.ConnectionString, "select ID from pms_screen where PlanID = 1;");
            // Inserted raw, "\d" is not a valid JSON escape, so the loader must tolerate it rather
            // than reject the row.
            Park.Execute("insert into pms_screen_row values(1, @ScreenID, @Row);", new MySqlParameter("@ScreenID", screenID),
                new MySqlParameter("@Row", @"{""Text"":""C:\data {0}""}"));

            AbsLed board = Assert.Single(ScreenManager.LoadAllFromDB(1));

            // The saved row comes first and the hand-inserted one second, each keeping its single
            // backslash.
            Assert.Equal(new[] { @"D:\data {0}", @"C:\data {0}" }, board.RowParams.Select(x => x.Text));
        }
    }
}
