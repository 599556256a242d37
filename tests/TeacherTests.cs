/*
 * Tests the teacher window: the control switch persists, so each new StudentForm reads it, and its
 * Back and Exit buttons either return to the login or end the program.
 */
using Xunit;

namespace TweeGuard.Tests
{
    /// <summary>
    /// The teacher window is reached behind the code check: made directly, or through OpenNext.
    /// </summary>
    public class TeacherTests : FormTest
    {
        [Fact]
        public void SwitchIsKeptForNextStudentWindow()
        {
            TeacherForm t = new TeacherForm();
            t.Show();
            Assert.NotNull(Find(t, "Контроль включён"));

            Click(t, "Выключить контроль");
            Assert.NotNull(Find(t, "Контроль выключен"));
            // A freshly built StudentForm reads the saved flag, proving the switch was stored
            // rather than only shown.
            Assert.NotNull(Find(new StudentForm("Аня"), "Контроль выключен"));

            Click(t, "Включить контроль");
            Assert.NotNull(Find(new StudentForm("Аня"), "Контроль включён"));
        }

        [Fact]
        public void BackReturnsToLoginAndExitEndsProgram()
        {
            Form1 f = ShowLogin();
            OpenTeacher(f);
            // The Blocker stays paused while the teacher window is open, and Back resumes it.
            Assert.True(Blocker.Paused);
            Assert.False(f.Visible);

            Click(Open<TeacherForm>(), "Назад");
            Assert.True(f.Visible);
            Assert.False(Blocker.Paused);

            OpenTeacher(f);
            Click(Open<TeacherForm>(), "Выйти");
            Assert.True(f.IsDisposed);
        }
    }
}
