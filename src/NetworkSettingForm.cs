/*
 * A Windows Forms editor for a list of saved network profiles, each holding an adapter, IP, DNS
 * and IE proxy settings. The list comes from Program.CurrentNetworkSettingList, is shown
 * owner-drawn in lbSettings, and its index order matches the ListBox rows. Selecting a row makes
 * that profile CurrentNetworkAdapter, and DataBind points the editor controls at it. The radio
 * handlers write flags straight into that object and then call DataBind again. Save, New and
 * Delete write the list back through SaveAndReload, and Apply hands the current profile to
 * NetworkHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetworkSwitch
{
    /// <summary>
    /// The pieces shared by every handler are the current profile, the list and the status-bar
    /// text.
    /// </summary>
    public class NetworkSettingForm : Form
    {
        private IContainer components;
        private GroupBox gbIEProxyServerSetting;
        private RadioButton rbIEUseProxytrue;
        private RadioButton rbIEUseProxyfalse;
        private TextBox txtIEProxy;
        private GroupBox gbDSNSetting;
        private RadioButton rbIsAutoDNSfalse;
        private RadioButton rbIsAutoDNStrue;
        private TextBox txtDNSServerAddress;
        private GroupBox gbIPSeting;
        private Label lblDefaultIPGateway;
        private TextBox txtDefaultIPGateway;
        private Label lblSubnetMask;
        private TextBox txtSubnetMask;
        private Label lblIPAddress;
        private RadioButton rbAutoIPfalse;
        private RadioButton rbAutoIPtrue;
        private TextBox txtIPAddress;
        private Label lblSelectNetworjAdapter;
        private ComboBox cmbNetworkAdapter;
        private Label lblName;
        private Button btnApplySetting;
        private Button btNew;
        private Button btCancel;
        private Button btSave;
        private Button btDelete;
        private ListBox lbSettings;
        private TextBox tbName;
        private GroupBox groupBox1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel Msg;
        private Timer timer1;
        private GroupBox groupBox2;
        private ImageList imageList1;
        private ToolStripStatusLabel Ad;
        /// <summary>
        /// The profile the editor controls are bound to. It can be a list entry or, after
        /// bt_GetConfigure, an object read live from the adapter that is not in the list.
        /// </summary>
        public NetworkAdapterSetting CurrentNetworkAdapter;
        /// <summary>
        /// The same list instance as Program.CurrentNetworkSettingList after SaveAndReload.
        /// lbSettings_DrawItem indexes it by row, so it must stay the ListBox's DataSource.
        /// </summary>
        private List<NetworkAdapterSetting> CurrentNetworkSettingList;
        private Button bt_GetConfigure;
        /// <summary>
        /// The status text seen on the previous timer tick, used to detect a new message.
        /// </summary>
        private string msg = string.Empty;

        protected override void Dispose(bool disposing)
        {
            // The timer and the image list were created with components as their container, so
            // disposing it releases both.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each setting is a pair of radio buttons in one group box, so checking one unchecks the
        /// other. Only one button of each pair has a CheckedChanged handler, and that event fires
        /// on both check and uncheck, so the one handler sees every change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkSettingForm));
            this.gbIEProxyServerSetting = new System.Windows.Forms.GroupBox();
            this.rbIEUseProxytrue = new System.Windows.Forms.RadioButton();
            this.rbIEUseProxyfalse = new System.Windows.Forms.RadioButton();
            this.txtIEProxy = new System.Windows.Forms.TextBox();
            this.gbDSNSetting = new System.Windows.Forms.GroupBox();
            this.rbIsAutoDNSfalse = new System.Windows.Forms.RadioButton();
            this.rbIsAutoDNStrue = new System.Windows.Forms.RadioButton();
            this.txtDNSServerAddress = new System.Windows.Forms.TextBox();
            this.gbIPSeting = new System.Windows.Forms.GroupBox();
            this.lblDefaultIPGateway = new System.Windows.Forms.Label();
            this.txtDefaultIPGateway = new System.Windows.Forms.TextBox();
            this.lblSubnetMask = new System.Windows.Forms.Label();
            this.txtSubnetMask = new System.Windows.Forms.TextBox();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.rbAutoIPfalse = new System.Windows.Forms.RadioButton();
            this.rbAutoIPtrue = new System.Windows.Forms.RadioButton();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.lblSelectNetworjAdapter = new System.Windows.Forms.Label();
            this.cmbNetworkAdapter = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.btnApplySetting = new System.Windows.Forms.Button();
            this.btNew = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.lbSettings = new System.Windows.Forms.ListBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Msg = new System.Windows.Forms.ToolStripStatusLabel();
            this.Ad = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bt_GetConfigure = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gbIEProxyServerSetting.SuspendLayout();
            this.gbDSNSetting.SuspendLayout();
            this.gbIPSeting.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbIEProxyServerSetting
            // 
            this.gbIEProxyServerSetting.Controls.Add(this.rbIEUseProxytrue);
            this.gbIEProxyServerSetting.Controls.Add(this.rbIEUseProxyfalse);
            this.gbIEProxyServerSetting.Controls.Add(this.txtIEProxy);
            this.gbIEProxyServerSetting.Location = new System.Drawing.Point(3, 280);
            this.gbIEProxyServerSetting.Name = "gbIEProxyServerSetting";
            this.gbIEProxyServerSetting.Size = new System.Drawing.Size(421, 73);
            this.gbIEProxyServerSetting.TabIndex = 20;
            this.gbIEProxyServerSetting.TabStop = false;
            this.gbIEProxyServerSetting.Text = "IE代理服务器设置";
            // 
            // rbIEUseProxytrue
            // 
            this.rbIEUseProxytrue.AutoSize = true;
            this.rbIEUseProxytrue.Location = new System.Drawing.Point(146, 22);
            this.rbIEUseProxytrue.Name = "rbIEUseProxytrue";
            this.rbIEUseProxytrue.Size = new System.Drawing.Size(155, 16);
            this.rbIEUseProxytrue.TabIndex = 4;
            this.rbIEUseProxytrue.Text = "使用指定的代理服务器：";
            this.rbIEUseProxytrue.UseVisualStyleBackColor = true;
            this.rbIEUseProxytrue.CheckedChanged += new System.EventHandler(this.rbIEUseProxytrue_CheckedChanged);
            // 
            // rbIEUseProxyfalse
            // 
            this.rbIEUseProxyfalse.AutoSize = true;
            this.rbIEUseProxyfalse.Checked = true;
            this.rbIEUseProxyfalse.Location = new System.Drawing.Point(14, 22);
            this.rbIEUseProxyfalse.Name = "rbIEUseProxyfalse";
            this.rbIEUseProxyfalse.Size = new System.Drawing.Size(119, 16);
            this.rbIEUseProxyfalse.TabIndex = 3;
            this.rbIEUseProxyfalse.TabStop = true;
            this.rbIEUseProxyfalse.Text = "不使用代理服务器";
            this.rbIEUseProxyfalse.UseVisualStyleBackColor = true;
            // 
            // txtIEProxy
            // 
            this.txtIEProxy.Location = new System.Drawing.Point(145, 44);
            this.txtIEProxy.Name = "txtIEProxy";
            this.txtIEProxy.Size = new System.Drawing.Size(268, 21);
            this.txtIEProxy.TabIndex = 2;
            // 
            // gbDSNSetting
            // 
            this.gbDSNSetting.Controls.Add(this.rbIsAutoDNSfalse);
            this.gbDSNSetting.Controls.Add(this.rbIsAutoDNStrue);
            this.gbDSNSetting.Controls.Add(this.txtDNSServerAddress);
            this.gbDSNSetting.Location = new System.Drawing.Point(4, 202);
            this.gbDSNSetting.Name = "gbDSNSetting";
            this.gbDSNSetting.Size = new System.Drawing.Size(421, 73);
            this.gbDSNSetting.TabIndex = 19;
            this.gbDSNSetting.TabStop = false;
            this.gbDSNSetting.Text = "DSN服务器设置";
            // 
            // rbIsAutoDNSfalse
            // 
            this.rbIsAutoDNSfalse.AutoSize = true;
            this.rbIsAutoDNSfalse.Location = new System.Drawing.Point(145, 22);
            this.rbIsAutoDNSfalse.Name = "rbIsAutoDNSfalse";
            this.rbIsAutoDNSfalse.Size = new System.Drawing.Size(257, 16);
            this.rbIsAutoDNSfalse.TabIndex = 7;
            this.rbIsAutoDNSfalse.Text = "使用指定的DNS服务器：(多IP请用分号分隔)";
            this.rbIsAutoDNSfalse.UseVisualStyleBackColor = true;
            // 
            // rbIsAutoDNStrue
            // 
            this.rbIsAutoDNStrue.AutoSize = true;
            this.rbIsAutoDNStrue.Checked = true;
            this.rbIsAutoDNStrue.Location = new System.Drawing.Point(14, 22);
            this.rbIsAutoDNStrue.Name = "rbIsAutoDNStrue";
            this.rbIsAutoDNStrue.Size = new System.Drawing.Size(125, 16);
            this.rbIsAutoDNStrue.TabIndex = 6;
            this.rbIsAutoDNStrue.TabStop = true;
            this.rbIsAutoDNStrue.Text = "自动获取DNS服务器";
            this.rbIsAutoDNStrue.UseVisualStyleBackColor = true;
            this.rbIsAutoDNStrue.CheckedChanged += new System.EventHandler(this.rbIsAutoDNStrue_CheckedChanged);
            // 
            // txtDNSServerAddress
            // 
            this.txtDNSServerAddress.Location = new System.Drawing.Point(145, 44);
            this.txtDNSServerAddress.Name = "txtDNSServerAddress";
            this.txtDNSServerAddress.Size = new System.Drawing.Size(268, 21);
            this.txtDNSServerAddress.TabIndex = 5;
            // 
            // gbIPSeting
            // 
            this.gbIPSeting.Controls.Add(this.lblDefaultIPGateway);
            this.gbIPSeting.Controls.Add(this.txtDefaultIPGateway);
            this.gbIPSeting.Controls.Add(this.lblSubnetMask);
            this.gbIPSeting.Controls.Add(this.txtSubnetMask);
            this.gbIPSeting.Controls.Add(this.lblIPAddress);
            this.gbIPSeting.Controls.Add(this.rbAutoIPfalse);
            this.gbIPSeting.Controls.Add(this.rbAutoIPtrue);
            this.gbIPSeting.Controls.Add(this.txtIPAddress);
            this.gbIPSeting.Location = new System.Drawing.Point(4, 72);
            this.gbIPSeting.Name = "gbIPSeting";
            this.gbIPSeting.Size = new System.Drawing.Size(421, 125);
            this.gbIPSeting.TabIndex = 18;
            this.gbIPSeting.TabStop = false;
            this.gbIPSeting.Text = "IP地址设置";
            // 
            // lblDefaultIPGateway
            // 
            this.lblDefaultIPGateway.AutoSize = true;
            this.lblDefaultIPGateway.Location = new System.Drawing.Point(125, 98);
            this.lblDefaultIPGateway.Name = "lblDefaultIPGateway";
            this.lblDefaultIPGateway.Size = new System.Drawing.Size(65, 12);
            this.lblDefaultIPGateway.TabIndex = 12;
            this.lblDefaultIPGateway.Text = "默认网关：";
            // 
            // txtDefaultIPGateway
            // 
            this.txtDefaultIPGateway.Location = new System.Drawing.Point(196, 95);
            this.txtDefaultIPGateway.Name = "txtDefaultIPGateway";
            this.txtDefaultIPGateway.Size = new System.Drawing.Size(217, 21);
            this.txtDefaultIPGateway.TabIndex = 11;
            // 
            // lblSubnetMask
            // 
            this.lblSubnetMask.AutoSize = true;
            this.lblSubnetMask.Location = new System.Drawing.Point(125, 71);
            this.lblSubnetMask.Name = "lblSubnetMask";
            this.lblSubnetMask.Size = new System.Drawing.Size(65, 12);
            this.lblSubnetMask.TabIndex = 10;
            this.lblSubnetMask.Text = "子网掩码：";
            // 
            // txtSubnetMask
            // 
            this.txtSubnetMask.Location = new System.Drawing.Point(196, 68);
            this.txtSubnetMask.Name = "txtSubnetMask";
            this.txtSubnetMask.Size = new System.Drawing.Size(217, 21);
            this.txtSubnetMask.TabIndex = 9;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Location = new System.Drawing.Point(125, 44);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(59, 12);
            this.lblIPAddress.TabIndex = 8;
            this.lblIPAddress.Text = "IP 地址：";
            // 
            // rbAutoIPfalse
            // 
            this.rbAutoIPfalse.AutoSize = true;
            this.rbAutoIPfalse.Location = new System.Drawing.Point(127, 21);
            this.rbAutoIPfalse.Name = "rbAutoIPfalse";
            this.rbAutoIPfalse.Size = new System.Drawing.Size(131, 16);
            this.rbAutoIPfalse.TabIndex = 7;
            this.rbAutoIPfalse.Text = "使用下面的IP地址：";
            this.rbAutoIPfalse.UseVisualStyleBackColor = true;
            // 
            // rbAutoIPtrue
            // 
            this.rbAutoIPtrue.AutoSize = true;
            this.rbAutoIPtrue.Checked = true;
            this.rbAutoIPtrue.Location = new System.Drawing.Point(14, 21);
            this.rbAutoIPtrue.Name = "rbAutoIPtrue";
            this.rbAutoIPtrue.Size = new System.Drawing.Size(107, 16);
            this.rbAutoIPtrue.TabIndex = 6;
            this.rbAutoIPtrue.TabStop = true;
            this.rbAutoIPtrue.Text = "自动获取IP地址";
            this.rbAutoIPtrue.UseVisualStyleBackColor = true;
            this.rbAutoIPtrue.CheckedChanged += new System.EventHandler(this.rbAutoIPtrue_CheckedChanged);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(196, 41);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(217, 21);
            this.txtIPAddress.TabIndex = 5;
            // 
            // lblSelectNetworjAdapter
            // 
            this.lblSelectNetworjAdapter.AutoSize = true;
            this.lblSelectNetworjAdapter.Location = new System.Drawing.Point(6, 50);
            this.lblSelectNetworjAdapter.Name = "lblSelectNetworjAdapter";
            this.lblSelectNetworjAdapter.Size = new System.Drawing.Size(65, 12);
            this.lblSelectNetworjAdapter.TabIndex = 16;
            this.lblSelectNetworjAdapter.Text = "选择网卡：";
            // 
            // cmbNetworkAdapter
            // 
            this.cmbNetworkAdapter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNetworkAdapter.FormattingEnabled = true;
            this.cmbNetworkAdapter.Location = new System.Drawing.Point(71, 47);
            this.cmbNetworkAdapter.Name = "cmbNetworkAdapter";
            this.cmbNetworkAdapter.Size = new System.Drawing.Size(346, 20);
            this.cmbNetworkAdapter.TabIndex = 15;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(6, 25);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(65, 12);
            this.lblName.TabIndex = 21;
            this.lblName.Text = "配置名称：";
            // 
            // btnApplySetting
            // 
            this.btnApplySetting.Image = global::NetworkSwitch.Properties.Resources.accept;
            this.btnApplySetting.Location = new System.Drawing.Point(536, 367);
            this.btnApplySetting.Name = "btnApplySetting";
            this.btnApplySetting.Size = new System.Drawing.Size(76, 28);
            this.btnApplySetting.TabIndex = 23;
            this.btnApplySetting.Text = "应用(&A)";
            this.btnApplySetting.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnApplySetting.UseVisualStyleBackColor = true;
            this.btnApplySetting.Click += new System.EventHandler(this.btnApplySetting_Click);
            // 
            // btNew
            // 
            this.btNew.Image = global::NetworkSwitch.Properties.Resources.add;
            this.btNew.Location = new System.Drawing.Point(194, 367);
            this.btNew.Name = "btNew";
            this.btNew.Size = new System.Drawing.Size(76, 28);
            this.btNew.TabIndex = 23;
            this.btNew.Text = "新增(&N)";
            this.btNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btNew.UseVisualStyleBackColor = true;
            this.btNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Image = global::NetworkSwitch.Properties.Resources.cancel;
            this.btCancel.Location = new System.Drawing.Point(454, 367);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(76, 28);
            this.btCancel.TabIndex = 23;
            this.btCancel.Text = "取消(&C)";
            this.btCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btSave
            // 
            this.btSave.Image = global::NetworkSwitch.Properties.Resources.save;
            this.btSave.Location = new System.Drawing.Point(358, 367);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(76, 28);
            this.btSave.TabIndex = 23;
            this.btSave.Text = "保存(&S)";
            this.btSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btDelete
            // 
            this.btDelete.Image = global::NetworkSwitch.Properties.Resources.canceeel;
            this.btDelete.Location = new System.Drawing.Point(276, 367);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(76, 28);
            this.btDelete.TabIndex = 24;
            this.btDelete.Text = "删除(&D)";
            this.btDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // lbSettings
            // 
            this.lbSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbSettings.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbSettings.Font = new System.Drawing.Font("宋体", 11F);
            this.lbSettings.FormattingEnabled = true;
            this.lbSettings.IntegralHeight = false;
            this.lbSettings.ItemHeight = 15;
            this.lbSettings.Location = new System.Drawing.Point(3, 17);
            this.lbSettings.Name = "lbSettings";
            this.lbSettings.Size = new System.Drawing.Size(178, 369);
            this.lbSettings.TabIndex = 25;
            this.lbSettings.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbSettings_DrawItem);
            this.lbSettings.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbSettings_MeasureItem);
            this.lbSettings.SelectedIndexChanged += new System.EventHandler(this.lbSettings_SelectedIndexChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(71, 22);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(221, 21);
            this.tbName.TabIndex = 26;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbSettings);
            this.groupBox1.Location = new System.Drawing.Point(4, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(184, 389);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "配置方案列表：";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Msg,
            this.Ad});
            this.statusStrip1.Location = new System.Drawing.Point(0, 402);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(623, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 28;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // Msg
            // 
            this.Msg.AutoSize = false;
            this.Msg.Image = ((System.Drawing.Image)(resources.GetObject("Msg.Image")));
            this.Msg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Msg.Name = "Msg";
            this.Msg.Size = new System.Drawing.Size(350, 17);
            this.Msg.Text = "提示信息：准备就绪！";
            this.Msg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Ad
            // 
            this.Ad.Image = global::NetworkSwitch.Properties.Resources.telephone;
            this.Ad.Name = "Ad";
            this.Ad.Size = new System.Drawing.Size(87, 17);
            this.Ad.Text = " 现在时间：";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.bt_GetConfigure);
            this.groupBox2.Controls.Add(this.lblName);
            this.groupBox2.Controls.Add(this.cmbNetworkAdapter);
            this.groupBox2.Controls.Add(this.lblSelectNetworjAdapter);
            this.groupBox2.Controls.Add(this.tbName);
            this.groupBox2.Controls.Add(this.gbIPSeting);
            this.groupBox2.Controls.Add(this.gbDSNSetting);
            this.groupBox2.Controls.Add(this.gbIEProxyServerSetting);
            this.groupBox2.Location = new System.Drawing.Point(190, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(428, 356);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "配置详情：";
            // 
            // bt_GetConfigure
            // 
            this.bt_GetConfigure.Image = global::NetworkSwitch.Properties.Resources._15;
            this.bt_GetConfigure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_GetConfigure.Location = new System.Drawing.Point(295, 17);
            this.bt_GetConfigure.Name = "bt_GetConfigure";
            this.bt_GetConfigure.Size = new System.Drawing.Size(122, 28);
            this.bt_GetConfigure.TabIndex = 27;
            this.bt_GetConfigure.Text = "当前配置信息(&I)";
            this.bt_GetConfigure.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_GetConfigure.UseVisualStyleBackColor = true;
            this.bt_GetConfigure.Click += new System.EventHandler(this.bt_GetConfigure_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "blue.gif");
            // 
            // NetworkSettingForm
            // 
            this.AcceptButton = this.btnApplySetting;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(623, 424);
            this.Controls.Add(this.btnApplySetting);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.btNew);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkSettingForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "聚能网络IP切换器（免费版 V1.4） Powered by Zennoren";
            this.Load += new System.EventHandler(this.NetworkSettingForm_Load);
            this.gbIEProxyServerSetting.ResumeLayout(false);
            this.gbIEProxyServerSetting.PerformLayout();
            this.gbDSNSetting.ResumeLayout(false);
            this.gbDSNSetting.PerformLayout();
            this.gbIPSeting.ResumeLayout(false);
            this.gbIPSeting.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public NetworkSettingForm()
        {
            this.InitializeComponent();
        }

        private void NetworkSettingForm_Load(object sender, EventArgs e)
        {
            this.CurrentNetworkSettingList = Program.CurrentNetworkSettingList;
            this.cmbNetworkAdapter.DataSource = NetworkHelper.GetAllNetworkAdapter();
            // With no saved profiles, one is created right away, so the editor always has a
            // CurrentNetworkAdapter to bind. The handler is called itself: before the window is
            // visible, btNew cannot be selected and PerformClick does nothing.
            if (this.CurrentNetworkSettingList.Count == 0)
            {
                this.btNew_Click(this.btNew, EventArgs.Empty);
                return;
            }
            // DisplayMember is set before DataSource: set after it, it clears the selection that
            // DataSource made, without SelectedIndexChanged.
            this.lbSettings.DisplayMember = "Name";
            this.lbSettings.DataSource = this.CurrentNetworkSettingList;
        }

        /// <summary>
        /// Control values come from CurrentNetworkAdapter. Setting a radio button here can raise
        /// its CheckedChanged handler, which writes the same value back and calls DataBind again;
        /// the nested call changes nothing more, so the recursion stops.
        /// </summary>
        protected void DataBind()
        {
            //设置IP地址
            rbAutoIPtrue.Checked = this.CurrentNetworkAdapter.IsAutoIP;//自动获取IP地址
            rbAutoIPfalse.Checked = !this.CurrentNetworkAdapter.IsAutoIP;//手动设置IP地址
            // Old bindings are cleared before each Add, because adding a second binding for the
            // same property throws.
            ClearDataBindings(this.txtIPAddress);
            // The text boxes are enabled only while the matching flag says the value is entered by
            // hand.
            this.txtIPAddress.DataBindings.Add("Enabled", this.CurrentNetworkAdapter, "IsNotAutoIP");
            this.txtIPAddress.DataBindings.Add("Text", this.CurrentNetworkAdapter, "IPAddress");
            ClearDataBindings(this.txtSubnetMask);
            this.txtSubnetMask.DataBindings.Add("Enabled", this.CurrentNetworkAdapter, "IsNotAutoIP");
            this.txtSubnetMask.DataBindings.Add("Text", this.CurrentNetworkAdapter, "SubnetMask");
            ClearDataBindings(this.txtDefaultIPGateway);
            this.txtDefaultIPGateway.DataBindings.Add("Enabled", this.CurrentNetworkAdapter, "IsNotAutoIP");
            this.txtDefaultIPGateway.DataBindings.Add("Text", this.CurrentNetworkAdapter, "DefaultIPGateway");

            //DNS设置
            rbIsAutoDNSfalse.Checked = !this.CurrentNetworkAdapter.IsAutoDNS;
            rbIsAutoDNStrue.Checked = this.CurrentNetworkAdapter.IsAutoDNS;
            ClearDataBindings(this.txtDNSServerAddress);
            this.txtDNSServerAddress.DataBindings.Add("Enabled", this.CurrentNetworkAdapter, "IsNotAutoDNS");
            this.txtDNSServerAddress.DataBindings.Add("Text", this.CurrentNetworkAdapter, "DNSAddress");

            //代理服务器设置
            rbIEUseProxytrue.Checked = this.CurrentNetworkAdapter.IsUserProxy;
            rbIEUseProxyfalse.Checked = !this.CurrentNetworkAdapter.IsUserProxy;
            ClearDataBindings(this.txtIEProxy);
            this.txtIEProxy.DataBindings.Add("Enabled", this.CurrentNetworkAdapter, "IsUserProxy");
            this.txtIEProxy.DataBindings.Add("Text", this.CurrentNetworkAdapter, "ProxyServerAddress");

            ClearDataBindings(this.tbName);
            this.tbName.DataBindings.Add("Text", this.CurrentNetworkAdapter, "Name");
            // A profile with this name keeps the adapter already chosen in the combo instead of
            // selecting the one it stores.
            if (this.CurrentNetworkAdapter.Name != "当前网卡配置信息")
            {
                this.cmbNetworkAdapter.SelectedItem = CurrentNetworkAdapter.NetworkAdapterName;
            }
        }

        /// <summary>
        /// Clears a control's bindings. A removed binding may stay attached to the control (Mono
        /// does so) and would then still write the control's value into its old profile on
        /// validation, so each binding is switched off before it is removed.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            }
            control.DataBindings.Clear();
        }

        /// <summary>
        /// Checking manual IP forces manual DNS and disables auto DNS. Unchecking rbIsAutoDNStrue
        /// raises its own handler, which clears IsAutoDNS before the final DataBind rebuilds the
        /// Enabled bindings.
        /// </summary>
        private void rbAutoIPtrue_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                this.CurrentNetworkAdapter.IsAutoIP = rb.Checked;
            }
            if (this.CurrentNetworkAdapter.IsAutoIP)//自动获取DNS服务器只有在选择自动获取IP时才可用
            {
                this.rbIsAutoDNStrue.Enabled = true;
            }
            else
            {
                this.rbIsAutoDNStrue.Enabled = false;
                this.rbIsAutoDNStrue.Checked = false;
                this.rbIsAutoDNSfalse.Checked = true;
            }
            this.DataBind();
        }

        /// <summary>
        /// Checked is true for auto DNS and false when the manual button takes over.
        /// </summary>
        private void rbIsAutoDNStrue_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                this.CurrentNetworkAdapter.IsAutoDNS = rb.Checked;
            }
            this.DataBind();
        }

        private void rbIEUseProxytrue_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                this.CurrentNetworkAdapter.IsUserProxy = rb.Checked;
            }
            this.DataBind();
        }

        /// <summary>
        /// Reloads the adapter list and selects its first entry.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.cmbNetworkAdapter.DataSource = NetworkHelper.GetAllNetworkAdapter();
            this.cmbNetworkAdapter.SelectedIndex = 0;
        }

        private void btnApplySetting_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The combo has no ValueMember, so SelectedValue is the selected adapter item
                // itself.
                object selectValue = this.cmbNetworkAdapter.SelectedValue;
                if (selectValue != null)
                {
                    this.CurrentNetworkAdapter.NetworkAdapterName = selectValue.ToString();
                    // The proxy address is taken from the box directly and trimmed.
                    this.CurrentNetworkAdapter.ProxyServerAddress = this.txtIEProxy.Text.Trim();
                    NetworkHelper.ApplyNetworkSetting(this.CurrentNetworkAdapter);
                    Msg.Text = "提示信息：应用配置成功！";
                }
                else
                {
                    // This is thrown into the catch below, so a missing adapter and a failed apply
                    // are reported the same way.
                    throw new Exception("没有指定适当的网络适配器名称。");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("应用配置错误：" + ex.Message, "聚能网络IP切换器");
            }
            finally
            {
                // Runs on success and on failure, so the wait cursor never stays.
                this.Cursor = Cursors.Default;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Ends the whole application rather than only closing this form.
            Application.Exit();
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            object selectValue = this.cmbNetworkAdapter.SelectedValue;
            if (selectValue == null)
            {
                selectValue = "";
            }
            this.CurrentNetworkAdapter.NetworkAdapterName = selectValue.ToString();

            // The index is taken before SaveAndReload, because replacing the DataSource resets the
            // selection.
            int index = this.lbSettings.SelectedIndex;
            this.SaveAndReload();

            int maxindex = this.lbSettings.Items.Count - 1;
            // The old row is clamped to the last row. For example, deleting row 2 of 3 leaves
            // maxindex 1, so row 1 is selected. With an empty list this is -1, which clears the
            // selection.
            this.lbSettings.SelectedIndex = (maxindex < index) ? maxindex : index;
            Msg.Text = "提示信息：配置信息已更新成功！";
        }

        private void lbSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the -1 the ListBox reports while its selection is cleared or its DataSource
            // is replaced.
            if (this.lbSettings.SelectedIndex < 0)
            {
                return;
            }
            this.CurrentNetworkAdapter = this.CurrentNetworkSettingList[this.lbSettings.SelectedIndex];
            this.DataBind();
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            // No is the default button, so pressing Enter keeps the profile.
            if (MessageBox.Show("真的要删除当前选中的配置信息吗？",
                "聚能网络IP切换器",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.CurrentNetworkSettingList.Remove(CurrentNetworkAdapter);
                // Reuses the save path for rewriting the list and clamping the selection.
                this.btSave.PerformClick();
            }
        }

        private void btNew_Click(object sender, EventArgs e)
        {
            int count = this.lbSettings.Items.Count;
            // The name numbers from the current row count, so with 2 rows the new profile is named
            // 配置3.
            NetworkAdapterSetting item = new NetworkAdapterSetting("配置" + (count + 1).ToString());
            item.NetworkAdapterName = this.cmbNetworkAdapter.Items[0].ToString();
            this.CurrentNetworkSettingList.Add(item);
            this.SaveAndReload();

            int maxindex = this.lbSettings.Items.Count - 1;
            this.lbSettings.SelectedIndex = maxindex;
            // The new row is bound explicitly as well as through SelectedIndexChanged, because in
            // the Load path the ListBox may not yet be using this list.
            this.CurrentNetworkAdapter = this.CurrentNetworkSettingList[maxindex];
            this.DataBind();

            Msg.Text = "提示信息：新增配置信息成功！";
        }
        /// <summary>
        /// 保存当前的设置信息并从持久化介质中重新加载
        /// </summary>
        private void SaveAndReload()
        {
            // The list is written to Program and read back, and the ListBox is pointed at what
            // comes back, so rows and list indexes stay aligned.
            Program.CurrentNetworkSettingList = this.CurrentNetworkSettingList;
            //刷新列表
            this.CurrentNetworkSettingList = Program.CurrentNetworkSettingList;
            this.lbSettings.DataSource = this.CurrentNetworkSettingList;
        }

        /// <summary>
        /// Ticks since the status text last changed, capped at 100.
        /// </summary>
        private long timespan;

        /// <summary>
        /// With the default 100 ms interval, the status text returns to the ready message about 10
        /// seconds after it last changed.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (timespan == 100 && msg == Msg.Text)
            {
                Msg.Text = "提示信息：准备就绪！";
                timespan = 0;
            }
            else
            {
                if (msg != Msg.Text)
                {
                    timespan = 0;
                }
                if (timespan < 100)
                {
                    timespan++;
                }
            }
            msg = Msg.Text;
            // The second label rotates by quarter: ticks 0–24 and 100 show the clock, 25–49 case
            // 1, 50–74 case 2 and 75–99 case 3.
            switch ((int)(timespan / 25))
            {
                default:
                    Ad.Text = " 现在时间：" + DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss dddd");
                    break;
                case 1:
                    Ad.Text = " 邮箱：support@ipswitch.example";
                    break;
                case 2:
                    Ad.Text = " 博客：http://blog.ipswitch.example";
                    break;
                case 3:
                    Ad.Text = " QQ：10000000";
                    break;
            }
        }

        private void lbSettings_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The text starts to the right of the icon width; the icon is drawn at the row's left
            // edge.
            Rectangle rect = new Rectangle(imageList1.ImageSize.Width + e.Bounds.X, e.Bounds.Y + 1, e.Bounds.Width - 4, 20);
            StringFormat strformat = new StringFormat();
            strformat.Alignment = StringAlignment.Near;
            strformat.LineAlignment = StringAlignment.Center;
            // Index is -1 when an empty list box draws, so only the background and the focus are
            // painted.
            if (e.Index >= 0)
            {
                e.Graphics.DrawImage(imageList1.Images[0], e.Bounds.X, e.Bounds.Y);
                e.Graphics.DrawString(CurrentNetworkSettingList[e.Index].Name, e.Font, SystemBrushes.WindowText, rect, strformat);
            }
            strformat.Dispose();
            e.DrawFocusRectangle();
        }

        private void lbSettings_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // A fixed row height; DrawMode is OwnerDrawVariable, so this event sets each row's
            // height.
            e.ItemHeight = 18;
        }

        private void bt_GetConfigure_Click(object sender, EventArgs e)
        {
            // Reads the live configuration of the selected adapter into a new object that is
            // edited and applied but not added to the list.
            NetworkAdapterSetting nsa = NetworkHelper.GetIPInformation(cmbNetworkAdapter.SelectedValue.ToString());
            CurrentNetworkAdapter = nsa;
            DataBind();
        }
    }
}
