using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Ticker.Tests
{
    /// <summary>
    /// MessageBox.Show waits for a click: while a test's action runs, every message box that it shows
    /// is answered, and its text kept.
    /// </summary>
    public static class MessageBoxes
    {
        public static List<string> Answer(DialogResult answer, Action action)
        {
            List<string> shown = new List<string>();
            using (Timer timer = Answering(answer, shown))
            {
                action();
            }
            return shown;
        }

        /// <summary>
        /// For a program run in an AppDomain of its own: answers as the domain's data "answer" says,
        /// and keeps the texts in its data "shown" and the console's output in its data "console".
        /// </summary>
        public static void AnswerInThisDomain()
        {
            List<string> shown = new List<string>();
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            AppDomain.CurrentDomain.SetData("shown", shown);
            AppDomain.CurrentDomain.SetData("console", console);
            Answering((DialogResult)AppDomain.CurrentDomain.GetData("answer"), shown);
        }

        private static Timer Answering(DialogResult answer, List<string> shown)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.DialogResult == DialogResult.None)
                    {
                        // Mono keeps a message box's text in this field.
                        shown.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
