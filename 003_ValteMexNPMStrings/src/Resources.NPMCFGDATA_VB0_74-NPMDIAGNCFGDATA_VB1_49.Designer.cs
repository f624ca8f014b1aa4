namespace ValteMex.NPM.Strings
{
    internal partial class Resources
    {
        
        internal static string NPMCFGDATA_VB0_74 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_74", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_75 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_75", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_76 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_76", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_77 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_77", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_78 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_78", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_79 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_79", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_8 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_8", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_80 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_80", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_81 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_81", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_82 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_82", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_83 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_83", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_84 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_84", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_85 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_85", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_86 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_86", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_87 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_87", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_88 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_88", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_89 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_89", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_9 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_9", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_90 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_90", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_91 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_91", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_92 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_92", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_93 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_93", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_94 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_94", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_95 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_95", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_96 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_96", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_97 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_97", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_98 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_98", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_99 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_99", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_1 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_1", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_10 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_10", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_11 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_11", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_12 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_12", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_13 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_13", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_14 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_14", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_15 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_15", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_16 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_16", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_17 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_17", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_18 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_18", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_19 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_19", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_2 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_2", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_20 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_20", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_21 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_21", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_3 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_3", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_30 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_30", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_31 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_31", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_32 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_32", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_33 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_33", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_34 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_34", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_35 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_35", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_36 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_36", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_37 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_37", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_4 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_4", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_40 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_40", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_41 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_41", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_42 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_42", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_43 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_43", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_44 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_44", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_5 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_5", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_6 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_6", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_7 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_7", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_8 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_8", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VT0_9 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VT0_9", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_1 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_1", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_10 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_10", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_11 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_11", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_12 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_12", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_13 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_13", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_14 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_14", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_15 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_15", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_16 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_16", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_17 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_17", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_18 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_18", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_19 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_19", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_2 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_2", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_20 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_20", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_21 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_21", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_22 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_22", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_23 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_23", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_24 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_24", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_25 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_25", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_26 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_26", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_27 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_27", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_28 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_28", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_29 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_29", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_3 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_3", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_30 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_30", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_31 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_31", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_32 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_32", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_33 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_33", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_34 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_34", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_35 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_35", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_36 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_36", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_37 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_37", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_38 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_38", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_39 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_39", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_4 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_4", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_40 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_40", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_41 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_41", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_42 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_42", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_43 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_43", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_44 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_44", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_45 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_45", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_46 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_46", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_47 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_47", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_48 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_48", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_49 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_49", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_5 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_5", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_50 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_50", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_51 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_51", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_52 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_52", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_53 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_53", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_54 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_54", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_55 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_55", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_6 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_6", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_7 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_7", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_8 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_8", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_ZB0_9 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_ZB0_9", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_1 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_1", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_10 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_10", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_11 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_11", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_12 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_12", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_13 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_13", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_14 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_14", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_15 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_15", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_16 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_16", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_17 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_17", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_18 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_18", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_19 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_19", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_2 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_2", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_20 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_20", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_21 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_21", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_22 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_22", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_23 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_23", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_24 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_24", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_25 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_25", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_28 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_28", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_29 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_29", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_3 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_3", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_30 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_30", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_31 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_31", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_32 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_32", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_33 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_33", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_34 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_34", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_35 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_35", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_36 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_36", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_37 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_37", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_38 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_38", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_4 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_4", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_6 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_6", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_7 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_7", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_8 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_8", resourceCulture);
            }
        }
        
        internal static string NPMCWLIBCODE_TM0_9 {
            get {
                return ResourceManager.GetString("NPMCWLIBCODE_TM0_9", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_LF0_1 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_LF0_1", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_LF0_2 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_LF0_2", resourceCulture);
            }
        }

        internal static string NPMDIAGNCFGDATA_VB1_1 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_1", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_10 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_10", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_11 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_11", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_12 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_12", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_13 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_13", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_2 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_2", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_24 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_24", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_27 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_27", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_3 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_3", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_31 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_31", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_32 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_32", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_33 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_33", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_34 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_34", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_35 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_35", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_36 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_36", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_39 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_39", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_4 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_4", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_40 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_40", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_41 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_41", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_42 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_42", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_43 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_43", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_44 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_44", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_46 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_46", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_47 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_47", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_48 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_48", resourceCulture);
            }
        }
        
        internal static string NPMDIAGNCFGDATA_VB1_49 {
            get {
                return ResourceManager.GetString("NPMDIAGNCFGDATA_VB1_49", resourceCulture);
            }
        }
    }
}
