using System.Linq;

namespace ER825Normalisation {
    /// <summary>
    /// Holds one channel's normalisation values and last device readings; every field stays zero or
    /// false until set.
    /// </summary>
    public class Chan  {
        // normalisation
        public double K1 = 0;
        public double K2 = 0;
        public double E1 = 0;
        public double E2 = 0;
        public double S1 = 0;
        public double S2 = 0;

        // read-only, from device
        /// <summary>
        /// Last raw reading.
        /// </summary>
        public double Raw = 0;

        /// <summary>
        /// Last offset percentage.
        /// </summary>
        public double Offset = 0;

        /// <summary>
        /// Is forbidden channel
        /// </summary>
        public bool Forbidden = false;
    }
}
