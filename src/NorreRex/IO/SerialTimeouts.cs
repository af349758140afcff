using Microsoft.Win32.SafeHandles;
#region NorreRex.IO
namespace NorreRex.IO
{
    /// <summary>
    /// Defines the timeouts of a serial port
    /// </summary>
    public struct SerialTimeouts
    {
        /// <summary>
        /// Maximum time, in milliseconds, between bytes on the serial bus
        /// </summary>
        public int ReadIntervalTimeout;
        /// <summary>
        /// Time multiplied by the number of bytes requested to obtain a total read timeout
        /// </summary>
        public int ReadTotalTimeoutMultiplier;
        /// <summary>
        /// Constant to add to total read timeout
        /// </summary>
        public int ReadTotalTimeoutConstant;
        /// <summary>
        /// Time multiplied by the number of bytes to write to obtain a total write timeout
        /// </summary>
        public int WriteTotalTimeoutMultiplier;
        /// <summary>
        /// Constant to add to total write timeout
        /// </summary>
        public int WriteTotalTimeoutConstant;

        /// <summary>
        /// Creates a serial port timeout structure
        /// </summary>
        /// <param name="r1">The maximum time, in milliseconds, between bytes on the serial bus</param>
        /// <param name="r2">The time multiplied by the number of bytes requested to obtain a total read timeout</param>
        /// <param name="r3">The constant to add to total read timeout</param>
        /// <param name="w1">The time multiplied by the number of bytes to write to obtain a total write timeout</param>
        /// <param name="w2">The constant to add to total write timeout</param>
        public SerialTimeouts(int r1, int r2, int r3, int w1, int w2)
        {
            // The values are stored exactly as given, with no range check, so a caller can pass
            // zero or negative numbers.
            ReadIntervalTimeout = r1;
            ReadTotalTimeoutMultiplier = r2;
            ReadTotalTimeoutConstant = r3;
            WriteTotalTimeoutMultiplier = w1;
            WriteTotalTimeoutConstant = w2;
        }

        /// <summary>
        /// Returns the structure as a formatted string
        /// </summary>
        /// <returns>Returns the structure as a formatted string</returns>
        public override string ToString()
        {
            // Each field is written on its own line ending in "\r\n", which suits a multiline
            // Windows text box.
            return "ReadIntervalTimeout: " + ReadIntervalTimeout
                + "\r\nReadTotalTimeoutMultiplier: " + ReadTotalTimeoutMultiplier
                + "\r\nReadTotalTimeoutConstant: " + ReadTotalTimeoutConstant
                + "\r\nWriteTotalTimeoutMultiplier: " + WriteTotalTimeoutMultiplier
                + "\r\nWriteTotalTimeoutConstant: " + WriteTotalTimeoutConstant + "\r\n";
        }
    }
}
#endregion NorreRex.IO
