using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetworkSwitch.Tests
{
    /// <summary>
    /// Gives each test a folder of its own for Configure.con, and the stand-in's adapters as shipped.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        protected static readonly string AdaptersFile =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Win32_NetworkAdapterConfiguration.xml");
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected NetworkSettingForm Form;
        protected DialogResult Reply = DialogResult.OK;
        protected readonly List<string> Boxes = new List<string>();

        protected WindowTest()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Adapters.xml"), AdaptersFile, true);
            Directory.CreateDirectory(this.Folder);
            // What Program.Main does with Application.StartupPath.
            typeof(Program).GetField("appRoot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, this.Folder);
        }

        /// <summary>
        /// Opens the window. Every message box it shows is answered with Reply, and its caption is
        /// kept in Boxes, so that no test waits on a box.
        /// </summary>
        protected NetworkSettingForm Open()
        {
            this.Form = new NetworkSettingForm();
            Timer answering = new Timer { Interval = 50 };
            answering.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
                if (box != null)
                {
                    this.Boxes.Add(box.Text);
                    box.DialogResult = this.Reply;
                }
            };
            this.Form.Disposed += delegate { answering.Dispose(); };
            answering.Start();
            this.Form.Show();
            Application.DoEvents();
            return this.Form;
        }

        protected T Find<T>(string name) where T : Control
        {
            return (T)this.Form.Controls.Find(name, true).Single();
        }

        protected ToolStripItem Status(string name)
        {
            return this.Find<StatusStrip>("statusStrip1").Items[name];
        }

        /// <summary>
        /// Types into a text box as a user does: the box gets the focus, and its binding takes the
        /// text when the focus moves on.
        /// </summary>
        protected void Type(string textBox, string text)
        {
            TextBox box = this.Find<TextBox>(textBox);
            Assert.True(box.Focus());
            box.Text = text;
        }

        protected void Click(string button)
        {
            Button target = this.Find<Button>(button);
            target.Focus();
            target.PerformClick();
        }

        public void Dispose()
        {
            if (this.Form != null)
                this.Form.Dispose();
            Directory.Delete(this.Folder, true);
        }
    }
}
