/*
 * Turns a captured I2C bus event string into readable text, one numbered message per start or per
 * stop that has no open message. i2CTextDecode checks the hex byte count against the buffer,
 * resets the static decoder state, then walks the buffer one character at a time and passes each
 * event letter to a helper. Each helper reads its own trailing hex digits, flags or timestamp and
 * advances the shared index itself. Helpers append tokens to the active line, startChar and
 * stopChar flush finished messages into the output, and the main loop wraps long lines into the
 * accumulated buffer.
 */
using System;
using System.Windows.Forms;

namespace Serial_Port_Test_5
{
    public class TextFormat
    {

        /// <summary>
        /// The trimmed buffer; i2CDBIndex is the read position that the main loop and every helper
        /// advance.
        /// </summary>
        private static string i2CDataBuffer;
        private static int i2CDataBufferLen;
        /// <summary>
        /// True between a start and its stop; a stop with no open message opens its own message
        /// instead, tracked by messStopOpen.
        /// </summary>
        private static bool messOpen = false;
        private static bool messStopOpen = false;
        private static int i2CDBIndex = 0;
        /// <summary>
        /// messBuffActive is the line being built, messBuffAccumulate holds that message's already
        /// wrapped lines, and i2CMessBuff is the finished output.
        /// </summary>
        private static string messBuffActive;
        private static int messageNumber;
        private static string i2CMessBuff;
        /// <summary>
        /// Set by a 10-bit address header; together with write10BitFlag and firstDataFlg it makes
        /// the next data byte print as the low address part.
        /// </summary>
        private static bool address10Bit = false;
        private static bool write10BitFlag = false;
        private static bool firstDataFlg;
        private static string messBuffAccumulate;
        /// <summary>
        /// Set by trigChar; the next message to open skips its blank line and starts with a
        /// separator.
        /// </summary>
        private static bool trigEventFlg = false;

        /// <summary>
        /// Returns the decoded text, or throws ArgumentOutOfRangeException on a count mismatch, a
        /// zero count or when no message was opened; a count that is not hex makes Convert throw.
        /// </summary>
        public static string i2CTextDecode(string i2CDataBufferl, string memByteCntStr)
        {
            i2CDataBuffer = i2CDataBufferl;   // initialize the textformatter memory buffer pointer
            char[] errorChars = "!\r\n".ToCharArray();
            memByteCntStr = memByteCntStr.Trim(errorChars);
            UInt32 memByteCnt = Convert.ToUInt32(memByteCntStr, 16);
            // Uses the untrimmed length: for count "1A" (26) the buffer must have exactly 29
            // characters. A zero count with a 3-character buffer passes here and fails the next
            // check.
            if (memByteCnt + 3 != i2CDataBuffer.Length)
                throw new ArgumentOutOfRangeException("Memory Byte Count / I2C Data Buffer Mismatch");
            if (memByteCnt == 0) throw new ArgumentOutOfRangeException("I2C Data Buffer Empty");
            i2CDataBuffer = i2CDataBuffer.Trim(errorChars);   // The buffer characters are grouped 3 or 4 per byte.
            i2CDataBufferLen = i2CDataBuffer.Length;         // so use the string length to find the end of the buffer
            // Every static field is reset, since values left by a previous call would otherwise
            // carry into this decode.
            messBuffActive = "";
            messageNumber = 1;
            i2CMessBuff = "";
            messBuffAccumulate = "";
            messOpen = false;
            messStopOpen = false;
            i2CDBIndex = 0;
            address10Bit = false;
            write10BitFlag = false;
            firstDataFlg = true;
            trigEventFlg = false;
            char i2CDBChar;
            bool firstStart = false;
            while (i2CDBIndex < i2CDataBufferLen)             // loop while we still have data in the buffer
            {
                // Runs once per input character, so a line breaks at the first token boundary
                // after it passes 75 characters. The 11 spaces match the width of " Msg 001   ",
                // so continuation lines line up under the first event.
                if (messBuffActive.Length > 75 && messBuffActive.Length < 84)   // If the current message is at least 3/4 of a line
                {                                // long and within a tab position or the next character
                    messBuffAccumulate += messBuffActive + "\r\n";  // would go past the line, move it to the accumulated buffer;
                    messBuffActive = "           ";      // add start of line padding
                }
                i2CDBChar = i2CDataBuffer[i2CDBIndex];// get the current i2c buffer character
                i2CDBIndex++;               // increment the buffer index pointer
                // Any characters before the first S or P are skipped; if neither appears, the
                // search stops at the end of the buffer and the "no start" error below is given.
                while (!firstStart && i2CDBChar != 'S' && i2CDBChar != 'P' && i2CDBIndex < i2CDataBufferLen) // Search for the first S or P to start i2C decode
                    i2CDBChar = i2CDataBuffer[i2CDBIndex++];
                    // This line is outside the search loop and runs on every pass, so the search
                    // happens only for the first character.
                    firstStart = true;    // Set flag. No longer search for S or P
                // 'O' and unknown characters, including hex digits left behind after a parse
                // error, are ignored.
                switch (i2CDBChar)
                {
                    case 'S':                                   // start character found
                        startChar();                            // process it
                        break;
                    case 'K':                                   // ACK character found
                        aCKChar();                              // process it
                        break;
                    case 'N':                                   // NACK character found
                        nACKChar();                             // process it
                        break;
                    case 'P':                                   // stop character found
                        stopChar();                             // process it
                        break;
                    case 'O':                                   // No-data (clockstretch) event character found
                        break;
                    case '#':                                   // data character found
                        dataChar();                             // process it
                        break;
                    case '%':                                   // error character found
                        errorChar();                            // process it
                        break;
                    case '&':                                   // address character found
                        addressChar();                          // process it
                        break;
                    case '*':                                   // Trigger Event
                        trigChar();
                        break;
                    default:
                        break;
                }// end switch

            }   // end while

            // messageNumber grows on each start and on each stop that opens its own message, so 1
            // means neither occurred.
            if (messageNumber == 1)
                throw new ArgumentOutOfRangeException("No I2C start event in data buffer");

            // The last message gets no trailing line break; earlier ones were flushed by startChar
            // or stopChar.
            i2CMessBuff = i2CMessBuff + messBuffAccumulate + messBuffActive;

            return i2CMessBuff;

        }   // end i2CTextDecode function

        /// <summary>
        /// Closes the current message and opens a numbered "&lt;Start&gt;" one. The error, trigger
        /// and timestamp after the 'S' belong to the message being closed: they are written to its
        /// line before it is flushed.
        /// </summary>
        private static void startChar()
        {
            // With a message still open this is a repeated start; the index skips the '%' so
            // errorChar reads the code that follows it.
            if (messOpen && i2CDBIndex + 1 < i2CDataBufferLen && i2CDataBuffer[i2CDBIndex] == '%')
            {
                i2CDBIndex++;
                errorChar();
            }

            if (i2CDBIndex < i2CDataBufferLen && i2CDataBuffer[i2CDBIndex] == '*')
            {
                trigChar();
                if (i2CDBIndex < i2CDataBufferLen)
                    i2CDBIndex++;
            }

            // A timestamp takes six characters, 'T' plus five hex digits. A value above 1048500
            // prints as "t>1.0485s"; for example "T003E8" prints "t=1000us".
            if (i2CDBIndex + 5 < i2CDataBufferLen && i2CDataBuffer[i2CDBIndex] == 'T')
            {
                try
                {
                    string t = i2CDataBuffer.Substring(i2CDBIndex + 1, 5);
                    uint timeStamp = Convert.ToUInt32(t, 16);
                    t = timeStamp.ToString();
                    // PadRight puts the timestamp in a fixed column, even when the line is already
                    // near the wrap limit.
                    messBuffActive = messBuffActive.PadRight(85);
                    if (timeStamp > 1048500)
                        messBuffActive += "t>1.0485s";
                    else
                        messBuffActive = messBuffActive + "t=" + t + "us";
                    i2CDBIndex += 6;
                }
                catch (Exception)
                {
                    messBuffActive = messBuffActive.PadRight(85);
                    messBuffActive += "t=Error!";
                    // A field that is not valid hex still consumes all six characters.
                    i2CDBIndex += 6;
                }
            }

            // On the first message both buffers are empty, so the output opens with two line
            // breaks. After a trigger the blank line between messages is left out.
            i2CMessBuff = i2CMessBuff + messBuffAccumulate + messBuffActive + "\r\n";
            if (!trigEventFlg)
                i2CMessBuff += "\r\n";

            // d3 pads to three digits, so 7 gives " Msg 007   <Start>"; numbers above 999 widen
            // the header.
            messBuffActive = " Msg " + string.Format("{0:d3}", messageNumber) + "   <Start>";
            messBuffAccumulate = "";
            messageNumber++;
            messOpen = true;
            messStopOpen = false;
            address10Bit = false;
            write10BitFlag = false;
            firstDataFlg = true;
            // The separator prepended by trigChar goes out with the flushed message; this second
            // one opens the new message, so the trigger is fenced by two separator lines.
            if (trigEventFlg) 
            {
                messBuffAccumulate = "________________________________________________________________________________________________\r\n\r\n";
                trigEventFlg = false;
            }
        }

        /// <summary>
        /// A stop ending an open message appends "&lt;Stop&gt;" and closes it. A stop with no open
        /// message opens its own numbered message, and further stops before any start are appended
        /// to that one.
        /// </summary>
        private static void stopChar()
        {
            if (messOpen)
            {
                // These follow-up fields are read only when a message is open. Otherwise the main
                // loop takes them: '%' and '*' decode as usual, while a 'T' and its digits fall to
                // the default case.
                if (i2CDBIndex + 1 < i2CDataBufferLen && i2CDataBuffer[i2CDBIndex] == '%')
                {
                    i2CDBIndex++;
                    errorChar();
                }
                if (i2CDBIndex < i2CDataBufferLen && i2CDataBuffer[i2CDBIndex] == '*')
                {
                    trigChar();
                    if (i2CDBIndex < i2CDataBufferLen)
                        i2CDBIndex++;
                }

                if (i2CDBIndex + 5 < i2CDataBufferLen && i2CDataBuffer[i2CDBIndex] == 'T')
                {
                    if (i2CDataBuffer[i2CDBIndex] == 'T')
                    {
                        try
                        {
                            string t = i2CDataBuffer.Substring(i2CDBIndex + 1, 5);
                            uint timeStamp = Convert.ToUInt32(t, 16);
                            t = timeStamp.ToString();
                            messBuffActive += "<Stop>";
                            // The line is at least 85 characters after this, outside the 76–83
                            // wrap window, so it stays one line until the next start flushes it.
                            messBuffActive = messBuffActive.PadRight(85);
                            if (timeStamp > 1048500)
                                messBuffActive += "t>1.0485s";
                            else
                                messBuffActive = messBuffActive + "t=" + t + "us";
                            i2CDBIndex += 6;
                            // Clearing both flags means a later 'P' with no start before it opens
                            // a new stop-only message.
                            messOpen = false;
                            messStopOpen = false;
                        }
                        catch (Exception)
                        {
                            messBuffActive += "<Stop>";
                            messBuffActive = messBuffActive.PadRight(85);
                            messBuffActive += "t=Error!";
                            i2CDBIndex += 6;
                            messOpen = false;
                            messStopOpen = false;
                        }
                    }
                }
                else
                {
                    messBuffActive += "<Stop>";
                    messOpen = false;
                    messStopOpen = false;
                }
            }
            else if (!messStopOpen)
            {
                i2CMessBuff = i2CMessBuff + messBuffAccumulate + messBuffActive + "\r\n";
                if (!trigEventFlg)
                    i2CMessBuff += "\r\n";

                messBuffActive = " Msg " + string.Format("{0:d3}", messageNumber) + "   <Stop>";
                messBuffAccumulate = "";
                messageNumber++;
                messStopOpen = true;
                if (trigEventFlg)
                {
                    messBuffAccumulate = "________________________________________________________________________________________________\r\n\r\n";
                    trigEventFlg = false;
                }
            }
            else if (messStopOpen)
                messBuffActive += "<Stop>";
        }

        /// <summary>
        /// Reads three hex characters after '&amp;'. If fewer remain, the index is pushed past the
        /// end, which ends the main loop and drops the partial field.
        /// </summary>
        private static void addressChar()
        {
            if (i2CDBIndex + 3 > i2CDataBufferLen)
            {
                i2CDBIndex = i2CDataBufferLen + 1;
                return;
            }
            UInt32 address;
            string a;
            // On a parse error only one character is skipped; the main loop then reads the rest,
            // and hex digits fall to its default case.
            try { a = i2CDataBuffer.Substring(i2CDBIndex, 3); address = Convert.ToUInt32(a, 16); }
            catch (Exception) { messBuffActive += "[Address Error!]"; i2CDBIndex += 1; return; }
            char rw;
            // Bits 7–3 equal to 11110 mark a 10-bit header: bits 2–1 are the top address bits and
            // bit 0 is R/W. For "0F2", 0xF2 & 0x07 = 0x02, bit 0 is clear so W, and the shift
            // gives 01, printing "[Add10:01][W]".
            if ((address & 0xF8) == 0xF0)
            {
                address &= 0x07;
                if ((address & 0x01) == 0x01)
                    rw = 'R';
                else
                {
                    rw = 'W';
                    write10BitFlag = true;
                }
                address >>= 1;
                messBuffActive += "[Add10:" + string.Format("{0:X2}", address) + "][" + rw + "]";
                address10Bit = true;
                i2CDBIndex += 3;
            }
            else
            {
                if ((address & 0x01) == 0x01)
                    rw = 'R';
                else
                    rw = 'W';
                // The 7-bit value prints unshifted and still includes the R/W bit, so "090" prints
                // "[Add:90(W)]".
                messBuffActive += "[Add:" + string.Format("{0:X2}", address) + "(" + rw + ")]";
                i2CDBIndex += 3;
            }
        }

        /// <summary>
        /// Reads two hex characters after '#'. A short tail ends the loop, as in addressChar, and a
        /// parse error skips one character.
        /// </summary>
        private static void dataChar()
        {
            if (i2CDBIndex + 2 > i2CDataBufferLen)
            {
                i2CDBIndex = i2CDataBufferLen + 1;
                return;
            }
            UInt32 data;
            try { string d = i2CDataBuffer.Substring(i2CDBIndex, 2); data = Convert.ToUInt32(d, 16); }
            catch (Exception) { messBuffActive += "[Data Error!]"; i2CDBIndex++; return; }
            // After a 10-bit write header, the message's first data byte is taken as the low
            // address byte. firstDataFlg is set again by each start, so this happens once per
            // message.
            if (address10Bit && firstDataFlg && write10BitFlag)
            {
                messBuffActive += "[Add10:" + string.Format("{0:X2}", data) + "]";
                firstDataFlg = false;
                i2CDBIndex += 2;
            }
            else
            {
                messBuffActive += "[#" + string.Format("{0:X2}", data) + "]";
                i2CDBIndex += 2;
            }
        }

        private static void aCKChar()
        {
            messBuffActive += "<ACK>";
        }

        private static void nACKChar()
        {
            messBuffActive += "<NACK>";
        }

        /// <summary>
        /// Prepends a separator and '*' to the current message's wrapped lines, so they print above
        /// it when it is flushed. The flag stays set until the next message opens.
        /// </summary>
        private static void trigChar()
        {
            messBuffAccumulate = "________________________________________________________________________________________________\r\n\r\n" + '*' + messBuffAccumulate;
            trigEventFlg = true;
        }

        /// <summary>
        /// Reads the one code character after '%', which the caller or the main loop has already
        /// consumed, and always advances past it. At the end of the buffer the index is pushed past
        /// the end instead.
        /// </summary>
        private static void errorChar()
        {
            if (i2CDBIndex + 1 > i2CDataBufferLen)
            {
                i2CDBIndex = i2CDataBufferLen + 1;
                return;
            }
            switch (i2CDataBuffer[i2CDBIndex])
            {
                case '1':
                    messBuffActive += "<Frame Error!>";
                    i2CDBIndex++;
                    break;
                case '2':
                    messBuffActive += "<ACK/NACK Error!>";
                    i2CDBIndex++;
                    break;
                default:
                    messBuffActive += "<Error, Error!>";
                    i2CDBIndex++;
                    break;
            }
        }
    }
}
