namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string WEBJS_VB0_110 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_110", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_111 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_111", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_112 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_112", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_113 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_113", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_114 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_114", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_115 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_115", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_116 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_116", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_117 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_117", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_118 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_118", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_119 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_119", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_12 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_120 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_120", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_121 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_121", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_122 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_122", resourceCulture);
            } 
        }
        
        public static string WEBJS_VB0_123 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_123", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_124 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_124", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_125 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_125", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_126 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_126", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_127 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_127", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_128 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_128", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_129 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_129", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_13 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_130 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_130", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_131 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_131", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_132 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_132", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_133 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_133", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_134 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_134", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_135 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_135", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_136 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_136", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_14 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_15 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_16 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_17 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_18 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_19 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_2 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_20 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_21 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_22 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_23 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_24 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_25 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_26 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_27 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_28 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_29 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_3 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_30 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_31 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_32 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_33 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_34 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_36 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_36", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_37 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_37", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_38 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_39 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_39", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_4 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_40 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_41 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_42 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_43 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_44 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_44", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_45 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_46 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_47 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_48 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_49 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_49", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_5 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_50 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_51 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_51", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_52 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_52", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_53 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_53", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_54 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_54", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_55 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_55", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_56 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_56", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_57 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_57", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_58 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_58", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_59 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_59", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_6 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_64 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_64", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_65 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_65", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_66 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_66", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_67 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_67", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_68 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_68", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_69 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_69", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_70 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_70", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_71 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_71", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_72 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_72", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_73 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_73", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_74 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_74", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_75 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_75", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_76 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_76", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_77 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_77", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_78 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_78", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_79 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_79", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_8 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_80 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_80", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_81 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_81", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_82 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_82", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_83 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_83", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_84 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_84", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_85 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_85", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_86 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_86", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_87 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_87", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_88 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_88", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_89 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_89", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_9 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_90 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_90", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_91 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_91", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_92 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_92", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_93 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_93", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_94 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_94", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_95 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_95", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_96 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_96", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_97 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_97", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_98 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_98", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_99 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_99", resourceCulture);
            }
        }
        
        public static string WEBJS_VB1_1 {
            get {
                return ResourceManager.GetString("WEBJS_VB1_1", resourceCulture);
            }
        }
        
        public static string WEBJS_VB1_2 {
            get {
                return ResourceManager.GetString("WEBJS_VB1_2", resourceCulture);
            }
        }
        
        public static string WEBJS_VB1_3 {
            get {
                return ResourceManager.GetString("WEBJS_VB1_3", resourceCulture);
            }
        }
        
        public static string WEBJS_VB1_4 {
            get {
                return ResourceManager.GetString("WEBJS_VB1_4", resourceCulture);
            }
        }
        
        public static string WEBJS_VB1_5 {
            get {
                return ResourceManager.GetString("WEBJS_VB1_5", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_1 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_10 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_11 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_12 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_13 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_14 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_15 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_16 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_17 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_18 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_19 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_2 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_20 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_21 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_22 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_23 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_24 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_25 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_26 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_27 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_28 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_29 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_3 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_30 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_31 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_32 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_33 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_34 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_4 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_5 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_6 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_7 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_8 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_VL0_9 {
            get {
                return ResourceManager.GetString("WEBJS_VL0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_VM0_1 {
            get {
                return ResourceManager.GetString("WEBJS_VM0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_VM0_2 {
            get {
                return ResourceManager.GetString("WEBJS_VM0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_VM0_3 {
            get {
                return ResourceManager.GetString("WEBJS_VM0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_VM0_4 {
            get {
                return ResourceManager.GetString("WEBJS_VM0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_VM0_5 {
            get {
                return ResourceManager.GetString("WEBJS_VM0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_VM0_6 {
            get {
                return ResourceManager.GetString("WEBJS_VM0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_VS1_2 {
            get {
                return ResourceManager.GetString("WEBJS_VS1_2", resourceCulture);
            }
        }
        
        public static string WEBJS_VS1_4 {
            get {
                return ResourceManager.GetString("WEBJS_VS1_4", resourceCulture);
            }
        }
        
        public static string WEBJS_WM_DEFAULTLOCATIONNAME {
            get {
                return ResourceManager.GetString("WEBJS_WM_DEFAULTLOCATIONNAME", resourceCulture);
            }
        }
        
        public static string WEBJS_WM_LOCATIONTEXT {
            get {
                return ResourceManager.GetString("WEBJS_WM_LOCATIONTEXT", resourceCulture);
            }
        }
        
        public static string WEBJS_WM_UNDO_WARNING_1 {
            get {
                return ResourceManager.GetString("WEBJS_WM_UNDO_WARNING_1", resourceCulture);
            }
        }
        
        public static string WEBJS_WM_UNDO_WARNING_MANY {
            get {
                return ResourceManager.GetString("WEBJS_WM_UNDO_WARNING_MANY", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_1 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_10 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_11 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_12 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_13 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_14 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_15 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_16 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_17 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_18 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_19 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_2 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_20 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_21 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_22 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_23 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_24 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_25 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_26 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_27 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_28 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_3 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_4 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_5 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_6 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_7 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_8 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_YK0_9 {
            get {
                return ResourceManager.GetString("WEBJS_YK0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_YP0_1 {
            get {
                return ResourceManager.GetString("WEBJS_YP0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_YP0_2 {
            get {
                return ResourceManager.GetString("WEBJS_YP0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_ZB0_01 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_01", resourceCulture);
            }
        }
        
        public static string WEBJS_ZB0_02 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_02", resourceCulture);
            }
        }
        
        public static string WEBJS_ZB0_03 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_03", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_1 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_10 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_11 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_12 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_13 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_14 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_15 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_16 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_2 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_3 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_4 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_ZS0_5 {
            get {
                return ResourceManager.GetString("WEBJS_ZS0_5", resourceCulture);
            }
        }
    }
}
