using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives Form1 as a user does: clicks its controls, and closes the message boxes and modal
    /// dialogs it opens (recording their text) from a timer that ticks inside their modal loops.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        /// <summary>Called for a modal window that is not a message box; it must close it.</summary>
        public Action<Form> OnDialog;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private readonly List<KeyValuePair<DateTime, Action>> pending = new List<KeyValuePair<DateTime, Action>>();

        public Ui(string ports = "COM1 COM2 COM3 COM4")
        {
            Environment.SetEnvironmentVariable("SENSOR_PORTS", ports);
            Form = new Form1();
            Form.Show();
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
            Wait(200);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)Field(o, name).GetValue(o);
        }

        private static FieldInfo Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return f;
                }
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public T Get<T>(string name)
        {
            return Get<T>(Form, name);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        /// <summary>Calls a handler whose control the window keeps disabled in this state.</summary>
        public void Handler(string name)
        {
            typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { Form, EventArgs.Empty });
        }

        /// <summary>Runs the action after ms milliseconds of message pumping (also inside a modal loop).</summary>
        public void After(int ms, Action action)
        {
            pending.Add(new KeyValuePair<DateTime, Action>(DateTime.Now.AddMilliseconds(ms), action));
        }

        /// <summary>Pumps messages until the condition holds or ms pass; returns the condition.</summary>
        public bool Wait(int ms, Func<bool> until = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (until != null && until())
                {
                    return true;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until != null && until();
        }

        /// <summary>Ticks sensors 1..n, picks COM1..COMn and connects.</summary>
        public void Connect(int n)
        {
            for (int i = 1; i <= n; i++)
            {
                Get<CheckBox>("checkBox_IMU" + i).Checked = true;
                Get<ComboBox>(i == 1 ? "comboBox_Connect" : "comboBox_Connect" + i).SelectedItem = "COM" + i;
            }
            Click("button_Connect");
        }

        /// <summary>Captures in a mode (radio button 1..6) for ms milliseconds, then clicks Stop.</summary>
        public void Capture(int mode, int ms = 1500, int hz = 50)
        {
            Get<RadioButton>("radioButton" + mode).Checked = true;
            Get<NumericUpDown>("numericUpDown_Frec").Value = hz;
            After(ms, () => Click("button_Stop"));
            Click("button_STARTNEW");
        }

        private void Tick(object sender, EventArgs e)
        {
            // Actions are posted rather than run here, so a modal window they open runs its own
            // loop, in which this timer goes on ticking.
            foreach (KeyValuePair<DateTime, Action> p in pending.ToArray())
            {
                if (p.Key <= DateTime.Now)
                {
                    pending.Remove(p);
                    Form.BeginInvoke(p.Value);
                }
            }
            // A dialog shown again (Mono's file dialogs reuse their form) is handled again.
            handled.RemoveWhere(f => !f.Visible);
            foreach (Form f in OpenForms())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add(f.Text + ": " + text.GetValue(f));
                    f.Close();
                }
                else if (f.Modal && OnDialog != null && handled.Add(f))
                {
                    Form.BeginInvoke(OnDialog, f);
                }
            }
        }

        /// <summary>Types a path into a file dialog and confirms it.</summary>
        public static void ChooseFile(Form dialog, string path)
        {
            foreach (Control c in dialog.Controls)
            {
                ComboBox box = c as ComboBox;
                if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown && box.GetType() == typeof(ComboBox))
                {
                    box.Text = path;
                }
            }
            foreach (Control c in dialog.Controls)
            {
                if (c is Button && (c.Text == "Open" || c.Text == "Save"))
                {
                    ((Button)c).PerformClick();
                }
            }
        }

        public static IEnumerable<Form> OpenForms()
        {
            var forms = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                forms.Add(f);
            }
            return forms;
        }

        public void Dispose()
        {
            timer.Stop();
            foreach (Form f in OpenForms())
            {
                f.Close();
            }
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
