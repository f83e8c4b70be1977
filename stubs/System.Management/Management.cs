// Stand-in for the framework's System.Management, that is, for WMI and the machine's network
// adapters, where Windows is not. It holds only the members NetworkHelper calls. The instances of
// a WMI class are read from "<class name>.xml" beside the program, and each method call writes its
// change back there, so a later read and a restart see it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get
            {
                object value;
                // An unknown property gives null here, unlike System.Management, whose indexer
                // throws a ManagementException.
                this.Properties.TryGetValue(propertyName, out value);
                return value;
            }
            set { this.Properties[propertyName] = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly XElement instance;
        private readonly string file;

        internal ManagementObject(XElement instance, string file)
        {
            this.instance = instance;
            this.file = file;
            foreach (XElement property in instance.Elements())
            {
                bool flag;
                if (property.HasElements)
                    this[property.Name.LocalName] = property.Elements().Select(item => item.Value).ToArray();
                else if (bool.TryParse(property.Value, out flag))
                    this[property.Name.LocalName] = flag;
                else
                    this[property.Name.LocalName] = property.Value;
            }
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            // Returns an empty object that takes any property name, unlike System.Management,
            // which returns the method's declared in-parameters.
            return new ManagementBaseObject();
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            switch (methodName)
            {
                case "EnableDHCP":
                    this["DHCPEnabled"] = true;
                    break;
                case "EnableStatic":
                    this["IPAddress"] = inParameters["IPAddress"];
                    this["IPSubnet"] = inParameters["SubnetMask"];
                    this["DHCPEnabled"] = false;
                    break;
                case "SetGateways":
                    this["DefaultIPGateway"] = inParameters["DefaultIPGateway"];
                    break;
                case "SetDynamicDNSRegistration":
                    this["FullDNSRegistrationEnabled"] = inParameters["FullDNSRegistrationEnabled"];
                    this["DomainDNSRegistrationEnabled"] = inParameters["DomainDNSRegistrationEnabled"];
                    break;
                case "SetDNSServerSearchOrder":
                    // An empty list leaves the DNS servers to DHCP: the adapter keeps none of its own.
                    // As on Windows, the list is also kept in the interface's NameServer value.
                    string[] servers = (string[])inParameters["DNSServerSearchOrder"];
                    this["DNSServerSearchOrder"] = (servers.Length == 0) ? null : servers;
                    using (RegistryKey tcpip = Registry.LocalMachine.CreateSubKey(
                        "SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces\\" + this["SettingID"]))
                        tcpip.SetValue("NameServer", string.Join(",", servers));
                    break;
                default:
                    throw new NotSupportedException(methodName);
            }

            this.instance.RemoveNodes();
            foreach (KeyValuePair<string, object> property in this.Properties.Where(p => p.Value != null))
            {
                string[] items = property.Value as string[];
                this.instance.Add(new XElement(property.Key,
                    (items != null) ? items.Select(item => new XElement("Item", item)) : property.Value));
            }
            this.instance.Document.Save(this.file);

            ManagementBaseObject result = new ManagementBaseObject();
            // Every supported method reports 0 here, while the real WMI methods can also return
            // failure codes.
            result["ReturnValue"] = 0u;
            return result;
        }
    }

    public class ManagementClass
    {
        private readonly string file;

        public ManagementClass(string path)
        {
            this.file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path + ".xml");
        }

        public ManagementObjectCollection GetInstances()
        {
            XDocument document = XDocument.Load(this.file);
            return new ManagementObjectCollection(document.Root.Elements()
                .Select(instance => new ManagementObject(instance, this.file)).ToList());
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return this.instances.GetEnumerator();
        }
    }

    public class InvokeMethodOptions
    {
    }
}
