/*
 * Runs the background display service against the stub controllers. Boards are saved with
 * ScreenManager.SaveDataToDB and the service is started with Init. The tests then assert on the
 * console lines the stubs print, or on the free-place cache. The constructor calls Park.Use before
 * every test. Each test that starts the service ends with Close, which stops the singleton and
 * joins its send thread so that the next test begins without a leftover thread.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Led5E2;
using MySql.Data.MySqlClient;
using PartialViewGuideDisplayScreen.Service;
using Screen;
using Xunit;

namespace Tests
{
    public class DisplayServiceTests
    {
        /// <summary>
        /// Builds a custom-area row: Extend names the park area whose count fills {0}, and
        /// ParkPlaceConfig picks which count. In the first test, 0 gives the area's own remaining
        /// count and 1 gives that count minus its sub-areas' counts.
        /// </summary>
        private static Led5E2RowParams Row(string area, int parkPlaceConfig, string text, int areaY)
        {
            return new Led5E2RowParams { ContentType = enumContentType.自定义区域, Extend = area, ParkPlaceConfig = parkPlaceConfig, Text = text, AreaY = areaY };
        }

        /// <summary>
        /// Closes the service and waits for its send thread to end, so that the next Init starts alone.
        /// </summary>
        private static void Close()
        {
            // The thread is read through reflection because the field is private, and it is read
            // before Close; the ?. skips the join when the field holds no thread.
            FieldInfo thread = typeof(ScreenBackgroundProcess).GetField("thread", BindingFlags.NonPublic | BindingFlags.Instance);
            Thread sendThread = (Thread)thread.GetValue(ScreenBackgroundProcess.Instance);
            ScreenBackgroundProcess.Instance.Close();
            sendThread?.Join();
        }

        public DisplayServiceTests()
        {
            Park.Use();
        }

        [Fact]
        public void BoardsShowTheAreasCountsAndFollowTheDatabase()
        {
            // Each row is id, name, parent id and remaining places: 总区 holds 100, with A区 (30) and
            // B区 (50) under it. A config-1 row on 总区 therefore shows 100 - 30 - 50 = 20.
            Park.Areas(new object[] { "1", "总区", null, 100 }, new object[] { "2", "A区", "1", 30 }, new object[] { "3", "B区", "1", 50 });
            ScreenManager.SaveDataToDB(new List<AbsLed>
            {
                new Led5E2.Led5E2
                {
                    Params = new Led5E2Params { Name = "入口屏", ClassName = "Led5E2", ScreenNo = 5 },
                    RowParams = { Row("总区", 0, "总{0}", 0), Row("总区", 1, "本{0}", 16), new Led5E2RowParams { ContentType = enumContentType.文字内容, Text = "欢迎", AreaY = 32 } },
                },
                new LedBX6E1XP.LedBX6E1XP
                {
                    Params = new Led5E2Params { Name = "分区屏", ClassName = "LedBX6E1XP", COMIP = "127.0.0.1" },
                    RowParams = { Row("A区", 0, "A区{0}", 0) },
                },
            });

            // Screens collects the console lines the stubs write, and WaitFor polls them for a
            // given line; the failure message dumps everything seen so far.
            using (Screens screens = new Screens())
            {
                ScreenBackgroundProcess.Instance.Init();
                ScreenBackgroundProcess.Instance.Poll();
                try
                {
                    Assert.True(screens.WaitFor("[BX-5E2] screen 5 area 0 at 0,0 size 128x16 effect 1: 总100", 40), string.Join("\n", screens.Lines));
                    Assert.True(screens.WaitFor("[BX-5E2] screen 5 area 1 at 0,16 size 128x16 effect 1: 本20", 5));
                    Assert.True(screens.WaitFor("[BX-6E1XP] 127.0.0.1:5005 area 0 colour 1: A区30", 5));

                    // Only the total of 总区 changes, to 90, so its own part becomes 90 - 80 = 10.
                    Park.Execute("update pms_area set RemainParkingPlace = @Remain where Id = '1';", new MySqlParameter("@Remain", 90));

                    // After the update, areas 0 and 1 are resent with the new counts. The text row
                    // 欢迎 and the A区 board are still counted once, so unchanged rows are not sent
                    // again.
                    Assert.True(screens.WaitFor("[BX-5E2] screen 5 area 0 at 0,0 size 128x16 effect 1: 总90", 40), string.Join("\n", screens.Lines));
                    Assert.True(screens.WaitFor("[BX-5E2] screen 5 area 1 at 0,16 size 128x16 effect 1: 本10", 5));
                    Assert.Equal(1, screens.Count("[BX-5E2] screen 5 area 2 at 0,32 size 128x16 effect 1: 欢迎"));
                    Assert.Equal(1, screens.Count("[BX-6E1XP] 127.0.0.1:5005 area 0 colour 1: A区30"));
                }
                finally
                {
                    Close();
                }
                // The closed line comes from DeleteScreen_Dynamic, which prints only when the
                // screen was still registered.
                Assert.Contains("[BX-5E2] screen 5 closed", screens.Lines);
            }
        }

        [Fact]
        public void OwnPartBelowZeroShowsZeroAndAStoppedServiceQueuesNothing()
        {
            // 负区 is not added to the park, so only the counts passed to ShowFreeplaceInfo reach
            // the cache.
            ScreenManager.SaveDataToDB(new List<AbsLed>
            {
                new Led5E2.Led5E2 { Params = new Led5E2Params { ClassName = "Led5E2", ScreenNo = 6 }, RowParams = { Row("负区", 0, "{0}", 0), Row("负区", 1, "{0}", 16) } },
            });
            ScreenBackgroundProcess service = ScreenBackgroundProcess.Instance;
            service.Init();
            try
            {
                service.ShowFreeplaceInfo("负区", 7, 10);
                // The second slot of the cache holds 0 after this call with -5, so a negative own
                // part is cached as zero rather than as a negative number.
                service.ShowFreeplaceInfo("负区", -5, 10);
                Assert.Equal(new[] { 10, 0 }, FreeplaceInfo.CachedFreeplace["负区"]);
            }
            finally
            {
                Close();
            }

            // Once the service is closed this call leaves the cache as it was, which the assert
            // below checks.
            service.ShowFreeplaceInfo("负区", 3, 4);

            Assert.Equal(new[] { 10, 0 }, FreeplaceInfo.CachedFreeplace["负区"]);
        }

        [Fact]
        public void AFreePlacesCommandPatchesTheLastRowsSent()
        {
            // LastSendRows stands for what the board last showed: the first row is not a custom
            // area, so its old text must survive the patch.
            Led5E2.Led5E2 board = new Led5E2.Led5E2
            {
                Params = new Led5E2Params { ScreenNo = 7 },
                RowParams = { new Led5E2RowParams { ContentType = enumContentType.文字内容, Text = "欢迎" }, Row("补区", 0, "总{0}", 16) },
                LastSendRows = new List<string> { "旧文字", "总3" },
            };
            board.Initialize();
            board.Open();
            // This overload takes a FreeplaceInfo and is not public, so it is looked up through
            // reflection and invoked on the singleton directly, bypassing the queue.
            MethodInfo showFreeplaceInfo = typeof(ScreenBackgroundProcess).GetMethod("ShowFreeplaceInfo", BindingFlags.NonPublic | BindingFlags.Instance);

            // Freeplace 7 fills row 1's 总{0}, giving 总7; SubFreeplace -1 is not used by a config-0
            // row here.
            showFreeplaceInfo.Invoke(ScreenBackgroundProcess.Instance, new object[] { new FreeplaceInfo { AreaName = "补区", Freeplace = 7, SubFreeplace = -1, Target = board } });
            board.Close();
            board.Uninitialize();

            // Only the custom-area row is rewritten in LastSendRows, and LastLedCMD stays null, so
            // this path leaves no command pending.
            Assert.Equal(new[] { "旧文字", "总7" }, board.LastSendRows);
            Assert.Null(board.LastLedCMD);
        }
    }
}
