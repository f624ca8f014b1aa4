#pragma warning disable 1591

namespace ValteMex.Orion.Core.Strings {
    
    
    public partial class Resources {
        
        public static string CFGDATA_PS0_8 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_9 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_9", resourceCulture);
            }
        }
        
        public static string CFGDATA_SampleMap_FileName {
            get {
                return ResourceManager.GetString("CFGDATA_SampleMap_FileName", resourceCulture);
            }
        }
        
        public static string CFGDATA_SampleMap_London {
            get {
                return ResourceManager.GetString("CFGDATA_SampleMap_London", resourceCulture);
            }
        }
        
        public static string CFGDATA_SampleMap_NewYork {
            get {
                return ResourceManager.GetString("CFGDATA_SampleMap_NewYork", resourceCulture);
            }
        }
        
        public static string CFGDATA_SampleMap_Singapore {
            get {
                return ResourceManager.GetString("CFGDATA_SampleMap_Singapore", resourceCulture);
            }
        }
        
        public static string CFGDATA_SampleMap_Sydney {
            get {
                return ResourceManager.GetString("CFGDATA_SampleMap_Sydney", resourceCulture);
            }
        }
        
        public static string CFGDATA_SampleMap_Tokyo {
            get {
                return ResourceManager.GetString("CFGDATA_SampleMap_Tokyo", resourceCulture);
            }
        }
        
        public static string CFGDATA_SH0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_SH0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_SH0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_SH0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_SH0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_SH0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_SH0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_SH0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_SH0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_SH0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_SH0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_SH0_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_SO0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_SO0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_SO0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_SO0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_SO0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_SO0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_10 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_10", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_100 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_100", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_101 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_101", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_102 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_102", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_103 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_103", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_104 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_104", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_105 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_105", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_106 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_106", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_107 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_107", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_108 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_108", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_109 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_109", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_11 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_11", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_110 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_110", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_111 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_111", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_112 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_112", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_113 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_113", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_114 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_114", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_115 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_115", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_116 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_116", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_117 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_117", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_118 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_118", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_119 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_119", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_12 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_12", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_120 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_120", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_121 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_121", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_122 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_122", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_123 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_123", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_124 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_124", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_125 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_125", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_126 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_126", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_127 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_127", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_128 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_128", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_129 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_129", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_13 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_13", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_130 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_130", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_131 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_131", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_132 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_132", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_133 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_133", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_134 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_134", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_135 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_135", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_136 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_136", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_137 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_137", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_138 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_138", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_139 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_139", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_14 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_14", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_140 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_140", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_141 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_141", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_142 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_142", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_143 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_143", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_144 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_144", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_145 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_145", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_146 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_146", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_147 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_147", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_148 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_148", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_149 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_149", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_15 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_15", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_150 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_150", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_16 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_16", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_17 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_17", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_18 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_18", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_19 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_19", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_20 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_20", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_21 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_21", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_22 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_22", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_23 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_23", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_24 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_24", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_25 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_25", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_26 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_26", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_27 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_27", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_28 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_28", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_29 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_29", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_30 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_30", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_31 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_31", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_32 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_32", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_39 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_39", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_40 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_40", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_41 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_41", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_42 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_42", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_43 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_43", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_44 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_44", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_45 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_45", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_46 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_46", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_47 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_47", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_48 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_48", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_49 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_49", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_50 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_50", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_51 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_51", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_52 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_52", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_53 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_53", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_54 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_54", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_55 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_55", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_56 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_56", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_57 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_57", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_58 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_58", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_59 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_59", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_60 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_60", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_61 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_61", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_62 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_62", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_63 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_63", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_64 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_64", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_65 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_65", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_66 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_66", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_67 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_67", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_68 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_68", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_69 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_69", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_7", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_70 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_70", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_71 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_71", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_72 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_72", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_73 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_73", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_74 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_74", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_75 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_75", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_76 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_76", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_77 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_77", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_78 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_78", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_79 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_79", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_8 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_80 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_80", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_81 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_81", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_82 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_82", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_83 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_83", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_84 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_84", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_85 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_85", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_86 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_86", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_87 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_87", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_88 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_88", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_89 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_89", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_9 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_9", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_90 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_90", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_91 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_91", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_92 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_92", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_93 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_93", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_94 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_94", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_95 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_95", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_96 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_96", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_97 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_97", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_98 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_98", resourceCulture);
            }
        }
        
        public static string CFGDATA_TM0_99 {
            get {
                return ResourceManager.GetString("CFGDATA_TM0_99", resourceCulture);
            }
        }
        
        public static string CFGDATA_TP0_01 {
            get {
                return ResourceManager.GetString("CFGDATA_TP0_01", resourceCulture);
            }
        }
        
        public static string CFGDATA_TP0_02 {
            get {
                return ResourceManager.GetString("CFGDATA_TP0_02", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_10 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_10", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_11 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_11", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_12 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_12", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_13 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_13", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_14 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_14", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_15 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_15", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_16 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_16", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_17 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_17", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_18 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_18", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_19 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_19", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_20 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_20", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_21 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_21", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_22 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_22", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_23 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_23", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_24 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_24", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_25 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_25", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_26 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_26", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_27 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_27", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_28 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_28", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_29 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_29", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_30 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_30", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_31 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_31", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_32 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_32", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_33 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_33", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_34 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_34", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_35 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_35", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_36 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_36", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_37 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_37", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_38 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_38", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_39 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_39", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_40 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_40", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_41 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_41", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_42 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_42", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_43 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_43", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_44 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_44", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_45 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_45", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_46 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_46", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_47 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_47", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_48 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_48", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_6", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
