#pragma warning disable 1591

namespace MelreNex.Droid.NZ {
    /// <summary>
    ///  Internal Class for referencing android specific xml values
    /// </summary>
    public partial class Resource {
        
        public partial class Style {
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f070000
            public const int Preferences = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int provider_paths = 2131165185;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
