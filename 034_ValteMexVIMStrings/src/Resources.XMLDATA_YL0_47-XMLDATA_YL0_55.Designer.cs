namespace ValteMex.VIM.Strings {
    internal partial class Resources {
        
        internal static string XMLDATA_YL0_47 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_47", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_48 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_48", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_49 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_49", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_50 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_50", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_51 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_51", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_52 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_52", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_53 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_53", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_54 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_54", resourceCulture);
            }
        }
        
        internal static string XMLDATA_YL0_55 {
            get {
                return ResourceManager.GetString("XMLDATA_YL0_55", resourceCulture);
            }
        }
    }
}
