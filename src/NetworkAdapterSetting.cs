/*
 * Describes one saved network profile: the adapter it targets, automatic or fixed IP, mask and
 * gateway, automatic or listed DNS servers, and whether a proxy is used and at which address.
 * DataContract marks the stored properties.
 */
using System.Runtime.Serialization;

namespace NetworkSwitch
{
    /// <summary>
    /// 网卡配置方案
    /// </summary>
    [DataContract]
    public class NetworkAdapterSetting
    {
        public NetworkAdapterSetting(string name)
        {
            // New profiles start fully automatic with no proxy. DataContractSerializer skips
            // constructors, so these defaults don't apply to profiles that are read back.
            this.Name = name;
            this.IsAutoIP = true;
            this.IsAutoDNS = true;
            this.IsUserProxy = false;
            this.DNSAddress = "";
        }

        /// <summary>
        /// 配置名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 网卡名称，形如"1,网卡名"
        /// </summary>
        [DataMember]
        public string NetworkAdapterName { get; set; }

        [DataMember]
        public bool IsAutoIP { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string SubnetMask { get; set; }

        [DataMember]
        public string DefaultIPGateway { get; set; }

        [DataMember]
        public bool IsAutoDNS { get; set; }

        /// <summary>
        /// DNS服务器，多个用分号分隔
        /// </summary>
        [DataMember]
        public string DNSAddress { get; set; }

        [DataMember]
        public bool IsUserProxy { get; set; }

        [DataMember]
        public string ProxyServerAddress { get; set; }

        /// <summary>
        /// These are not DataMembers, so they are never stored; each one is the negation of its
        /// flag.
        /// </summary>
        public bool IsNotAutoIP
        {
            get { return !this.IsAutoIP; }
        }

        public bool IsNotAutoDNS
        {
            get { return !this.IsAutoDNS; }
        }
    }
}
