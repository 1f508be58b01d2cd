using System;

namespace Screen
{
    public static class ScreenHelper
    {
        /// <summary>
        /// A new driver for the class name that pms_screen.ClassName holds: class N.N in assembly N,
        /// found at run time.
        /// </summary>
        public static AbsLed GetLedInstanse(string className)
        {
            Type type = Type.GetType(className + "." + className + ", " + className, true);
            return (AbsLed)Activator.CreateInstance(type);
        }
    }
}
