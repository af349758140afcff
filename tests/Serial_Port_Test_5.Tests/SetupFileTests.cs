/*
 * Round-trips Form1's static records through SaveSetup and OpenSetup, then checks that a file
 * which does not deserialize as a setup leaves the records as they were.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static Serial_Port_Test_5.Tests.Analyzer;

namespace Serial_Port_Test_5.Tests
{
    public class SetupFileTests
    {
        [Fact]
        public void OpenSetupRestoresTheSavedRecords()
        {
            string setupFile = Path.GetTempFileName();
            Form1.memoryDepthRecord = 7;
            Form1.preTrigRecord = 3;
            Form1.trigModeRecord = 2;
            Form1.addressValueRecord = "A0";
            Form1.timingCLKPublic = "100kHz";
            Form1.timingTrigPosPublic = "10";
            // GetTempFileName made an empty file, and SaveSetup's FileMode.Create overwrites it
            // with the snapshot.
            Form1.SaveSetup(setupFile);

            // The saved records are changed so that each assertion below passes only if OpenSetup
            // wrote the saved value back.
            Form1.memoryDepthRecord = 1;
            Form1.preTrigRecord = 0;
            Form1.trigModeRecord = 0;
            Form1.addressValueRecord = null;
            Form1.timingCLKPublic = null;
            Form1.timingTrigPosPublic = null;
            Form1.OpenSetup(setupFile);
            Assert.Equal(2, Form1.trigModeRecord);
            Assert.Equal("A0", Form1.addressValueRecord);
            Assert.Equal("100kHz", Form1.timingCLKPublic);
            Assert.Equal("10", Form1.timingTrigPosPublic);
            var memory = new Memory();
            memory.Show();
            // The restored indices 7 and 3 load into Memory as "256" and "75%".
            Assert.Equal("256", Find<ComboBox>(memory, "memoryDepthString").Text);
            Assert.Equal("75%", Find<ComboBox>(memory, "preTrigString").Text);
            memory.Close();

            // A file that is not a setup changes no record.
            File.WriteAllText(setupFile, "not a setup");
            Assert.ThrowsAny<Exception>(() => Form1.OpenSetup(setupFile));
            // OpenSetup assigns only after Deserialize returns, so the throw leaves the restored 7
            // in place.
            Assert.Equal(7, Form1.memoryDepthRecord);
            File.Delete(setupFile);
        }
    }
}
