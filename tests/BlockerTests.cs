using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace TweeGuard.Tests
{
    /// <summary>
    /// Runs the real sweep, so only inside the private PID namespace that FormTest demands.
    /// The target is a copy of sleep named taskmgr.
    /// </summary>
    public class BlockerTests : FormTest
    {
        readonly Process taskmgr;

        public BlockerTests()
        {
            string exe = Path.Combine(Dir, "taskmgr");
            Directory.CreateDirectory(Dir);
            File.Copy("/bin/sleep", exe);
            taskmgr = Process.Start(exe, "60");
        }

        public override void Dispose()
        {
            if (!taskmgr.HasExited) taskmgr.Kill();
            taskmgr.WaitForExit();
            base.Dispose();
        }

        [Fact]
        public void StudentSignInClosesTaskManager()
        {
            SignIn(ShowLogin(), "Аня");
            Assert.True(taskmgr.WaitForExit(5000));
        }

        [Fact]
        public void SweepSparesWhileTeacherPausesOrControlIsOff()
        {
            Form1 f = ShowLogin();
            Blocker.Start();
            OpenTeacher(f);
            Assert.False(taskmgr.WaitForExit(2500));

            // Back unpauses, but the teacher turned control off first.
            Click(Open<TeacherForm>(), "Выключить контроль");
            Click(Open<TeacherForm>(), "Назад");
            Assert.False(Blocker.Paused);
            Assert.False(taskmgr.WaitForExit(2500));
        }
    }
}
