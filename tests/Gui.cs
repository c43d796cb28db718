using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AcRVTDWGCoordsSync.Tests
{
    /// <summary>
    /// Answers the WinForms windows that a command opens, one answer a window in order, from a
    /// timer on the test's own thread. An answer names the buttons to click and radio buttons to
    /// check by their text; one that starts with '/' is a path typed into a file dialog. A window
    /// beyond the answers is closed, so a wrong sequence fails instead of waiting forever.
    /// </summary>
    internal sealed class Gui : IDisposable
    {
        private readonly Queue<string[]> _answers;
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        private readonly Timer _timer = new Timer { Interval = 150 };

        public Gui(params string[][] answers)
        {
            _answers = new Queue<string[]>(answers);
            _timer.Tick += Tick;
            _timer.Start();
        }

        /// <summary>The title and text of each window, as it was answered (a message box's text is Mono's msgbox_text field).</summary>
        public List<string> Shown { get; } = new List<string>();

        /// <summary>Runs a stand-in host's Main on one argument, with the given typed input, and returns what it printed.</summary>
        public static string Run(Action<string[]> main, string argument, string input)
        {
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            main(new[] { argument });
            return output.ToString();
        }

        public static string TempDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private void Tick(object sender, EventArgs e)
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !_answered.Contains(f));
            if (form == null)
            {
                return;
            }
            _answered.Add(form);
            object message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
            Shown.Add(form.Text + ": " + (message ?? string.Join("|", All(form).Select(c => c.Text))));
            if (_answers.Count == 0)
            {
                form.Close();
                return;
            }
            foreach (string answer in _answers.Dequeue())
            {
                Control control = All(form).First(c => answer.StartsWith("/") ? c.Focused : c.Text == answer);
                if (answer.StartsWith("/"))
                {
                    control.Text = answer;
                }
                else if (control is RadioButton)
                {
                    ((RadioButton)control).Checked = true;
                }
                else
                {
                    ((Button)control).PerformClick();
                }
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
