/*
 * Shows a modal prompt for the teacher code and reports whether it matched. Ask builds the dialog,
 * shows it over the owner and disposes it. The answer is true only when Ok_Click sets DialogResult
 * to OK, which happens after the trimmed entry passed through Form1.Sha256 equals Form1.CodeHash.
 * Enter runs Ok_Click through AcceptButton and Escape closes through CancelButton. A blank or
 * wrong entry keeps the dialog open with a message, and any typing clears that message again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TweeGuard
{
    /// <summary>
    /// The teacher-code prompt behind every close. Cancel or closing the dialog counts as a refusal.
    /// </summary>
    public class CodeDialog : Form
    {
        readonly TextBox tbCode;
        readonly Label lblError;

        /// <summary>
        /// Private, so the only way in is Ask, which also disposes the instance.
        /// </summary>
        CodeDialog()
        {
            Text = "TweeGuard";
            Theme.ApplyIcon(this);
            Font = new Font("Segoe UI", 11f);
            BackColor = Theme.Bg;
            ForeColor = Theme.Fg;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 210);

            Controls.Add(new Label
            {
                Text = "Код учителя", AutoSize = true, ForeColor = Theme.Muted,
                Font = new Font("Segoe UI", 10f), Location = new Point(24, 18)
            });
            RoundedPanel wrap = new RoundedPanel
            {
                BackColor = Theme.Field, Radius = 12, Size = new Size(332, 46), Location = new Point(24, 42)
            };
            // The box has no border of its own and sits inside the rounded panel, which draws the
            // field; its location is relative to wrap, not the form, and the password character
            // hides the code as it is typed.
            tbCode = new TextBox
            {
                BorderStyle = BorderStyle.None, BackColor = Theme.Field, ForeColor = Theme.Fg,
                Font = new Font("Segoe UI", 12f), Location = new Point(16, 11), Width = 300,
                UseSystemPasswordChar = true
            };
            wrap.Controls.Add(tbCode);
            Controls.Add(wrap);

            lblError = new Label
            {
                AutoSize = false, Size = new Size(332, 22), ForeColor = Color.FromArgb(255, 110, 130),
                Font = new Font("Segoe UI", 10f), Location = new Point(24, 96)
            };
            Controls.Add(lblError);

            RoundedButton ok = new RoundedButton { Text = "Готово", Size = new Size(160, 46), Location = new Point(24, 136) };
            // Cancel needs no handler: a button's DialogResult closes the modal form with Cancel,
            // which Ask turns into false.
            RoundedButton cancel = new RoundedButton
            {
                Text = "Отмена", Size = new Size(160, 46), Location = new Point(196, 136),
                DialogResult = DialogResult.Cancel
            };
            ok.Click += Ok_Click;
            // Clearing on every edit means the message only ever describes the last submitted
            // attempt.
            tbCode.TextChanged += (s, e) => lblError.Text = "";
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Checked exactly as Form1.button1_Click checks it: trimmed, then hashed.
        /// </summary>
        void Ok_Click(object sender, EventArgs e)
        {
            string code = tbCode.Text.Trim();
            // Trim runs first, so an entry of only spaces counts as blank; a blank entry keeps its
            // text, while a wrong one is wiped so the next try starts empty.
            if (code == "")
            {
                lblError.Text = "Введи код учителя";
            }
            else if (Form1.Sha256(code) != Form1.CodeHash)
            {
                tbCode.Clear();
                lblError.Text = "Неверный код";
            }
            else
            {
                // Setting DialogResult on a form shown with ShowDialog closes it; the return skips
                // the refocus below, which only the failure branches need.
                DialogResult = DialogResult.OK;
                return;
            }
            tbCode.Focus();
        }

        /// <summary>
        /// Shows the prompt over owner and returns true only for the right teacher code.
        /// </summary>
        public static bool Ask(IWin32Window owner)
        {
            // The title-bar close and Escape both give Cancel, so anything other than a matching
            // code returns false.
            using (CodeDialog d = new CodeDialog())
                return d.ShowDialog(owner) == DialogResult.OK;
        }
    }
}
