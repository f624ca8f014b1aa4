namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string LIBCODE_TM0_28 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_28", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_29 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_29", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_30 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_30", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_31 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_31", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_32 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_32", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_33 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_33", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_34 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_34", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_35 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_35", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_36 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_36", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_37 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_37", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_38 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_38", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_39 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_39", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_40 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_40", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_41 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_41", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_42 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_42", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_43 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_43", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_44 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_44", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_45 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_45", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_46 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_46", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_47 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_47", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_48 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_48", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_49 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_49", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_50 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_50", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_51 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_51", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_52 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_52", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_53 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_53", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_54 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_54", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_55 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_55", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_56 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_56", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_57 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_57", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_58 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_58", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_59 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_59", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_60 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_60", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_TP0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_TP0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_TP0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_TP0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_TP0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_TP0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_TP0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_TP0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_TP0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_TP0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_16 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_17 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_18 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_18", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_19 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_19", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_20 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_21 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_21", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_22 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_23 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_23", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_24 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_25 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_26 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_27 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_27", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_28 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_28", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_29 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_29", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_30 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_30", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_31 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_31", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_32 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_32", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_33 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_33", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_34 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_34", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_35 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_35", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_36 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_36", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_37 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_37", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_38 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_38", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_39 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_39", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_40 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_40", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_41 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_41", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_42 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_42", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_43 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_43", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_44 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_44", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_45 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_45", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_46 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_46", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_47 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_47", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_48 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_48", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_49 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_49", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_50 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_50", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_51 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_51", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_52 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_52", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_53 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_53", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_54 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_54", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_55 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_55", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_56 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_56", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_57 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_57", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_58 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_58", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_59 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_59", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_60 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_60", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_61 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_61", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_62 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_62", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_63 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_63", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_64 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_64", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_65 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_65", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_66 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_66", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_67 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_67", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_68 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_68", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_71 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_71", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_72 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_72", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_73 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_73", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_74 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_74", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_75 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_75", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_VB0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_10 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_11 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_12 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_13 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_14 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_2 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_26 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_3 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_32 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_32", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_33 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_33", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_34 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_34", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_35 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_35", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_36 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_36", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_37 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_37", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_38 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_38", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_39 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_39", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_4 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_40 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_40", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_41 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_41", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_42 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_42", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_43 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_43", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_44 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_44", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_45 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_45", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_46 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_46", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_47 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_47", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_48 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_48", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_49 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_49", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_5 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_50 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_50", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_51 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_51", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_52 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_52", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_53 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_53", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_54 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_54", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_55 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_55", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_56 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_56", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_57 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_57", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_58 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_58", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_59 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_59", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_6 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_60 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_60", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_61 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_61", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_62 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_62", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_63 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_63", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_64 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_64", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_65 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_65", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_66 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_66", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_67 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_67", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_7 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_8 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB1_9 {
            get {
                return ResourceManager.GetString("LIBCODE_VB1_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_VB2_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VB2_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_VK0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VK0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_VK0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_VK0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_16 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_17 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_18 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_18", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_19 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_19", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_20 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_21 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_21", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_22 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_23 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_23", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_24 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_25 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_26 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_VL0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_VL0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_VM0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_VM0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_VS0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VS0_1", resourceCulture);
            }
        }
    }
}
