/*
 * Checks that reading Program.CurrentNetworkSettingList in a fresh folder creates Configure.con
 * with four automatic, proxy-free profiles. It then checks that a list set back with one profile
 * changed and one removed reads back with every field intact.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace NetworkSwitch.Tests
{
    public class ProfileStoreTests : WindowTest
    {
        [Fact]
        public void FirstRunWritesTheDefaultsAndAChangedListReadsBack()
        {
            // The test's folder is new, so this read is a first run.
            List<NetworkAdapterSetting> defaults = Program.CurrentNetworkSettingList;

            Assert.Equal(new[] { "配置1", "配置2", "配置3", "配置4" }, defaults.Select(s => s.Name));
            Assert.All(defaults, s => Assert.True(s.IsAutoIP && s.IsAutoDNS && !s.IsUserProxy));
            Assert.True(File.Exists(Path.Combine(this.Folder, "Configure.con")));

            NetworkAdapterSetting changed = defaults[1];
            changed.Name = "办公室";
            changed.NetworkAdapterName = "2,Stand-in Wireless Adapter";
            changed.IsAutoIP = false;
            changed.IPAddress = "192.0.2.20";
            changed.SubnetMask = "255.255.255.0";
            changed.DefaultIPGateway = "192.0.2.1";
            changed.IsAutoDNS = false;
            changed.DNSAddress = "192.0.2.53;198.51.100.53";
            changed.IsUserProxy = true;
            changed.ProxyServerAddress = "127.0.0.1:8080";
            // Dropping the last profile shows that a shorter list replaces the stored one.
            defaults.RemoveAt(3);
            Program.CurrentNetworkSettingList = defaults;

            List<NetworkAdapterSetting> read = Program.CurrentNetworkSettingList;
            Assert.Equal(new[] { "配置1", "办公室", "配置3" }, read.Select(s => s.Name));
            // Every DataMember of the changed profile is checked after the round trip.
            NetworkAdapterSetting back = read[1];
            Assert.Equal("2,Stand-in Wireless Adapter", back.NetworkAdapterName);
            Assert.False(back.IsAutoIP);
            Assert.Equal("192.0.2.20", back.IPAddress);
            Assert.Equal("255.255.255.0", back.SubnetMask);
            Assert.Equal("192.0.2.1", back.DefaultIPGateway);
            Assert.False(back.IsAutoDNS);
            Assert.Equal("192.0.2.53;198.51.100.53", back.DNSAddress);
            Assert.True(back.IsUserProxy);
            Assert.Equal("127.0.0.1:8080", back.ProxyServerAddress);
        }
    }
}
