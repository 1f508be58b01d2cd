/*
 * Static data access for LED screen configuration and parking lookups, run against MySQL through
 * EnvironmentInfo.ConnectionString. Loading reads every pms_screen row of a plan and builds a
 * screen object from its class name. It fills that object's parameters from the LedParam JSON,
 * then runs one pms_screen_row query per screen to read its row JSON. Saving runs inside a
 * TransactionScope: DeleteAllScreen clears plan 1, then AddScreen inserts each screen, reads back
 * its new ID and inserts its rows under that ID. The read methods return empty collections without
 * touching the database when EnvironmentInfo.IsBraroLix3x is false, but SaveDataToDB has no such
 * check. Load and save log errors and rethrow them; the lookup methods catch nothing.
 */
using System;
using System.Collections.Generic;
using Screen;
using PartialViewGuideDisplayScreen.Model;
using MySql.Data.MySqlClient;
using System.Data;
using System.Transactions;
using PartialViewInterface.Utils;
using PartialViewInterface;

namespace PartialViewGuideDisplayScreen.Service
{
    public class ScreenManager
    {
        /// <summary>
        /// 加载所有Led屏
        /// </summary>
        /// <param name="planID"></param>
        /// <returns></returns>
        public static List<AbsLed> LoadAllFromDB(int planID)
        {
            // When EnvironmentInfo.IsBraroLix3x is false, the database is not touched and an empty
            // list is returned.
            if (EnvironmentInfo.IsBraroLix3x == false)
            {
                return new List<AbsLed>();
            }

            List<AbsLed> Leds = new List<AbsLed>();
            try
            {
                // planID is an int, so only digits reach the SQL text.
                string strSql = "select * from pms_screen where PlanID=" + planID.ToString();
                // Only the first result set is used. Rows come in database order because the query
                // has no ORDER BY.
                DataTable dt = MySqlHelper.ExecuteDataset(EnvironmentInfo.ConnectionString, strSql).Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        //--读取Led屏
                        int ScreenID = int.Parse(dr["ID"].ToString());
                        string ledParam = dr["LedParam"].ToString();
                        string className = dr["ClassName"].ToString();

                        // The concrete screen type comes from the stored class name. GetLedParam
                        // ignores that name and always parses Led5E2Params.
                        AbsLed led = ScreenHelper.GetLedInstanse(className);
                        led.Params = GetLedParam(className, ledParam);
                        // Assigned after parsing, so the ClassName column overrides any class name
                        // inside the JSON.
                        led.Params.ClassName = className;
                        //--读取行参数
                        led.RowParams = new List<LedRowParams>();

                        // Costs one extra query per screen, so ten screens take eleven round
                        // trips.
                        string strRowSql = "select * from pms_screen_row where ScreenID=" + ScreenID.ToString();
                        DataTable dtRow = MySqlHelper.ExecuteDataset(EnvironmentInfo.ConnectionString, strRowSql).Tables[0];
                        for (int j = 0; j < dtRow.Rows.Count; j++)
                        {
                            string ledRowParam = dtRow.Rows[j]["LedRowParam"].ToString();
                            // Rows keep the order the query returns them in. Each string is
                            // escape-repaired before it is parsed.
                            led.RowParams.Add(GetLedRowParamsInstanse(className, ledRowParam));
                        }

                        Leds.Add(led);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is logged and the failure goes on to the caller, so no partial list
                // of screens is taken for the whole plan.
                LogHelper.CommLogger.Error(ex.Message);
                throw;
            }

            return Leds;
        }

        /// <summary>
        /// 存储Led屏到数据库
        /// </summary>
        /// <param name="Leds"></param>
        public static void SaveDataToDB(List<AbsLed> Leds)
        {
            try
            {
                // The delete and the inserts commit together: a failure rolls them all back, so the
                // screens saved before stay, and goes on to the caller.
                using (TransactionScope scope = new TransactionScope())
                {
                    // The plan number is fixed, and DeleteAllScreen clears plan 1 whatever value
                    // it receives.
                    int PlanID = 1;
                    //---先删除
                    DeleteAllScreen(PlanID);
                    //----添加Led屏及其行
                    foreach (var item in Leds)
                    {
                        AddScreen(PlanID, item);
                    }
                    // Without Complete, disposing the scope rolls back both the delete and the
                    // inserts.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                LogHelper.CommLogger.Error(ex.Message);
                throw;
            }
        }

        private static void DeleteAllScreen(int planID)
        {
            string strSql = string.Empty;
            // Each statement uses the literal PlanID 1 rather than planID, and all three
            // statements run as one batch.
            strSql += "delete from pms_screen where PlanID = 1;";
            strSql += "delete from pms_screen_row where PlanID = 1;";
            // pms_screen_device is cleared as well, while AddScreen writes only to pms_screen and
            // pms_screen_row.
            strSql += "delete from pms_screen_device where PlanID = 1;";
            MySqlHelper.ExecuteNonQuery(EnvironmentInfo.ConnectionString, strSql);
        }

        private static void AddScreen(int planID, AbsLed led)
        {
            //--添加Led
            string strSql = "insert into pms_screen values(null, {0}, @ClassName, @LedParam);SELECT LAST_INSERT_ID();";
            // Only the integer planID is formatted into the SQL; the class name and JSON are bound
            // as parameters. The null first value lets the table assign the ID, and LAST_INSERT_ID
            // in the same batch returns it as the scalar.
            strSql = string.Format(strSql, planID);
            int id = Convert.ToInt32(MySqlHelper.ExecuteScalar(EnvironmentInfo.ConnectionString, strSql,
                new MySqlParameter("@ClassName", led.Params.ClassName),
                new MySqlParameter("@LedParam", JsonHelper.SerializeObject(led.Params))));
            //--添加LedRow
            strSql = string.Empty;
            List<MySqlParameter> rowParameters = new List<MySqlParameter>();
            foreach (LedRowParams ledRowParams in led.RowParams)
            {
                // Parameter names are numbered by the count before each Add. Two rows give
                // @LedRowParam0 and @LedRowParam1 in one batch, both carrying the screen ID id.
                string strTemp = "insert into pms_screen_row values({0}, {1}, @LedRowParam{2});";
                strTemp = string.Format(strTemp, planID, id, rowParameters.Count);
                rowParameters.Add(new MySqlParameter("@LedRowParam" + rowParameters.Count, JsonHelper.SerializeObject(ledRowParams)));
                strSql += strTemp;
            }

            // A screen with no rows builds no statement, so nothing is executed for it.
            if (!string.IsNullOrEmpty(strSql))
            {
                MySqlHelper.ExecuteNonQuery(EnvironmentInfo.ConnectionString, strSql, rowParameters.ToArray());
                strSql = string.Empty;
            }
        }

        /// <summary>
        /// 获取泊位区域
        /// </summary>
        /// <returns></returns>
        public static List<string> GetParkArea()
        {
            if (EnvironmentInfo.IsBraroLix3x == false)
            {
                return new List<string>();
            }

            List<string> AreaNames = new List<string>();
            // Returns names only, in database order; duplicates are kept.
            string strSql = "select Name from pms_area;";
            DataTable dt = MySqlHelper.ExecuteDataset(EnvironmentInfo.ConnectionString, strSql).Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    AreaNames.Add(dr["Name"].ToString());
                }
            }
            return AreaNames;
        }

        /// <summary>
        /// 获取泊位区域信息
        /// </summary>
        /// <returns></returns>
        public static List<AreaPlace> GetParkAreaPlace()
        {
            if (EnvironmentInfo.IsBraroLix3x == false)
            {
                return new List<AreaPlace>();
            }

            List<AreaPlace> AreaPlaces = new List<AreaPlace>();
            // ParentId is kept as text, and a NULL value becomes an empty string through
            // DBNull.ToString.
            string strSql = "select Id, Name, ParentId, RemainParkingPlace from pms_area;";
            DataTable dt = MySqlHelper.ExecuteDataset(EnvironmentInfo.ConnectionString, strSql).Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // A NULL RemainParkingPlace reaches Convert.ToInt32 as DBNull and throws
                    // InvalidCastException, which ends the whole call.
                    AreaPlaces.Add(new AreaPlace()
                    {
                        Id = dr["Id"].ToString(),
                        Name = dr["Name"].ToString(),
                        ParentId = dr["ParentId"].ToString(),
                        RemainParkingPlace = Convert.ToInt32(dr["RemainParkingPlace"])
                    });
                }
            }
            return AreaPlaces;
        }

        /// <summary>
        /// 获取设备
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetParkDevice()
        {
            if (EnvironmentInfo.IsBraroLix3x == false)
            {
                return new Dictionary<string, string>();
            }

            Dictionary<string, string> devices = new Dictionary<string, string>();
            // Only devices of equipment type '0207' are read. Id becomes the key and Name the
            // value.
            string strSql = "select Id,Name from pms_device where EquipType = '0207';";
            DataTable dt = MySqlHelper.ExecuteDataset(EnvironmentInfo.ConnectionString, strSql).Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Dictionary.Add throws ArgumentException when two rows share an Id.
                    devices.Add(dr["Id"].ToString(), dr["Name"].ToString());
                }
            }
            return devices;
        }

        /// <summary>
        /// className is not used, so every screen's parameters are parsed as Led5E2Params.
        /// </summary>
        private static LedParams GetLedParam(string className, string ledParam)
        {
            return JsonHelper.DeserializeObject<Led5E2.Led5E2Params>(ledParam);
        }

        private static LedRowParams GetLedRowParamsInstanse(string className, string ledRowParam)
        {
            //--替换字符串里的非法字符
            ledRowParam = System.Text.RegularExpressions.Regex.Replace(ledRowParam, @"(?<=(?:^|[^\\])(?:\\\\)*)(\\[^bfrnt\\/'\""])", @"\$1");
            return JsonHelper.DeserializeObject<Led5E2.Led5E2RowParams>(ledRowParam);
        }
    }
}
