namespace LANNOLIX.Letterboxing
{
    /// <summary>
    /// The device's native calls: a plain stand-in of the native plugin, which this platform lacks, so there is no carrier.
    /// </summary>
    public class SwallowNativeAPI
    {
        public interface INativeAPI
        {
            bool GetCarrierName(out string carrierName);
        }

        private class NoNativeAPI : INativeAPI
        {
            public bool GetCarrierName(out string carrierName)
            {
                carrierName = string.Empty;
                return false;
            }
        }

        public static SwallowNativeAPI Instance { get; } = new SwallowNativeAPI();

        public INativeAPI api { get; private set; } = new NoNativeAPI();
    }
}
