// Stand-in for the BX-5E2 controller vendor libraries (static and dynamic modes). A device: nothing
// is sent anywhere. Each call answers success (0); the text of each area is kept, and what would
// reach a screen is written to the console as one line.
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps what each BX-5E2 mode would hold for each screen number. In dynamic mode an area starts as
/// its place with empty content. The text or file call fills that second slot, so the area must be
/// added first. The info command prints each comma-separated id that still has an area, and Area()
/// creates a screen's table on first use. In static mode, AddScreen, AddScreenProgram and
/// DeleteScreenProgram reset the screen's list. Each BmpTextArea call appends a slot that the text
/// and file calls fill by nAreaOrd. Output goes to the callback stored by Initialize, so Initialize
/// must come first.
/// </summary>
public static class BX_SDK_Dynamic
{
    /// <summary>
    /// Screen number to its areas: each area's place ("at X,Y size WxH") and content.
    /// </summary>
    private static readonly Dictionary<int, Dictionary<int, string[]>> screens = new Dictionary<int, Dictionary<int, string[]>>();

    public static int Initialize() { return 0; }

    public static int Uninitialize() { screens.Clear(); return 0; }

    public static int StartServer(int nSendMode, string pServerIP, int nServerPort) { return 0; }

    public static int StopServer(int nSendMode) { return 0; }

    public static int AddScreen_Dynamic(int nControlType, int nScreenNo, int nSendMode, int nWidth, int nHeight, int nScreenType, int nPixelMode,
        string pCom, int nBaudrate, string pSocketIP, int nSocketPort, int twoColorColorSequence, int _16SRetHour, string pBarcode, string pNetworkID,
        string pServerIP, int nServerPort, string pServerAccessUser, string pServerAccessPassword, string pScreenStatusFileName)
    {
        screens[nScreenNo] = new Dictionary<int, string[]>();
        return 0;
    }

    public static int DeleteScreen_Dynamic(int nScreenNo)
    {
        if (screens.Remove(nScreenNo))
        {
            Console.WriteLine("[BX-5E2] screen " + nScreenNo + " closed");
        }
        return 0;
    }

    public static int AddScreenDynamicArea(int nScreenNo, int nDYAreaID, int nRunMode, int nTimeOut, int nAllProRelate, string pProRelateList,
        int nPlayImmediately, int nAreaX, int nAreaY, int nAreaWidth, int nAreaHeight, int nAreaFMode, int nAreaFLine, int nAreaFColor,
        int nAreaFStunt, int nAreaFRunSpeed, int nAreaFMoveStep)
    {
        Area(nScreenNo)[nDYAreaID] = new[] { "at " + nAreaX + "," + nAreaY + " size " + nAreaWidth + "x" + nAreaHeight, "" };
        return 0;
    }

    public static int DeleteScreenDynamicArea(int nScreenNo, int nDYAreaID)
    {
        Area(nScreenNo).Remove(nDYAreaID);
        return 0;
    }

    public static int AddScreenDynamicAreaText(int nScreenNo, int nDYAreaID, string pText, int nShowSingle, string pFontName, int nFontSize,
        int nBold, int nFontColor, int nStunt, int nRunSpeed, int nShowTime)
    {
        Area(nScreenNo)[nDYAreaID][1] = " effect " + nStunt + ": " + pText;
        return 0;
    }

    public static int AddScreenDynamicAreaFile(int nScreenNo, int nDYAreaID, string pFileName, int nShowSingle, string pFontName, int nFontSize,
        int nBold, int nFontColor, int nStunt, int nRunSpeed, int nShowTime)
    {
        Area(nScreenNo)[nDYAreaID][1] = " effect " + nStunt + ": file " + pFileName;
        return 0;
    }

    public static int SendDeleteDynamicAreasCommand(int nScreenNo, int nDelAllDYArea, string pDYAreaIDList)
    {
        foreach (string id in pDYAreaIDList.Split(','))
        {
            Area(nScreenNo).Remove(int.Parse(id));
            Console.WriteLine("[BX-5E2] screen " + nScreenNo + " area " + id + " cleared");
        }
        return 0;
    }

    public static int SendDynamicAreasInfoCommand(int nScreenNo, int nDelAllDYArea, string pDYAreaIDList)
    {
        foreach (string id in pDYAreaIDList.Split(','))
        {
            string[] area;
            if (Area(nScreenNo).TryGetValue(int.Parse(id), out area))
            {
                Console.WriteLine("[BX-5E2] screen " + nScreenNo + " area " + id + " " + area[0] + area[1]);
            }
        }
        return 0;
    }

    private static Dictionary<int, string[]> Area(int nScreenNo)
    {
        Dictionary<int, string[]> areas;
        if (!screens.TryGetValue(nScreenNo, out areas))
        {
            areas = screens[nScreenNo] = new Dictionary<int, string[]>();
        }
        return areas;
    }
}

public static class BX_SDK_Static
{
    public delegate void CallBack(string szMessagge, int nProgress);

    private static CallBack callBack;

    /// <summary>
    /// Screen number to its program's areas, in the order they were added.
    /// </summary>
    private static readonly Dictionary<int, List<string>> programs = new Dictionary<int, List<string>>();

    public static int Initialize(IntPtr hWnd, CallBack pCallBack) { callBack = pCallBack; return 0; }

    public static int Uninitialize() { programs.Clear(); return 0; }

    public static int StartServer(int nSendMode, string pServerIP, int nServerPort) { return 0; }

    public static int StopServer(int nSendMode) { return 0; }

    public static int AddScreen(int nControlType, int nScreenNo, int nSendMode, int nWidth, int nHeight, int nScreenType, int nPixelMode,
        int nDataDA, int nDataOE, int nRowOrder, int nFreqPar, int nOEAngle, string pCom, int nBaudrate, string pSocketIP, int nSocketPort,
        int twoColorColorSequence, int _16SRetHour, string pBarcode, string pNetworkID, string pServerIP, int nServerPort,
        string pServerAccessUser, string pServerAccessPassword, string pIsolationScreenIP, int nIsolationScreenPort,
        string pGprsIP, int nGprsPort, string pGprsID, string pScreenStatusFileName)
    {
        programs[nScreenNo] = new List<string>();
        return 0;
    }

    public static int DeleteScreen(int nScreenNo)
    {
        if (programs.Remove(nScreenNo))
        {
            callBack("[BX-5E2] screen " + nScreenNo + " closed", 100);
        }
        return 0;
    }

    public static int AddScreenProgram(int nScreenNo, int nProgramType, int nPlayLength, int nStartYear, int nStartMonth, int nStartDay,
        int nEndYear, int nEndMonth, int nEndDay, int nMonPlay, int nTuesPlay, int nWedPlay, int nThursPlay, int bFriPlay, int nSatPlay,
        int nSunPlay, int nStartHour, int nStartMinute, int nEndHour, int nEndMinute)
    {
        programs[nScreenNo] = new List<string>();
        return 0;
    }

    public static int DeleteScreenProgram(int nScreenNo, int nProgramOrd)
    {
        programs[nScreenNo] = new List<string>();
        return 0;
    }

    public static int AddScreenProgramBmpTextArea(int nScreenNo, int nProgramOrd, int nX, int nY, int nWidth, int nHeight)
    {
        programs[nScreenNo].Add("");
        return 0;
    }

    public static int AddScreenProgramAreaBmpTextText(int nScreenNo, int nProgramOrd, int nAreaOrd, string pText, int nShowSingle,
        int nAlignment, string pFontName, int nFontSize, int nBold, int nFontColor, int nStunt, int nRunSpeed, int nShowTime)
    {
        programs[nScreenNo][nAreaOrd] = pText;
        return 0;
    }

    public static int AddScreenProgramAreaBmpTextFile(int nScreenNo, int nProgramOrd, int nAreaOrd, string pFileName, int nShowSingle,
        int nAlignment, string pFontName, int nFontSize, int nBold, int nFontColor, int nStunt, int nRunSpeed, int nShowTime)
    {
        programs[nScreenNo][nAreaOrd] = "file " + pFileName;
        return 0;
    }

    /// <summary>
    /// Sends the whole program of the screen; each area is reported through the callback.
    /// </summary>
    public static int SendScreenInfo(int nScreenNo, int nSendCmd, int nOtherParam1)
    {
        List<string> areas = programs[nScreenNo];
        for (int i = 0; i < areas.Count; i++)
        {
            callBack("[BX-5E2] screen " + nScreenNo + " area " + i + ": " + areas[i], 100);
        }
        return 0;
    }
}
