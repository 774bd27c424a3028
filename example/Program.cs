/*
 * Does the TV server's part: creates the plug-in and starts it, and, given a port, user name and
 * password, saves them. Then prints what a load reads and the size of each resource bitmap.
 */
using System;
using System.Drawing;
using System.Reflection;
using TvLibrary;
using TvServerPlugin.Properties;

namespace TvServerPlugin
{
    class Program
    {
        static void Main(string[] args)
        {
            ITvServerPlugin plugin = new Plugin();
            plugin.Start();
            if (args.Length == 3)
            {
                Settings.httpPort = Int32.Parse(args[0]);
                Settings.webUid = args[1];
                Settings.webPwd = args[2];
                Settings.SaveSettings();
            }
            Console.WriteLine("Loaded: " + Settings.LoadSettings());
            Console.WriteLine("Port: " + Settings.httpPort + ", user: " + Settings.webUid + ", password: " + Settings.webPwd);
            foreach (PropertyInfo property in typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (property.PropertyType != typeof(Bitmap))
                    continue;
                Bitmap bitmap = (Bitmap)property.GetValue(null, null);
                Console.WriteLine(property.Name + ": " + bitmap.Width + "x" + bitmap.Height);
            }
        }
    }
}
