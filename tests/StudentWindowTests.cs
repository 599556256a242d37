/*
 * Checks that leaving the student window needs the teacher code: a wrong code through the exit
 * button and a prompt answered with nothing both leave the window and the login in place.
 */
using Xunit;

namespace TweeGuard.Tests
{
    public class StudentWindowTests : FormTest
    {
        [Fact]
        public void ExitWithWrongCodeOrCancelKeepsWindowOpen()
        {
            Form1 f = ShowLogin();
            SignIn(f, "Аня");
            StudentForm s = Open<StudentForm>();

            var errors = AnswerCodeDialog("не тот код");
            Click(s, "Выйти");
            Assert.Equal(new[] { "Неверный код" }, errors);
            Assert.True(s.Visible);

            // Closing the window itself asks the same way.
            errors = AnswerCodeDialog();
            s.Close();
            Pump();
            Assert.Empty(errors);
            Assert.True(s.Visible);
            Assert.False(f.IsDisposed);
        }
    }
}
