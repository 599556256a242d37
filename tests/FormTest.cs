using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

// The forms share one display and the Blocker is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TweeGuard.Tests
{
    /// <summary>
    /// Each test starts with an empty ApplicationData folder, and its forms and files are gone
    /// afterwards.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected static readonly string Dir = Path.Combine(Path.GetTempPath(), "tweeguard-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        protected static readonly string UserFile = Path.Combine(Dir, "TweeGuard", "user.txt");

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buf, int size);

        static FormTest()
        {
            // The Blocker closes processes by name, so it may only reach the processes of a
            // private PID namespace, never the machine's own.
            byte[] buf = new byte[64];
            string ns = Encoding.ASCII.GetString(buf, 0, Math.Max(0, readlink("/proc/self/ns/pid", buf, buf.Length)));
            if (ns == "" || ns == "pid:[4026531836]")
                throw new InvalidOperationException("Run the tests inside unshare --pid --fork --mount-proc, as the README says.");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Dir);
        }

        protected FormTest()
        {
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
        }

        public virtual void Dispose()
        {
            // Dispose, unlike Close, asks for no teacher code.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
        }

        protected static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        protected static void Pump()
        {
            for (int i = 0; i < 20; i++) Application.DoEvents();
        }

        protected static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().SingleOrDefault();
        }

        protected static Control Find(Control root, string text)
        {
            foreach (Control c in root.Controls)
            {
                if (c.Text == text) return c;
                Control inner = Find(c, text);
                if (inner != null) return inner;
            }
            return null;
        }

        protected static void Click(Control root, string text)
        {
            ((Button)Find(root, text)).PerformClick();
            Pump();
        }

        /// <summary>
        /// Shows the login as Program.Main does.
        /// </summary>
        protected static Form1 ShowLogin()
        {
            Form1 f = new Form1();
            f.Show();
            Pump();
            return f;
        }

        protected static void SignIn(Form1 f, string name)
        {
            Get<TextBox>(f, "tbName").Text = name;
            Click(f, "Войти");
        }

        /// <summary>
        /// Opens the teacher window as a right code would, without the check.
        /// </summary>
        protected static void OpenTeacher(Form1 f)
        {
            typeof(Form1).GetMethod("OpenNext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { true, "Мария" });
            Pump();
        }

        /// <summary>
        /// Answers the next code dialog, which is modal: types each code and presses OK, then
        /// presses Cancel. The list gets the error line shown after each code.
        /// </summary>
        protected static List<string> AnswerCodeDialog(params string[] codes)
        {
            List<string> errors = new List<string>();
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                CodeDialog d = Open<CodeDialog>();
                if (d == null) return;
                t.Stop();
                foreach (string code in codes)
                {
                    Get<TextBox>(d, "tbCode").Text = code;
                    ((Button)d.AcceptButton).PerformClick();
                    errors.Add(Get<Label>(d, "lblError").Text);
                }
                ((Button)d.CancelButton).PerformClick();
            };
            t.Start();
            return errors;
        }
    }
}
