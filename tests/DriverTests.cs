/*
 * Drives the LED drivers and the sample upload helpers directly, without the background service.
 * Each test compares the exact console lines the stub libraries print. The Led5E2 tests show which
 * rows are resent, where areas are placed and when they are cleared, in both the dynamic and the
 * static SDK modes. The LedBX6E1XP tests show per-row dynamic areas, pictures over TCP and serial,
 * and the order of the program files the sample uploads write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Led5E2;
using LedBX6E1XP;
using Screen;
using Xunit;

namespace Tests
{
    public class DriverTests
    {
        /// <summary>
        /// Passes the rows with no show type and no condition, so only the row texts decide what is
        /// sent.
        /// </summary>
        private static void Show(AbsLed board, params string[] rows)
        {
            board.Show(rows.ToList(), enumShowType.不指定, enumSpecifiedCondition.无条件);
        }

        [Fact]
        public void Led5E2SendsOnlyChangedRowsToItsAreas()
        {
            // Row 1 is centred (Alignment 1) in the span from AreaX 8 to x 136. 居中 therefore
            // starts at 64 with width 72, and 中 at 68 with width 68.
            Led5E2.Led5E2 board = new Led5E2.Led5E2
            {
                Params = new Led5E2Params { ScreenNo = 9 },
                RowParams = { new Led5E2RowParams(), new Led5E2RowParams { AreaX = 8, AreaY = 16, Alignment = 1 }, new Led5E2RowParams { AreaY = 32, FontName = "@宋体" } },
            };
            using (Screens screens = new Screens())
            {
                board.Initialize();
                board.Open();
                // The ten-character row is sent with effect 4 while the shorter rows use effect 1.
                // The full-width ＡＢ arrives as AB.
                Show(board, "一二三四五六七八九十", "居中", "ＡＢ");
                // Row 0 is unchanged and is not resent. Row 2 becoming empty clears area 2 instead
                // of sending an empty text.
                Show(board, "一二三四五六七八九十", "中", "");
                // A missing third row sends nothing at all: area 2 is not cleared a second time.
                Show(board, "一二三四五六七八九十", "中");
                board.Close();
                board.Open();
                // After Close and Open every row is sent again, and the still-empty row 2 is shown
                // as a dot.
                Show(board, "一二三四五六七八九十", "中", "");
                board.Close();
                board.Uninitialize();

                Assert.Equal(new[]
                {
                    "[BX-5E2] screen 9 area 0 at 0,0 size 128x16 effect 4: 一二三四五六七八九十",
                    "[BX-5E2] screen 9 area 1 at 64,16 size 72x16 effect 1: 居中",
                    "[BX-5E2] screen 9 area 2 at 0,32 size 128x16 effect 1: AB",
                    "[BX-5E2] screen 9 area 2 cleared",
                    "[BX-5E2] screen 9 area 1 at 68,16 size 68x16 effect 1: 中",
                    "[BX-5E2] screen 9 closed",
                    "[BX-5E2] screen 9 area 0 at 0,0 size 128x16 effect 4: 一二三四五六七八九十",
                    "[BX-5E2] screen 9 area 1 at 68,16 size 68x16 effect 1: 中",
                    "[BX-5E2] screen 9 area 2 at 0,32 size 128x16 effect 1: .",
                    "[BX-5E2] screen 9 closed",
                }, screens.Lines);
            }
        }

        [Fact]
        public void Led5E2StaticModeSendsTheWholeProgram()
        {
            using (Screens screens = new Screens())
            {
                // UseDynamic is static shared state. The finally block sets it back to true so
                // that the other tests keep the dynamic SDK.
                Led5E2.BX_SDK.UseDynamic = false;
                try
                {
                    Led5E2.BX_SDK.Initialize();
                    Led5E2.BX_SDK.AddScreen((int)Led5E2.enumControlType.Controller_BX_5E2, 11, 2, 128, 64, 1, 2, "", "127.0.0.1", 5005, 0, 1,
                        "", "", "", 0, "", "", "", 0, "");
                    Led5E2.BX_SDK.UpdateParams(11);
                    Led5E2.BX_SDK.AddScreenProgram(11);
                    Led5E2.BX_SDK.AddScreenProgramBmpTextArea(11, 0, 0, 0, 128, 16);
                    Led5E2.BX_SDK.AddScreenProgramAreaBmpTextText(11, 0, "静态", 1, 0, "宋体", 12, 0, 255, 1, 10, 0);
                    Led5E2.BX_SDK.AddScreenProgramBmpTextArea(11, 1, 0, 16, 128, 16);
                    Led5E2.BX_SDK.AddScreenProgramAreaBmpTextFile(11, 1, "notice.txt", 1, 0, "宋体", 12, 0, 255, 1, 10, 0);
                    // In static mode the whole program is sent; the stub reports each area through
                    // the callback in the order the areas were added.
                    Assert.Equal(0, Led5E2.BX_SDK.SendAreaInfoCommand(11, new List<int> { 0, 1 }, new List<int>()));
                    Led5E2.BX_SDK.DeleteScreen(11);
                    Led5E2.BX_SDK.Uninitialize();
                }
                finally
                {
                    Led5E2.BX_SDK.UseDynamic = true;
                }

                Assert.Equal(new[] { "[BX-5E2] screen 11 area 0: 静态", "[BX-5E2] screen 11 area 1: file notice.txt", "[BX-5E2] screen 11 closed" }, screens.Lines);
            }
        }

        [Fact]
        public void LedBX6E1XPSendsEachRowOnTheScreenAsItsOwnArea()
        {
            // Rows sit at y 0, 16, 80 and 32, and the stub's ping reports a 64-pixel-high screen.
            // The blank row and the row at y 80 give no line, and 丙 is sent as area 1, so areas
            // are numbered by the rows actually sent.
            LedBX6E1XP.LedBX6E1XP board = new LedBX6E1XP.LedBX6E1XP
            {
                Params = new Led5E2Params { COMIP = "127.0.0.1" },
                RowParams = { new Led5E2RowParams(), new Led5E2RowParams { AreaY = 16 }, new Led5E2RowParams { AreaY = 80 }, new Led5E2RowParams { AreaY = 32 } },
            };
            // A board configured with the LedBX6E1XP parameter types pings and sends like one
            // given the Led5E2 types.
            LedBX6E1XP.LedBX6E1XP ownParamsBoard = new LedBX6E1XP.LedBX6E1XP
            {
                Params = new LedBX6E1XPParams { COMIP = "127.0.0.2" },
                RowParams = { new LedBX6E1XPRowParams() },
            };
            // Serial transport makes Open search the COM port instead of pinging an IP and port.
            LedBX6E1XP.LedBX6E1XP serialBoard = new LedBX6E1XP.LedBX6E1XP
            {
                Params = new Led5E2Params { COMIP = "COM3", TransportType = Led5E2.enumTransportType.SEND_MODE_SERIALPORT },
            };
            using (Screens screens = new Screens())
            {
                board.Initialize();
                board.Open();
                Show(board, "甲", " ", "外", "丙");
                // The same rows a second time produce no new lines.
                Show(board, "甲", " ", "外", "丙");
                ownParamsBoard.Open();
                Show(ownParamsBoard, "乙");
                serialBoard.Open();
                board.Uninitialize();

                Assert.Equal(new[]
                {
                    "[BX-6E1XP] 127.0.0.1:5005 ping",
                    "[BX-6E1XP] 127.0.0.1:5005 area 0 colour 1: 甲",
                    "[BX-6E1XP] 127.0.0.1:5005 area 1 colour 1: 丙",
                    "[BX-6E1XP] 127.0.0.2:5005 ping",
                    "[BX-6E1XP] 127.0.0.2:5005 area 0 colour 1: 乙",
                    "[BX-6E1XP] COM3 search",
                }, screens.Lines);
            }
        }

        [Fact]
        public void LedBX6E1XPPicturesGoOverTcpAndSerial()
        {
            using (Screens screens = new Screens())
            {
                LedBX6E1XP.BX_DUALS_SDK.Ping_data ping = new LedBX6E1XP.BX_DUALS_SDK.Ping_data();
                // Only the ping from this AddScreen call appears in the expected lines.
                LedBX6E1XP.BX_SDK.AddScreen(2, "COM3", "127.0.0.1", 5005, ref ping);
                // The fifth argument picks the link: 2 sends the picture to the IP and port, while
                // 0 on the next line sends it over COM3.
                LedBX6E1XP.BX_SDK.AddScreenProgramAreaPic(0, "COM3", "127.0.0.1", 5005, 2, "arrow.bmp", 12, 0, 255, 10, 0, 0, 0, 64, 32);
                LedBX6E1XP.BX_SDK.AddScreenProgramAreaPic(1, "COM3", "", 0, 0, "arrow.bmp", 12, 0, 255, 10, 0, 0, 0, 64, 32);

                Assert.Equal(0, LedBX6E1XP.BX_SDK.DeleteScreenProgram(1));
                Assert.Equal(0, LedBX6E1XP.BX_SDK.DeleteScreen());
                Assert.Equal(new[]
                {
                    "[BX-6E1XP] 127.0.0.1:5005 ping",
                    "[BX-6E1XP] 127.0.0.1:5005 area 0 colour 1: picture arrow.bmp",
                    "[BX-6E1XP] COM3 area 1 colour 1: picture arrow.bmp",
                }, screens.Lines);
            }
        }

        [Fact]
        public void SampleUploadsWriteTheirProgramFiles()
        {
            byte[] com = Encoding.GetEncoding("GBK").GetBytes("COM3");
            byte[] ip = Encoding.GetEncoding("GBK").GetBytes("127.0.0.1");
            using (Screens screens = new Screens())
            {
                // Each sample is run once with send mode 2 and once with 0. Mode 2 writes over TCP
                // and mode 0 over the serial port, which gives the two sets of lines filtered
                // below.
                foreach (int sendMode in new[] { 2, 0 })
                {
                    BX6E1XP_Send_txt.Send_program_txt_6(0, 1, sendMode, 128, 64, 1, 1, com, ip, 5005, 0, 0, "", "", "", 0, "", "", "", 0, "");
                    BX6E1XP_Send_txt.Send_program_txt_6_1(0, 1, sendMode, 128, 64, 1, 1, com, ip, 5005, 0, 0, "", "", "", 0, "", "", "", 0, "");
                    BX6E1XP_Send_Sensor.Send_program_sensor_5(0, 1, sendMode, 128, 64, 1, 1, com, ip, 5005, 0, 0, "", "", "", 0, "", "", "", 0, "");
                    BX6E1XP_Send_Sensor.Send_program_sensor_6(0, 1, sendMode, 128, 64, 1, 1, com, ip, 5005, 0, 0, "", "", "", 0, "", "", "", 0, "");
                }

                foreach (string link in new[] { "127.0.0.1:5005", "COM3" })
                {
                    // The fourth space-separated word is the file name: "[BX-6E1XP] COM3 file P000
                    // 12 bytes" gives P000.
                    string[] files = screens.Lines.Where(x => x.StartsWith("[BX-6E1XP] " + link + " file ")).Select(x => x.Split(' ')[3]).ToArray();
                    // Program ID 0 makes every file P000 or D000. Each link sees the same nine
                    // writes in the same order.
                    Assert.Equal(new[] { "D000", "P000", "D000", "P000", "D000", "P000", "P000", "D000", "P000" }, files);
                }
            }
        }
    }
}
