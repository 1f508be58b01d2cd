/*
 * Drives an LED screen through BX_SDK. Initialize and Uninitialize start and stop the SDK once per
 * process through a static flag. Open registers the screen from Led5E2Params. Show rebuilds the
 * screen's program from text rows and the Led5E2RowParams that match them, and Close removes the
 * screen again. Show keeps the rows it last sent in lastRows and compares each new row with the
 * old one at the same index, so only areas whose text changed are listed for update and rows that
 * went blank are listed for closing. Close empties lastRows, so a screen opened again is sent
 * every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Screen;

namespace Led5E2
{
    /// <summary>
    /// Per-instance state is only lastRows. The SDK init flag and the server list are static and
    /// shared by every instance.
    /// </summary>
    [Order(1)]
    [Description("仰邦系列")]
    public class Led5E2: AbsLed
    {
        private bool initOK;

        /// <summary>
        /// 符号的修改
        /// </summary>
        public static string[] arrows = new string[] { "↖", "↑", "↗", "←", "↙", "↓", "↘", "→" };     //需要修改的箭头
 

        //用于设置字体的颜色
        public static readonly int COLOR_RED = 0xff;
        /// <summary>
        /// Colours pack into one int, with red in the low byte and green in the next byte, so
        /// yellow 0xffff sets both. Led5E2RowParams defaults FontColor to COLOR_RED, and Show
        /// passes FontColor to the SDK unchanged.
        /// </summary>
        public static readonly int COLOR_GREEN =  0xff00;
        public static readonly int COLOR_YELLOW = 0xffff;
        /// <summary>
        /// Because hasInit is static, only the first call in the process starts the SDK. Later
        /// calls from any instance do nothing until Uninitialize clears the flag.
        /// </summary>
        public override void Initialize()
        {
            if (!hasInit)
            {
                // UseDynamic is also read in Show. While it is true, blank rows still get an area,
                // and rows with Alignment 1 are centred.
                BX_SDK.UseDynamic = true;
                BX_SDK.Initialize();
                hasInit = true;
            }
        }

        /// <summary>
        /// Clears the shared flag, so after any instance uninitializes, the next Initialize from
        /// any instance starts the SDK again.
        /// </summary>
        public override void Uninitialize()
        {
            if (hasInit)
            {
                BX_SDK.Uninitialize();
                hasInit = false;
            }
        }

        /// <summary>
        /// Registers the screen with the SDK under ScreenNo and then applies its parameters. Show
        /// and Close address the screen by the same ScreenNo.
        /// </summary>
        public override void Open()
        {
            Led5E2Params param = (Led5E2Params)this.Params;
            // The serial path, baud rate and the value/size pair are passed as empty or zero.
            // COMIP is passed both as its own argument and as the ip argument.
            string ip = "";
            int port = 0;
            string netPath = "";
            int Baudrate = 0;
            string value = "";
            int size = 0;

            ip = param.COMIP;
            port = param.Port;
            BX_SDK.AddScreen((int)param.ControlType, param.ScreenNo, (int)param.TransportType,
               param.Width, param.Height, (int)param.BaseColor, (int)param.PixelMode, param.COMIP, ip,
               port, (int)param.DataDA, (int)param.DataOE, param.Barcode, param.NetworkID, netPath, Baudrate, param.UserName, param.Password,
               value, size, param.GPRS_NO);
            BX_SDK.UpdateParams(param.ScreenNo);
        }


#pragma warning disable 0618
        /// <summary>
        /// Replaces the screen's program with one text area per usable row, then sends the lists of
        /// areas to update and to close. It returns early when the rows do not fit the row
        /// parameters or match the last rows sent.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public override void Show(List<string> rows, enumShowType showType, enumSpecifiedCondition condition)
        {
            Led5E2Params param = (Led5E2Params)Params;
            // Rows are matched to row params by position, so the i-th row uses the i-th matching
            // parameter set. A count mismatch or an empty list sends nothing and leaves lastRows
            // unchanged.
            var rowParamList = base.RowParams.FindAll(x => x.ShowType == showType && x.SpecifiedCardType == condition);
            //行数不一致强制全部发送
            if (rowParamList.Count <= 0 || rows.Count <= 0 || rows.Count != rowParamList.Count)
            {
                PartialViewInterface.Utils.LogHelper.CommLogger.Info("5E2显示屏显示参数行数与发送的文本行数不一致");
                return;
            }

            //当显示内容和要显示的一样 就不显示了
            if (rows.Count == lastRows.Count)
            {
                bool isSame = true;
                for (int i = 0; i < rows.Count; i++)
                {
                    // Each row is trimmed before comparing, so rows that differ only by leading or
                    // trailing whitespace count as unchanged and nothing is sent.
                    if (rows[i].Trim() != lastRows[i].Trim())
                    {
                        isSame = false;
                        break;
                    }
                }

                if (isSame)
                {
                    return;
                }
            }

            List<int> updateAreaNum = new List<int>();
            List<int> closeAreaNum = new List<int>();

            //移除节目序号0的当前节目
            BX_SDK.DeleteScreenProgram(param.ScreenNo);
            // The whole program is deleted and added again, so the loop re-adds every row's area,
            // even areas later reported as unchanged.
            BX_SDK.AddScreenProgram(param.ScreenNo);

            // areaNumber advances only for rows that get an area. When UseDynamic is false and a
            // row is blank, the area numbers after it are one lower than the row indexes.
            int areaNumber = 0;
            for (var i = 0; i < rows.Count; i++)
            {
                Led5E2RowParams rowParam = (Led5E2RowParams)rowParamList[i];
                string text = rows[i];
                if (!string.IsNullOrWhiteSpace(text) || BX_SDK.UseDynamic)
                {
                    // For font names starting with @, the text is passed through ToDBC before it
                    // is measured and sent.
                    if (rowParam.FontName.StartsWith("@"))
                    {
                        text = ToDBC(text);
                    }
                    //这个是npoint程序里面的单个字符长宽
                    
                    float fontWidth = rowParam.FontSize * 96 / 72;


                    // fontWidth is computed in integer arithmetic before it becomes a float.
                    // FontSize 12 gives 1152 / 72 = 16.
                    int stunt = rowParam.Stunt;

                    // Length is counted in bytes of the system default encoding, so a character
                    // that encodes to two bytes counts twice against the limit.
                    int textLength = System.Text.Encoding.Default.GetByteCount(text);

                    // Text longer than the area holds, at half the font width per byte, switches
                    // to stunt 4 unless the text is exactly one of the arrows. With AreaWidth 128
                    // and FontSize 12 the limit is 128 / 8 = 16 bytes, so a 17-byte text uses
                    // stunt 4.
                    if (!arrows.Contains(text) && textLength > rowParam.AreaWidth / (fontWidth / 2))
                    {
                        stunt = 4;
                    }

                    string sendText = text;
                    int sendAreaX = rowParam.AreaX;
                    int sendAreaWidth = rowParam.AreaWidth;

                    // For centred rows, the area X is shifted right by half the spare width and the
                    // width shrinks by as much, so the area keeps its right edge. The text width is
                    // estimated as (FontSize / 2 + 1.5) px per character, using integer division on
                    // FontSize. With FontSize 12, AreaWidth 128 and 4 characters, that gives
                    // 7.5 * 4 = 30, so X moves by (128 - 30) / 2 = 49 and the width is 79. If the
                    // text does not fit, the area is left unchanged.
                    if (BX_SDK.UseDynamic && rowParam.Alignment == 1)
                    {
                        int avaliabledWidth = rowParam.AreaWidth;
                        int textWidth = (int)((rowParam.FontSize / 2 + 1.5) * sendText.Length);
                        if(avaliabledWidth > textWidth)
                        {
                            sendAreaX += (avaliabledWidth - textWidth) / 2;
                            sendAreaWidth -= (avaliabledWidth - textWidth) / 2;
                        }

                        PartialViewInterface.Utils.LogHelper.CommLogger.Info("avaliabledWidth:" + avaliabledWidth.ToString() + "textWidth:" + textWidth.ToString() + "sendAreaX:" + sendAreaX.ToString());
                    }


                    // Only X and width can be shifted by centring. Y and height come straight from
                    // the row params.
                    BX_SDK.AddScreenProgramBmpTextArea(param.ScreenNo, areaNumber, sendAreaX, rowParam.AreaY, sendAreaWidth, rowParam.AreaHeight);

                    BX_SDK.AddScreenProgramAreaBmpTextText(param.ScreenNo, areaNumber, sendText, 1, 0, rowParam.FontName,
                       rowParam.FontSize, 0, rowParam.FontColor, stunt, rowParam.RunSpeed, rowParam.ShowTime);

                    // Each area is sorted against the row sent last time at the same index. Newly
                    // filled or changed text is updated, text that became or stayed blank is
                    // closed, and unchanged non-blank text goes in neither list. For example, last
                    // rows [A, blank] and new rows [A, B] leave area 0 out and update area 1.
                    if (i < lastRows.Count)
                    {
                        if (!string.IsNullOrWhiteSpace(text) && string.IsNullOrWhiteSpace(lastRows[i]))
                        {
                            updateAreaNum.Add(areaNumber);
                        }
                        else if (text.Trim() == lastRows[i].Trim() && !string.IsNullOrWhiteSpace(text))
                        {
                            // This row goes in neither list but still advances areaNumber, since
                            // its area was already added to the program above.
                            areaNumber++;
                            continue;
                        }

                        else if (text.Trim() == lastRows[i].Trim() && string.IsNullOrWhiteSpace(text))
                        {
                            closeAreaNum.Add(areaNumber);
                        }

                        else if (string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(lastRows[i]))
                        {
                            closeAreaNum.Add(areaNumber);
                        }
                        else
                        {
                            updateAreaNum.Add(areaNumber);
                        }
                    }

                    else
                    {
                        // Rows beyond the previously sent list are new, so they are updated.
                        updateAreaNum.Add(areaNumber);
                    }

                    areaNumber++;
                }

            }
            // Rows the previous call had but this one lacks are closed, using the row index as the
            // area number.
            for (int i = rows.Count; i < lastRows.Count; i++)
            {
                closeAreaNum.Add(i);
            }

            lastRows = rows;

            // Any nonzero return counts as a failed send.
            if (BX_SDK.SendAreaInfoCommand(param.ScreenNo, updateAreaNum, closeAreaNum) != 0)
            {
                // Not shown: the next call sends these rows again.
                lastRows = new List<string>();
            }

        }
#pragma warning restore 0618

        /// <summary>
        /// Does nothing unless the SDK has been initialized. The server is stopped only when the
        /// static server list holds entries, and because Close clears that shared list, only the
        /// first Close across instances stops it.
        /// </summary>
        public override void Close()
        {
            Led5E2Params param = (Led5E2Params)Params;
            if (hasInit)
            {
                BX_SDK.DeleteScreen(param.ScreenNo);
                // A screen added again by Open shows nothing yet, so the next Show sends every row.
                lastRows = new List<string>();


                if (serverIPList.Count > 0)
                {
                    serverIPList.Clear();
                    BX_SDK.StopServer((int)param.TransportType);
                }
                
            }
        }

        /// <summary>
        /// Rows from the last Show, which later calls compare against. An empty list means the next
        /// Show treats every row as new.
        /// </summary>
        private List<string> lastRows = new List<string>();
        #region 私有变量
        /// <summary>
        /// Static, so one SDK initialization is shared by every Led5E2 instance in the process.
        /// </summary>
        private static bool hasInit = false;

        //这是用于判断该服务器是否已经开启了-~-
        private static List<string> serverIPList = new List<string>();
        #endregion
    }

    /// <summary>
    /// Screen-level settings read by Open, and through ScreenNo by Show and Close as well. The
    /// defaults describe a 128 x 64 single-colour screen sent over the network on port 5005.
    /// </summary>
    public class Led5E2Params : LedParams
    {
        private enumControlType controlType = enumControlType.Controller_BX_5E2;
        private enumTransportType transportType = enumTransportType.SEND_MODE_NETWORK;
        private int port = 5005;
        private int screenNo = 1;
        private int width = 128;
        private int height = 64;
        private enumBaseColor baseColor = enumBaseColor.Single;
        private enumPixelMode pixelMode = enumPixelMode.G_R;
        /// <summary>
        /// Has no initializer, so it starts as the enum's zero value.
        /// </summary>
        private enumDataDA dataDA;
        private enumDataOE dataOE = enumDataOE.High;
        private string userName = "";
        private string password = "";
        private string barcode = "";
        private string networkID = "";
        private string gPRS_NO = "";




        [Description("型号")]
        public enumControlType ControlType
        {
            get { return controlType; }
            set { controlType = value; }
        }

        [Description("通讯模式")]
        public enumTransportType TransportType
        {
            get { return transportType; }
            set { transportType = value; }
        }

        [Description("网络端口")]
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        [Description("屏号")]
        public int ScreenNo
        {
            get { return screenNo; }
            set { screenNo = value; }
        }

        [Description("屏宽")]
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        [Description("屏高")]
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        [Description("基色")]
        public enumBaseColor BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; }
        }

        [Description("点阵")]
        public enumPixelMode PixelMode
        {
            get { return pixelMode; }
            set { pixelMode = value; }
        }

        [Description("数据极性")]
        public enumDataDA DataDA
        {
            get { return dataDA; }
            set { dataDA = value; }
        }

        [Description("OE极性")]
        public enumDataOE DataOE
        {
            get { return dataOE; }
            set { dataOE = value; }
        }

        [Description("用户名")]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        [Description("密码")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        [Description("条形码")]
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        [Description("网络ID")]
        public string NetworkID
        {
            get { return networkID; }
            set { networkID = value; }
        }

        [Description("GPRS编号")]
        public string GPRS_NO
        {
            get { return gPRS_NO; }
            set { gPRS_NO = value; }
        }
    }

    /// <summary>
    /// Per-row area and text settings. Show pairs them by position with text rows, among those
    /// whose ShowType and SpecifiedCardType match.
    /// </summary>
    public class Led5E2RowParams : LedRowParams
    {
        private int areaX;
        private int areaY;
        /// <summary>
        /// The default area is 128 x 16 at (0, 0), as wide as the default screen.
        /// </summary>
        private int areaWidth = 128;
        private int areaHeight = 16;
        private string fontName = "宋体";
        private int fontSize = 12;
        private int fontColor = Led5E2.COLOR_RED;
        private int alignment = 0;//0 左对齐，1居中，2 右对齐
        /// <summary>
        /// The starting effect passed to the SDK. Show replaces it with 4 for text too long for its
        /// area.
        /// </summary>
        private int stunt = 1;
        private int runSpeed = 10;
        private int showTime = 0;

        [Description("X")]
        public int AreaX
        {
            get { return areaX; }
            set { areaX = value; }
        }

        [Description("Y")]
        public int AreaY
        {
            get { return areaY; }
            set { areaY = value; }
        }

        [Description("宽")]
        public int AreaWidth
        {
            get { return areaWidth; }
            set { areaWidth = value; }
        }

        [Description("高")]
        public int AreaHeight
        {
            get { return areaHeight; }
            set { areaHeight = value; }
        }

        [Description("字体")]
        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        [Description("字体大小")]
        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        [Description("字体颜色")]
        public int FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        /// <summary>
        /// Only the value 1 changes anything in Show: with UseDynamic on, it centres the area. The
        /// value is not sent to the SDK.
        /// </summary>
        [Description("是否居中")]
        public int Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        [Description("特效")]
        public int Stunt
        {
            get { return stunt; }
            set { stunt = value; }
        }

        [Description("速度")]
        public int RunSpeed
        {
            get { return runSpeed; }
            set { runSpeed = value; }
        }

        [Description("停留")]
        public int ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }

    /// <summary>
    /// Cast to int in Open and passed to AddScreen as the base colour. The values are 1, 2 and 4,
    /// not consecutive.
    /// </summary>
    public enum enumBaseColor
    {
        [Description("单基色")]
        Single = 1,
        [Description("双基色")]
        Double = 2,
        [Description("全彩")]
        All = 4,
    }
}
