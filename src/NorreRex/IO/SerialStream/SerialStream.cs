using System;
using System.IO;
using System.Runtime.InteropServices;
#region NorreRex.IO.SerialStream
namespace NorreRex.IO.SerialStream
{
    /// <summary>
    /// Flow control of a serial port
    /// </summary>
    public enum FlowControl
    {
        /// <summary>
        /// No flow control
        /// </summary>
        None
    }

    /// <summary>
    /// Parity of a serial port
    /// </summary>
    public enum Parity
    {
        /// <summary>
        /// No parity bit
        /// </summary>
        None
    }

    /// <summary>
    /// A serial port as a stream. The port's name is the path of its device file; its line is set
    /// through the C library's termios calls.
    /// </summary>
    public class SerialStream : Stream
    {
        private FileStream port;
        private SerialTimeouts timeouts;

        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int fd, int optionalActions, byte[] termios);
        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)]
        private static extern int cfsetspeed(byte[] termios, uint speed);

        /// <summary>
        /// Gets or sets the timeouts of the port: SetPortSettings applies the read total timeout
        /// constant, after which a read that gets nothing throws TimeoutException
        /// </summary>
        public SerialTimeouts Timeouts
        {
            get { return timeouts; }
            set { timeouts = value; }
        }

        /// <summary>
        /// Opens the port; throws when it cannot be opened
        /// </summary>
        /// <param name="portName">The path of the port's device file</param>
        public void Open(string portName)
        {
            port = new FileStream(portName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }

        /// <summary>
        /// Sets the port to raw 8-bit data at the given rate
        /// </summary>
        /// <param name="baudRate">The rate in bits per second</param>
        /// <param name="flowControl">The flow control: None is the only one, and its bits are cleared</param>
        /// <param name="parity">The parity: None is the only one, and its bit is cleared</param>
        public void SetPortSettings(uint baudRate, FlowControl flowControl, Parity parity)
        {
            int fd = (int)Port.SafeFileHandle.DangerousGetHandle();
            // glibc's termios is 60 bytes: four 32-bit flag words, c_line, then c_cc at offset 17.
            byte[] termios = new byte[60];
            Check(tcgetattr(fd, termios));
            // cfmakeraw clears the parity bit and input flow control and sets 8 data bits.
            cfmakeraw(termios);
            // VTIME, c_cc[5], waits up to the read timeout, in tenths of a second, for a first byte;
            // VMIN, c_cc[6], at 0 lets a read end with nothing when it runs out.
            termios[17 + 5] = (byte)Math.Min(255, timeouts.ReadTotalTimeoutConstant / 100);
            termios[17 + 6] = 0;
            // CRTSCTS, the hardware flow control bit, is the top bit of c_cflag at offset 8.
            termios[11] &= 0x7F;
            // glibc's cfsetspeed takes the rate itself as well as its B-constant.
            Check(cfsetspeed(termios, baudRate));
            Check(tcsetattr(fd, 0, termios));
        }

        private static void Check(int result)
        {
            if (result != 0)
                throw new IOException("Serial port settings failed, error " + Marshal.GetLastWin32Error());
        }

        private FileStream Port
        {
            get
            {
                if (port == null)
                    throw new InvalidOperationException("The serial port is not open");
                return port;
            }
        }

        /// <summary>
        /// Closes the port; the same object can open it again
        /// </summary>
        public override void Close()
        {
            if (port != null)
                port.Close();
            port = null;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = Port.Read(buffer, offset, count);
            if (read == 0)
                throw new TimeoutException("The serial port read timed out");
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            Port.Write(buffer, offset, count);
            Port.Flush();
        }

        public override void Flush()
        {
            Port.Flush();
        }

        public override bool CanRead { get { return port != null; } }
        public override bool CanWrite { get { return port != null; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
#endregion NorreRex.IO.SerialStream
