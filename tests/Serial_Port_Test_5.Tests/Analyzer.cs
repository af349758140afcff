using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The forms' records are statics, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Serial_Port_Test_5.Tests
{
    /// <summary>
    /// Runs stubs/analyzer.py with a capture, its port linked as COM1 in the working folder.
    /// </summary>
    sealed class Analyzer : IDisposable
    {
        readonly Process process;
        readonly string captureFile = Path.GetTempFileName();

        public Analyzer(string capture)
        {
            File.WriteAllText(captureFile, capture);
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "analyzer.py")))
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            var start = new ProcessStartInfo("python3", "\"" + Path.Combine(folder, "stubs", "analyzer.py") + "\" \"" + captureFile + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            process = Process.Start(start);
            // The first line is printed once the link stands.
            process.StandardOutput.ReadLine();
        }

        /// <summary>The next line the analyzer printed, such as "request: U02".</summary>
        public string ReadLine()
        {
            return process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            Form1.ss.Close();
            process.Kill();
            process.WaitForExit();
            File.Delete(captureFile);
            File.Delete("COM1");
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        public static void ClickMenu(Form form, string menu, string item)
        {
            foreach (MenuItem top in form.Menu.MenuItems)
                foreach (MenuItem sub in top.MenuItems)
                    if (top.Text == menu && sub.Text == item)
                        sub.PerformClick();
        }
    }
}
