/*
 * Starts the WinForms application and keeps the list of saved adapter settings in a file under the
 * startup folder. Main sets appRoot before showing NetworkSettingForm, and the list property
 * depends on that path. Each read of CurrentNetworkSettingList loads the file again, falling back
 * to default entries when it cannot be read, and each assignment rewrites it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

namespace NetworkSwitch
{
    static class Program
    {
        private static string appRoot = "";

        /// <summary>
        /// 配置数据的快键标识
        /// </summary>
        private const string configFileKey = "Configure";

        public static List<NetworkAdapterSetting> CurrentNetworkSettingList
        {
            get
            {
                // Returns a newly loaded list on every access, so edits to it are saved only when
                // a list is assigned back through the setter.
                return NetworkHelper.BinaryDeserializeObject<List<NetworkAdapterSetting>>(configFileKey,
                    appRoot, GetDefaultNetworkAdapterSettings());
            }
            set
            {
                NetworkHelper.BinarySerializeObject<List<NetworkAdapterSetting>>(configFileKey, appRoot, value);
            }
        }

        public static List<NetworkAdapterSetting> GetDefaultNetworkAdapterSettings()
        {
            List<NetworkAdapterSetting> result = new List<NetworkAdapterSetting>();
            // Four empty entries named 配置1 to 配置4 serve as the default list.
            for (int i = 0; i < 4; i++)
            {
                NetworkAdapterSetting ns = new NetworkAdapterSetting("配置" + (i + 1).ToString());
                result.Add(ns);
            }

            return result;
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before anything reads or writes the settings list, since the file path is
            // built from appRoot.
            appRoot = Application.StartupPath;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new NetworkSettingForm());
        }
    }
}
