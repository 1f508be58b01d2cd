using System;
using System.Configuration;
using System.Threading;
using PartialViewGuideDisplayScreen.Service;
using PartialViewInterface;

namespace GuideDisplayHost
{
    /// <summary>
    /// Example host: does the host program's part for the guide display plug-in. Runs until Enter is
    /// pressed, or for the number of seconds given on the command line.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            EnvironmentInfo.IsBraroLix3x = true;
            EnvironmentInfo.ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];

            ScreenBackgroundProcess.Instance.Init();
            ScreenBackgroundProcess.Instance.Poll();
            if (args.Length > 0)
            {
                Thread.Sleep(int.Parse(args[0]) * 1000);
            }
            else
            {
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
            ScreenBackgroundProcess.Instance.Close();
        }
    }
}
