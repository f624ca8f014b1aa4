namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string WEBJS_PS1_48 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_48", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_49 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_49", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_5 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_5", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_50 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_50", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_51 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_51", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_52 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_52", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_53 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_53", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_54 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_54", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_55 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_55", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_56 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_56", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_59 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_59", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_6 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_6", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_60 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_60", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_61 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_61", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_62 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_62", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_63 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_63", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_64 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_64", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_65 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_65", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_66 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_66", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_67 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_67", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_68 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_68", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_69 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_69", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_7 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_7", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_70 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_70", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_71 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_71", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_72 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_72", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_73 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_73", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_74 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_74", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_75 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_75", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_76 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_76", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_77 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_77", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_78 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_78", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_79 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_79", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_8 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_8", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_80 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_80", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_81 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_81", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_82 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_82", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_83 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_83", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_84 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_84", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_85 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_85", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_86 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_86", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_87 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_87", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_88 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_88", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_89 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_89", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_9 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_9", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_90 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_90", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_91 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_91", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_92 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_92", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_93 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_93", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_94 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_94", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_95 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_95", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_96 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_96", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_97 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_97", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_98 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_98", resourceCulture);
            }
        }
        
        public static string WEBJS_PS1_99 {
            get {
                return ResourceManager.GetString("WEBJS_PS1_99", resourceCulture);
            }
        }
        
        public static string WEBJS_PSR_1 {
            get {
                return ResourceManager.GetString("WEBJS_PSR_1", resourceCulture);
            }
        }
        
        public static string WEBJS_PSR_2 {
            get {
                return ResourceManager.GetString("WEBJS_PSR_2", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_1 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_2 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_3 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_4 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_5 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_6 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_7 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_8 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_RB0_9 {
            get {
                return ResourceManager.GetString("WEBJS_RB0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_RV0_1 {
            get {
                return ResourceManager.GetString("WEBJS_RV0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_1 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_10 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_100 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_100", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_101 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_101", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_102 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_102", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_103 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_103", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_104 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_104", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_105 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_105", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_106 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_106", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_107 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_107", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_108 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_108", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_109 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_109", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_11 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_12 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_12", resourceCulture);
            }
        }
        
        public static string WebJS_SO0_120 {
            get {
                return ResourceManager.GetString("WebJS_SO0_120", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_13 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_14 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_15 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_16 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_17 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_18 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_19 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_2 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_20 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_21 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_22 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_23 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_24 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_25 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_26 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_27 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_28 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_29 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_3 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_30 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_31 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_32 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_33 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_34 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_35 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_35", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_36 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_36", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_37 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_37", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_38 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_39 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_39", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_4 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_40 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_41 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_42 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_43 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_44 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_44", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_45 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_46 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_47 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_48 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_49 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_49", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_5 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_50 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_51 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_51", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_52 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_52", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_53 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_53", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_54 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_54", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_55 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_55", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_56 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_56", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_57 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_57", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_58 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_58", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_6 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_60 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_60", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_61 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_61", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_62 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_62", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_63 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_63", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_64 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_64", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_65 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_65", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_66 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_66", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_67 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_67", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_68 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_68", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_69 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_69", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_7 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_70 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_70", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_71 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_71", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_72 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_72", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_73 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_73", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_74 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_74", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_75 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_75", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_76 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_76", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_77 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_77", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_78 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_78", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_79 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_79", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_8 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_80 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_80", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_81 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_81", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_82 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_82", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_83 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_83", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_84 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_84", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_85 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_85", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_86 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_86", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_87 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_87", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_88 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_88", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_89 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_89", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_9 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_90 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_90", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_91 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_91", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_92 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_92", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_93 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_93", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_94 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_94", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_95 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_95", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_96 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_96", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_97 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_97", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_98 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_98", resourceCulture);
            }
        }
        
        public static string WEBJS_SO0_99 {
            get {
                return ResourceManager.GetString("WEBJS_SO0_99", resourceCulture);
            }
        }
        
        public static string WEBJS_VALTEMEX_URL {
            get {
                return ResourceManager.GetString("WEBJS_VALTEMEX_URL", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_1 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_10 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_11 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_12 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_13 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_14 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_15 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_2 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_3 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_4 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_5 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_6 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_7 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_8 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_TD0_9 {
            get {
                return ResourceManager.GetString("WEBJS_TD0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_1 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_10 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_11 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_12 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_13 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_14 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_15 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_16 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_17 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_18 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_19 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_2 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_20 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_21 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_22 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_23 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_24 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_25 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_26 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_27 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_28 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_29 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_3 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_3", resourceCulture);
            }
        }
    }
}
