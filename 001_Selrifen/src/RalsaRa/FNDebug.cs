/*
 * Exposes two static format-style logging delegates, null until something assigns them.
 */
namespace RalsaRa
{
    public class FNDebug
    {
        public delegate void Debuglog(string format, params object[] msgs);
        public static Debuglog LogDebug;
        public static Debuglog LogError;
    }
}
