/*
 * Stand-in for the TV server's own library, which is not to be had here: only the members this
 * plug-in uses. Log.Error writes the message to standard error, and ITvServerPlugin is the type
 * through which the host starts a plug-in.
 */
using System;

namespace TvLibrary
{
    public interface ITvServerPlugin
    {
        void Start();
    }
}

namespace TvLibrary.Log
{
    public static class Log
    {
        public static void Error(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
