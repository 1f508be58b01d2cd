/*
 * Routes each LED controller operation to one of two backends, BX_SDK_Dynamic or BX_SDK_Static,
 * according to the shared UseDynamic flag, which every method reads again on each call. Callers
 * pass only screen-, area- and text-specific values, and this class fills in fixed ones such as
 * the baud rate, the status file path and the program arguments. In static mode, Initialize
 * registers CallBackMethod, which prints backend messages to the console. Some calls do nothing in
 * dynamic mode and return 0, while the others pass the backend's integer result back to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace Led5E2
{
     /// <summary>
    /// BXController SDK接口
    /// </summary>
    public class BX_SDK
    {
        /// <summary>
        /// Set this before Initialize and leave it alone afterwards, because changing it later
        /// sends the following calls to a backend that was never initialized.
        /// </summary>
        public static bool UseDynamic = false;

        public static void Initialize()
        {
            if (UseDynamic)
            {
                BX_SDK_Dynamic.Initialize();
            }
            else
            {
                // The delegate is kept in a static field, so it stays referenced after Initialize
                // returns while the backend holds it.
                callBack = new BX_SDK_Static.CallBack(CallBackMethod);
                // The main window handle of the current process is passed along with the callback.
                BX_SDK_Static.Initialize(Process.GetCurrentProcess().MainWindowHandle, callBack);
            }
        }

        public static void Uninitialize()
        {
            if (UseDynamic)
            {
                BX_SDK_Dynamic.Uninitialize();
            }
            else
            {
                BX_SDK_Static.Uninitialize();
            }
        }

        public static int StartServer(int nSendMode, string pServerIP, int nServerPort)
        {
            if (UseDynamic)
            {
                return BX_SDK_Dynamic.StartServer(nSendMode, pServerIP, nServerPort);
            }
            else
            {
                return BX_SDK_Static.StartServer(nSendMode, pServerIP, nServerPort);
            }
        }

        public static int StopServer(int nSendMode)
        {
            if (UseDynamic)
            {
                return BX_SDK_Dynamic.StopServer(nSendMode);
            }
            else
            {
                return BX_SDK_Static.StopServer(nSendMode);
            }
        }

        /// <summary>
        /// Both branches use a fixed baud rate of 57600 and a colour sequence of 0, and each writes
        /// to its own fixed status file path under C:\. The dynamic branch does not use dataDA,
        /// dataOE or the GPRS arguments.
        /// </summary>
        public static int AddScreen(
            int nControlType, int nScreenNo, int nSendMode, int  nWidth, int  nHeight, int  nScreenType,  int nPixelMode,  string  pCom,  string  pSocketIP, int nSocketPort, int dataDA, int dataOE, 
            string pBarcode, string pNetworkID, string pServerIP, int nServerPort, string pServerAccessUser, string pServerAccessPassword,
            string pGprsIP, int nGprsPort, string pGprsID)
       {  
            int twoColorColorSequence = 0; 
            int nBaudrate = 57600;
             
            if (UseDynamic)
            {
                string pScreenStatusFileName = @"C:\curCommandData.dat";

                int _16SRetHour = 0;
                return BX_SDK_Dynamic.AddScreen_Dynamic(nControlType, nScreenNo, nSendMode, nWidth, nHeight, nScreenType, nPixelMode, pCom, nBaudrate, pSocketIP, nSocketPort,
                    twoColorColorSequence, _16SRetHour, pBarcode, pNetworkID, pServerIP, nServerPort, pServerAccessUser, pServerAccessPassword, pScreenStatusFileName);
            }
            else
            {
                 string pIsolationScreenIP = "";
                 int nIsolationScreenPort = 0;
                 string pScreenStatusFileName = @"C:\ScreenStatus.ini";
                 int _16SRetHour = 0;

                // The three zeros after dataOE, along with the empty isolation-screen IP and port
                // 0, are always passed as fixed values.
                return BX_SDK_Static.AddScreen(nControlType, nScreenNo, nSendMode, nWidth, nHeight, nScreenType, nPixelMode, dataDA, dataOE, 0, 0, 0,
                    pCom, nBaudrate, pSocketIP, nSocketPort, twoColorColorSequence, _16SRetHour, pBarcode, pNetworkID, pServerIP, nServerPort, pServerAccessUser, pServerAccessPassword,
                    pIsolationScreenIP, nIsolationScreenPort, pGprsIP, nGprsPort, pGprsID, pScreenStatusFileName);    
                
            }
        }

        public static int DeleteScreen(int nScreenNo)
        {
            if (UseDynamic)
            {
                return BX_SDK_Dynamic.DeleteScreen_Dynamic(nScreenNo);
            }
            else
            {
                return BX_SDK_Static.DeleteScreen(nScreenNo);
            }
        }

        public static int AddScreenProgram(int nScreenNo)
        {
            if (UseDynamic)
            {
                // In dynamic mode there is no program to add, so the call reports 0 without
                // contacting the backend.
                return 0;
            }
            else
            {
                // Apart from the screen number, every argument is a fixed constant, so each screen
                // receives the same program setup.
                return BX_SDK_Static.AddScreenProgram(nScreenNo, 0, 0, 65535, 11, 26, 2099, 11, 26, 1, 1, 1, 1, 1, 1, 1, 0, 0, 23, 59);
            }
       }

        public static int DeleteScreenProgram(int nScreenNo)
        {
            if (UseDynamic)
            {
                // Dynamic areas 0 through 4 are deleted one at a time. Each result is only
                // printed, and the method returns 0 even if a delete fails.
                for (int nDYAreaID = 0; nDYAreaID < 5; ++nDYAreaID)
                {
                    int r = BX_SDK_Dynamic.DeleteScreenDynamicArea(nScreenNo, nDYAreaID);
                    Console.WriteLine("删除区域:" + r.ToString());
                }
            }
            else
            {
                return BX_SDK_Static.DeleteScreenProgram(nScreenNo, 0);
            }
            return 0;
        }

        public static int AddScreenProgramBmpTextArea(int nScreenNo, 
            int nDYAreaID, int nX, int nY, int nWidth, int nHeight)
        {
            if (UseDynamic)
            {
                // Only this branch uses nDYAreaID. The remaining numeric arguments are fixed for
                // every area.
                return BX_SDK_Dynamic.AddScreenDynamicArea(nScreenNo, nDYAreaID, 0, 10, 1, "" , 1, nX, nY, nWidth, nHeight, 255, 23, 255, 7, 3, 4);
            }
            else
            {
                // The static branch ignores nDYAreaID and always passes 0 as the second argument.
                return BX_SDK_Static.AddScreenProgramBmpTextArea(nScreenNo, 0, nX, nY, nWidth, nHeight);
            }
        }

        public static int AddScreenProgramAreaBmpTextText(int nScreenNo, 
            int nAreaOrd, string pText, int nShowSingle, int nAlignment, 
            string pFontName, int nFontSize, int nBold, int nFontColor, int nStunt, int nRunSpeed, int nShowTime)
        {
            // Null, empty or whitespace-only text is replaced with "." so the backend always gets
            // at least one character. For example, "  " is sent as ".".
            if (string.IsNullOrWhiteSpace(pText))
            {
                pText = ".";
            }

            if (UseDynamic)
            {
                // The dynamic call has no alignment parameter, so nAlignment only takes effect in
                // static mode.
                return BX_SDK_Dynamic.AddScreenDynamicAreaText(nScreenNo,
                nAreaOrd, pText, nShowSingle,
                pFontName, nFontSize, nBold, nFontColor, nStunt, nRunSpeed, nShowTime);
            }
            else
            {
                return BX_SDK_Static.AddScreenProgramAreaBmpTextText(nScreenNo, 0,
                nAreaOrd, pText, nShowSingle, nAlignment,
                pFontName, nFontSize, nBold, nFontColor, nStunt, nRunSpeed, nShowTime);
            }
        }

        public static int AddScreenProgramAreaBmpTextFile(int nScreenNo, 
            int nAreaOrd, string pFileName, int nShowSingle, int nAlignment, 
            string pFontName, int nFontSize, int nBold, int nFontColor, int nStunt, int nRunSpeed, int nShowTime)
        {
            if (UseDynamic)
            {
                return BX_SDK_Dynamic.AddScreenDynamicAreaFile(nScreenNo,
                nAreaOrd, pFileName, nShowSingle,
                pFontName, nFontSize, nBold, nFontColor, nStunt, nRunSpeed, nShowTime);
            }
            else
            {
                return BX_SDK_Static.AddScreenProgramAreaBmpTextFile(nScreenNo, 0,
                    nAreaOrd, pFileName, nShowSingle, nAlignment,
                    pFontName, nFontSize, nBold, nFontColor, nStunt, nRunSpeed, nShowTime);
            }
        }

        public static int UpdateParams(int nScreenNo)
        {
            if (UseDynamic)
            {
                // No screen parameters are sent in dynamic mode, and the method reports 0.
                return 0;
            }
            else
            {
                return BX_SDK_Static.SendScreenInfo(nScreenNo, 41471, 0);
            }
        }

        /// <summary>
        /// In dynamic mode both lists must be non-null, because Count is read on each of them. In
        /// static mode the lists are ignored and a single screen-info command is sent instead.
        /// </summary>
        public static int SendAreaInfoCommand(int nScreenNo, List<int> nDYAreaIDs,List<int> deleteAreaIDs)
        {
            int result = 0;
            if (UseDynamic)
            {
                string strAreaID = "";
                // This joins the IDs into a comma-separated string with no trailing comma. For
                // example, [3, 5] becomes "3,5", and an empty list leaves the string empty so the
                // delete step is skipped.
                for (int i = 0; i < deleteAreaIDs.Count; ++i)
                {
                    if(i == deleteAreaIDs.Count - 1)
                    {
                        strAreaID = strAreaID + deleteAreaIDs[i];
                    }
                    else
                    {
                        strAreaID = strAreaID + deleteAreaIDs[i] + "," ;
                    }
                }
                // Old areas are deleted before new area info is sent, with a short pause after the
                // delete command; a failed delete does not stop the areas from being sent.
                if(strAreaID != "")
                {
                    result = BX_SDK_Dynamic.SendDeleteDynamicAreasCommand(nScreenNo,0,strAreaID);
                    System.Threading.Thread.Sleep(10);
                }

                // The string is cleared here, and the loop below sends each area ID on its own as
                // a separate command rather than as a joined list.
                strAreaID = "";
                for (int i = 0; i < nDYAreaIDs.Count; ++i)
                {
                    // Each area is tried at most three times, and only while the reply is 254; any
                    // other code, success or failure, ends the loop at once. The code of the last
                    // attempt counts: the last failing code of the delete or any area is returned.
                    int screenErrorCode = 0;
                    for (int j = 3; j > 0; )
                    {
                        // The area ID is turned into a string by concatenation. For example, 7
                        // becomes "7".
                        screenErrorCode = BX_SDK_Dynamic.SendDynamicAreasInfoCommand(nScreenNo,0, nDYAreaIDs[i] + "");
                        if (screenErrorCode != 254)
                            break;
                        --j;

                        System.Threading.Thread.Sleep(10);
                    }
                    if (screenErrorCode != 0)
                    {
                        result = screenErrorCode;
                    }
                    // 添加延时发区
                    System.Threading.Thread.Sleep(10);
                    
                }
            }
            else
            {
                int screenErrorCode = 0;
                // This makes up to three attempts while the reply is 254, with no pause between
                // them, and returns whatever code the last attempt gave.
                for (int j = 3; j > 0; --j)
                {
                    screenErrorCode = BX_SDK_Static.SendScreenInfo(nScreenNo, 41456, 0);
                    if (screenErrorCode != 254)
                        break;
                }

                return screenErrorCode;
            }

            return result;
        }

        private static BX_SDK_Static.CallBack callBack;
        /// <summary>
        /// Every message is written to the console. The progress value is not used.
        /// </summary>
        static void  CallBackMethod(string szMessagge, int nProgress)
        {
            Console.WriteLine( szMessagge);
        }

    }
}
