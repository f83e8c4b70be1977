/*
 * Drives the settings window against the adapters file, which is copied fresh for each test. It
 * checks how profiles load into the window, what applying a profile writes to the adapter and the
 * proxy, and how the adapter's current settings are read back into the fields. Profiles are stored
 * through Program.CurrentNetworkSettingList before Open. Results are read with NetworkHelper, the
 * Boxes kept by WindowTest and the status strip.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NetworkSwitch.Tests
{
    public class AdapterTests : WindowTest
    {
        private const string Ethernet = "1,Stand-in Ethernet Adapter";
        private const string Wireless = "2,Stand-in Wireless Adapter";

        /// <summary>
        /// A fully manual profile. Its DNS text mixes a full-width comma, a semicolon and a
        /// trailing space to test how apply splits the list.
        /// </summary>
        private static NetworkAdapterSetting Manual(string adapter)
        {
            return new NetworkAdapterSetting("办公室")
            {
                NetworkAdapterName = adapter,
                IsAutoIP = false,
                IPAddress = "192.0.2.77",
                SubnetMask = "255.255.255.128",
                DefaultIPGateway = "192.0.2.126",
                IsAutoDNS = false,
                DNSAddress = "192.0.2.53，198.51.100.53; ",
                IsUserProxy = true,
                ProxyServerAddress = "127.0.0.1:8080",
            };
        }

        [Fact]
        public void StartLoadsTheProfilesAndListsTheIPEnabledAdapters()
        {
            Program.CurrentNetworkSettingList = new List<NetworkAdapterSetting> { Manual(Wireless), new NetworkAdapterSetting("家") };

            this.Open();

            ListBox list = this.Find<ListBox>("lbSettings");
            // Profiles appear in their saved order, and the first is selected and shown on open.
            Assert.Equal(new[] { "办公室", "家" }, list.Items.Cast<NetworkAdapterSetting>().Select(s => s.Name));
            Assert.Equal(new[] { Ethernet, Wireless }, this.Find<ComboBox>("cmbNetworkAdapter").Items.Cast<string>());
            Assert.Equal(0, list.SelectedIndex);
            Assert.Equal("办公室", this.Find<TextBox>("tbName").Text);
            // Showing the selected profile also selects its adapter in the combo.
            Assert.Equal(Wireless, this.Find<ComboBox>("cmbNetworkAdapter").SelectedItem);
        }

        [Fact]
        public void ApplyingAManualProfileSetsTheAdapterAndTheProxy()
        {
            Program.CurrentNetworkSettingList = new List<NetworkAdapterSetting> { Manual(Wireless) };
            this.Open();

            this.Click("btnApplySetting");

            // No message box means apply ran without an error.
            Assert.Empty(this.Boxes);
            Assert.Equal("提示信息：应用配置成功！", this.Status("Msg").Text);
            NetworkAdapterSetting now = NetworkHelper.GetIPInformation(Wireless);
            Assert.False(now.IsAutoIP);
            Assert.Equal("192.0.2.77", now.IPAddress);
            Assert.Equal("255.255.255.128", now.SubnetMask);
            Assert.Equal("192.0.2.126", now.DefaultIPGateway);
            Assert.False(now.IsAutoDNS);
            // The full-width comma and the semicolon both split the list, and the trailing empty
            // entry and the spaces are dropped.
            Assert.Equal("192.0.2.53;198.51.100.53", now.DNSAddress);
            Assert.True(now.IsUserProxy);
            Assert.Equal("127.0.0.1:8080", now.ProxyServerAddress);
            // Only the profile's adapter changes; Ethernet keeps its shipped address.
            Assert.Equal("192.0.2.10", NetworkHelper.GetIPInformation(Ethernet).IPAddress);
        }

        [Fact]
        public void ApplyingAnAutomaticProfileTurnsOnDhcpAndTurnsOffTheProxy()
        {
            // The proxy is turned on first, so the assertions show apply turning it off.
            NetworkHelper.SetIEProxy(true, "127.0.0.1:3128");
            Program.CurrentNetworkSettingList = new List<NetworkAdapterSetting>
            {
                new NetworkAdapterSetting("家") { NetworkAdapterName = Ethernet, ProxyServerAddress = "127.0.0.1:3128" },
            };
            this.Open();

            this.Click("btnApplySetting");

            NetworkAdapterSetting now = NetworkHelper.GetIPInformation(Ethernet);
            Assert.True(now.IsAutoIP);
            Assert.True(now.IsAutoDNS);
            // With automatic DNS the adapter keeps no servers of its own, which reads back as an
            // empty string.
            Assert.Equal("", now.DNSAddress);
            Assert.False(now.IsUserProxy);
            Assert.Equal("", NetworkHelper.GetIEProxy());
        }

        [Fact]
        public void ApplyingWithNoAdapterChosenTellsTheErrorAndChangesNothing()
        {
            this.Open();
            // Nothing sets the profile list, so the window opens on the defaults written on first
            // run.
            string adapters = File.ReadAllText(AdaptersFile);

            this.Click("btnApplySetting");

            Assert.Equal(new[] { "聚能网络IP切换器" }, this.Boxes);
            Assert.Equal("提示信息：准备就绪！", this.Status("Msg").Text);
            // Every adapter change saves this file again, so identical text shows that none ran.
            Assert.Equal(adapters, File.ReadAllText(AdaptersFile));
        }

        [Fact]
        public void ReadingTheCurrentSettingsShowsTheAdapterAndTheProxy()
        {
            NetworkHelper.SetIEProxy(true, "127.0.0.1:3128");
            this.Open();
            // The combo's adapter, not the selected profile, decides what bt_GetConfigure reads.
            this.Find<ComboBox>("cmbNetworkAdapter").SelectedItem = Ethernet;

            this.Click("bt_GetConfigure");

            Assert.Equal("当前网卡配置信息", this.Find<TextBox>("tbName").Text);
            Assert.True(this.Find<RadioButton>("rbAutoIPfalse").Checked);
            Assert.Equal("192.0.2.10", this.Find<TextBox>("txtIPAddress").Text);
            Assert.Equal("255.255.255.0", this.Find<TextBox>("txtSubnetMask").Text);
            Assert.Equal("192.0.2.1", this.Find<TextBox>("txtDefaultIPGateway").Text);
            Assert.Equal("192.0.2.53", this.Find<TextBox>("txtDNSServerAddress").Text);
            Assert.True(this.Find<RadioButton>("rbIEUseProxytrue").Checked);
            Assert.Equal("127.0.0.1:3128", this.Find<TextBox>("txtIEProxy").Text);
            Assert.Equal(Ethernet, this.Find<ComboBox>("cmbNetworkAdapter").SelectedItem);
        }
    }
}
