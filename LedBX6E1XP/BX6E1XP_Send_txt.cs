/*
 * Builds G6 text programs in memory with the dual SDK and sends them to a controller over TCP when
 * nSendMode is 2, or over serial when it is 0. Send_program_txt_6 times the controller query, adds
 * one full-screen text area and sends one integrated bundle. Send_program_txt_6_1 adds a frame, a
 * text page and a text-to-speech sound, and sends that bundle. It then changes the area's text,
 * integrates again and sends a second bundle. The SDK calls pass no handle: the program created by
 * addProgram_G6 is addressed as index 0 by the area and content calls, and the integrate and
 * delete calls take no program number.
 */
using BX_DUALS_SDK;
using static BX_DUALS_SDK.bx_dual_sdk;
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace LedBX6E1XP
{
    public class BX6E1XP_Send_txt
    {
		public static void Send_program_txt_6(int nControlType, int nScreenNo, int nSendMode, int nWidth, int nHeight, int nScreenType, int nPixelMode, byte[] pCom, byte[] pSocketIP,
		 ushort nSocketPort, int dataDA, int dataOE, string pBarcode, string pNetworkID, string pServerIP, int nServerPort, string pServerAccessUser, string pServerAccessPassword, string pGprsIP, int nGprsPort, string pGprsID)
		{
			// Mode 2 queries over TCP at pSocketIP and nSocketPort, and mode 0 queries over the
			// serial port in pCom. Any other mode skips both the query and the later transfer.
			Ping_data pingData = new Ping_data();
			// The stopwatch spans only the controller query, and its elapsed milliseconds are
			// written to the console.
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Restart();
			if (nSendMode == 2)
			{
				bxDual_cmd_tcpPing(pSocketIP, nSocketPort, ref pingData);
			}
			else if (nSendMode == 0)
			{
				bxDual_cmd_uart_searchController(ref pingData, pCom);
			}
			stopwatch.Stop();
			Console.WriteLine("搜索屏耗时:" + stopwatch.ElapsedMilliseconds);
			// Same mapping as the sensor methods: for example, a reported Color of 3 becomes
			// (E_ScreenColor_G56)2, and any code other than 1, 3 or 7 becomes 4.
			byte tmpColor = 1;
			if (pingData.Color == 1) { tmpColor = 1; }/*单基色*/
			else if (pingData.Color == 3) { tmpColor = 2; }
			else if (pingData.Color == 7) { tmpColor = 3; }
			else { tmpColor = 4; }
			bxDual_program_setScreenParams_G56((E_ScreenColor_G56)tmpColor, pingData.ControllerType, E_DoubleColorPixel_G56.eDOUBLE_COLOR_PIXTYPE_1);

			/*=======================================================================*/
			EQprogramHeader_G6 header;
			// The header values match Send_program_sensor_6: one play, and the G6 scheduling, loop
			// and time-attribute fields are zero.
			header.FileType = 0;
			header.ProgramID = 0;
			header.ProgramStyle = 0;
			header.ProgramPriority = 0;
			header.ProgramPlayTimes = 1;
			header.ProgramTimeSpan = 0;

			header.SpecialFlag = 0;
			header.CommExtendParaLen = 0;
			header.ScheduNum = 0;
			header.LoopValue = 0;
			header.Intergrate = 0;
			header.TimeAttributeNum = 0;
			header.TimeAttribute0Offset = 0;

			header.ProgramWeek = 255;
			header.ProgramLifeSpan_sy = 65535;
			header.ProgramLifeSpan_sm = 3;
			header.ProgramLifeSpan_sd = 20;
			header.ProgramLifeSpan_ey = 65535;
			header.ProgramLifeSpan_em = 3;
			header.ProgramLifeSpan_ed = 20;
			header.PlayPeriodGrpNum = 0;

			int programNo = 0;
			bxDual_program_addProgram_G6(ref header);
			/*=======================================================================*/

			/*=======================================================================*/
			EQareaHeader_G6 areaHeader;
			// The single area starts at 0,0 with the width and height reported by the query, so
			// its size follows whichever controller answered.
			areaHeader.AreaType = 0;
			areaHeader.AreaX = 0;
			areaHeader.AreaY = 0;
			areaHeader.AreaWidth = pingData.ScreenWidth;
			areaHeader.AreaHeight = pingData.ScreenHeight;
			areaHeader.BackGroundFlag = 0;
			areaHeader.Transparency = 101;
			areaHeader.AreaEqual = 0;

			// The sound block is set to zero values with a zero SoundData pointer, then copied
			// field by field into stSoundData.
			EQSound_6G EqSound = new EQSound_6G();
			EqSound.SoundFlag = 0;
			EqSound.SoundVolum = 0;
			EqSound.SoundSpeed = 0;
			EqSound.SoundDataMode = 0;
			EqSound.SoundReplayTimes = 0;
			EqSound.SoundReplayDelay = 0;
			EqSound.SoundReservedParaLen = 0;
			EqSound.Soundnumdeal = 0;
			EqSound.Soundlanguages = 0;
			EqSound.Soundwordstyle = 0;
			EqSound.SoundDataLen = 0;
			EqSound.SoundData = new IntPtr();
			areaHeader.stSoundData = new EQSound_6G()
			{
				SoundFlag = EqSound.SoundFlag,
				SoundVolum = EqSound.SoundVolum,
				SoundSpeed = EqSound.SoundSpeed,
				SoundDataMode = EqSound.SoundDataMode,
				SoundReplayTimes = EqSound.SoundReplayTimes,
				SoundReplayDelay = EqSound.SoundReplayDelay,
				SoundReservedParaLen = EqSound.SoundReservedParaLen,
				Soundnumdeal = EqSound.Soundnumdeal,
				Soundlanguages = EqSound.Soundlanguages,
				Soundwordstyle = EqSound.Soundwordstyle,
				SoundDataLen = EqSound.SoundDataLen,
				SoundData = EqSound.SoundData
			};
			bxDual_program_addArea_G6(programNo, ref areaHeader);
			/*=======================================================================*/

			/*=======================================================================*/
			byte[] fontname_gb2312 = Encoding.GetEncoding("GBK").GetBytes("宋体");
			// These HGlobal copies are never passed to the library and are freed at the end. The
			// calls below use the byte arrays directly.
			IntPtr font = Marshal.AllocHGlobal(fontname_gb2312.Length);
			// The font name bytes carry no terminating zero.
			Marshal.Copy(fontname_gb2312, 0, font, fontname_gb2312.Length);
			byte[] strTmp = Encoding.GetEncoding("GBK").GetBytes("สวัสดีค่ะ".ToString());
			IntPtr contents = Marshal.AllocHGlobal(strTmp.Length);
			Marshal.Copy(strTmp, 0, contents, strTmp.Length);
			// The G6 page header adds CartoonFrameRate and BackNotValidFlag to the non-G6 fields.
			// It is passed by ref together with the two GBK byte arrays.
			EQpageHeader_G6 pageHeader;
			pageHeader.PageStyle = 0;
			pageHeader.DisplayMode = 6;
			pageHeader.ClearMode = 1;
			pageHeader.Speed = 15;
			pageHeader.StayTime = 500;
			pageHeader.RepeatTime = 1;
			pageHeader.ValidLen = 0;
			pageHeader.CartoonFrameRate = 0;
			pageHeader.BackNotValidFlag = 0;
			pageHeader.arrMode = E_arrMode.eMULTILINE;
			pageHeader.fontSize = 24;
			pageHeader.color = 2;
			pageHeader.fontBold = 1;
			pageHeader.fontItalic = 0;
			pageHeader.tdirection = E_txtDirection.pNORMAL;
			pageHeader.txtSpace = 0;
			pageHeader.Valign = 2;
			pageHeader.Halign = 2;
			/*=======================================================================*/
			bxDual_program_picturesAreaAddTxt_G6(programNo, strTmp, fontname_gb2312, ref pageHeader);
			// Integration fills the dfile and file fields of program, and deleteProgram_G6 runs
			// before the transfer, which uses the values already held in program.
			EQprogram_G6 program = new EQprogram_G6();
			bxDual_program_IntegrateProgramFile_G6(ref program);
			bxDual_program_deleteProgram_G6();

			if (nSendMode == 2)
			{
				bxDual_cmd_ofsStartFileTransf(pSocketIP, nSocketPort);
				// As in the sensor method: on failure the second write is skipped, and the transfer is
				// still ended and the buffers freed.
				if (bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre)==0)
				{
					bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				}
				bxDual_cmd_ofsEndFileTransf(pSocketIP, nSocketPort);
			}
			else if (nSendMode == 0)
			{
				// Over serial, both parts are written unconditionally, dfile first.
				bxDual_cmd_uart_ofsStartFileTransf(pCom, 2);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				bxDual_cmd_uart_ofsEndFileTransf(pCom, 2);
			}
			// Releases the SDK program buffer first, then the two HGlobal blocks, so each
			// AllocHGlobal above is matched by exactly one FreeHGlobal.
			bxDual_program_freeBuffer_G6(ref program);
			Marshal.FreeHGlobal(font);
			Marshal.FreeHGlobal(contents);
		}


		public static void Send_program_txt_6_1(int nControlType, int nScreenNo, int nSendMode, int nWidth, int nHeight, int nScreenType, int nPixelMode, byte[] pCom, byte[] pSocketIP,
			ushort nSocketPort, int dataDA, int dataOE, string pBarcode, string pNetworkID, string pServerIP, int nServerPort, string pServerAccessUser, string pServerAccessPassword, string pGprsIP, int nGprsPort, string pGprsID)
		{
			// Same query and color mapping as Send_program_txt_6, without the timing.
			Ping_data pingData = new Ping_data();
			if (nSendMode == 2)
			{
				bxDual_cmd_tcpPing(pSocketIP, nSocketPort, ref pingData);
			}
			else if (nSendMode == 0)
			{
				bxDual_cmd_uart_searchController(ref pingData, pCom);
			}
			byte tmpColor = 1;
			if (pingData.Color == 1) { tmpColor = 1; }/*单基色*/
			else if (pingData.Color == 3) { tmpColor = 2; }
			else if (pingData.Color == 7) { tmpColor = 3; }
			else { tmpColor = 4; }
			bxDual_program_setScreenParams_G56((E_ScreenColor_G56)tmpColor, pingData.ControllerType, E_DoubleColorPixel_G56.eDOUBLE_COLOR_PIXTYPE_1);

			/*=======================================================================*/
			EQprogramHeader_G6 header;
			// Same header values as Send_program_txt_6.
			header.FileType = 0;
			header.ProgramID = 0;
			header.ProgramStyle = 0;
			header.ProgramPriority = 0;
			header.ProgramPlayTimes = 1;
			header.ProgramTimeSpan = 0;

			header.SpecialFlag = 0;
			header.CommExtendParaLen = 0;
			header.ScheduNum = 0;
			header.LoopValue = 0;
			header.Intergrate = 0;
			header.TimeAttributeNum = 0;
			header.TimeAttribute0Offset = 0;

			header.ProgramWeek = 255;
			header.ProgramLifeSpan_sy = 65535;
			header.ProgramLifeSpan_sm = 3;
			header.ProgramLifeSpan_sd = 20;
			header.ProgramLifeSpan_ey = 65535;
			header.ProgramLifeSpan_em = 3;
			header.ProgramLifeSpan_ed = 20;
			header.PlayPeriodGrpNum = 0;

			int programNo = 0;
			bxDual_program_addProgram_G6(ref header);
			/*=======================================================================*/
			/*=======================================================================*/
			EQareaHeader_G6 areaHeader;
			// As in Send_program_txt_6, the area covers the reported screen size from 0,0.
			areaHeader.AreaType = 0;
			areaHeader.AreaX = 0;
			areaHeader.AreaY = 0;
			areaHeader.AreaWidth = pingData.ScreenWidth;
			areaHeader.AreaHeight = pingData.ScreenHeight;

			areaHeader.BackGroundFlag = 0;
			areaHeader.Transparency = 101;
			areaHeader.AreaEqual = 0;

			EQSound_6G EqSound = new EQSound_6G();
			EqSound.SoundFlag = 0;
			EqSound.SoundVolum = 0;
			EqSound.SoundSpeed = 0;
			EqSound.SoundDataMode = 0;
			EqSound.SoundReplayTimes = 0;
			EqSound.SoundReplayDelay = 0;
			EqSound.SoundReservedParaLen = 0;
			EqSound.Soundnumdeal = 0;
			EqSound.Soundlanguages = 0;
			EqSound.Soundwordstyle = 0;
			EqSound.SoundDataLen = 0;
			EqSound.SoundData = new IntPtr();

			areaHeader.stSoundData = new EQSound_6G()
			{
				SoundFlag = EqSound.SoundFlag,
				SoundVolum = EqSound.SoundVolum,
				SoundSpeed = EqSound.SoundSpeed,
				SoundDataMode = EqSound.SoundDataMode,
				SoundReplayTimes = EqSound.SoundReplayTimes,
				SoundReplayDelay = EqSound.SoundReplayDelay,
				SoundReservedParaLen = EqSound.SoundReservedParaLen,
				Soundnumdeal = EqSound.Soundnumdeal,
				Soundlanguages = EqSound.Soundlanguages,
				Soundwordstyle = EqSound.Soundwordstyle,
				SoundDataLen = EqSound.SoundDataLen,
				SoundData = EqSound.SoundData
			};

			bxDual_program_addArea_G6(programNo, ref areaHeader);
			/*=======================================================================*/

            EQscreenframeHeader_G6 screenframeHeader = new EQscreenframeHeader_G6();
            // Literals written with a leading zero, such as 01 and 02, are plain decimal in C#,
            // not octal. 0x10 is 16.
            screenframeHeader.FrameDispStype = 1;
            screenframeHeader.FrameDispSpeed = 0x10;
            screenframeHeader.FrameMoveStep = 01;
            screenframeHeader.FrameUnitLength = 02;
            screenframeHeader.FrameUnitWidth = 02;
            screenframeHeader.FrameDirectDispBit = 00;
            // The frame image path is encoded with Encoding.Default, not GBK. That is the system
            // ANSI code page on .NET Framework and UTF-8 on .NET Core and later. No terminating
            // zero is appended.
            byte[] frameFile = Encoding.Default.GetBytes(@"E:\黄10.png");


            bxDual_program_picturesAreaAddFrame_G6(programNo, ref screenframeHeader, frameFile);

            /*=======================================================================*/
            byte[] fontname = Encoding.GetEncoding("GBK").GetBytes("宋体");
            // These unmanaged copies of the font name and text are freed at the end. The add call
            // for this page receives the byte arrays fontname and tmpStr.
            IntPtr strFontname = System.Runtime.InteropServices.Marshal.AllocHGlobal(fontname.Length);
            System.Runtime.InteropServices.Marshal.Copy(fontname, 0, strFontname, fontname.Length);
            // The zero byte is written inside the literal, so tmpStr ends in 0, while fontname has
            // no terminator.
            byte[] tmpStr = Encoding.GetEncoding("GBK").GetBytes("王小明11111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111\0");
            IntPtr strTmp = System.Runtime.InteropServices.Marshal.AllocHGlobal(tmpStr.Length);
            System.Runtime.InteropServices.Marshal.Copy(tmpStr, 0, strTmp, tmpStr.Length);
            // The first page is multi-line, with both alignment fields at 0. The change call
            // further down supplies different text and a single-line header for the same program.
            EQpageHeader_G6 pageHeader0;
            pageHeader0.PageStyle = 0;
            pageHeader0.DisplayMode = 2;
            pageHeader0.ClearMode = 1;
            pageHeader0.Speed = 10;
            pageHeader0.StayTime = 0;
            pageHeader0.RepeatTime = 1;
            pageHeader0.ValidLen = 0;
            pageHeader0.CartoonFrameRate = 0;
            pageHeader0.BackNotValidFlag = 0;
            pageHeader0.arrMode = E_arrMode.eMULTILINE;
            pageHeader0.fontSize = 12;
            pageHeader0.color = 1;
            pageHeader0.fontBold = 0;
            pageHeader0.fontItalic = 0;
            pageHeader0.tdirection = E_txtDirection.pNORMAL;
            pageHeader0.txtSpace = 0;
            pageHeader0.Valign = 0;
            pageHeader0.Halign = 0;

            bxDual_program_picturesAreaAddTxt_G6(programNo, tmpStr, fontname, ref pageHeader0);


            // The speech text is encoded with gb2312 rather than GBK and has no terminating zero.
            byte[] strTts = Encoding.GetEncoding("gb2312").GetBytes("请张三到1号窗口取药");
            // Declared without new, this struct compiles only because every one of its ten fields
            // is assigned below. It is then passed by value.
            EQPicAreaSoundHeader_G6 EqPicAreaSoundParas;
            EqPicAreaSoundParas.SoundPerson = 3;
            EqPicAreaSoundParas.SoundVolum = 5;
            EqPicAreaSoundParas.SoundSpeed = 5;
            EqPicAreaSoundParas.SoundDataMode = 0;
            EqPicAreaSoundParas.SoundReplayTimes = 0;
            EqPicAreaSoundParas.SoundReplayDelay = 1000;
            EqPicAreaSoundParas.SoundReservedParaLen = 3;
            EqPicAreaSoundParas.Soundnumdeal = 1;
            EqPicAreaSoundParas.Soundlanguages = 1;
            EqPicAreaSoundParas.Soundwordstyle = 1;

            // Attaches the speech parameters and text bytes to the area of program 0.
            bxDual_program_pictureAreaEnableSound_G6(programNo, EqPicAreaSoundParas, strTts);



            // deleteProgram_G6 is not called after this integration, and program 0 stays in place
            // for the text change and the second integration below.
            EQprogram_G6 program = new EQprogram_G6();
			bxDual_program_IntegrateProgramFile_G6(ref program);

			// Unlike Send_program_txt_6, the TCP path here writes both parts without checking the
			// first result.
			if (nSendMode == 2)
			{
				bxDual_cmd_ofsStartFileTransf(pSocketIP, nSocketPort);
				bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
				bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				bxDual_cmd_ofsEndFileTransf(pSocketIP, nSocketPort);
			}
			else if (nSendMode == 0)
			{
				bxDual_cmd_uart_ofsStartFileTransf(pCom, 2);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				bxDual_cmd_uart_ofsEndFileTransf(pCom, 2);
			}
            // The replacement text is zero-terminated GBK: "123sdd" is six one-byte characters and
            // "是的" two two-byte characters, and with the 0 byte that gives 6 + 4 + 1 = 11 bytes.
            byte[] str_txt = Encoding.GetEncoding("GBK").GetBytes("123sdd是的" + '\0');
            // Unlike the other HGlobal blocks in this method, strTXT is what the SDK receives,
            // through picturesAreaChangeTxt_G6.
            IntPtr strTXT = Marshal.AllocHGlobal(str_txt.Length);
            Marshal.Copy(str_txt, 0, strTXT, str_txt.Length);
            // The replacement page matches page 0 except for single-line arrangement and both
            // alignment fields set to 2.
            EQpageHeader_G6 pageHeader;
            pageHeader.PageStyle = 0;
            pageHeader.DisplayMode = 2;
            pageHeader.ClearMode = 1;
            pageHeader.Speed = 10;
            pageHeader.StayTime = 0;
            pageHeader.RepeatTime = 1;
            pageHeader.ValidLen = 0;
            pageHeader.CartoonFrameRate = 0;
            pageHeader.BackNotValidFlag = 0;
            pageHeader.arrMode = E_arrMode.eSINGLELINE;
            pageHeader.fontSize = 12;
            pageHeader.color = 1;
            pageHeader.fontBold = 0;
            pageHeader.fontItalic = 0;
            pageHeader.tdirection = E_txtDirection.pNORMAL;
            pageHeader.txtSpace = 0;
            pageHeader.Valign = 2;
            pageHeader.Halign = 2;
            /*=======================================================================*/

            bxDual_program_picturesAreaChangeTxt_G6(programNo, strTXT, ref pageHeader);
            // The first bundle is released before the second is built; the second is released at
            // the end.
            bxDual_program_freeBuffer_G6(ref program);
            // program is reset to a fresh struct before the second integration fills it.
            program = new EQprogram_G6();
            bxDual_program_IntegrateProgramFile_G6(ref program);

            // The second send repeats the first: start, dfile write, file write, end.
            if (nSendMode == 2)
            {
                bxDual_cmd_ofsStartFileTransf(pSocketIP, nSocketPort);
                bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
                bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
                bxDual_cmd_ofsEndFileTransf(pSocketIP, nSocketPort);
            }
            else if (nSendMode == 0)
            {
                bxDual_cmd_uart_ofsStartFileTransf(pCom, 2);
                bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
                bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
                bxDual_cmd_uart_ofsEndFileTransf(pCom, 2);
            }

            // Unlike the other methods, deleteProgram_G6 runs only here, after the text change and
            // the second integration, which both still address program 0.
            bxDual_program_deleteProgram_G6();
            bxDual_program_freeBuffer_G6(ref program);
            // Each of the three HGlobal blocks is freed once. strTXT is freed only after the
            // second integration and send have finished.
            Marshal.FreeHGlobal(strFontname);
            Marshal.FreeHGlobal(strTmp);
            Marshal.FreeHGlobal(strTXT);
        }
	}
}
