namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string WEBJS_AK0_34 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_35 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_35", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_36 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_36", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_37 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_37", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_38 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_39 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_39", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_4 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_40 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_41 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_42 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_43 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_44 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_44", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_45 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_46 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_47 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_48 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_49 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_49", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_5 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_50 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_51 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_51", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_52 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_52", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_53 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_53", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_54 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_54", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_55 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_55", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_56 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_56", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_57 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_57", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_58 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_58", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_59 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_59", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_6 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_60 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_60", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_61 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_61", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_62 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_62", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_63 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_63", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_64 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_64", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_65 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_65", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_66 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_66", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_67 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_67", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_68 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_68", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_69 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_69", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_7 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_70 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_70", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_71 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_71", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_72 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_72", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_73 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_73", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_74 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_74", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_75 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_75", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_76 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_76", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_77 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_77", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_78 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_78", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_79 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_79", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_8 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_80 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_80", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_81 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_81", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_82 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_82", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_83 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_83", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_84 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_84", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_85 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_85", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_86 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_86", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_87 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_87", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_88 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_88", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_89 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_89", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_9 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_90 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_90", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_91 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_91", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_92 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_92", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_93 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_93", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_94 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_94", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_95 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_95", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_96 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_96", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_97 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_97", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_98 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_98", resourceCulture);
            }
        }
        
        public static string WEBJS_AK0_99 {
            get {
                return ResourceManager.GetString("WEBJS_AK0_99", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_10 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_11 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_12 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_13 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_14 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_15 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_18 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_19 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_26 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_27 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_29 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_30 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_31 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_32 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_33 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_34 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_42 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_43 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_44 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_44", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_45 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_46 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_47 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_5 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_6 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_AY0_7 {
            get {
                return ResourceManager.GetString("WEBJS_AY0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_BV0_RES_001 {
            get {
                return ResourceManager.GetString("WEBJS_BV0_RES_001", resourceCulture);
            }
        }
        
        public static string WEBJS_BV0_RES_002 {
            get {
                return ResourceManager.GetString("WEBJS_BV0_RES_002", resourceCulture);
            }
        }
        
        public static string WEBJS_ED0_1 {
            get {
                return ResourceManager.GetString("WEBJS_ED0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_FL0_1 {
            get {
                return ResourceManager.GetString("WEBJS_FL0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_01 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_01", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_02 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_02", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_03 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_03", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_04 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_04", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_05 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_05", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_06 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_06", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_07 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_07", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_08 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_08", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_09 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_09", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_10 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_11 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_12 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_13 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_14 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_15 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_16 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_17 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_18 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_19 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_20 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_21 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_22 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_23 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_24 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_25 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_26 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_27 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_28 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_29 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_30 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_31 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_32 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_33 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_34 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_35 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_35", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_36 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_36", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_37 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_37", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_38 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_39 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_39", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_40 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_41 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_42 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_43 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_44 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_44", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_45 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_46 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_47 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_48 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_49 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_49", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_50 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_51 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_51", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_52 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_52", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_53 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_53", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_54 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_54", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_55 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_55", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_56 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_56", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_57 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_57", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_58 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_58", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_59 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_59", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_60 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_60", resourceCulture);
            }
        }
        
        public static string WEBJS_GK0_61 {
            get {
                return ResourceManager.GetString("WEBJS_GK0_61", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_1 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_10 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_11 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_12 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_13 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_14 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_15 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_16 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_17 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_18 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_19 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_19", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_2 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_20 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_21 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_22 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_23 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_24 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_25 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_26 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_27 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_28 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_29 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_3 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_30 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_31 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_32 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_33 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_34 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_35 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_35", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_36 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_36", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_38 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_39 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_39", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_4 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_40 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_41 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_42 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_43 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_44 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_44", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_45 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_46 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_47 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_48 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_49 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_49", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_5 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_50 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_6 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_7 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_8 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_IB0_9 {
            get {
                return ResourceManager.GetString("WEBJS_IB0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_JD0_01 {
            get {
                return ResourceManager.GetString("WEBJS_JD0_01", resourceCulture);
            }
        }
        
        public static string WEBJS_JD0_02 {
            get {
                return ResourceManager.GetString("WEBJS_JD0_02", resourceCulture);
            }
        }
        
        public static string WEBJS_JD0_03 {
            get {
                return ResourceManager.GetString("WEBJS_JD0_03", resourceCulture);
            }
        }
        
        public static string WEBJS_JD0_04 {
            get {
                return ResourceManager.GetString("WEBJS_JD0_04", resourceCulture);
            }
        }
    }
}
