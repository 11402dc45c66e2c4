using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ralviVo.Devices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ER825Normalisation.Tests
{
    /// <summary>
    /// Runs the program as its Main does, on a UI thread of its own, and reaches into its windows.
    /// </summary>
    class App
    {
        public readonly Thread UI;
        public Form1 Form;
        public DataGridView Table;

        /// <summary>
        /// Start the program and answer its device dialog with the given port, "Offline" or null for Cancel.
        /// </summary>
        public App(string port)
        {
            Before = Application.OpenForms.Cast<Form>().ToArray();
            UI = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null));
            UI.SetApartmentState(ApartmentState.STA);
            UI.Start();
            var ds = Wait(() => Open<DeviceSelect>());
            Form = Open<Form1>();
            Table = (DataGridView)Form.Controls.Find("dgvTable", true)[0];
            On(ds, (Action)(() =>
            {
                if (port != null)
                    ds.Controls["cbPort"].Text = port;
                ((Button)ds.Controls[port != null ? "bnOK" : "bnCancel"]).PerformClick();
            }));
        }

        readonly Form[] Before;

        /// <summary>
        /// A window of this run of the program.
        /// </summary>
        T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => !Before.Contains(f));
        }

        /// <summary>
        /// Wait up to ten seconds for a value that is not null or false.
        /// </summary>
        public static T Wait<T>(Func<T> get)
        {
            for (int i = 0; i < 200; i++)
            {
                var v = get();
                if (v != null && !v.Equals(false))
                    return v;
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Run on the UI thread, failing rather than waiting for ever when it has ended.
        /// </summary>
        public T On<T>(Func<T> f)
        {
            return (T)On(Form, f);
        }

        public object On(Control c, Delegate d)
        {
            var r = c.BeginInvoke(d);
            if (!r.AsyncWaitHandle.WaitOne(10000))
                throw new TimeoutException();
            return c.EndInvoke(r);
        }

        /// <summary>
        /// A cell of the table by column name, as the user would have typed it.
        /// </summary>
        public string this[string col, int row]
        {
            get { return On(() => Convert.ToString(Table[col, row].Value)); }
            set { On(() => Table[col, row].Value = value); }
        }

        /// <summary>
        /// Click a button of the window.
        /// </summary>
        public void Click(string button)
        {
            On(Form, (Action)((Button)Form.Controls.Find(button, true)[0]).PerformClick);
        }

        /// <summary>
        /// Wait for a message box of the program, and close it.
        /// </summary>
        public void CloseMessageBox()
        {
            var box = Wait(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Text == Form.Text));
            On(box, (Action)box.Close);
        }

        /// <summary>
        /// Close the window as the Close button does and wait for the program to end.
        /// </summary>
        public void Close()
        {
            Click("bnClose");
            Assert.True(UI.Join(10000));
        }
    }
}
