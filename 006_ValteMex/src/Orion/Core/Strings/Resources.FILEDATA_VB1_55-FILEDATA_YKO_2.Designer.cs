namespace ValteMex.Orion.Core.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string FILEDATA_VB1_55 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_55", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_56 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_56", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_57 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_57", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_58 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_58", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_59 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_59", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_6 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_6", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_60 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_60", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_61 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_61", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_62 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_62", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_63 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_63", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_64 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_64", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_65 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_65", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_66 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_66", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_67 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_67", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_68 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_68", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_69 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_69", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_7 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_7", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_70 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_70", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_71 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_71", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_72 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_72", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_73 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_73", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_74 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_74", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_75 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_75", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_76 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_76", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_77 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_77", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_78 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_78", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_79 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_79", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_8 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_8", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_80 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_80", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_81 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_81", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_82 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_82", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_83 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_83", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_84 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_84", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_85 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_85", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_86 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_86", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_87 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_87", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_88 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_88", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_89 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_89", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_9 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_9", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_90 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_90", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_91 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_91", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_92 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_92", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_93 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_93", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_94 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_94", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_95 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_95", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_96 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_96", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_97 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_97", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_98 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_98", resourceCulture);
            }
        }
        
        public static string FILEDATA_VB1_99 {
            get {
                return ResourceManager.GetString("FILEDATA_VB1_99", resourceCulture);
            }
        }
        
        public static string FILEDATA_VM0_1 {
            get {
                return ResourceManager.GetString("FILEDATA_VM0_1", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_1 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_1", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_10 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_10", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_100 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_100", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_101 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_101", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_102 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_102", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_103 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_103", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_104 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_104", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_105 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_105", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_106 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_106", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_107 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_107", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_108 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_108", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_109 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_109", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_11 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_11", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_110 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_110", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_111 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_111", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_112 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_112", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_113 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_113", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_114 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_114", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_115 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_115", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_116 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_116", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_117 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_117", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_118 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_118", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_119 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_119", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_12 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_12", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_120 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_120", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_121 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_121", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_122 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_122", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_123 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_123", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_124 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_124", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_125 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_125", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_126 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_126", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_127 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_127", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_128 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_128", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_129 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_129", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_13 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_13", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_130 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_130", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_131 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_131", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_132 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_132", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_133 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_133", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_134 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_134", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_135 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_135", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_136 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_136", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_137 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_137", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_138 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_138", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_14 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_14", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_15 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_15", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_16 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_16", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_17 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_17", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_18 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_18", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_19 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_19", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_2 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_2", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_20 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_20", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_21 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_21", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_22 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_22", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_23 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_23", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_24 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_24", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_25 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_25", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_26 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_26", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_27 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_27", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_28 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_28", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_29 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_29", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_3 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_3", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_30 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_30", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_31 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_31", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_32 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_32", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_33 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_33", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_34 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_34", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_35 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_35", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_36 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_36", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_37 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_37", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_38 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_38", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_39 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_39", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_4 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_4", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_40 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_40", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_41 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_41", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_42 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_42", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_43 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_43", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_44 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_44", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_45 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_45", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_46 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_46", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_47 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_47", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_48 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_48", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_49 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_49", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_5 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_5", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_50 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_50", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_51 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_51", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_52 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_52", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_53 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_53", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_54 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_54", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_55 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_55", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_56 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_56", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_57 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_57", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_58 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_58", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_59 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_59", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_6 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_6", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_60 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_60", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_61 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_61", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_62 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_62", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_63 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_63", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_64 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_64", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_65 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_65", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_66 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_66", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_67 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_67", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_68 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_68", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_69 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_69", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_7 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_7", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_70 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_70", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_71 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_71", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_72 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_72", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_73 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_73", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_74 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_74", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_75 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_75", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_76 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_76", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_77 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_77", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_78 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_78", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_79 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_79", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_8 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_8", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_80 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_80", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_81 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_81", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_82 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_82", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_83 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_83", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_84 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_84", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_85 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_85", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_86 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_86", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_87 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_87", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_88 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_88", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_89 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_89", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_9 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_9", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_90 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_90", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_91 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_91", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_92 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_92", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_93 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_93", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_94 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_94", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_95 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_95", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_96 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_96", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_97 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_97", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_98 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_98", resourceCulture);
            }
        }
        
        public static string FILEDATA_VS0_99 {
            get {
                return ResourceManager.GetString("FILEDATA_VS0_99", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_1 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_1", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_11 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_11", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_12 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_12", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_13 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_13", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_14 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_14", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_15 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_15", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_16 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_16", resourceCulture);
            }
        }
        
        public static string FILEDATA_YK0_17 {
            get {
                return ResourceManager.GetString("FILEDATA_YK0_17", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_1 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_1", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_10 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_10", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_11 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_11", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_12 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_12", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_13 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_13", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_14 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_14", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_15 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_15", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_16 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_16", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_17 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_17", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_18 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_18", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_19 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_19", resourceCulture);
            }
        }
        
        public static string FILEDATA_YKO_2 {
            get {
                return ResourceManager.GetString("FILEDATA_YKO_2", resourceCulture);
            }
        }
    }
}
