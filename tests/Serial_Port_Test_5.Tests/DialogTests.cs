/*
 * Drives the Comm, Memory and About dialogs as modeless forms and checks what each leaves in
 * Form1's static records and on Form1.ss. Comm's records carry the port's open state from one
 * dialog to the next, and Memory's records change only on OK, so each test first resets the
 * records it reads.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static Serial_Port_Test_5.Tests.Analyzer;

namespace Serial_Port_Test_5.Tests
{
    public class DialogTests
    {
        [Fact]
        public void CommOpensThePortAndRestoresItsStateOnOk()
        {
            using (new Analyzer("S&0A0KP"))
            {
                // The records are statics shared by every test, so they are reset here before
                // Comm's Load restores them.
                Form1.comPortSelectRecord = 0;
                Form1.portOpenClosedRecord = 0;
                var comm = new Comm();
                comm.Show();
                Click(comm, "portOpenButton");
                Assert.Equal("Open", Find<TextBox>(comm, "portStatusTextBox").Text);
                // Form1.ss is on the stand-in's port: a request gets the capture's count line.
                byte[] request = Encoding.ASCII.GetBytes("U02\r\n");
                Form1.ss.Write(request, 0, request.Length);
                // The answer's first byte is the capture's length in hex: "S&0A0KP" is 7
                // characters, so it is '7'.
                Assert.Equal('7', (char)Form1.ss.ReadByte());
                Click(comm, "closeCommButton");
                Assert.Equal(0, Form1.comPortSelectRecord);
                // OK stored the open port as 1, and the port itself stays open after the dialog
                // closes.
                Assert.Equal(1, Form1.portOpenClosedRecord);

                comm = new Comm();
                comm.Show();
                Assert.Equal("Open", Find<TextBox>(comm, "portStatusTextBox").Text);
                Assert.False(Find<Button>(comm, "portOpenButton").Enabled);
                Click(comm, "portCloseButton");
                Assert.Equal("Closed", Find<TextBox>(comm, "portStatusTextBox").Text);
                // With the port closed, SerialStream's Port getter throws before any read is
                // tried.
                Assert.Throws<InvalidOperationException>(() => Form1.ss.ReadByte());
                comm.Close();
            }
        }

        [Fact]
        public void MemoryStoresThePickedIndicesOnOkAndNotOnCancel()
        {
            Form1.memoryDepthRecord = 0;
            Form1.preTrigRecord = 2;
            var memory = new Memory();
            memory.Show();
            // Index 7 of the depth list is the one the next dialog loads back as "256".
            Find<ComboBox>(memory, "memoryDepthString").SelectedIndex = 7;
            Find<ComboBox>(memory, "preTrigString").SelectedIndex = 3;
            Click(memory, "oKMemButton");
            Assert.Equal(7, Form1.memoryDepthRecord);
            Assert.Equal(3, Form1.preTrigRecord);

            memory = new Memory();
            memory.Show();
            Assert.Equal("256", Find<ComboBox>(memory, "memoryDepthString").Text);
            Find<ComboBox>(memory, "memoryDepthString").SelectedIndex = 1;
            Find<ComboBox>(memory, "preTrigString").SelectedIndex = 0;
            Click(memory, "cancelMemButton");
            Assert.Equal(7, Form1.memoryDepthRecord);
            Assert.Equal(3, Form1.preTrigRecord);
        }

        [Fact]
        public void AboutClosesOnOk()
        {
            var about = new About();
            about.Show();
            Click(about, "oKButton");
            // Closing a form shown with Show disposes it, so IsDisposed shows that OK closed the
            // dialog.
            Assert.True(about.IsDisposed);
        }
    }
}
