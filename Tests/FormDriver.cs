using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace App2700.Tests
{
    /// <summary>
    /// Works a window as a person would: finds its controls by name, clicks them, and lets the
    /// window handle its messages while waiting.
    /// </summary>
    public static class FormDriver
    {
        static readonly List<Form> Answered = new List<Form>();

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static void Click(Control root, string name)
        {
            Raise(root.Controls.Find(name, true)[0], "OnClick");
        }

        /// <summary>
        /// Raises one of the control's events, such as OnClick or OnDropDown, as its window would.
        /// </summary>
        public static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Opens the combo box, as a person does before choosing, and chooses the item.
        /// </summary>
        public static void Choose(Control root, string name, object item)
        {
            ComboBox comboBox = Find<ComboBox>(root, name);
            Raise(comboBox, "OnDropDown");
            comboBox.SelectedItem = item;
        }

        public static void SetText(Control root, string name, string text)
        {
            root.Controls.Find(name, true)[0].Text = text;
        }

        /// <summary>
        /// Answers the modal dialogs that the next action opens, in turn: each answer works on its
        /// dialog, which is then closed with OK. An answer may itself open a dialog, answered by
        /// a call of its own.
        /// </summary>
        public static void AnswerDialogs(params Action<Form>[] answers)
        {
            Queue<Action<Form>> pending = new Queue<Action<Form>>(answers);
            List<Form> answered = Answered;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal && open.Visible && !answered.Contains(open))
                    {
                        answered.Add(open);
                        Action<Form> answer = pending.Dequeue();
                        if (pending.Count == 0)
                        {
                            timer.Stop();
                        }
                        answer(open);
                        open.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static bool Pump(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }
    }
}
