// Part of the Unity engine stand-in: Debug logging, printed to StandIn.Out only while unityLogger.logEnabled.
namespace UnityEngine
{
    /// <summary>
    /// Only logEnabled exists here; Unity's Logger also has filterLogType.
    /// </summary>
    public sealed class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger();
        public static Logger unityLogger { get { return s_Logger; } }

        static void Write(string prefix, object message)
        {
            if (!s_Logger.logEnabled) return;
            StandIn.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("[log] ", message); }
        public static void LogWarning(object message) { Write("[warning] ", message); }
        public static void LogError(object message) { Write("[error] ", message); }
        public static void LogFormat(string format, params object[] args) { Write("[log] ", string.Format(format, args)); }
    }
}
