using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace LedBX6E1XP
{
  public class BX_SDK
  {
    public static bool UseDynamic = false;
    public static Dictionary<string, uint> dicYBControllers = new Dictionary<string, uint>();
    private const int Bx_6E1 = 84;
    private static bool isInitialed = false;
    private static BX_SDK_Static.CallBack _callBack;
    /// <summary>
    /// The colour of the last screen that AddScreen asked for; text and pictures are sent with it.
    /// </summary>
    private static BX_DUALS_SDK.E_ScreenColor_G56 screenColor = BX_DUALS_SDK.E_ScreenColor_G56.eSCREEN_COLOR_DOUBLE;

    public bool IsInitialed()
    {
      return isInitialed;
    }

    public static void Initialize()
    {
      if (isInitialed)
        return;
      try
      {
        // Two callers can both see isInitialed as false before either takes the lock, so the flag
        // is checked again inside it and bxDual_InitSdk runs once.
        lock (dicYBControllers)
        {
          if (isInitialed)
            return;
          BX_DUALS_SDK.bxDual_InitSdk();
          isInitialed = true;
        }
      }
      catch (Exception)
      {
        // A failed start goes on to the caller, so no one takes the SDK as started.
        throw;
      }
    }

    public static void Uninitialize()
    {
      BX_DUALS_SDK.bxDual_ReleaseSdk();
      isInitialed = false;
    }

    public static int StartServer(int nSendMode, string pServerIP, int nServerPort)
    {
      return 0;
    }

    public static int StopServer(int nSendMode)
    {
      return 0;
    }

    public static int AddScreen(
      int nSendMode,
      string pCom,
      string pSocketIP,
      int nSocketPort,
      ref BX_DUALS_SDK.Ping_data data)
    {
      // Strings go to the native SDK as GBK-encoded byte arrays. Callers must pass non-null IP and
      // COM strings even when only one link type is used, because both arrays are always built.
      byte[] ipBytes = Encoding.GetEncoding("GBK").GetBytes(pSocketIP);
      ushort nIPPort = (ushort) nSocketPort;
      byte[] comBytes = Encoding.GetEncoding("GBK").GetBytes(pCom);
      // The network mode pings over TCP and the serial-port mode searches over serial. Any other
      // mode leaves data as the caller passed it, and the colour mapping below then works on that.
      if (nSendMode == (int) enumTransportType.SEND_MODE_NETWORK)
        BX_DUALS_SDK.bxDual_cmd_tcpPing(ipBytes, nIPPort, ref data);
      else if (nSendMode == (int) enumTransportType.SEND_MODE_SERIALPORT)
        BX_DUALS_SDK.bxDual_cmd_uart_searchController(ref data, comBytes);
      byte color;
      // Maps the controller's reported colour value to the SDK screen colour: 1 gives 1, 3 gives
      // 2, 7 gives 3, and any other value gives 4.
      if (data.Color == 1)
        color = 1;
      else if (data.Color == 3)
        color = 2;
      else if (data.Color == 7)
        color = 3;
      else
        color = 4;
      // This sets the SDK's screen parameters rather than anything per screen, so the last
      // AddScreen call decides the colour for later program building and sending.
      screenColor = (BX_DUALS_SDK.E_ScreenColor_G56) color;
      BX_DUALS_SDK.bxDual_program_setScreenParams_G56(screenColor, data.ControllerType, BX_DUALS_SDK.E_DoubleColorPixel_G56.eDOUBLE_COLOR_PIXTYPE_1);
      return 0;
    }

    public static int DeleteScreen()
    {
      BX_DUALS_SDK.EQprogram_G6 programSet = new BX_DUALS_SDK.EQprogram_G6();
      BX_DUALS_SDK.bxDual_program_deleteProgram_G6();
      return BX_DUALS_SDK.bxDual_program_freeBuffer_G6(ref programSet);
    }

    public static int AddScreenProgram(
      int areaId,
      int areaX,
      int areaY,
      int areaWidth,
      int areaHeight)
    {
      // Builds the program header and the area header in a fixed order.
      // bxDual_program_addProgram_G6 must run before bxDual_program_addArea_G6 so the area has a
      // program to attach to. areaId is used both as the program ID and as the area ID.
      BX_DUALS_SDK.EQprogramHeader_G6 programSet;
      programSet.FileType = 0;
      programSet.ProgramID = (uint) areaId;
      programSet.ProgramStyle = 2;
      programSet.ProgramPriority = 0;
      programSet.ProgramPlayTimes = 1;
      programSet.ProgramTimeSpan = 0;
      programSet.SpecialFlag = 0;
      programSet.CommExtendParaLen = 0;
      programSet.ScheduNum = 0;
      programSet.LoopValue = 0;
      programSet.Intergrate = 0;
      programSet.TimeAttributeNum = 0;
      programSet.TimeAttribute0Offset = 0;
      // byte.MaxValue sets all week bits, and ushort.MaxValue is used as the start and end year of
      // the life span.
      programSet.ProgramWeek = byte.MaxValue;
      programSet.ProgramLifeSpan_sy = ushort.MaxValue;
      programSet.ProgramLifeSpan_sm = 3;
      programSet.ProgramLifeSpan_sd = 20;
      programSet.ProgramLifeSpan_ey = ushort.MaxValue;
      programSet.ProgramLifeSpan_em = 3;
      programSet.ProgramLifeSpan_ed = 20;
      programSet.PlayPeriodGrpNum = 0;
      BX_DUALS_SDK.bxDual_program_addProgram_G6(ref programSet);
      BX_DUALS_SDK.EQareaHeader_G6 areaSet;
      areaSet.AreaType = 0;
      // Each coordinate is cast to ushort without a check, so negative or oversized values wrap;
      // for example, -1 becomes 65535.
      areaSet.AreaX = (ushort) areaX;
      areaSet.AreaY = (ushort) areaY;
      areaSet.AreaWidth = (ushort) areaWidth;
      areaSet.AreaHeight = (ushort) areaHeight;
      areaSet.BackGroundFlag = 0;
      // Transparency is set to 101 here; the text and picture paths leave it at zero.
      areaSet.Transparency = 101;
      areaSet.AreaEqual = 0;
      // The sound block is fully zeroed with no data pointer, so no audio is attached to the area.
      BX_DUALS_SDK.EQSound_6G eqSound6G = new BX_DUALS_SDK.EQSound_6G();
      eqSound6G.SoundFlag = 0;
      eqSound6G.SoundVolum = 0;
      eqSound6G.SoundSpeed = 0;
      eqSound6G.SoundDataMode = 0;
      eqSound6G.SoundReplayTimes = 0;
      eqSound6G.SoundReplayDelay = 0;
      eqSound6G.SoundReservedParaLen = 0;
      eqSound6G.Soundnumdeal = 0;
      eqSound6G.Soundlanguages = 0;
      eqSound6G.Soundwordstyle = 0;
      eqSound6G.SoundDataLen = 0;
      eqSound6G.SoundData = IntPtr.Zero;
      areaSet.stSoundData = eqSound6G;
      return BX_DUALS_SDK.bxDual_program_addArea_G6((ushort) areaId, ref areaSet);
    }

    public static int DeleteScreenProgram(int nScreenNo)
    {
      BX_DUALS_SDK.EQprogram_G6 programSet = new BX_DUALS_SDK.EQprogram_G6();
      BX_DUALS_SDK.bxDual_program_deleteProgram_G6();
      return BX_DUALS_SDK.bxDual_program_freeBuffer_G6(ref programSet);
    }

    public static int AddScreenProgramAreaText(
      int areaId,
      string pCom,
      string pSocketIP,
      int nSocketPort,
      int nSendMode,
      string pText,
      string pFontName,
      int nFontSize,
      int nBold,
      int nFontColor,
      int nDisplayMode,
      int nRunSpeed,
      int nShowTime,
      int areaX,
      int areaY,
      int areaWidth,
      int areaHeight,
      int alignment)
    {
      byte[] ipBytes = Encoding.GetEncoding("GBK").GetBytes(pSocketIP);
      ushort nIPPort = (ushort) nSocketPort;
      byte[] comBytes = Encoding.GetEncoding("GBK").GetBytes(pCom);
      // The serial baud setting is fixed at the SDK code 2 for every serial send.
      byte baudRate = 2;
      int result = -1;
      byte[] fontNameBytes = Encoding.GetEncoding("GBK").GetBytes(pFontName + "\0");
      // These AllocHGlobal buffers are freed before this method returns.
      IntPtr fontNamePtr = Marshal.AllocHGlobal(fontNameBytes.Length);
      Marshal.Copy(fontNameBytes, 0, fontNamePtr, fontNameBytes.Length);
      // The text and the font name are sent null-terminated because the native side reads them as
      // C strings.
      byte[] textBytes = Encoding.GetEncoding("GBK").GetBytes(pText + "\0");
      IntPtr textPtr = Marshal.AllocHGlobal(textBytes.Length);
      Marshal.Copy(textBytes, 0, textPtr, textBytes.Length);
      BX_DUALS_SDK.EQpageHeader_G6 pageHeader;
      pageHeader.PageStyle = 0;
      pageHeader.DisplayMode = (byte) nDisplayMode;
      pageHeader.ClearMode = 1;
      pageHeader.Speed = (byte) nRunSpeed;
      pageHeader.StayTime = (ushort) nShowTime;
      pageHeader.RepeatTime = 1;
      pageHeader.ValidLen = 0;
      pageHeader.CartoonFrameRate = 0;
      pageHeader.BackNotValidFlag = 0;
      pageHeader.arrMode = BX_DUALS_SDK.E_arrMode.eMULTILINE;
      pageHeader.fontSize = (ushort) nFontSize;
      pageHeader.color = (uint) nFontColor;
      pageHeader.fontBold = (byte) nBold;
      pageHeader.fontItalic = 0;
      pageHeader.tdirection = BX_DUALS_SDK.E_txtDirection.pNORMAL;
      pageHeader.txtSpace = 0;
      pageHeader.Valign = 1;
      // An alignment of 1 gives Valign 0; every other value gives Valign 1.
      if (alignment == 1)
        pageHeader.Valign = 0;
      pageHeader.Halign = 0;
      BX_DUALS_SDK.EQareaHeader_G6 areaSet = new BX_DUALS_SDK.EQareaHeader_G6();
      areaSet.AreaX = (ushort) areaX;
      areaSet.AreaY = (ushort) areaY;
      areaSet.AreaWidth = (ushort) areaWidth;
      areaSet.AreaHeight = (ushort) areaHeight;
      areaSet.BackGroundFlag = 0;
      // The text is first added to the SDK's in-memory program and then integrated into program
      // file data. The serial branch uses that file data. Each later call overwrites result; over
      // TCP the status of the first failing transfer step (start, send, end) is returned.
      result = BX_DUALS_SDK.bxDual_program_picturesAreaAddTxt_G6((ushort) areaId, textBytes, fontNameBytes, ref pageHeader);
      BX_DUALS_SDK.EQprogram_G6 program = new BX_DUALS_SDK.EQprogram_G6();
      result = BX_DUALS_SDK.bxDual_program_IntegrateProgramFile_G6(ref program);
      // The network mode sends over TCP as a dynamic area between start and end file-transfer
      // commands. The serial-port mode writes the integrated files over serial, the dfile first and
      // then the file. Any other mode sends nothing.
      if (nSendMode == (int) enumTransportType.SEND_MODE_NETWORK)
      {
        result = BX_DUALS_SDK.bxDual_cmd_ofsStartFileTransf(ipBytes, nIPPort);
        // The TCP path sends with the colour that AddScreen configured.
        int sendResult = BX_DUALS_SDK.bxDual_dynamicArea_AddAreaTxtDetails_6G(ipBytes, nIPPort, screenColor, (byte) areaId, ref areaSet, ref pageHeader, fontNamePtr, textPtr);
        int endResult = BX_DUALS_SDK.bxDual_cmd_ofsEndFileTransf(ipBytes, nIPPort);
        result = result != 0 ? result : sendResult != 0 ? sendResult : endResult;
      }
      else if (nSendMode == (int) enumTransportType.SEND_MODE_SERIALPORT)
      {
        result = BX_DUALS_SDK.bxDual_cmd_uart_ofsStartFileTransf(comBytes, baudRate);
        result = BX_DUALS_SDK.bxDual_cmd_uart_ofsWriteFile(comBytes, baudRate, program.dfileName, program.dfileType, program.dfileLen, 1, program.dfileAddre);
        result = BX_DUALS_SDK.bxDual_cmd_uart_ofsWriteFile(comBytes, baudRate, program.fileName, program.fileType, program.fileLen, 1, program.fileAddre);
        result = BX_DUALS_SDK.bxDual_cmd_uart_ofsEndFileTransf(comBytes, baudRate);
      }
      BX_DUALS_SDK.bxDual_program_freeBuffer_G6(ref program);
      Marshal.FreeHGlobal(fontNamePtr);
      Marshal.FreeHGlobal(textPtr);
      return result;
    }

    public static int AddScreenProgramAreaPic(
      int areaId,
      string pCom,
      string pSocketIP,
      int nSocketPort,
      int nSendMode,
      string szFileName,
      int nFontSize,
      int nBold,
      int nFontColor,
      int nRunSpeed,
      int nShowTime,
      int areaX,
      int areaY,
      int areaWidth,
      int areaHeight)
    {
      byte[] ipBytes = Encoding.GetEncoding("GBK").GetBytes(pSocketIP);
      ushort nIPPort = (ushort) nSocketPort;
      byte[] comBytes = Encoding.GetEncoding("GBK").GetBytes(pCom);
      byte baudRate = 2;
      int result = -1;
      // The picture file name is null-terminated and copied to unmanaged memory, which is released
      // before this method returns.
      byte[] fileNameBytes = Encoding.GetEncoding("GBK").GetBytes(szFileName + "\0");
      IntPtr fileNamePtr = Marshal.AllocHGlobal(fileNameBytes.Length);
      Marshal.Copy(fileNameBytes, 0, fileNamePtr, fileNameBytes.Length);
      BX_DUALS_SDK.EQpageHeader_G6 pageSet;
      pageSet.PageStyle = 0;
      // Pictures always use display mode 2 and top alignment. Only the speed, stay time and font
      // fields come from the caller.
      pageSet.DisplayMode = 2;
      pageSet.ClearMode = 1;
      pageSet.Speed = (byte) nRunSpeed;
      pageSet.StayTime = (ushort) nShowTime;
      pageSet.RepeatTime = 1;
      pageSet.ValidLen = 0;
      pageSet.CartoonFrameRate = 0;
      pageSet.BackNotValidFlag = 0;
      pageSet.arrMode = BX_DUALS_SDK.E_arrMode.eMULTILINE;
      pageSet.fontSize = (ushort) nFontSize;
      pageSet.color = (uint) nFontColor;
      pageSet.fontBold = (byte) nBold;
      pageSet.fontItalic = 0;
      pageSet.tdirection = BX_DUALS_SDK.E_txtDirection.pNORMAL;
      pageSet.txtSpace = 0;
      pageSet.Valign = 0;
      pageSet.Halign = 0;
      // The picture is sent only for the network (TCP) and serial-port modes. For other modes
      // nothing is sent and -1 is returned.
      if (nSendMode == (int) enumTransportType.SEND_MODE_NETWORK)
        result = BX_DUALS_SDK.bxDual_dynamicArea_AddAreaPic_6G(ipBytes, nIPPort, screenColor, (byte) areaId, (ushort) areaX, (ushort) areaY, (ushort) areaWidth, (ushort) areaHeight, ref pageSet, fileNamePtr);
      else if (nSendMode == (int) enumTransportType.SEND_MODE_SERIALPORT)
        result = BX_DUALS_SDK.bxDual_dynamicArea_AddAreaPic_6G_Serial(comBytes, baudRate, screenColor, (byte) areaId, (ushort) areaX, (ushort) areaY, (ushort) areaWidth, (ushort) areaHeight, ref pageSet, fileNamePtr);
      Marshal.FreeHGlobal(fileNamePtr);
      return result;
    }

    private static void CallBackMethod(string szMessagge, int nProgress)
    {
      Console.WriteLine(szMessagge);
    }

    public delegate int MethodCaller(int name);
  }
}
