/*
 * Drives a display board through BX_SDK, which is shared by the whole process. Initialize starts
 * the SDK once, Open registers the screen with AddScreen, and Show turns each non-blank row into a
 * program area on that screen. Both Open and Show read their settings as Led5E2Params, and only a
 * network transport fills in the port string, port and control type. Show skips resending when the
 * trimmed rows match the last set it kept, and it keeps a set only when no lock timeout or
 * exception occurred.
 */
using Screen;
using PartialViewInterface.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Security;
using Led5E2;

namespace LedBX6E1XP
{
    [Order(2)]
    [Description("仰邦6E1XP系列")]
    public class LedBX6E1XP : AbsLed
    {
        #region 字段
        /// <summary>
        /// 用于跟上次的文本进行对比，如果上次跟现在的显示文本相同，就不再次下发了
        /// </summary>
        List<string> _lastRows = new List<string>();

        /// <summary>
        /// 常见箭头符号，用于判断文本是否需要特效
        /// </summary>
        public static string[] Arrows = new string[] { "↖", "↑", "↗", "←", "↙", "↓", "↘", "→" };
        

        
        /// <summary>
        /// Colours are packed as integers with red in the low byte and green in the next byte, so
        /// yellow sets both bytes.
        /// </summary>
        public static readonly int COLOR_RED = 0xFF;

        
        public static readonly int COLOR_GREEN = 0xFF00;

        
        public static readonly int COLOR_YELLOW = 0xFFFF;
        #endregion

        // 全局是否已经初始化完成
        // 在发送文本的时候，这个库不支持多线程状态去访问
        private static bool _HasInit = false;

        /// <summary>
        /// Taken around every send, by all instances, because the SDK is one for the process.
        /// </summary>
        private static readonly object _SdkLock = new object();

        private static List<string> _serverIP = new List<string>();

        #region AbsLed 成员

        
        /// <summary>
        /// The static flag makes repeated calls from any instance do nothing until Uninitialize
        /// clears it. Setting UseDynamic to false here also makes Show skip blank rows.
        /// </summary>
        public override void Initialize()
        {
            if (!_HasInit)
            {
                // 此动态库在使用上有问题，若想使用动态库，请修改动态库 Main 方法中的 UserDynamic = false
                BX_SDK.UseDynamic = false;
                BX_SDK.Initialize();
                _HasInit = true;
            }
        }

        /// <summary>
        /// Because the flag is static, this shuts the SDK down for every instance, and a later
        /// Initialize starts it again.
        /// </summary>
        public override void Uninitialize()
        {
            if (_HasInit)
            {
                BX_SDK.Uninitialize();
                _HasInit = false;
            }
        }

        /// <summary>
        /// For a non-network transport, the port string stays empty and the port and control type
        /// stay 0, but COMIP is still passed. The ping data returned by reference is not read.
        /// </summary>
        public override void Open()
        {
            // This driver's own params are read the way ScreenManager stores every board.
            Led5E2Params lp = Params as Led5E2Params ?? JsonHelper.DeserializeObject<Led5E2Params>(JsonHelper.SerializeObject(Params));
            
            string strCom = "";
            int port = 0;
            int iControlType = 0;

            if (lp.TransportType == Led5E2.enumTransportType.SEND_MODE_NETWORK)
            {
                strCom = lp.COMIP;
                port = lp.Port;
                iControlType = (int)enumTransportType.SEND_MODE_NETWORK;
            }

            BX_DUALS_SDK.Ping_data ping = new BX_DUALS_SDK.Ping_data();
            BX_SDK.AddScreen(iControlType, lp.COMIP, strCom, port, ref ping);
        }

        /// <summary>
        /// These attributes let the catch below receive corrupted-state exceptions, such as access
        /// violations raised inside the native SDK, which .NET Framework would otherwise not
        /// deliver to a catch.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public override void Show(List<string> rows, enumShowType showType, enumSpecifiedCondition condition)
        {
            string strCom = "";
            int port = 0;
            int iControlType = 0;

            Led5E2Params lp = Params as Led5E2Params ?? JsonHelper.DeserializeObject<Led5E2Params>(JsonHelper.SerializeObject(Params));

            // The loop below indexes this list by row position, so there must be at least as many
            // matches as rows, or the list indexer throws.
            List<LedRowParams> rowParamList = this.RowParams.FindAll(x => x.ShowType == showType && x.SpecifiedCardType == condition);

            if (lp.TransportType == Led5E2.enumTransportType.SEND_MODE_NETWORK)
            {
                strCom = lp.COMIP;
                port = lp.Port;
                iControlType = (int)enumTransportType.SEND_MODE_NETWORK;
            }

            // Text that differs only in surrounding whitespace counts as unchanged, while a
            // different row count always leads to a send. The kept list is the caller's own list
            // object, so later changes the caller makes to it also change this comparison.
            if (rows.Count == _lastRows.Count)
            {
                bool isSame = true;
                for (int i = 0; i < rows.Count; i++)
                {
                    if (rows[i].Trim() != _lastRows[i].Trim())
                    {
                        isSame = false;
                    }
                }

                if (isSame)
                {
                    // 与上次显示的相同就不再重新显示
                    return;
                }
            }

            bool allSent = true;
            List<int> indexListAdd = new List<int>();
            List<int> indexListRemove = new List<int>();
            // This is the program index on the screen, and only rows handled below advance it. For
            // rows "A", "", "B" the SDK gets A as program 0 and B as program 1.
            int row = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                Led5E2RowParams lrp = rowParamList[i] as Led5E2RowParams ?? JsonHelper.DeserializeObject<Led5E2RowParams>(JsonHelper.SerializeObject(rowParamList[i]));

                string text = rows[i];

                LogHelper.CommLogger.Debug($"显示屏：添加屏幕节目内容：{lrp.Extend}-{text}");

                // With UseDynamic false, as Initialize sets it, a blank or whitespace-only row
                // makes no SDK calls and takes no index.
                if (!string.IsNullOrWhiteSpace(text) || BX_SDK.UseDynamic)
                {
                    // 全角半角转换，但由于这个库代码问题，不能使用全角符号
                    if (lrp.FontName.StartsWith("@"))
                    {
                        text = ToDBC(text);
                    }

                    // 字体大小换算
                    // 由系统使用的字号概念计算后转换为实际字体大小 = 字号 * 屏幕设置的分辨率 / 72
                    float fFontSizeEx = lrp.FontSize * 96 / 72;

                    // XP系列显示效果\IC屏00\黑白(单红，单绿，单黄)双红，双绿，双黄，上面APP允许添加四行，每行字体最大45
                    // XPS系列显示效果\IC屏01\全彩，上面APP允许添加三行，每行字体最大45
                    // XPD系列显示效果\IC屏02\黑白(单红，单绿，单黄)双红，双绿，双黄,，上面APP允许添加四行，第一行字体最大59，第2,3,4行字体最大45

                    int iStunt = lrp.Stunt;
                    // For example, FontSize 12 gives 12 * 96 / 72 = 16, so an area 128 wide holds
                    // 128 / 8 = 16 bytes. Text longer than 16 bytes in Encoding.Default gets stunt
                    // 4 instead of the configured one, unless the whole text is a single arrow.
                    int byteCount = Encoding.Default.GetByteCount(text);
                    if (!Arrows.Contains(text) && byteCount > (lrp.AreaWidth / (fFontSizeEx / 2)))
                    {
                        iStunt = 4;
                    }
                    // The SDK cannot be called from several threads; if the lock is not taken
                    // within 5 s the row is skipped, but the add/remove bookkeeping below still
                    // runs, and these rows are not kept as shown.
                    if (Monitor.TryEnter(_SdkLock, 5000))
                    {
                        try
                        {
                            // An area starting beyond the screen's width or height is skipped. The
                            // finally still releases the lock, but row does not advance, so the
                            // next row reuses this index.
                            if (lrp.AreaY > lp.Height || lrp.AreaX > lp.Width)
                            {
                                continue;
                            }
                            // The SDK result codes are only logged, so a failure code still counts
                            // as sent.
                            int iResult = BX_SDK.AddScreenProgram(row, lrp.AreaX, lrp.AreaY, lrp.AreaWidth, lrp.AreaHeight);

                            LogHelper.CommLogger.Debug($"显示屏：添加屏幕节目返回结果：{iResult}");

                            iResult = BX_SDK.AddScreenProgramAreaText(row, lp.COMIP, strCom, port, iControlType,
                                text, lrp.FontName, lrp.FontSize, 0,
                                lrp.FontColor, iStunt, lrp.RunSpeed, lrp.ShowTime, lrp.AreaX, lrp.AreaY, lrp.AreaWidth, lrp.AreaHeight, lrp.Alignment);

                            LogHelper.CommLogger.Debug($"显示屏：添加屏幕节目文本返回结果：{iResult}");
                        }
                        catch (Exception ex)
                        {
                            // Any exception here marks the set as not fully sent, so the next Show
                            // sends these rows again.
                            LogHelper.CommLogger.Info("显示屏：添加屏幕异常：" + ex.ToString());
                            allSent = false;
                        }
                        finally
                        {
                            Monitor.Exit(_SdkLock);
                        }
                    }
                    else
                    {
                        allSent = false;
                    }

                    // 上次没有，或上次这一行没有内容，这一次有内容，只添加
                    if (i >= _lastRows.Count || ((!string.IsNullOrWhiteSpace(text)) && string.IsNullOrWhiteSpace(_lastRows[i])))
                    {
                        indexListAdd.Add(row);
                    }
                    else
                    {
                        // 上次和这一次，相同，并且也不为空行不更新
                        if (text.Trim() == _lastRows[i].Trim() && (!string.IsNullOrWhiteSpace(text)))
                        {
                            row++;
                            continue;
                        }
                        // 上次和这一次，内容相同，并且是空行，则进行删除处理
                        else if (text.Trim() == _lastRows[i].Trim() && string.IsNullOrWhiteSpace(text))
                        {
                            indexListRemove.Add(row);
                        }
                        // 这次为空行，只处理删除
                        else if (string.IsNullOrWhiteSpace(text) && (!string.IsNullOrWhiteSpace(_lastRows[i])))
                        {
                            indexListRemove.Add(row);
                        }
                        else
                        {
                            // 其它情况，只添加新的内容
                            indexListAdd.Add(row);
                        }
                    }

                    row++;
                }
            }

            // 删除本次不存在的行
            for (int i = rows.Count; i < _lastRows.Count; i++)
            {
                indexListRemove.Add(i);
            }

            // 缓存本次显示的内容
            _lastRows = allSent ? rows : new List<string>();
        }

        /// <summary>
        /// Nothing is released here; only Uninitialize shuts the SDK down.
        /// </summary>
        public override void Close()
        {

        }
        #endregion
    }
}
