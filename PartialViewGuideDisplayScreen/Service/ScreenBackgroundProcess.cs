/*
 * Drives a set of LED screens loaded from the database: a polling thread reads area parking
 * counts, a sender thread drains a shared command queue, and each screen is redrawn with counts or
 * with its 不指定 rows. PollDB turns each area's count into a full count and a count net of its
 * direct child areas, and hands both to ShowFreeplaceInfo, which queues one command per matching
 * screen row. AddCMD appends to peddingCMDList under lockobj and records the counts in
 * FreeplaceInfo.CachedFreeplace. DoWork takes the head of the queue, merges it with newer commands
 * for the same screen, drops stale ones, spaces sends per screen, sends, then queues time
 * refreshes. Init must run before any command is accepted, and Close stops the sender and shuts
 * the screens.
 */
using PartialViewInterface;
using PartialViewInterface.Utils;
using Screen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace PartialViewGuideDisplayScreen.Service
{
    /// <summary>
    /// 显示屏后台处理
    /// </summary>
    public class ScreenBackgroundProcess
    {
        /// <summary>
        /// Filled by Init and null until then; DoWork's loop also stops once this list is empty.
        /// </summary>
        private List<AbsLed> ledList; //显示屏列表

        /// <summary>
        /// Runs DoWork; Close joins it for up to 3 seconds and then clears the reference.
        /// </summary>
        private Thread thread; //显示屏线程

        /// <summary>
        /// Created anew on every Poll call; Close does not touch it.
        /// </summary>
        private Thread pollThread; //轮询数据库线程

        /// <summary>
        /// Guards the shared list: each read, change and store back of it runs under this lock.
        /// </summary>
        private object lockobj = new object(); //锁对象

        /// <summary>
        /// 待发送的各种显示屏
        /// </summary>
        private List<LedCMD> peddingCMDList = new List<LedCMD>();

        /// <summary>
        /// Seconds a queued command may wait: DoWork drops any command whose PenddingTime is more
        /// than this before now, e.g. one queued 25 s ago is skipped unsent.
        /// </summary>
        private double maxsurvivalTime = 20;

        /// <summary>
        /// Seconds a screen must rest after its LastLedCMD ran; a command that comes sooner is
        /// moved to the back of the queue.
        /// </summary>
        private double minIntervalTime = 0.5;

        /// <summary>
        /// 线程运行状态 true:正在运行 false:
        /// </summary>
        private bool isRunning = false;

        /// <summary>
        /// True from Init's start of the sender thread until Close; ShowFreeplaceInfo queues
        /// nothing while it is false.
        /// </summary>
        public bool IsRunning
        {
            get { return isRunning; }
        }

        /// <summary>
        /// Hands out the live list itself, not a copy; null before Init.
        /// </summary>
        public List<AbsLed> LedList
        {
            get { return this.ledList; }
        }

        /// <summary>
        /// 单例模式
        /// </summary>
        private static readonly Lazy<ScreenBackgroundProcess> lazy = new Lazy<ScreenBackgroundProcess>(() => new ScreenBackgroundProcess());

        /// <summary>
        /// One shared instance, built on first access through Lazy, whose default mode is
        /// thread-safe.
        /// </summary>
        public static ScreenBackgroundProcess Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        private ScreenBackgroundProcess()
        {

        }

        /// <summary>
        /// A background thread, so it does not keep the process alive.
        /// </summary>
        public void Poll()
        {
            pollThread = new Thread(PollDB);
            pollThread.Name = "轮询数据库线程";
            pollThread.IsBackground = true;
            pollThread.Start();
        }

        /// <summary>
        /// Every 5 seconds reloads all areas, builds an id lookup and each area's direct child ids,
        /// then pushes per-area counts to ShowFreeplaceInfo; an exception in a pass is logged and
        /// followed by a 10-second pause.
        /// </summary>
        private void PollDB()
        {
            LogHelper.CommLogger.Info("显示屏:开始轮询数据库中的区域车位数");
            Dictionary<string, Model.AreaPlace> areaIdToAreaPlace = new Dictionary<string, Model.AreaPlace>();
            Dictionary<string, List<string>> areaIdToChildAreaIdList = new Dictionary<string, List<string>>();
            List<Model.AreaPlace> areaPlaceList = new List<Model.AreaPlace>();
            while (true)
            {
                Thread.Sleep(5000);
                // When EnvironmentInfo.IsBraroLix3x is false the thread waits a minute and then
                // ends; polling never resumes in this process.
                if (!EnvironmentInfo.IsBraroLix3x)
                {
                    Thread.Sleep(60000);
                    return;
                }
                try
                {
                    // Cleared each pass so areas removed from the database drop out.
                    areaIdToAreaPlace.Clear();
                    areaIdToChildAreaIdList.Clear();
                    areaPlaceList.Clear();

                    areaPlaceList = ScreenManager.GetParkAreaPlace();
                    foreach (Model.AreaPlace place in areaPlaceList)
                    {
                        // Dictionary.Add throws on a repeated area Id, which ends this pass
                        // through the catch below.
                        areaIdToAreaPlace.Add(place.Id, place);
                        // Only direct children count: a grandchild is subtracted from its own
                        // parent, not from the grandparent.
                        List<Model.AreaPlace> childList = areaPlaceList.Where(x => x.ParentId == place.Id).ToList();
                        if (childList == null || childList.Count == 0)
                        {
                            areaIdToChildAreaIdList.Add(place.Id, new List<string>());
                        }
                        else
                        {
                            areaIdToChildAreaIdList.Add(place.Id, childList.Select(x => x.Id).ToList());
                        }
                    }

                    int subFreePlace = 0;
                    string areaName = string.Empty;
                    LogHelper.CommLogger.Info("显示屏:areaIdToAreaPlace区域数量:" + areaIdToAreaPlace.Count);
                    foreach (var item in areaIdToAreaPlace)
                    {
                        int childCount = 0;
                        // Each child id came from areaPlaceList, so the lookup below finds it.
                        foreach (var childAreaId in areaIdToChildAreaIdList[item.Key])
                        {
                            childCount += areaIdToAreaPlace[childAreaId].RemainParkingPlace;
                        }
                        // Count left for the area itself after its children's shares. Example: an
                        // area with 50 remaining and children with 20 and 10 gives 50 − 30 = 20; a
                        // negative result is clamped to 0 in ShowFreeplaceInfo.
                        subFreePlace = item.Value.RemainParkingPlace - childCount;
                        areaName = item.Value.Name;

                        // Both the net and the full count are passed; each screen row's
                        // ParkPlaceConfig picks which one it shows.
                        ShowFreeplaceInfo(areaName, subFreePlace, item.Value.RemainParkingPlace);
                    }
                    LogHelper.CommLogger.Info("显示屏:完成轮询数据库中的区域车位数");
                }
                catch (Exception ex)
                {
                    LogHelper.CommLogger.Info($"显示屏:轮询数据库中的区域车位数失败,{ex.Message}");
                    // Adds 10 seconds of back-off to the usual 5-second wait.
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// 显示剩余车位
        /// </summary>
        /// <param name="areaName"></param>
        /// <param name="subFreePlace"></param>
        /// <param name="freePlace"></param>
        public void ShowFreeplaceInfo(string areaName, int subFreePlace, int freePlace)
        {
            // Queues one command per screen that has a 自定义区域 row for the area: ParkPlaceConfig 1
            // rows get the net count and 0 rows the full count, with -1 marking the value a
            // command does not carry. A screen with both kinds of row gets two commands; errors
            // are only logged.
            try
            {
                // Also covers the time before Init, when ledList is still null and the FindAll
                // calls would fail.
                if (!isRunning)
                {
                    return;
                }
                // e.g. a net count of -5 is shown as 0.
                subFreePlace = subFreePlace < 0 ? 0 : subFreePlace;
                List<LedCMD> cmdList = new List<LedCMD>();
                if (!string.IsNullOrEmpty(areaName))
                {
                    List<AbsLed> result = ledList.FindAll(x => x.RowParams.Find(r => r.Extend == areaName && r.ParkPlaceConfig == 1 && r.ContentType == enumContentType.自定义区域) != null);
                    if (result.Count > 0)
                    {
                        foreach (AbsLed areaLed in result)
                        {
                            // Freeplace -1 tells AddCMD and the sender that this command carries
                            // only the net count.
                            FreeplaceInfo infoForArea = new FreeplaceInfo() { Freeplace = -1, SubFreeplace = subFreePlace, AreaName = areaName };
                            infoForArea.Target = areaLed;
                            infoForArea.ELedCMD = enumLedCMD.显示剩余车位;
                            cmdList.Add(infoForArea);
                            LogHelper.CommLogger.Info($"显示屏:添加剩余车位数ParkPlaceConfig命令到队列中,区域={areaName}，剩余车位={subFreePlace}");
                        }
                    }
                  
                    result = ledList.FindAll(x => x.RowParams.Find(r => r.Extend == areaName && r.ParkPlaceConfig == 0 && r.ContentType == enumContentType.自定义区域) != null);
                    if (result.Count > 0)
                    {
                        foreach (AbsLed areaLed in result)
                        {
                            // SubFreeplace -1 marks that only the full count is carried.
                            FreeplaceInfo infoForArea = new FreeplaceInfo() { SubFreeplace = -1, Freeplace = freePlace, AreaName = areaName };
                            infoForArea.Target = areaLed;
                            infoForArea.ELedCMD = enumLedCMD.显示剩余车位;
                            cmdList.Add(infoForArea);
                            LogHelper.CommLogger.Info($"显示屏:添加剩余车位数命令到队列中,区域={areaName}，剩余车位={freePlace}");
                        }
                    }
                }
                if (cmdList.Count > 0)
                {
                    AddCMD(cmdList);
                }
            }
            catch (Exception ex)
            {
                LogHelper.CommLogger.Info($"显示屏:显示剩余车位数失败,{ex.Message}");
            }
        }

        /// <summary>
        /// 获取命令队列
        /// </summary>
        /// <returns></returns>
        private List<LedCMD> GetPeddingList()
        {
            // Returns a copy, so callers can change it and publish it with SetPeddingList; lockobj
            // is reentrant, so AddCMD and DoWork call this while already holding it.
            List<LedCMD> list = new List<LedCMD>();
            lock (lockobj)
            {
                list.AddRange(peddingCMDList);
            }
            return list;
        }

        /// <summary>
        /// 继承命令队列
        /// </summary>
        /// <returns></returns>
        private void SetPeddingList(List<LedCMD> peddingList)
        {
            // Replaces the list reference wholesale, so callers must hold lockobj from their
            // GetPeddingList copy until this store, as AddCMD and DoWork do, or commands added in
            // between are lost.
            lock (lockobj)
            {
                peddingCMDList = peddingList;
            }
        }

        /// <summary>
        /// 添加显示命令
        /// </summary>
        /// <param name="cmds"></param>
        private void AddCMD(List<LedCMD> cmds)
        {
            // Skips null entries and writes each FreeplaceInfo count into the shared cache before
            // queueing, so the cache is current from enqueue time, even if the command is later
            // merged away or dropped as stale.
            lock (lockobj)
            {
                List<LedCMD> peddingList = GetPeddingList();
                foreach (LedCMD ledCMD in cmds)
                {
                    if (ledCMD == null)
                    {
                        continue;
                    }
                    if (ledCMD is FreeplaceInfo)
                    {
                        FreeplaceInfo freeplaceInfo = (FreeplaceInfo)ledCMD;
                        if (!FreeplaceInfo.CachedFreeplace.ContainsKey(freeplaceInfo.AreaName))
                        {
                            // A new area starts at {0, 0}: slot 0 holds the full count, slot 1 the
                            // net count.
                            FreeplaceInfo.CachedFreeplace[freeplaceInfo.AreaName] = new int[2];
                        }

                        int[] freePlace = FreeplaceInfo.CachedFreeplace[freeplaceInfo.AreaName];
                        // Only non-negative values overwrite, so a command with Freeplace -1
                        // leaves the cached full count as it was.
                        if (freeplaceInfo.Freeplace >= 0)
                        {
                            freePlace[0] = freeplaceInfo.Freeplace;
                        }
                        if (freeplaceInfo.SubFreeplace >= 0)
                        {
                            freePlace[1] = freeplaceInfo.SubFreeplace;
                        }
                    }
                    // Commands go to the back; DoWork takes from the front.
                    peddingList.Add(ledCMD);
                }
                SetPeddingList(peddingList);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Returns at once if already running. Screens are initialized and then opened in two
            // separate passes; a failure on one is logged and the others go on, and a screen whose
            // Initialize failed is still given Open.
            if (isRunning)
            {
                LogHelper.CommLogger.Info("显示屏:已经初始化过显示屏,跳过初始化");
                return;
            }
            LogHelper.CommLogger.Info("显示屏:开始初始化显示屏");
            try
            {
                // If loading throws, the catch below logs it and isRunning stays false, so Init
                // can be called again.
                ledList = ScreenManager.LoadAllFromDB(1);
                foreach (AbsLed led in ledList)
                {
                    try
                    {
                        led.Initialize();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.CommLogger.Info($"显示屏:初始化{led.Params.Name}显示屏失败,{ex.Message}");
                        continue;
                    }
                }

                foreach (AbsLed led in ledList)
                {
                    try
                    {
                        led.Open();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.CommLogger.Info($"显示屏:打开{led.Params.Name}显示屏失败,{ex.Message}");
                        continue;
                    }
                }

                thread = new Thread(DoWork);
                thread.Name = "显示屏插件主线程";
                thread.IsBackground = true;
                // Set before Start so DoWork's loop condition already holds when the thread
                // begins.
                isRunning = true;
                thread.Start();
                LogHelper.CommLogger.Info("显示屏:初始化显示屏成功");
            }
            catch (Exception ex)
            {
                LogHelper.CommLogger.Info($"显示屏:{ex.Message}");
                return;
            }
        }

        /// <summary>
        /// Waits 10 seconds, then every 500 ms takes at most one command off the queue, sends it
        /// outside the lock, and queues time refreshes for screens that are due. Exceptions in a
        /// pass are logged and the loop goes on.
        /// </summary>
        private void DoWork()
        {
            // TimeOut counts stale commands dropped and TimeOutX commands put back for the rest
            // interval; both are only logged, at multiples of 10 including 0, and are reset once a
            // command passes the checks.
            int TimeOut = 0;
            int TimeOutX = 0;
            Stopwatch sw = new Stopwatch();
            Thread.Sleep(10000);
            while (isRunning && ledList.Count > 0)
            {
                Thread.Sleep(500);
                try
                {
                    LedCMD ledCMD = null;

                    //处理等待队列
                    // The queue is read, changed and stored back under the lock, so commands that
                    // other threads add meanwhile are kept; the waits give the lock up.
                    lock (lockobj)
                    {
                        List<LedCMD> peddingList = GetPeddingList();
                        if (peddingList.Count > 0)
                        {
                            if (TimeOutX % 10 == 0)
                            {
                                LogHelper.CommLogger.Info("FreeTime Continue已返回：" + TimeOutX);
                            }
                            if (TimeOut % 10 == 0)
                            {
                                LogHelper.CommLogger.Info("PenddingTime Continue已返回：" + TimeOut);
                            }
                            ledCMD = peddingList[0];
                            // A null head is left in place and the thread gives up the lock for up
                            // to a second before the next pass.
                            if (ledCMD == null)
                            {
                                LogHelper.CommLogger.Info("显示屏-Row 271:ledCMD为空,后续可能不发送");
                                Monitor.Wait(lockobj, 1000);
                                continue;
                            }
                            peddingList.RemoveAt(0);
                            // Merges the head with newer queued commands of the same kind for the
                            // same screen, so only the newest is sent.
                            ledCMD = GetRecentCMD(peddingList, ledCMD);
                            // Stored back before the checks below so merged entries stay removed
                            // even when the chosen command is then dropped.
                            SetPeddingList(peddingList);

                            // Age is taken from the command GetRecentCMD picked, the newest of its
                            // group.
                            TimeSpan ts1 = DateTime.Now - ledCMD.PenddingTime;
                            if (ts1.TotalSeconds > maxsurvivalTime)
                            {
                                TimeOut++;
                                // The continue also skips the send and the auto-refresh step for
                                // this pass.
                                continue;
                            }
                            AbsLed dispLedForPenddingTime = ledCMD.Target as AbsLed;
                            // LastLedCMD is set only by ShowFreeTimeInfo, so the rest interval
                            // counts from the screen's last time display.
                            if (dispLedForPenddingTime.LastLedCMD != null)
                            {
                                TimeSpan pendingTime = DateTime.Now - dispLedForPenddingTime.LastLedCMD.ExecuteTime;
                                //发送时间间隔不合理的处理
                                if (pendingTime.TotalSeconds <= minIntervalTime)
                                {
                                    // Put at the back; this code does not reset its PenddingTime,
                                    // so it can still age out past maxsurvivalTime.
                                    peddingList.Add(ledCMD);
                                    SetPeddingList(peddingList);
                                    TimeOutX++;
                                    continue;
                                }
                            }
                            TimeOutX = 0;
                            TimeOut = 0;
                            // Close may have cleared isRunning while this pass waited for the
                            // lock.
                            if (!isRunning)
                            {
                                LogHelper.CommLogger.Info("显示屏-isRunning为false,发送线程停止");
                                break;
                            }
                        }
                        else
                        {
                            // With an empty queue the lock is released for up to 10 seconds so
                            // AddCMD can run.
                            Monitor.Wait(lockobj, 10000);
                        }
                    }
                    if (ledCMD != null)
                    {
                        // Only the send is timed; it runs outside lockobj, so a slow screen does
                        // not hold up code adding commands.
                        sw.Restart();
                        if (ledCMD is FreeplaceInfo)
                        {
                            ShowFreeplaceInfo(ledCMD as FreeplaceInfo);
                        }
                        else if (ledCMD is FreeTimeInfo)
                        {
                            ShowFreeTimeInfo(ledCMD as FreeTimeInfo);
                        }
                        sw.Stop();
                        LogHelper.CommLogger.Info($"显示屏:发送显示屏命令{ledCMD.ELedCMD},耗时{sw.ElapsedMilliseconds}ms--{ledCMD.GetType().ToString()}");
                    }
                    else
                    {
                        LogHelper.CommLogger.Info($"显示屏:ledCMD为空,不发送");
                    }

                    //自动刷新
                    List<LedCMD> freeTimeInfoList = new List<LedCMD>();
                    // A screen with no LastLedCMD is refreshed at once; otherwise only when its
                    // last command allows AutoRefresh and more than Params.FreeTimeInterval
                    // seconds have passed since it ran, e.g. interval 30 and last run 31 s ago
                    // queues a refresh.
                    foreach (AbsLed dispLed in ledList)
                    {
                        if (dispLed.LastLedCMD != null)
                        {
                            if (!dispLed.LastLedCMD.AutoRefresh)
                            {
                                continue;
                            }
                            TimeSpan ts2 = DateTime.Now - dispLed.LastLedCMD.ExecuteTime;
                            if (!(ts2.TotalSeconds > dispLed.Params.FreeTimeInterval))
                            {
                                continue;
                            }
                        }
                        // Only screens with a 不指定 row get a time command, since ShowFreeTimeInfo
                        // builds its lines from those rows.
                        LedRowParams rowParams = dispLed.RowParams.Find(x => x.ShowType == enumShowType.不指定);
                        if (rowParams != null)
                        {
                            FreeTimeInfo freeTimeInfo = new FreeTimeInfo();
                            freeTimeInfo.ELedCMD = enumLedCMD.显示时间;
                            freeTimeInfo.Target = dispLed;
                            freeTimeInfoList.Add(freeTimeInfo);
                        }
                    }
                    if (freeTimeInfoList.Any())
                    {
                        // Added to the queue as it is now, with what came in during the send.
                        AddCMD(freeTimeInfoList);
                    }
                }
                catch (AccessViolationException ex)
                {
                    LogHelper.CommLogger.Info($"显示屏:发送显示屏发生异常,{ex.Message}");
                }
                catch (Exception ex)
                {
                    LogHelper.CommLogger.Info($"显示屏:发送显示屏发生异常,{ex.Message}");
                }
            }
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public void Close()
        {
            // Does nothing unless running. Clearing isRunning ends DoWork's loop and makes
            // ShowFreeplaceInfo ignore new counts; the join waits at most 3 seconds, then every
            // screen is closed and afterwards uninitialized. The polling thread keeps running.
            if (!isRunning)
            {
                return;
            }
            try
            {
                isRunning = false;
                if (thread != null) //等待发送线程停止3秒
                {
                    thread.Join(3000);
                    thread = null;
                }

                // Failures are logged per screen, so one screen failing to close does not stop the
                // others.
                foreach (AbsLed dispLed in ledList)
                {
                    try
                    {
                        dispLed.Close();
                        LogHelper.CommLogger.Info("显示屏:关闭显示屏成功");
                    }
                    catch (Exception ex)
                    {
                        LogHelper.CommLogger.Info($"显示屏:关闭显示屏失败,{ex.Message}");
                    }
                }
                foreach (AbsLed dispLed in ledList)
                {
                    dispLed.Uninitialize();
                }
            }
            catch (Exception ex)
            {
                LogHelper.CommLogger.Info($"显示屏:反初始化显示屏失败,{ex.Message}");
            }
        }

        #region 私有方法

        /// <summary>
        /// 显示剩余车位
        /// </summary>
        /// <param name="info"></param>
        private void ShowFreeplaceInfo(FreeplaceInfo info)
        {
            // Re-sends the screen's last content with area counts updated rather than building new
            // content. It goes on only for screens with no 不指定 row or with FreeTimeInterval over
            // 10, and only once something has been sent (LastSendRows not empty).
            try
            {
                LogHelper.CommLogger.Info($"显示屏:显示剩余车位数,区域名称:{info.AreaName},车位数Freeplace:{info.Freeplace},车位数SubFreeplace:{info.SubFreeplace}");
                List<string> items = null;
                AbsLed led = info.Target as AbsLed;

                //这里主要是通过当前显示屏是否支持显示时间(ShowTime)来筛选
                if (!(led.RowParams.Find(x => x.ShowType == enumShowType.不指定) == null
                    || led.Params.FreeTimeInterval > 10))
                {
                    return;
                }

                //把最后一次显示的信息拿来改下显示一次(主要是用来改剩余车位数)
                enumShowType lastShowType = enumShowType.不指定;
                enumSpecifiedCondition lastSpecifiedCondition = enumSpecifiedCondition.无条件;
                if (led.LastSendRows.Count <= 0)
                {
                    return;
                }
                else
                {
                    lastShowType = led.LastShowType;
                    lastSpecifiedCondition = led.LastSpecifiedCondition;
                    // A copy, so the screen's stored rows are not changed until the new ones are
                    // assigned below.
                    items = new List<string>(led.LastSendRows);
                }

                //把LastShowType对应的RoWParams拿出来，判断一下是否需要修改里面的剩余车位数
                List<LedRowParams> lastLedRowParams = led.RowParams.FindAll(x => x.ShowType == lastShowType);
                // Row i of the matching parameters is written to items[i], so the two lists line
                // up by position; an index past the end of items ends in the catch below.
                for (int i = 0; i < lastLedRowParams.Count; i++)
                {
                    LedRowParams lastLedRowParam = lastLedRowParams[i];
                    if (lastLedRowParam.ContentType == enumContentType.自定义区域)
                    {
                        // ParkPlaceConfig 1 shows the net count, otherwise the full count; a -1
                        // placeholder fails the >= 0 test and falls through to the cache.
                        int places = info.Freeplace;
                        if (lastLedRowParam.ParkPlaceConfig == 1)
                        {
                            places = info.SubFreeplace;
                        }
                        if (lastLedRowParam.Extend == info.AreaName && places >= 0)
                        {
                            // e.g. Text "Free {0}" with places 12 gives "Free 12".
                            items[i] = string.Format(lastLedRowParam.Text, places);
                        }
                        else if (FreeplaceInfo.CachedFreeplace.ContainsKey(lastLedRowParam.Extend))
                        {
                            // Rows for other areas, or a count this command lacks, take the cached
                            // value, so areas whose commands were merged away still show their
                            // latest counts.
                            places = FreeplaceInfo.CachedFreeplace[lastLedRowParam.Extend][0];
                            if (lastLedRowParam.ParkPlaceConfig == 1)
                            {
                                places = FreeplaceInfo.CachedFreeplace[lastLedRowParam.Extend][1];
                            }
                            items[i] = string.Format(lastLedRowParam.Text, places);
                        }
                    }
                }
                LogHelper.CommLogger.Info($"显示屏:显示剩余车位数,显示内容:{JsonHelper.SerializeObject(items)}");
                // Sets ExecuteTime on the command but not led.LastLedCMD, so DoWork's rest
                // interval and auto-refresh still follow the last time display.
                info.ExecuteTime = DateTime.Now;
                led.LastSendRows = items;
                led.LastShowType = lastShowType;
                led.LastSpecifiedCondition = lastSpecifiedCondition;
                led.Show(items, lastShowType, lastSpecifiedCondition);
            }
            catch (Exception ex)
            {
                LogHelper.CommLogger.Info($"显示屏:显示剩余车位数失败,{ex.Message}");
            }
        }

        /// <summary>
        /// 显示时间
        /// </summary>
        /// <param name="info"></param>
        private void ShowFreeTimeInfo(FreeTimeInfo info)
        {
            // Builds one line per 不指定 row in RowParams order: 自定义区域 rows format the cached count,
            // other content types show Text as is. Then records this command as LastLedCMD and the
            // lines as the last content, which ShowFreeplaceInfo later edits.
            try
            {
                LogHelper.CommLogger.Info($"显示屏:显示当前时间");
                List<string> items = new List<string>();
                AbsLed led = info.Target as AbsLed;
                foreach (LedRowParams row in led.RowParams)
                {
                    if (row.ShowType == enumShowType.不指定)
                    {
                        string value = "";
                        switch (row.ContentType)
                        {
                            case enumContentType.自定义区域:
                                // Stays 0 when the area has no cached entry yet or ParkPlaceConfig
                                // is neither 0 nor 1.
                                int places = 0;
                                if (FreeplaceInfo.CachedFreeplace.ContainsKey(row.Extend))
                                {
                                    if (row.ParkPlaceConfig == 0)
                                    {
                                        places = FreeplaceInfo.CachedFreeplace[row.Extend][0];
                                    }
                                    else if (row.ParkPlaceConfig == 1)
                                    {
                                        places = FreeplaceInfo.CachedFreeplace[row.Extend][1];
                                    }
                                }
                                value = string.Format(row.Text, places);
                                break;
                            case enumContentType.文字内容:
                                value = row.Text;
                                break;
                            default:
                                value = row.Text;
                                break;
                        }
                        items.Add(value);
                    }
                }
                LogHelper.CommLogger.Info($"显示屏:显示当前时间,显示内容:{JsonHelper.SerializeObject(items)}");
                // This timestamp drives both the rest interval and the auto-refresh delay in
                // DoWork.
                info.ExecuteTime = DateTime.Now;

                //现在显示屏都是同时显示四行信息,这些属性没太大作用
                //只是在显示剩余车位数时获取该属性改下数据重新显示
                led.LastLedCMD = info;
                led.LastSendRows = items;
                led.LastShowType = enumShowType.不指定;
                led.LastSpecifiedCondition = enumSpecifiedCondition.无条件;
                led.Show(items, enumShowType.不指定, enumSpecifiedCondition.无条件);
            }
            catch (Exception ex)
            {
                LogHelper.CommLogger.Info($"显示屏:显示当前时间失败,{ex.Message}");
            }
        }

        /// <summary>
        /// 获取指定命令队列最近一条的命令执行
        /// 目的是解决有时候排队的时候不需要多条命令都挨着执行
        /// 因为现在显示屏是定时刷新显示剩余车位数的,所以不需要挨着执行
        /// 可以忽略一些命令只执行最近的命令
        /// 但一般是连续10条命令进来只会执行第九条或第十条
        /// </summary>
        /// <param name="cmdList"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private LedCMD GetRecentCMD(List<LedCMD> cmdList, LedCMD cmd)
        {
            // Finds the queued entries with cmd's ELedCMD and target, picks the one with the
            // latest PenddingTime (the earlier entry wins a tie), removes them all and returns it;
            // with no match returns cmd. Example: head X@t1, queue X@t2, Y@t2, X@t3 returns X@t3
            // and leaves Y@t2. Commands for different areas on one screen share ELedCMD, so they
            // merge too.
            LedCMD getCMD = null;
            int index = -1;
            for (int i = 0; i < cmdList.Count; i++)
            {
                LedCMD ledCMD = cmdList[i];
                if (ledCMD.ELedCMD == cmd.ELedCMD && cmd.Target.Equals(ledCMD.Target))
                {
                    if (getCMD == null)
                    {
                        getCMD = ledCMD;
                        index = i;
                    }
                    else if (ledCMD.PenddingTime > getCMD.PenddingTime)
                    {
                        getCMD = ledCMD;
                        index = i;
                    }
                }
            }

            if (index >= 0)
            {
                // j moves on only when nothing is removed, since RemoveAt shifts the next entry
                // into slot j.
                for (int j = 0; j < cmdList.Count;)
                {
                    LedCMD ledCMD = cmdList[j];
                    if (ledCMD.ELedCMD == cmd.ELedCMD && cmd.Target == ledCMD.Target)
                    {
                        cmdList.RemoveAt(j);
                    }
                    else
                    {
                        j++;
                    }
                }
            }
            else
            {
                // No newer match, so the head command already taken off is the one sent.
                getCMD = cmd;
            }
            return getCMD;
        }
        #endregion 私有方法
    }
}
