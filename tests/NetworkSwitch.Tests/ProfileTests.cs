/*
 * Exercises profile editing in the settings window. Selecting a profile fills the fields, and the
 * IP and proxy radio buttons write to Form.CurrentNetworkAdapter and switch which controls are
 * enabled. New, Save and Delete change the list stored through Program.CurrentNetworkSettingList.
 * Further tests cover an empty stored list, Cancel closing every window, and when the status timer
 * resets its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NetworkSwitch.Tests
{
    public class ProfileTests : WindowTest
    {
        [Fact]
        public void SelectingAProfileShowsItsFields()
        {
            // On a fresh folder this read gives the four defaults; the edit is stored before Open
            // so that the window loads it.
            List<NetworkAdapterSetting> profiles = Program.CurrentNetworkSettingList;
            profiles[1].IsAutoIP = false;
            profiles[1].IPAddress = "192.0.2.20";
            profiles[1].IsUserProxy = true;
            profiles[1].ProxyServerAddress = "127.0.0.1:8080";
            Program.CurrentNetworkSettingList = profiles;
            this.Open();

            this.Find<ListBox>("lbSettings").SelectedIndex = 1;

            Assert.Equal("配置2", this.Find<TextBox>("tbName").Text);
            Assert.True(this.Find<RadioButton>("rbAutoIPfalse").Checked);
            Assert.Equal("192.0.2.20", this.Find<TextBox>("txtIPAddress").Text);
            Assert.True(this.Find<RadioButton>("rbIEUseProxytrue").Checked);
            Assert.Equal("127.0.0.1:8080", this.Find<TextBox>("txtIEProxy").Text);
        }

        [Fact]
        public void AManualIPForcesManualDnsAndTheFlagsEnableTheTextBoxes()
        {
            this.Open();
            RadioButton autoDns = this.Find<RadioButton>("rbIsAutoDNStrue");

            // A fixed IP needs fixed DNS, so automatic DNS is forced off and its radio button
            // disabled.
            this.Find<RadioButton>("rbAutoIPfalse").PerformClick();

            Assert.False(this.Form.CurrentNetworkAdapter.IsAutoIP);
            Assert.False(this.Form.CurrentNetworkAdapter.IsAutoDNS);
            Assert.False(autoDns.Enabled);
            Assert.True(this.Find<RadioButton>("rbIsAutoDNSfalse").Checked);
            Assert.True(this.Find<TextBox>("txtIPAddress").Enabled);
            Assert.True(this.Find<TextBox>("txtDNSServerAddress").Enabled);

            // Going back to automatic IP enables the automatic DNS choice again and disables the
            // IP box.
            this.Find<RadioButton>("rbAutoIPtrue").PerformClick();
            this.Find<RadioButton>("rbIEUseProxytrue").PerformClick();

            Assert.True(autoDns.Enabled);
            Assert.False(this.Find<TextBox>("txtIPAddress").Enabled);
            Assert.True(this.Form.CurrentNetworkAdapter.IsUserProxy);
            Assert.True(this.Find<TextBox>("txtIEProxy").Enabled);
        }

        [Fact]
        public void NewAddsTheNextProfileOnTheFirstAdapterSavesAndSelectsIt()
        {
            this.Open();

            this.Click("btNew");

            // With four defaults, the new profile lands at index 4 and is numbered one past them.
            Assert.Equal(4, this.Find<ListBox>("lbSettings").SelectedIndex);
            Assert.Equal("配置5", this.Find<TextBox>("tbName").Text);
            NetworkAdapterSetting saved = Program.CurrentNetworkSettingList.Last();
            Assert.Equal("配置5", saved.Name);
            // A new profile takes the first adapter in the combo.
            Assert.Equal("1,Stand-in Ethernet Adapter", saved.NetworkAdapterName);
        }

        [Fact]
        public void SaveStoresTheEditedProfileAndItsAdapterAndKeepsTheSelection()
        {
            this.Open();
            this.Find<ListBox>("lbSettings").SelectedIndex = 1;
            this.Find<RadioButton>("rbAutoIPfalse").PerformClick();
            // tbName commits when txtIPAddress takes the focus, and txtIPAddress commits when
            // btSave does.
            this.Type("tbName", "办公室");
            this.Type("txtIPAddress", "192.0.2.20");
            this.Find<ComboBox>("cmbNetworkAdapter").SelectedIndex = 1;

            this.Click("btSave");

            Assert.Equal(1, this.Find<ListBox>("lbSettings").SelectedIndex);
            List<NetworkAdapterSetting> saved = Program.CurrentNetworkSettingList;
            Assert.Equal(new[] { "配置1", "办公室", "配置3", "配置4" }, saved.Select(s => s.Name));
            Assert.Equal("192.0.2.20", saved[1].IPAddress);
            Assert.Equal("2,Stand-in Wireless Adapter", saved[1].NetworkAdapterName);
            Assert.Null(saved[0].IPAddress);

            // A new window reads the list again, so the edit must have been stored.
            this.Form.Dispose();
            this.Open();
            this.Find<ListBox>("lbSettings").SelectedIndex = 1;
            Assert.Equal("办公室", this.Find<TextBox>("tbName").Text);
            Assert.Equal("192.0.2.20", this.Find<TextBox>("txtIPAddress").Text);
            Assert.Equal("2,Stand-in Wireless Adapter", this.Find<ComboBox>("cmbNetworkAdapter").SelectedItem);
        }

        [Fact]
        public void DeleteAsksAndYesRemovesTheProfileWhileNoKeepsIt()
        {
            this.Open();
            ListBox list = this.Find<ListBox>("lbSettings");
            list.SelectedIndex = 3;

            // Reply answers the confirmation box; No must leave all four profiles.
            this.Reply = DialogResult.No;
            this.Click("btDelete");
            Assert.Equal(4, list.Items.Count);

            this.Reply = DialogResult.Yes;
            this.Click("btDelete");
            // One box per click, the two confirmations, and no further message after deleting.
            Assert.Equal(2, this.Boxes.Count);
            // The selection moves to the profile that is now last.
            Assert.Equal(2, list.SelectedIndex);
            Assert.Equal(new[] { "配置1", "配置2", "配置3" }, Program.CurrentNetworkSettingList.Select(s => s.Name));
        }

        [Fact]
        public void AnEmptySavedListStartsWithOneNewProfile()
        {
            Program.CurrentNetworkSettingList = new List<NetworkAdapterSetting>();

            this.Open();

            Assert.Equal("配置1", this.Find<TextBox>("tbName").Text);
            Assert.Equal(0, this.Find<ListBox>("lbSettings").SelectedIndex);
            // Opening stored the new profile back as the only one.
            Assert.Single(Program.CurrentNetworkSettingList);
        }

        [Fact]
        public void CancelExitsTheProgram()
        {
            this.Open();
            // A second open window shows that Cancel ends the whole application, not only this
            // form.
            Form other = new Form();
            other.Show();

            this.Click("btCancel");

            Assert.True(this.Form.IsDisposed);
            Assert.True(other.IsDisposed);
        }

        [Fact]
        public void TheStatusMessageReturnsToReadyAfterAHundredUnchangedTicks()
        {
            this.Open();
            // The handler is private, so the test calls it directly instead of waiting for the
            // timer.
            MethodInfo tick = typeof(NetworkSettingForm).GetMethod("timer1_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<int> ticks = count =>
            {
                for (int i = 0; i < count; i++)
                    tick.Invoke(this.Form, new object[] { null, EventArgs.Empty });
            };
            ToolStripItem message = this.Status("Msg");

            // Worked count: after 60 ticks on "first", 30 + 70 = 100 ticks on "second" still leave
            // it, so the change restarted the count; the 101st unchanged tick brings back the
            // ready text.
            message.Text = "first";
            ticks(60);
            message.Text = "second";
            ticks(30);
            // The Ad item changes with the ticks as well: after 90 ticks in all it holds the
            // contact text, and after 160 the time text.
            Assert.Contains("support@ipswitch.example", this.Status("Ad").Text);
            ticks(70);
            Assert.Equal("second", message.Text);
            Assert.Contains("现在时间", this.Status("Ad").Text);
            ticks(1);
            Assert.Equal("提示信息：准备就绪！", message.Text);
        }
    }
}
