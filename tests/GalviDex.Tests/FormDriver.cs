using System;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Tests
{
    /// <summary>
    /// Runs a call that shows modal windows and answers each new one on the UI thread; false when
    /// it had to close them all because the call did not end in time.
    /// </summary>
    internal static class FormDriver
    {
        public static bool Run(Action showing, Action<Form> answer, int timeoutMs = 20000)
        {
            var known = Application.OpenForms.Cast<Form>().ToList();
            var started = DateTime.Now;
            bool timedOut = false;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (_, __) =>
                {
                    Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !known.Contains(f));
                    if (open != null)
                    {
                        known.Add(open);
                        answer(open);
                    }
                    else if ((DateTime.Now - started).TotalMilliseconds > timeoutMs)
                    {
                        timer.Stop();
                        timedOut = true;
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            form.Close();
                        }
                    }
                };
                timer.Start();
                showing();
            }

            return !timedOut;
        }
    }
}
