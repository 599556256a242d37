/*
 * Presents a login window where a name and a role are entered. The teacher role also needs a code
 * whose SHA-256 hex digest must equal CodeHash, and three wrong codes in a row disable the button
 * for 30 seconds. The constructor hides the designer controls and builds a card layout in code,
 * and Relayout moves the error label and button to suit the chosen role. On load, the name, role
 * and last student name are read from a file under the user's application data folder; if a
 * student name was saved, the form starts invisible and OnShown opens the student window at once.
 * OpenNext sets Blocker.Paused, hides this form and shows the teacher or student window, and that
 * window's Tag decides whether the login comes back or the application closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TweeGuard
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Compared against Sha256 of the trimmed code in button1_Click, so it must stay as 64
        /// lowercase hex characters with no separators to ever match.
        /// </summary>
        internal const string CodeHash = "a43839b351befe9d70558212522990a9cd7e882f77aac613efae0ea97ddfc0bf";

        RoundedPanel card, nameWrap, codeWrap;
        TextBox tbName, tbCode;
        Label lblCode, lblError;
        RoundedRadio rbUser, rbAdmin;
        CheckBox chkShow;
        RoundedButton btnGo;
        /// <summary>
        /// Counts consecutive wrong teacher codes; it is reset to 0 by a successful login and when
        /// a lock runs out.
        /// </summary>
        int attempts = 0;
        int lockLeft = 0;

        /// <summary>
        /// Ticks once per second while a lock is active; StartLock starts it and LockTimer_Tick
        /// stops it.
        /// </summary>
        readonly Timer lockTimer = new Timer { Interval = 1000 };

        public Form1()
        {
            InitializeComponent();
            Theme.ApplyIcon(this);
            // In the designer only InitializeComponent runs, so the code-built layout and timer
            // wiring are skipped there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            BuildLayout();
            lockTimer.Tick += LockTimer_Tick;
            // Enter pressed in a field clicks btnGo, which runs button1_Click.
            AcceptButton = btnGo;
        }

        void Form1_Load(object sender, EventArgs e)
        {
            // Runs here rather than in the constructor because it fills tbName and rbAdmin, which
            // BuildLayout has already created. A saved student name makes the form fully
            // transparent, so the login is not seen before OnShown switches to the student window.
            LoadSaved();
            if (savedStudent != "")
            {
                startDirect = true;
                Opacity = 0;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // startDirect is cleared before use, and the saved student enters with admin false,
            // skipping both the name and the code checks.
            if (startDirect)
            {
                startDirect = false;
                OpenNext(false, savedStudent);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close started by the user needs the teacher code; allowClose, set once the
            // next window has closed for good, and other close reasons such as system shutdown
            // pass straight through. Returning before base.OnFormClosing also keeps the
            // FormClosing event from being raised for a refused attempt.
            if (!allowClose && e.CloseReason == CloseReason.UserClosing)
            {
                if (!CodeDialog.Ask(this))
                {
                    e.Cancel = true;
                    return;
                }
            }
            base.OnFormClosing(e);
        }

        void BuildLayout()
        {
            // Hides every control that InitializeComponent added, so only the layout built below
            // is visible; those controls stay in Controls.
            foreach (Control c in Controls) c.Visible = false;

            Text = "TweeGuard";
            BackColor = Theme.Bg;
            ForeColor = Theme.Fg;
            Font = new Font("Segoe UI", 11f);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            DoubleBuffered = true;
            ClientSize = new Size(440, 640);

            GradientPanel header = new GradientPanel { Dock = DockStyle.Top, Height = 150 };
            header.Controls.Add(new Label
            {
                Text = "TweeGuard", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 28f, FontStyle.Bold), ForeColor = Color.White,
                Location = new Point(28, 30)
            });
            header.Controls.Add(new Label
            {
                Text = "Контроль доступа в классе", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 11f), ForeColor = Color.FromArgb(235, 200, 208),
                Location = new Point(32, 92)
            });

            Bitmap src = Properties.Resources.logo;
            if (src != null)
            {
                // The logo is used only when this crop lies fully inside the bitmap; otherwise the
                // header has no picture. The back colour is taken from pixel (5, 5) so the Zoom
                // margins blend with the image edge, and the Region clips the box to corners of
                // radius 12.
                Rectangle crop = new Rectangle(185, 85, 335, 430);
                if (crop.Right <= src.Width && crop.Bottom <= src.Height)
                {
                    Bitmap cropped = src.Clone(crop, src.PixelFormat);
                    PictureBox pic = new PictureBox
                    {
                        Image = cropped,
                        SizeMode = PictureBoxSizeMode.Zoom,
                        BackColor = src.GetPixel(5, 5),
                        Size = new Size(84, 108),
                        Location = new Point(330, 21)
                    };
                    pic.Region = new Region(Theme.RoundRect(new Rectangle(0, 0, pic.Width, pic.Height), 12));
                    header.Controls.Add(pic);
                }
            }
            Controls.Add(header);

            card = new RoundedPanel { Location = new Point(30, 175), Width = 380, Height = 300, Radius = 22 };
            Controls.Add(card);

            MakeLabel("Имя", new Point(24, 22));
            nameWrap = MakeField(out tbName, new Point(24, 46));
            MakeLabel("Роль", new Point(24, 110));
            rbUser = MakeRole("Ученик", new Point(24, 134));
            rbAdmin = MakeRole("Учитель", new Point(196, 134));
            lblCode = MakeLabel("Код учителя", new Point(24, 196));
            codeWrap = MakeField(out tbCode, new Point(24, 220));
            tbCode.UseSystemPasswordChar = true;
            chkShow = new CheckBox
            {
                Text = "Показать код", AutoSize = true, ForeColor = Theme.Muted,
                Font = new Font("Segoe UI", 10f), Cursor = Cursors.Hand
            };
            // Ticking the box shows the code in plain text; unticking masks it again.
            chkShow.CheckedChanged += (s, e) => tbCode.UseSystemPasswordChar = !chkShow.Checked;
            card.Controls.Add(chkShow);

            lblError = new Label
            {
                AutoSize = false, Size = new Size(332, 22), ForeColor = Color.FromArgb(255, 110, 130),
                Font = new Font("Segoe UI", 10f), TextAlign = ContentAlignment.MiddleLeft
            };
            card.Controls.Add(lblError);

            btnGo = new RoundedButton { Text = "Войти", Size = new Size(332, 50), Radius = 14 };
            btnGo.Click += button1_Click;
            card.Controls.Add(btnGo);

            tbName.TextChanged += (s, e) => lblError.Text = "";
            tbCode.TextChanged += (s, e) => lblError.Text = "";
            // Leaving the teacher role clears the code so it is not kept hidden, and the layout
            // shrinks or grows to match.
            rbAdmin.CheckedChanged += (s, e) =>
            {
                if (!rbAdmin.Checked) tbCode.Clear();
                lblError.Text = "";
                Relayout();
            };

            Label version = new Label
            {
                Text = "TweeGuard v1.0", Dock = DockStyle.Bottom, Height = 34,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(110, 95, 100), Font = new Font("Segoe UI", 9f)
            };
            Controls.Add(version);

            rbUser.Checked = true;
            // Called directly because the rbAdmin handler runs only when rbAdmin changes.
            Relayout();
        }

        Label MakeLabel(string text, Point pos)
        {
            Label l = new Label { Text = text, AutoSize = true, ForeColor = Theme.Muted, Font = new Font("Segoe UI", 10f), Location = pos };
            card.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// Returns the rounded wrapper and hands out the inner text box through tb. The outline is
        /// shown while the box has focus, and a click on the wrapper's padding focuses the box.
        /// </summary>
        RoundedPanel MakeField(out TextBox tb, Point pos)
        {
            RoundedPanel wrap = new RoundedPanel
            {
                BackColor = Theme.Field, CornerColor = Theme.Card,
                Radius = 12, Size = new Size(332, 46), Location = pos
            };
            tb = new TextBox
            {
                BorderStyle = BorderStyle.None, BackColor = Theme.Field, ForeColor = Theme.Fg,
                Font = new Font("Segoe UI", 12f), Location = new Point(16, 11), Width = 300
            };
            // A lambda cannot capture an out parameter, so the handlers use this local copy.
            TextBox t = tb;
            t.Enter += (s, e) => { wrap.Outline = Theme.AccentLight; wrap.Invalidate(); };
            t.Leave += (s, e) => { wrap.Outline = Color.Empty; wrap.Invalidate(); };
            wrap.Click += (s, e) => t.Focus();
            wrap.Controls.Add(t);
            card.Controls.Add(wrap);
            return wrap;
        }

        RoundedRadio MakeRole(string text, Point pos)
        {
            RoundedRadio rb = new RoundedRadio { Text = text, Size = new Size(160, 42), Location = pos };
            card.Controls.Add(rb);
            return rb;
        }

        void Relayout()
        {
            // For a student, top stays 196, so the error label sits at y 196, the button at 224
            // and the card height is 196 + 28 + 50 + 24 = 298. For a teacher, the code field fills
            // that space and top is 308, giving a button at 336 and a card height of 410.
            bool admin = rbAdmin.Checked;
            lblCode.Visible = codeWrap.Visible = chkShow.Visible = admin;
            int top = 196;
            if (admin)
            {
                lblCode.Location = new Point(24, 196);
                codeWrap.Location = new Point(24, 220);
                chkShow.Location = new Point(24, 276);
                top = 308;
            }
            lblError.Location = new Point(24, top);
            btnGo.Location = new Point(24, top + 28);
            card.Height = top + 28 + 50 + 24;
        }

        void ShowError(string text)
        {
            lblError.Text = text;
        }

        internal static string Sha256(string s)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                // BitConverter yields uppercase pairs joined by hyphens such as "AB-0F"; removing
                // the hyphens and lowercasing gives the same format as CodeHash.
                byte[] h = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s));
                return BitConverter.ToString(h).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// The file holds three lines: the name, "admin" or "user", and the last student name.
        /// </summary>
        static readonly string SavePath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TweeGuard", "user.txt");

        void LoadSaved()
        {
            try
            {
                // Any missing line keeps its default, and only the exact text "admin" selects the
                // teacher role; setting rbAdmin also runs its handler, which relayouts. Read
                // errors are swallowed, leaving the empty form.
                if (!System.IO.File.Exists(SavePath)) return;
                string[] l = System.IO.File.ReadAllLines(SavePath);
                if (l.Length >= 1) tbName.Text = l[0];
                if (l.Length >= 2 && l[1] == "admin") rbAdmin.Checked = true;
                if (l.Length >= 3) savedStudent = l[2].Trim();
            }
            catch { }
        }

        void Save()
        {
            try
            {
                // Only a student login updates savedStudent; a teacher login writes back the
                // previous student name, so the next start still goes straight to that student.
                if (!rbAdmin.Checked) savedStudent = tbName.Text.Trim();
                // The folder is created first because WriteAllLines does not create missing
                // directories; a failed write is ignored and login continues.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(SavePath));
                System.IO.File.WriteAllLines(SavePath, new[]
                {
                    tbName.Text.Trim(),
                    rbAdmin.Checked ? "admin" : "user",
                    savedStudent
                });
            }
            catch { }
        }

        void StartLock()
        {
            lockLeft = 30;
            // Disabling the button blocks further attempts until the timer has counted lockLeft
            // down to zero.
            btnGo.Enabled = false;
            btnGo.Text = "Подожди " + lockLeft + " с";
            lockTimer.Start();
        }

        void LockTimer_Tick(object sender, EventArgs e)
        {
            // Starting from 30, the caption counts down 29, 28 and so on; on the thirtieth tick
            // lockLeft is 0, the timer stops, attempts resets and the button is restored.
            lockLeft--;
            if (lockLeft <= 0)
            {
                lockTimer.Stop();
                attempts = 0;
                lblError.Text = "";
                btnGo.Enabled = true;
                btnGo.Text = "Войти";
            }
            else
            {
                btnGo.Text = "Подожди " + lockLeft + " с";
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e) { }

        /// <summary>
        /// Also the Click handler of the hidden designer button1. The name is checked first, then,
        /// only for a teacher, the code. Wrong codes are counted: after 1 the message shows 2 tries
        /// left, after 2 it shows 1, and the third starts the lock. Each wrong code clears the
        /// field.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                ShowError("Введи имя");
                tbName.Focus();
                return;
            }

            if (rbAdmin.Checked)
            {
                if (string.IsNullOrWhiteSpace(tbCode.Text))
                {
                    ShowError("Введи код учителя");
                    tbCode.Focus();
                    return;
                }
                if (Sha256(tbCode.Text.Trim()) != CodeHash)
                {
                    attempts++;
                    tbCode.Clear();
                    tbCode.Focus();
                    if (attempts >= 3)
                    {
                        ShowError("Слишком много попыток");
                        StartLock();
                    }
                    else
                    {
                        ShowError("Неверный код. Осталось попыток: " + (3 - attempts));
                    }
                    return;
                }
            }

            // Reached by every student login and by a teacher login with a matching code.
            attempts = 0;
            Save();
            OpenNext(rbAdmin.Checked, tbName.Text.Trim());
        }

        /// <summary>
        /// A non-empty value after LoadSaved makes the next start skip the login; startDirect
        /// carries that choice from Load to OnShown.
        /// </summary>
        string savedStudent = "";
        bool startDirect = false;

        void OpenNext(bool admin, string name)
        {
            // A teacher pauses Blocker; a student unpauses it and calls Blocker.Start.
            if (admin)
            {
                Blocker.Paused = true;
            }
            else
            {
                Blocker.Paused = false;
                Blocker.Start();
            }

            Form next = admin ? (Form)new TeacherForm() : new StudentForm(name);
            // The login is hidden, not closed, so it can be shown again. When the next window
            // closes with Tag "back" the login returns; any other close sets allowClose and closes
            // this main form, which ends Application.Run.
            Hide();
            next.FormClosed += (s, a) =>
            {
                if ((next.Tag as string) == "back")
                    ReturnToLogin();
                else
                {
                    allowClose = true;
                    Close();
                }
            };
            next.Show();
        }

        void ReturnToLogin()
        {
            // Opacity is restored to 1 because a direct start left it at 0; the name and role stay
            // as they were.
            Blocker.Paused = false;
            tbCode.Clear();
            lblError.Text = "";
            Opacity = 1;
            Show();
            Activate();
        }

        /// <summary>
        /// Set only when the next window closed without "back", so the final Close skips the code
        /// prompt.
        /// </summary>
        bool allowClose = false;
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Application.Run returns, and the process ends, once Form1 closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
