/*
 * Runs the built updater in a fresh temporary folder that holds a fake ChoreoMaster.exe and an
 * update archive, then checks the files it leaves behind. xUnit makes a new instance for each
 * test, so each test gets its own folder. Dispose deletes that folder with everything in it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Xunit;

namespace ChoreoMaster.Tests.Updater
{
    // Runs the built net48 updater under Mono, as users run it, with the cmd.exe stand-in of stubs/ on PATH.
    public class UpdaterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "updater test " + Guid.NewGuid().ToString("N"));

        public UpdaterTests()
        {
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(UpdaterBuildFolder(), "ChoreoMasterUpdater.exe"), PathOf("ChoreoMasterUpdater.exe"));
            File.WriteAllText(PathOf("ChoreoMaster.exe"), "old program");
        }

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void UpdateReplacesTheProgramAndCleansUp()
        {
            // The archive's choreomaster.upd entry carries the new program.
            WriteUpdate(("choreomaster.upd", "new program"));

            RunUpdater();

            Assert.Equal("new program", File.ReadAllText(PathOf("ChoreoMaster.exe")));
            Assert.False(File.Exists(PathOf("choreomaster.updz")));
            Assert.False(File.Exists(PathOf("choreomaster.upd")));
            Assert.False(File.Exists(PathOf("ChoreoMaster.exe.bak")));
            // cmd.exe deletes the updater three seconds after it ended
            var deadline = DateTime.Now.AddSeconds(15);
            // Polls every 200 ms for up to 15 s, then asserts once.
            while (File.Exists(PathOf("ChoreoMasterUpdater.exe")) && DateTime.Now < deadline)
            {
                Thread.Sleep(200);
            }
            Assert.False(File.Exists(PathOf("ChoreoMasterUpdater.exe")));
        }

        [Fact]
        public void FailedUnpackingKeepsTheOldProgramAndLeavesNoUpdateFile()
        {
            // A file already exists under the name of one archive entry. The test expects the
            // update to fail without touching that file or the old program.
            File.WriteAllText(PathOf("PdfSharp.dll"), "existing library");
            WriteUpdate(("choreomaster.upd", "new program"), ("PdfSharp.dll", "new library"));

            RunUpdater();

            Assert.Equal("old program", File.ReadAllText(PathOf("ChoreoMaster.exe")));
            Assert.False(File.Exists(PathOf("choreomaster.upd")));
            Assert.False(File.Exists(PathOf("choreomaster.updz")));
            Assert.Equal("existing library", File.ReadAllText(PathOf("PdfSharp.dll")));
        }

        private string PathOf(string name) => Path.Combine(folder, name);

        private void WriteUpdate(params (string Name, string Content)[] entries)
        {
            // Disposing the archive at the end of the method writes it out, so the file is
            // complete before RunUpdater reads it. Each writer is disposed after its entry, which
            // flushes its text.
            using var zip = ZipFile.Open(PathOf("choreomaster.updz"), ZipArchiveMode.Create);
            foreach (var (name, content) in entries)
            {
                using var writer = new StreamWriter(zip.CreateEntry(name).Open());
                writer.Write(content);
            }
        }

        private void RunUpdater()
        {
            var start = new ProcessStartInfo("mono", "ChoreoMasterUpdater.exe") { WorkingDirectory = folder, UseShellExecute = false };
            // The stubs folder comes first on PATH, so its programs are found before the system
            // ones.
            start.Environment["PATH"] = Path.Combine(RepositoryRoot(), "stubs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using var process = Process.Start(start);
            // A run longer than 60 s fails the test.
            Assert.True(process.WaitForExit(60000));
            Assert.Equal(0, process.ExitCode);
        }

        private static string RepositoryRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binaries to the folder that holds ChoreoMaster.sln.
            while (!File.Exists(Path.Combine(dir.FullName, "ChoreoMaster.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        private static string UpdaterBuildFolder()
        {
            // tests/bin/<Configuration>/net10.0/ -> the updater's bin/<Configuration>/net48/
            var configuration = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;
            return Path.Combine(RepositoryRoot(), "003_ChoreoMasterUpdater", "src", "bin", configuration, "net48");
        }
    }
}
