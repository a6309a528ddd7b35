/*
 * Holds two static string values with defaults, exposed to Settings through the TempClass type of
 * SubSection. RegisterBase saves and loads Value1 and Value2 as static properties under the
 * SubSection subkey, so every instance shares them.
 */
namespace PelteDex.RenraBex {
    using System.Diagnostics;
    
    
    /// <summary>
    /// Demo
    /// </summary>
    public class TempClass {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _value1 = EncodedStrings.qq(1896806270);
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _value2 = EncodedStrings.qq(1896806261);

        public static string Value1 {
            get {
                return _value1;
            }
            set {
                _value1 = value;
            }
        }

        public static string Value2 {
            get {
                return _value2;
            }
            set {
                _value2 = value;
            }
        }
    }
}
