namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The data reduction of a UDP copy target (Options, UDP: pDrFactor1 for copy target 1): of
    /// each packet kind only every factor-th datagram is copied, so every kind still reaches the
    /// target. A factor of 1 or less copies all.
    /// </summary>
    public class CopyReduction
    {
        private readonly long[] counts = new long[256];

        public bool Take(byte[] data, double factor)
        {
            if (factor <= 1 || data.Length < 7)
                return true;
            // Byte 6 of the header is the packet id.
            return counts[data[6]]++ % (long)factor == 0;
        }
    }
}
