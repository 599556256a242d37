/*
 * Shows the student's name and whether control is on, as read from AppState.LoadControl once while
 * the window is built. A user close asks for the teacher code through CodeDialog.Ask unless
 * skipCode is set. The Back button sets skipCode and Tag "back", so the window closes without a
 * code and Form1 shows the login again. The Exit button goes through the code check, and after
 * that close Form1 closes the application because Tag is not "back".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TweeGuard
{
    public class StudentForm : Form
    {
        readonly string studentName;
        /// <summary>
        /// Set by Back, or once the code has been accepted, so a later pass through OnFormClosing
        /// does not ask again.
        /// </summary>
        bool skipCode = false;
        /// <summary>
        /// True while the code dialog is open; any further close request in that time is cancelled
        /// instead of opening a second dialog.
        /// </summary>
        bool asking = false;

        public StudentForm(string name)
        {
            // A blank name falls back to the default student label; any other name is trimmed.
            studentName = string.IsNullOrWhiteSpace(name) ? "Ученик" : name.Trim();
            Build();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!skipCode && e.CloseReason == CloseReason.UserClosing)
            {
                if (asking) { e.Cancel = true; return; }
                asking = true;
                bool ok = CodeDialog.Ask(this);
                asking = false;
                if (!ok)
                {
                    e.Cancel = true;
                    return;
                }
                skipCode = true;
            }
            base.OnFormClosing(e);
        }

        void Build()
        {
            Text = "TweeGuard";
            Theme.ApplyIcon(this);
            Font = new Font("Segoe UI", 11f);
            BackColor = Theme.Bg;
            ForeColor = Theme.Fg;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(440, 480);

            GradientPanel header = new GradientPanel { Dock = DockStyle.Top, Height = 150 };

            Label app = new Label
            {
                Text = "TweeGuard", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 12f, FontStyle.Bold),
                ForeColor = Color.FromArgb(235, 200, 208), Location = new Point(28, 24)
            };
            header.Controls.Add(app);

            Label name = new Label
            {
                Text = studentName, AutoSize = false, AutoEllipsis = true, UseMnemonic = false,
                Size = new Size(380, 48), BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 26f, FontStyle.Bold), ForeColor = Color.White,
                Location = new Point(28, 52)
            };
            header.Controls.Add(name);

            Label role = new Label
            {
                Text = "Окно ученика", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 11f), ForeColor = Color.FromArgb(235, 200, 208),
                Location = new Point(32, 108)
            };
            header.Controls.Add(role);

            // Read only here, so the label and text do not change if control is switched while
            // this window is open.
            bool on = AppState.LoadControl();

            RoundedPanel card = new RoundedPanel
            {
                Location = new Point(30, 174), Size = new Size(380, 200), Radius = 22
            };

            Label stateLabel = new Label
            {
                Text = on ? "Контроль включён" : "Контроль выключен",
                AutoSize = true, ForeColor = on ? Theme.AccentLight : Theme.Muted,
                Font = new Font("Segoe UI", 16f, FontStyle.Bold), Location = new Point(24, 28)
            };
            card.Controls.Add(stateLabel);

            Label info = new Label
            {
                Text = on
                    ? "Можно пользоваться только тем, что разрешил учитель. Чужие браузеры и Диспетчер задач закрываются."
                    : "Учитель выключил контроль. Это окно всё равно закрывается только с кодом учителя.",
                AutoSize = false, Size = new Size(332, 90), ForeColor = Theme.Muted,
                Font = new Font("Segoe UI", 11f), Location = new Point(24, 72)
            };
            card.Controls.Add(info);

            Panel foot = new Panel { Dock = DockStyle.Bottom, Height = 78, BackColor = Theme.Bg };
            RoundedButton back = new RoundedButton { Text = "Назад", Size = new Size(170, 48), Location = new Point(30, 14) };
            RoundedButton exit = new RoundedButton { Text = "Выйти", Size = new Size(170, 48), Location = new Point(240, 14) };
            // skipCode is set before Close so no code is asked, and Form1's FormClosed handler
            // reads Tag to return to the login.
            back.Click += (s, e) => { skipCode = true; Tag = "back"; Close(); };
            exit.Click += (s, e) => Close();
            foot.Controls.Add(back);
            foot.Controls.Add(exit);
            Controls.Add(card);
            Controls.Add(foot);
            Controls.Add(header);
        }
    }
}
