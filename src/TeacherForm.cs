/*
 * Shows whether control is on and lets the teacher flip it, keeping the value in AppState. The
 * flag is read from AppState.LoadControl when the form is built. Each toggle click inverts it,
 * saves it and calls ShowState, which keeps the label, its colour and the button caption in step
 * with the flag. The two footer buttons both just close the form and differ only in the Tag they
 * leave behind.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TweeGuard
{
    /// <summary>
    /// Opened by Form1 after the right teacher code, so its own close asks for none.
    /// </summary>
    public class TeacherForm : Form
    {
        /// <summary>
        /// A field initializer, so the stored value is already loaded when the constructor's first
        /// ShowState call reads it.
        /// </summary>
        bool on = AppState.LoadControl();
        Label stateLabel;
        RoundedButton toggle;

        public TeacherForm()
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
            header.Controls.Add(new Label
            {
                Text = "TweeGuard", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 12f, FontStyle.Bold),
                ForeColor = Color.FromArgb(235, 200, 208), Location = new Point(28, 24)
            });
            header.Controls.Add(new Label
            {
                Text = "Учитель", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 26f, FontStyle.Bold), ForeColor = Color.White,
                Location = new Point(28, 52)
            });
            header.Controls.Add(new Label
            {
                Text = "Окно учителя", AutoSize = true, BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 11f), ForeColor = Color.FromArgb(235, 200, 208),
                Location = new Point(32, 108)
            });

            RoundedPanel card = new RoundedPanel { Location = new Point(30, 174), Size = new Size(380, 200), Radius = 22 };
            stateLabel = new Label { AutoSize = true, Font = new Font("Segoe UI", 16f, FontStyle.Bold), Location = new Point(24, 28) };
            // The caption is left empty here; ShowState fills it from the flag.
            toggle = new RoundedButton { Size = new Size(332, 50), Location = new Point(24, 110) };
            // The switch is saved at once, so the next student window and the Blocker follow it.
            toggle.Click += (s, e) =>
            {
                // The order matters: the flag is flipped and saved before ShowState, so the screen
                // never shows a value that was not written.
                on = !on;
                AppState.SaveControl(on);
                ShowState();
            };
            card.Controls.Add(stateLabel);
            card.Controls.Add(toggle);
            // Called once during construction so the first paint matches the loaded flag before
            // any click.
            ShowState();

            Panel foot = new Panel { Dock = DockStyle.Bottom, Height = 78, BackColor = Theme.Bg };
            RoundedButton back = new RoundedButton { Text = "Назад", Size = new Size(170, 48), Location = new Point(30, 14) };
            RoundedButton exit = new RoundedButton { Text = "Выйти", Size = new Size(170, 48), Location = new Point(240, 14) };
            // Form1 returns to the login for Tag "back" and ends the program for any other close.
            back.Click += (s, e) => { Tag = "back"; Close(); };
            // Exit leaves Tag unset, so Form1 takes it as the end of the program.
            exit.Click += (s, e) => Close();
            foot.Controls.Add(back);
            foot.Controls.Add(exit);
            Controls.Add(card);
            Controls.Add(foot);
            Controls.Add(header);
        }

        /// <summary>
        /// Derives all three properties from on alone, so it can run any number of times. When on
        /// is true the label reads the enabled text in AccentLight and the button offers to turn
        /// control off. When false, the label is Muted and the button offers to turn it on.
        /// </summary>
        void ShowState()
        {
            stateLabel.Text = on ? "Контроль включён" : "Контроль выключен";
            stateLabel.ForeColor = on ? Theme.AccentLight : Theme.Muted;
            toggle.Text = on ? "Выключить контроль" : "Включить контроль";
        }
    }
}
