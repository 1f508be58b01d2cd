/*
 * Builds a display program in memory with the dual SDK and sends it to a controller over TCP or
 * serial, in two variants: a G5 program with a temperature sensor area, and a G6 program with one
 * text area. Both methods run the same sequence: query the controller, set screen parameters from
 * its reported color and type, add a program header, add an area, add content, integrate the
 * program into file buffers, transfer those buffers, then free them. nSendMode picks the link: 2
 * uses pSocketIP and nSocketPort, and 0 uses pCom. For any other value no query or transfer
 * happens, but the program is still built and freed.
 */
using BX_DUALS_SDK;
using System;
using System.Text;
using static BX_DUALS_SDK.bx_dual_sdk;
namespace LedBX6E1XP
{
	public class BX6E1XP_Send_Sensor
	{
		//传感器节目文件
		public static void Send_program_sensor_5(int nControlType, int nScreenNo, int nSendMode, int nWidth, int nHeight, int nScreenType, int nPixelMode, byte[] pCom, byte[] pSocketIP, ushort nSocketPort, int dataDA, int dataOE, string pBarcode, string pNetworkID, string pServerIP, int nServerPort, string pServerAccessUser, string pServerAccessPassword, string pGprsIP, int nGprsPort, string pGprsID)
		{
			// pingData is filled by whichever query matches nSendMode, and its Color and
			// ControllerType drive the screen parameters set below.
			Ping_data pingData = new Ping_data();
			// Mode 2 pings the controller at pSocketIP and nSocketPort, and mode 0 searches on the
			// serial port given in pCom.
			if (nSendMode == 2)
			{
				bxDual_cmd_tcpPing(pSocketIP, nSocketPort, ref pingData);
			}
			else if (nSendMode == 0)
			{
				bxDual_cmd_uart_searchController(ref pingData, pCom);
			}
			// Maps the reported color code to an E_ScreenColor_G56 value: 1 stays 1, 3 becomes 2,
			// 7 becomes 3, and any other code becomes 4. For example, a controller reporting Color
			// 7 is configured with (E_ScreenColor_G56)3.
			byte tmpColor = 1;
			if (pingData.Color == 1) { tmpColor = 1; }/*单基色*/
			else if (pingData.Color == 3) { tmpColor = 2; }
			else if (pingData.Color == 7) { tmpColor = 3; }
			else { tmpColor = 4; }
			// The G5 method passes double-color pixel type 2 here, while the G6 method below
			// passes type 1.
			bxDual_program_setScreenParams_G56((E_ScreenColor_G56)tmpColor, pingData.ControllerType, E_DoubleColorPixel_G56.eDOUBLE_COLOR_PIXTYPE_2);

			

			// The header is a local struct declared without new, so C# requires every field to be
			// assigned before it is passed by ref.
			EQprogramHeader header;
			header.FileType = 0;
			header.ProgramID = 0;
			header.ProgramStyle = 0;
			header.ProgramPriority = 0;
			header.ProgramPlayTimes = 1;
			header.ProgramTimeSpan = 0;
			header.ProgramWeek = 255;
			header.ProgramLifeSpan_sy = 65535;
			header.ProgramLifeSpan_sm = 3;
			header.ProgramLifeSpan_sd = 5;
			header.ProgramLifeSpan_ey = 65535;
			header.ProgramLifeSpan_em = 4;
			header.ProgramLifeSpan_ed = 18;
			// programNo stays 0 and is passed to the area and content calls, which address the
			// single program added on the next line by that index.
			int programNo = 0;
			bxDual_program_addProgram(ref header);

			// The sensor area has a fixed size of 64 by 32 at the origin, whatever screen size the
			// controller reports. The G6 method below takes its area size from pingData instead.
			EQareaHeader areaHeader;
			areaHeader.AreaType = 3;
			areaHeader.AreaX = 0;
			areaHeader.AreaY =0;
			areaHeader.AreaWidth = 64;
			areaHeader.AreaHeight = 32;
			bxDual_program_AddArea(programNo, ref areaHeader);

			byte displayMode = 2;
			byte clearMode = 0;
			byte sreed = 0;
			byte sstayTime = 0;
			byte srepeatTime = 0;
			byte transparecy = 2;
			byte SaveTime = 30;
			byte syear = 2;
			byte smouth = 1;
			
			// The caption is GBK encoded with an explicit terminating zero byte, so "1hello" plus
			// '\0' gives 7 bytes: six one-byte ASCII characters and the 0. On .NET Core and later,
			// GetEncoding("GBK") throws unless a code-pages encoding provider has been registered
			// with Encoding.RegisterProvider.
			byte[] str_str = Encoding.GetEncoding("GBK").GetBytes("1hello" + '\0');
			byte fontsize = 12;
			// The font argument here is a zero-terminated, GBK-encoded font file path, not a font
			// name.
			byte[] strFontname = Encoding.GetEncoding("GBK").GetBytes("E:/WorkGit/bx.dual.demo.cplus/allfonts/1.ttf" + '\0');
			byte fColor = 80;

			// Attaches the sensor display settings, the caption bytes and the font bytes to the
			// area of program 0.
			bxDual_program_SetSensorAreaTemperature_G5(programNo, displayMode, clearMode, sreed, sstayTime, 
				srepeatTime, transparecy, SaveTime, syear, smouth,str_str, fontsize, strFontname, fColor);
			// IntegrateProgramFile fills program with the file name, type, length and data address
			// to transfer. deleteProgram runs before the transfer, and the values already copied
			// into program are used afterwards until freeBuffer.
			EQprogram program = new EQprogram();
			bxDual_program_IntegrateProgramFile(ref program);
			bxDual_program_deleteProgram();

			if (nSendMode == 2)
			{
				// The TCP transfer brackets a single file write between start and end calls.
				bxDual_cmd_ofsStartFileTransf(pSocketIP, nSocketPort);
				bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				bxDual_cmd_ofsEndFileTransf(pSocketIP, nSocketPort);
			}
			else if (nSendMode == 0)
			{
				// The serial path repeats the same start, write and end sequence on pCom.
				bxDual_cmd_uart_ofsStartFileTransf(pCom, 2);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				bxDual_cmd_uart_ofsEndFileTransf(pCom, 2);
			}			
			// Runs on every path, including when nSendMode matched neither link and nothing was
			// sent.
			bxDual_program_freeBuffer(ref program);
		}

		public static void Send_program_sensor_6(int nControlType, int nScreenNo, int nSendMode, int nWidth, int nHeight, int nScreenType, int nPixelMode, byte[] pCom, byte[] pSocketIP, ushort nSocketPort, int dataDA, int dataOE, string pBarcode, string pNetworkID, string pServerIP, int nServerPort, string pServerAccessUser, string pServerAccessPassword, string pGprsIP, int nGprsPort, string pGprsID)
		{
			Ping_data pingData = new Ping_data();
			if (nSendMode == 2)
			{
				bxDual_cmd_tcpPing(pSocketIP, nSocketPort, ref pingData);
			}
			else if (nSendMode == 0)
			{
				bxDual_cmd_uart_searchController(ref pingData, pCom);
			}
			// Same query and color mapping as the G5 method; only the pixel type passed to
			// setScreenParams differs.
			byte tmpColor = 1;
			if (pingData.Color == 1) { tmpColor = 1; }/*单基色*/
			else if (pingData.Color == 3) { tmpColor = 2; }
			else if (pingData.Color == 7) { tmpColor = 3; }
			else { tmpColor = 4; }
			bxDual_program_setScreenParams_G56((E_ScreenColor_G56)tmpColor, pingData.ControllerType, E_DoubleColorPixel_G56.eDOUBLE_COLOR_PIXTYPE_1);

			/*=======================================================================*/
			EQprogramHeader_G6 header;
			// Besides play count, week and life-span fields, the G6 header has scheduling, loop,
			// integration, time-attribute and play-period fields, which are all zeroed here.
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
			// The area starts at 0,0 and takes ScreenWidth and ScreenHeight from the query, so it
			// spans the whole screen of the controller that answered.
			areaHeader.AreaType = 0;
			areaHeader.AreaX = 0;
			areaHeader.AreaY = 0;
			areaHeader.AreaWidth = pingData.ScreenWidth;
			areaHeader.AreaHeight = pingData.ScreenHeight;

			areaHeader.BackGroundFlag = 0;
			areaHeader.Transparency = 101;
			areaHeader.AreaEqual = 0;

			// Every sound field set here is zero and SoundData is the zero pointer.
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

			// stSoundData receives a new EQSound_6G copied field by field from EqSound, so its
			// twelve listed fields equal those of EqSound.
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

            byte[] strTmp = Encoding.GetEncoding("GBK").GetBytes("无敌控制卡".ToString());
			// Like the text above it, the font name is GBK encoded with no terminating zero
			// appended.
			byte[] strFontname = Encoding.GetEncoding("GBK").GetBytes("宋体".ToString());
			// This page uses the non-G6 EQpageHeader and picturesAreaAddTxt, even though the
			// program, area and integration calls around it are the G6 variants.
			EQpageHeader pageHeader;
			pageHeader.PageStyle = 0;
			pageHeader.DisplayMode = 0;
			pageHeader.ClearMode = 1;
			pageHeader.Speed = 10;
			pageHeader.StayTime = 0;
			pageHeader.RepeatTime = 1;
			pageHeader.ValidLen = 0;
			pageHeader.arrMode = E_arrMode.eMULTILINE;
			pageHeader.fontSize = 12;
			pageHeader.color = 1;
			pageHeader.fontBold = 0;
			pageHeader.fontItalic = 0;
			pageHeader.tdirection = E_txtDirection.pNORMAL;
			pageHeader.txtSpace = 0;
			pageHeader.Valign = 1;
			pageHeader.Halign = 1;
			/*=======================================================================*/

			bxDual_program_picturesAreaAddTxt(programNo, strTmp, strFontname, ref pageHeader);
			// IntegrateProgramFile_G6 fills two sets of fields in program, the dfile ones and the
			// file ones. Both are sent, dfile first, after deleteProgram_G6 has run.
			EQprogram_G6 program = new EQprogram_G6();
			bxDual_program_IntegrateProgramFile_G6(ref program);
			bxDual_program_deleteProgram_G6();

			if (nSendMode == 2)
			{
				bxDual_cmd_ofsStartFileTransf(pSocketIP, nSocketPort);
				// Over TCP, a nonzero result from the first write skips the second. End transfer is
				// still sent, and the program buffer is still freed.
				if (bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre) == 0)
				{
					bxDual_cmd_ofsWriteFile(pSocketIP, nSocketPort, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				}
				bxDual_cmd_ofsEndFileTransf(pSocketIP, nSocketPort);
			}
			else if (nSendMode == 0)
			{
				// Over serial, both writes are issued whatever the first one returns.
				bxDual_cmd_uart_ofsStartFileTransf(pCom, 2);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
				bxDual_cmd_uart_ofsWriteFile(pCom, 2, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
				bxDual_cmd_uart_ofsEndFileTransf(pCom, 2);
			}
			// Runs after either link, and also when nothing was sent.
			bxDual_program_freeBuffer_G6(ref program);
		}
	}
}
