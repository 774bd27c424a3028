/*
 * Stores three static values, the HTTP port, user name and password, as attributes of a single
 * /appconfig/config element in config.xml under the common application data folder. LoadSettings
 * first creates the TV4Home and TV4Home\TVServerPlugin folders if they are absent, then reads the
 * file only when it exists. SaveSettings writes the current field values back to that path, so
 * LoadSettings should run first to make sure the folders exist. Errors are logged instead of
 * thrown.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using TvLibrary.Log;

namespace TvServerPlugin
{
    /// <summary>
    /// Every member is static, so these values are process-wide state that is read and assigned
    /// directly rather than through an instance.
    /// </summary>
    class Settings
    {
        // HTTP Server Port
        public static int httpPort;

        // Web Properties User
        public static string webUid;

        // Web Properties Password
        public static string webPwd;

        #region Settings

        /// <summary>
        /// Loads the current settings.
        /// </summary>
        public static bool LoadSettings()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps Load from fetching any external DTD or entity the file
                // refers to.
                doc.XmlResolver = null;

                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\"))
                {
                    // A failure here is only logged, so execution continues and a missing folder
                    // shows up later as a failed read or save.
                    try
                    {
                        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\");
                    }
                    catch (Exception ex)
                    {
                        TvLibrary.Log.Log.Error("TV4Home Error in Create TV4Home Folder" + ex.StackTrace);
                    }
                }

                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\TVServerPlugin\\"))
                {
                    try
                    {
                        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\TVServerPlugin\\");
                    }
                    catch (Exception ex)
                    {
                        TvLibrary.Log.Log.Error("TV4Home Error in Create TV4Home\\TVServerPlugin folder" + ex.StackTrace);
                    }
                }

                // With no file, the method returns true and the three fields keep whatever values
                // they already had.
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\TVServerPlugin\\config.xml"))
                {
                    doc.Load(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\TVServerPlugin\\config.xml");
                    // If the element or one of its attributes is missing, SelectSingleNode or the
                    // indexer yields null, and dereferencing it throws into the outer catch.
                    XmlNode node = doc.SelectSingleNode("/appconfig/config");
                    // Parsing happens before the user name and password are assigned, so
                    // httpport="abc" throws a FormatException and leaves webUid and webPwd
                    // unchanged while the method returns false.
                    httpPort = Int32.Parse(node.Attributes["httpport"].Value);
                    webUid = node.Attributes["username"].Value;
                    webPwd = node.Attributes["password"].Value;
                }
            }
            catch (Exception ex)
            {
                TvLibrary.Log.Log.Error("TV4Home: Exception raised while loading settings:" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                // Fields assigned before the failing line keep their new values even though false
                // is returned.
                return false;
            }
            return true;
        }

        private static void NewAttribute(XmlNode node, string name, string value)
        {

            // The attribute is created from the node's own document, because an attribute from
            // another document cannot be appended to this node.
            XmlAttribute newAttribute = node.OwnerDocument.CreateAttribute(name);
            newAttribute.InnerText = value;
            node.Attributes.Append(newAttribute);
        }

        private static void NewAttribute(XmlNode node, string name, bool value)
        {

            XmlAttribute newAttribute = node.OwnerDocument.CreateAttribute(name);
            if (value)
                newAttribute.InnerText = "1";
            else
                newAttribute.InnerText = "0";
            node.Attributes.Append(newAttribute);
        }

        private static void NewAttribute(XmlNode node, string name, int value)
        {

            XmlAttribute newAttribute = node.OwnerDocument.CreateAttribute(name);
            newAttribute.InnerText = value.ToString();
            node.Attributes.Append(newAttribute);
        }

        private static void AddDbPath(string name, string path, XmlNode dbNode, XmlDocument doc)
        {

            XmlNode catNode = doc.CreateElement("database");
            NewAttribute(catNode, "name", name);
            NewAttribute(catNode, "filename", path);
            dbNode.AppendChild(catNode);
        }

        private static void AddThumbPath(string name, string path, XmlNode dbNode, XmlDocument doc)
        {

            XmlNode catNode = doc.CreateElement("thumb");
            NewAttribute(catNode, "name", name);
            NewAttribute(catNode, "path", path);
            dbNode.AppendChild(catNode);
        }

        public static void SaveSettings()
        {

            // Each save builds the document from scratch, so anything else in the old file is
            // dropped when it is overwritten.
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateElement("appconfig");
            XmlNode nodeConfig = doc.CreateElement("config");
            NewAttribute(nodeConfig, "httpport", httpPort);
            NewAttribute(nodeConfig, "username", webUid);
            NewAttribute(nodeConfig, "password", webPwd);
            root.AppendChild(nodeConfig);
            doc.AppendChild(root);

            try
            {
                // SaveSettings has no return value, so a failed write is visible only in the log.
                doc.Save(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TV4Home\\TVServerPlugin\\config.xml");
            }
            catch (Exception ex)
            {
                TvLibrary.Log.Log.Error("TV4Home: Error in saving Settings" + ex.StackTrace);
            }
        }

        #endregion
    }
}
