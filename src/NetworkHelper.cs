/*
 * Reads and changes Windows network settings for IP-enabled adapters through WMI's
 * Win32_NetworkAdapterConfiguration class, reads and writes the current user's Internet Settings
 * proxy values, and saves or loads objects as DataContract files. Adapters are addressed by a
 * label of the form "index,name", which GetAllNetworkAdapter builds and GetNetworkAdapterByCaption
 * rebuilds in the same way to find the WMI object again. ApplyNetworkSetting drives the setters in
 * a fixed order: IP address first, then DNS, then proxy. GetIPInformation reads the same sources
 * back into a NetworkAdapterSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Runtime.Serialization;

namespace NetworkSwitch
{
    public static class NetworkHelper
    {
        /// <summary>
        /// 刷新IE配置
        /// </summary>
        /// <param name="hInternet"></param>
        /// <param name="dmOption"></param>
        /// <param name="lpBuffer"></param>
        /// <param name="dwBufferLength"></param>
        /// <returns></returns>
        [DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "InternetSetOption",
        CallingConvention = CallingConvention.StdCall)]
        public static extern bool InternetSetOption(int hInternet, int dmOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// 获取所有启用的网卡
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllNetworkAdapter()
        {
            List<string> caption = new List<string>();

            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            // index counts only IP-enabled adapters, so each label starts with the adapter's
            // 1-based position among them.
            int index = 0;
            foreach (ManagementObject mo in moc)
            {
                if ((bool)mo["IPEnabled"] == true)
                {
                    index++;
                    string temp = "";
                    string cap = mo["Caption"].ToString();
                    if (cap.Contains("[") && cap.Contains("]"))
                    {
                        // Keeps the text after the first "] ", e.g. caption "[00000007] Ethernet
                        // Adapter" as the first enabled adapter gives "1,Ethernet Adapter".
                        temp = index.ToString() + "," + cap.Substring(cap.IndexOf("] ") + 2);
                    }
                    // An adapter whose caption has no brackets still uses up an index and adds an
                    // empty string, so later labels keep their numbers.
                    caption.Add(temp);
                }
            }

            return caption;
        }

        /// <summary>
        /// 获取指定的网卡对象
        /// </summary>
        /// <returns></returns>
        public static ManagementObject GetNetworkAdapterByCaption(string caption)
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            // Labels are rebuilt with the same counting and format as in GetAllNetworkAdapter, so
            // a label finds its adapter only while WMI returns the enabled adapters in the same
            // order as when the list was built.
            int index = 0;
            foreach (ManagementObject mo in moc)
            {
                if ((bool)mo["IPEnabled"] == true)
                {
                    index++;
                    string temp = "";

                    string cap = mo["Caption"].ToString();
                    if (cap.Contains("[") && cap.Contains("]"))
                    {
                        temp = index.ToString() + "," + cap.Substring(cap.IndexOf("] ") + 2);
                    }

                    // An empty caption would match the first adapter whose caption has no
                    // brackets; ApplyNetworkSetting returns before calling this with an empty
                    // name.
                    if (temp.Equals(caption)) return mo;
                }
            }

            // Reached when no label matches; every method that looks up an adapter passes this
            // exception on to its caller.
            throw (new Exception("没有指定适当的网络适配器名称。"));
        }

        /// <summary>
        /// 设置网络适配器自动索取DNS服务器
        /// </summary>
        /// <param name="networkAdapterCaption"></param>
        public static void SetAutoGetDsnServer(string networkAdapterCaption)
        {
            ManagementObject networkAdapter = GetNetworkAdapterByCaption(networkAdapterCaption);

            // Both registration flags are set to false here, while SetDsnServer sets the full
            // registration flag to true.
            ManagementBaseObject newDNS = networkAdapter.GetMethodParameters("SetDynamicDNSRegistration");
            newDNS["FullDNSRegistrationEnabled"] = false;
            newDNS["DomainDNSRegistrationEnabled"] = false;
            networkAdapter.InvokeMethod("SetDynamicDNSRegistration", newDNS, null);
        }

        /// <summary>
        /// 获取网卡IP信息
        /// </summary>
        /// <param name="networkAdapterCaption"></param>
        public static NetworkAdapterSetting GetIPInformation(string networkAdapterCaption)
        {
            NetworkAdapterSetting setting = new NetworkAdapterSetting("当前网卡配置信息");

            ManagementObject networkAdapter = GetNetworkAdapterByCaption(networkAdapterCaption);
            // Only the first address is kept, and the cast array is indexed without a null check.
            setting.IPAddress = ((string[])networkAdapter["IPAddress"])[0];
            setting.IsAutoIP = (bool)networkAdapter["DHCPEnabled"];
            // DNS servers set by hand are kept in the interface's NameServer value, which is empty
            // when they come from DHCP.
            using (RegistryKey tcpip = Registry.LocalMachine.OpenSubKey(
                "SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\" + networkAdapter["SettingID"]))
                setting.IsAutoDNS = (tcpip == null) || string.IsNullOrEmpty((string)tcpip.GetValue("NameServer", ""));
            setting.ProxyServerAddress = GetIEProxy();
            // Proxy use is derived from the address, since GetIEProxy returns an empty string
            // whenever ProxyEnable is not 1.
            setting.IsUserProxy = (setting.ProxyServerAddress == "") ? false : true;
            string[] dns = (string[])networkAdapter["DNSServerSearchOrder"];
            if (dns != null)
            {
                foreach (string str in dns)
                {
                    // Servers are joined with ';', e.g. {"a","b"} gives "a;b;" before the trailing
                    // separator is trimmed below.
                    setting.DNSAddress = setting.DNSAddress + str + ";";
                }
                setting.DNSAddress = setting.DNSAddress.Trim(';');
            }
            else
                setting.DNSAddress = "";
            // Only the first subnet mask is kept, matching the single IP address read above.
            setting.SubnetMask = ((string[])networkAdapter["IPSubnet"])[0];
            string[] gateways = (string[])networkAdapter["DefaultIPGateway"];
            // With no gateway the field is empty; otherwise only the first gateway is kept.
            setting.DefaultIPGateway = (gateways == null) ? "" : gateways[0];

            return setting;
        }

        /// <summary>
        /// 设置网络适配器自动索取IP地址
        /// </summary>
        /// <param name="networkAdapterCaption"></param>
        public static void SetAutoGetIPAdress(string networkAdapterCaption)
        {
            ManagementObject networkAdapter = GetNetworkAdapterByCaption(networkAdapterCaption);
            networkAdapter.InvokeMethod("EnableDHCP", null, null);
        }

        /// <summary>
        /// 设置指定的网络地址
        /// </summary>
        /// <param name="networkAdapterCaption"></param>
        /// <param name="ipAddress"></param>
        /// <param name="subnetMask"></param>
        /// <param name="defaultIPGateway"></param>
        public static void SetIPAdress(string networkAdapterCaption, string ipAddress, string subnetMask, string defaultIPGateway)
        {
            ManagementObject networkAdapter = GetNetworkAdapterByCaption(networkAdapterCaption);

            //设置IP地址和子网掩码
            ManagementBaseObject newIP = networkAdapter.GetMethodParameters("EnableStatic");
            // The WMI method takes arrays, so the single address and mask are wrapped in
            // one-element arrays.
            newIP["IPAddress"] = new string[] { ipAddress };
            newIP["SubnetMask"] = new string[] { subnetMask };
            networkAdapter.InvokeMethod("EnableStatic", newIP, null);

            //设置网关
            newIP = networkAdapter.GetMethodParameters("SetGateways");
            // Gateways are set in a second call with a fresh parameter object fetched for that
            // method, after the static address is in place.
            newIP["DefaultIPGateway"] = new string[] { defaultIPGateway };
            networkAdapter.InvokeMethod("SetGateways", newIP, null);
        }

        /// <summary>
        /// 设置DNS服务器
        /// </summary>
        /// <param name="networkAdapterCaption"></param>
        /// <param name="dsnServers"></param>
        public static void SetDsnServer(string networkAdapterCaption, string[] dsnServers)
        {
            ManagementObject networkAdapter = GetNetworkAdapterByCaption(networkAdapterCaption);
            // Registration is set first, then the server list in a separate call with its own
            // parameter object.
            ManagementBaseObject newDNS = networkAdapter.GetMethodParameters("SetDynamicDNSRegistration");
            newDNS["FullDNSRegistrationEnabled"] = true;
            newDNS["DomainDNSRegistrationEnabled"] = false;
            networkAdapter.InvokeMethod("SetDynamicDNSRegistration", newDNS, null);
            newDNS = networkAdapter.GetMethodParameters("SetDNSServerSearchOrder");
            // ApplyNetworkSetting passes an empty array when the setting asks for automatic DNS.
            newDNS["DNSServerSearchOrder"] = dsnServers;
            networkAdapter.InvokeMethod("SetDNSServerSearchOrder", newDNS, null);
        }

        /// <summary>
        /// 设置IE代理服务器
        /// </summary>
        /// <param name="isProxyEnable"></param>
        /// <param name="proxyServer"></param>
        public static void SetIEProxy(bool isProxyEnable, string proxyServer)
        {
            RegistryKey currKey = Registry.CurrentUser;
            string subKeyName = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";
            using (RegistryKey subKey = currKey.OpenSubKey(subKeyName, true))
            {
                // ProxyServer is written only when enabling, so disabling leaves the previous
                // server value stored.
                subKey.SetValue("ProxyEnable", isProxyEnable ? 1 : 0);
                if (isProxyEnable)
                    subKey.SetValue("ProxyServer", proxyServer);
            }

            // These calls come after the registry writes, with no handle and no buffer, so the
            // refresh they trigger sees the new values.
            InternetSetOption(0, 39, System.IntPtr.Zero, 0);
            InternetSetOption(0, 37, System.IntPtr.Zero, 0);
        }

        /// <summary>
        /// 获取IE代理服务器
        /// </summary>
        public static string GetIEProxy()
        {
            RegistryKey currKey = Registry.CurrentUser;
            string subKeyName = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";
            using (RegistryKey subKey = currKey.OpenSubKey(subKeyName, true))
            {
                // Only a value of exactly 1 counts as enabled; a missing value defaults to 0.
                int proxyState = System.Convert.ToInt32(subKey.GetValue("ProxyEnable", 0));
                if (proxyState == 1)
                    return subKey.GetValue("ProxyServer", "").ToString();
                return "";
            }
        }

        /// <summary>
        /// 应用网卡配置
        /// </summary>
        /// <param name="networkAdapterSetting"></param>
        public static void ApplyNetworkSetting(NetworkAdapterSetting networkAdapterSetting)
        {
            string networkAdapterName = networkAdapterSetting.NetworkAdapterName;
            // A setting with no adapter name changes nothing, including the proxy.
            if (string.IsNullOrEmpty(networkAdapterName))
                return;

            if (networkAdapterSetting.IsAutoIP)
            {
                // Automatic mode ignores the stored address, mask and gateway.
                NetworkHelper.SetAutoGetIPAdress(networkAdapterName);
            }
            else
            {
                NetworkHelper.SetIPAdress(networkAdapterName, networkAdapterSetting.IPAddress,
                    networkAdapterSetting.SubnetMask, networkAdapterSetting.DefaultIPGateway);
            }

            if (networkAdapterSetting.IsAutoDNS)
                SetDsnServer(networkAdapterName, new string[] { });
            else
            {
                // Accepts several separators, including full-width ones, and drops empty pieces,
                // e.g. "a;b, c" gives {"a","b","c"}.
                string[] dns = networkAdapterSetting.DNSAddress.Split(new char[] { ';', '；', ',', ' ', '|', '，' },
                    StringSplitOptions.RemoveEmptyEntries);
                SetDsnServer(networkAdapterName, dns);
            }

            // A null address is turned into an empty string before being passed on.
            if (string.IsNullOrEmpty(networkAdapterSetting.ProxyServerAddress))
                networkAdapterSetting.ProxyServerAddress = "";
            SetIEProxy(networkAdapterSetting.IsUserProxy, networkAdapterSetting.ProxyServerAddress);
        }

        public static T BinaryDeserializeObject<T>(string saveKey, string appRoot, T defaultValue)
        {
            var key_path = saveKey.Split('.');
            // Dots in the key become folders, e.g. key "a.b" maps to appRoot\a\b.con and
            // "Configure" to appRoot\Configure.con.
            string configPath = Path.Combine(appRoot, string.Join("\\", key_path) + ".con");
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            T result;

            try
            {
                using (FileStream fs = new FileStream(configPath, FileMode.Open))
                    result = (T)serializer.ReadObject(fs);
            }
            catch
            {
                // The folder is created only when neither the file nor its folder exists.
                if (!File.Exists(configPath) && !Directory.Exists(Path.GetDirectoryName(configPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(configPath));
                }
                // The default is written to disk and then read back, so the caller gets a
                // deserialized copy rather than defaultValue itself.
                BinarySerializeObject<T>(saveKey, appRoot, defaultValue);
                using (FileStream fs = new FileStream(configPath, FileMode.Open))
                {
                    result = (T)serializer.ReadObject(fs);
                }
            }
            return result;
        }

        public static void BinarySerializeObject<T>(string saveKey, string appRoot, T t)
        {
            var key_path = saveKey.Split('.');
            string configPath = Path.Combine(appRoot, string.Join("\\", key_path) + ".con");
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            // FileMode.Create truncates any existing file, so each save fully replaces the
            // previous contents.
            using (FileStream fs = new FileStream(configPath, FileMode.Create))
            {
                serializer.WriteObject(fs, t);
                fs.Close();
            }
        }
    }
}
