/*
 * xUnit tests that drive the login form through controls looked up by name with the FormTest
 * helpers. They cover the layout change when the role switches and a student sign-in that writes
 * the user file and opens the student window. Also covered are a teacher sign-in whose wrong codes
 * count down to a lockout, a remembered student opened at start, and a login close that goes
 * through the code prompt.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TweeGuard.Tests
{
    public class LoginTests : FormTest
    {
        [Fact]
        public void CodeFieldShowsForTeacherOnly()
        {
            Form1 f = ShowLogin();
            Assert.Single(f.Controls.OfType<GradientPanel>().Single().Controls.OfType<PictureBox>());
            Assert.True(Get<RoundedPanel>(f, "nameWrap").Visible);
            Assert.False(Get<RoundedPanel>(f, "codeWrap").Visible);
            Assert.False(Get<CheckBox>(f, "chkShow").Visible);
            // The button sits at 224 in student mode and moves to 336, 112 lower, once the code
            // field and its checkbox appear; the card grows to 410.
            Assert.Equal(224, Get<RoundedButton>(f, "btnGo").Top);

            Get<RoundedRadio>(f, "rbAdmin").Checked = true;
            // The radios are exclusive: checking rbAdmin clears rbUser.
            Assert.False(Get<RoundedRadio>(f, "rbUser").Checked);
            Assert.True(Get<RoundedPanel>(f, "codeWrap").Visible);
            Assert.Equal("Показать код", Get<CheckBox>(f, "chkShow").Text);
            Assert.True(Get<CheckBox>(f, "chkShow").Visible);
            Assert.Equal(336, Get<RoundedButton>(f, "btnGo").Top);
            Assert.Equal(410, Get<RoundedPanel>(f, "card").Height);

            // Leaving the teacher role drops the typed code.
            Get<TextBox>(f, "tbCode").Text = "123";
            Get<RoundedRadio>(f, "rbUser").Checked = true;
            Assert.Equal("", Get<TextBox>(f, "tbCode").Text);
            Assert.False(Get<RoundedPanel>(f, "codeWrap").Visible);
        }

        [Fact]
        public void StudentSignInNeedsNameThenSavesAndOpensStudentWindow()
        {
            Form1 f = ShowLogin();
            // A name of only spaces counts as empty, so the error shows, no student window opens
            // and the user file is never created.
            SignIn(f, "  ");
            Assert.Equal("Введи имя", Get<Label>(f, "lblError").Text);
            Assert.Null(Open<StudentForm>());
            Assert.False(File.Exists(UserFile));

            SignIn(f, " Аня ");
            // Surrounding spaces are trimmed before saving; the first two lines refill the login
            // fields and the third names the student window, as the remembered-student test below
            // relies on.
            Assert.Equal(new[] { "Аня", "user", "Аня" }, File.ReadAllLines(UserFile));
            StudentForm s = Open<StudentForm>();
            Assert.NotNull(Find(s, "Аня"));
            Assert.NotNull(Find(s, "Контроль включён"));
            Assert.False(f.Visible);
        }

        [Fact]
        public void TeacherSignInRefusesEmptyAndWrongCodesThenLocks()
        {
            Form1 f = ShowLogin();
            Get<RoundedRadio>(f, "rbAdmin").Checked = true;
            SignIn(f, "Мария");
            Assert.Equal("Введи код учителя", Get<Label>(f, "lblError").Text);

            // Each wrong code empties the field and lowers the remaining count, from 2 to 1; the
            // third wrong code locks sign-in.
            string[] expected = { "Неверный код. Осталось попыток: 2", "Неверный код. Осталось попыток: 1", "Слишком много попыток" };
            foreach (string message in expected)
            {
                Get<TextBox>(f, "tbCode").Text = "не тот код";
                Click(f, "Войти");
                Assert.Equal(message, Get<Label>(f, "lblError").Text);
                Assert.Equal("", Get<TextBox>(f, "tbCode").Text);
            }
            RoundedButton go = Get<RoundedButton>(f, "btnGo");
            Assert.False(go.Enabled);
            // After the lockout the button is disabled with a 30 second wait, no teacher window
            // opens, the login stays shown and nothing is saved.
            Assert.Equal("Подожди 30 с", go.Text);
            Assert.Null(Open<TeacherForm>());
            Assert.True(f.Visible);
            Assert.False(File.Exists(UserFile));
        }

        [Fact]
        public void RememberedStudentOpensAtStartAndLoginComesBack()
        {
            // The file is written before ShowLogin so the form finds it at start and opens the
            // remembered student at once.
            Directory.CreateDirectory(Path.GetDirectoryName(UserFile));
            File.WriteAllLines(UserFile, new[] { "Мария", "admin", "Петя" });
            Form1 f = ShowLogin();
            StudentForm s = Open<StudentForm>();
            Assert.NotNull(Find(s, "Петя"));
            // The login fields still take the first two lines even though the third opens a
            // student window straight away.
            Assert.Equal("Мария", Get<TextBox>(f, "tbName").Text);
            Assert.True(Get<RoundedRadio>(f, "rbAdmin").Checked);

            // Back needs no code and shows the login again at full opacity.
            Click(s, "Назад");
            Assert.True(s.IsDisposed);
            Assert.True(f.Visible);
            Assert.Equal(1, f.Opacity);
        }

        [Fact]
        public void ClosingLoginAsksForCodeAndCancelKeepsIt()
        {
            Form1 f = ShowLogin();
            // The prompt is answered with an empty code, which only produces the blank-code
            // message, so the close is refused.
            var errors = AnswerCodeDialog("");
            f.Close();
            Pump();
            Assert.Equal(new[] { "Введи код учителя" }, errors);
            // A refused close must neither dispose nor hide the login.
            Assert.False(f.IsDisposed);
            Assert.True(f.Visible);
        }
    }
}
