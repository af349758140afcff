/*
 * Checks the upload end to end against analyzer.py through Form1's menu, then feeds captures
 * straight to TextFormat.i2CTextDecode to pin its layout: numbering, addresses, acknowledges,
 * timestamps, triggers, error codes, wrapping and the errors it throws.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static Serial_Port_Test_5.Tests.Analyzer;

namespace Serial_Port_Test_5.Tests
{
    public class UploadTests
    {
        [Fact]
        public void UploadSendsTheMemoryChoicesAndShowsTheDecodedCapture()
        {
            using (var analyzer = new Analyzer("S&0A0K#12KPT003E8"))
            {
                Form1.comPortSelectRecord = 0;
                Form1.portOpenClosedRecord = 0;
                var comm = new Comm();
                comm.Show();
                Click(comm, "portOpenButton");
                Click(comm, "closeCommButton");
                Form1.memoryDepthRecord = 7;
                Form1.preTrigRecord = 3;
                var form = new Form1();
                form.Show();
                ClickMenu(form, "&Trace", "&Upload");
                // The request is "U" plus the depth and pre-trigger indices, so 7 and 3 give
                // "U73".
                Assert.Equal("request: U73", analyzer.ReadLine());
                // The decoded text opens with "\r\n\r\n", so the column-85 timestamp pads to 89;
                // T003E8 shows as t=1000us because 0x3E8 is 1000.
                Assert.Equal("\r\n\r\n Msg 001   <Start>[Add:A0(W)]<ACK>[#12]<ACK><Stop>".PadRight(89) + "t=1000us",
                    Find<TextBox>(form, "traceTextBox").Text);
                form.Close();
            }
        }

        static string Decode(string capture)
        {
            // Builds the answer as the upload reads it: the count line is the capture's length in
            // hex, and both parts end in "!\r\n", so "S&0A0P" gives "6!\r\n".
            return TextFormat.i2CTextDecode(capture + "!\r\n", capture.Length.ToString("X") + "!\r\n");
        }

        [Fact]
        public void AddressesAndAcknowledges()
        {
            Assert.Equal("\r\n\r\n Msg 001   <Start>[Add:A0(W)]<ACK>[#12]<ACK>\r\n\r\n Msg 002   <Start>[Add:A1(R)]<NACK><Stop>",
                Decode("S&0A0K#12KS&0A1NP"));
            // 10-bit: the two upper bits from 11110xx; on a write the next byte is the low part.
            Assert.EndsWith(" Msg 001   <Start>[Add10:03][W]<ACK>[Add10:C8]<ACK>[#01]\r\n\r\n Msg 002   <Start>[Add10:03][R]<ACK>[#C8]",
                Decode("S&0F6K#C8K#01S&0F7K#C8"));
        }

        [Fact]
        public void StopsWithoutAStartShareOneNumberedLine()
        {
            // The x adds nothing to the text, and the start later in the capture keeps the
            // no-start error from being thrown.
            Assert.Equal("\r\n\r\n Msg 001   <Stop><Stop>\r\n\r\n Msg 002   <Start>[Add:A0(W)]<Stop>", Decode("xPPS&0A0P"));
        }

        [Fact]
        public void TimestampsAreLinedUpAtColumn85()
        {
            string text = Decode("S&0A0PT003E8S&0A0PTFFFFFS&0A0PTZZZZZS&0A1ST00010");
            Assert.Contains(" Msg 001   <Start>[Add:A0(W)]<Stop>".PadRight(85) + "t=1000us\r\n", text);
            // 0xFFFFF is 1048575 us, shown as t>1.0485s; ZZZZZ is not hex and shows as t=Error!.
            Assert.Contains(" Msg 002   <Start>[Add:A0(W)]<Stop>".PadRight(85) + "t>1.0485s\r\n", text);
            Assert.Contains(" Msg 003   <Start>[Add:A0(W)]<Stop>".PadRight(85) + "t=Error!\r\n", text);
            // A timestamp after a start closes the message before it.
            Assert.Contains(" Msg 004   <Start>[Add:A1(R)]".PadRight(85) + "t=16us\r\n", text);
        }

        [Fact]
        public void ATriggerDrawsADividerAboveAndBelowItsMessage()
        {
            // The trigger mark * prefixes its message line, and a row of 96 underscores sits above
            // and below it.
            string divider = new string('_', 96) + "\r\n\r\n";
            Assert.Equal("\r\n\r\n" + divider + "* Msg 001   <Start>[Add:A0(W)]<Stop>\r\n" + divider + " Msg 002   <Start>[Add:A1(R)]<Stop>",
                Decode("S&0A0P*S&0A1P"));
        }

        /// <summary>
        /// The codes %1, %2 and %7 show as the frame, ACK/NACK and general error marks; the %7
        /// after the stop still lands before &lt;Stop&gt;.
        /// </summary>
        [Fact]
        public void ErrorCodes()
        {
            // An error right after a stop belongs to the message that the stop closes.
            Assert.EndsWith(" Msg 001   <Start>[Add:A0(W)]<Frame Error!><ACK/NACK Error!><Error, Error!><Stop>", Decode("S&0A0%1%2P%7"));
        }

        [Fact]
        public void ALongMessageWrapsOntoAnIndentedLine()
        {
            // lines[2] is the message line because the text opens with two empty lines.
            string[] lines = Decode("S&0A0" + string.Concat(System.Linq.Enumerable.Repeat("#00K", 8))).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.Equal(" Msg 001   <Start>[Add:A0(W)]" + string.Concat(System.Linq.Enumerable.Repeat("[#00]<ACK>", 5)), lines[2]);
            // Five bytes fit on the first line, and the other three wrap under an 11-space indent,
            // the width of " Msg 001   ".
            Assert.Equal("           " + string.Concat(System.Linq.Enumerable.Repeat("[#00]<ACK>", 3)), lines[3]);
        }

        [Fact]
        public void DecoderErrors()
        {
            // Each decoder error is an ArgumentOutOfRangeException whose ParamName carries the
            // message: a count of 5 against a six-byte capture, a count of 0, and a capture with
            // no start.
            Assert.Equal("Memory Byte Count / I2C Data Buffer Mismatch",
                Assert.Throws<ArgumentOutOfRangeException>(() => TextFormat.i2CTextDecode("S&0A0P!\r\n", "5!\r\n")).ParamName);
            Assert.Equal("I2C Data Buffer Empty",
                Assert.Throws<ArgumentOutOfRangeException>(() => TextFormat.i2CTextDecode("!\r\n", "0!\r\n")).ParamName);
            Assert.Equal("No I2C start event in data buffer",
                Assert.Throws<ArgumentOutOfRangeException>(() => Decode("K#12K")).ParamName);
        }
    }
}
