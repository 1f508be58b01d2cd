// Stand-in for the host program's plug-in library PartialViewInterface: only what the plug-in calls.
// The host sets EnvironmentInfo; here the example host and the tests do. Logging hands on to log4net
// (console), JSON to Newtonsoft.Json.
using log4net;
using log4net.Config;
using Newtonsoft.Json;

namespace PartialViewInterface
{
    public static class EnvironmentInfo
    {
        /// <summary>
        /// False: the plug-in touches no database.
        /// </summary>
        public static bool IsBraroLix3x { get; set; }

        /// <summary>
        /// MySQL connection string of the park's database.
        /// </summary>
        public static string ConnectionString { get; set; }
    }
}

namespace PartialViewInterface.Utils
{
    public static class LogHelper
    {
        public static readonly ILog CommLogger;

        static LogHelper()
        {
            BasicConfigurator.Configure();
            CommLogger = LogManager.GetLogger("CommLogger");
        }
    }

    public static class JsonHelper
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
