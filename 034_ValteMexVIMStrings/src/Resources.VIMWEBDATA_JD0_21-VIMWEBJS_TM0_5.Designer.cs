namespace ValteMex.VIM.Strings {
    internal partial class Resources {
        
        internal static string VIMWEBDATA_JD0_21 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_21", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_22 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_22", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_23 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_23", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_24 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_24", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_25 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_25", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_26 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_26", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_27 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_27", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_28 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_28", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_29 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_29", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_30 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_30", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_31 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_31", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_32 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_32", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_33 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_33", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_34 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_34", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_35 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_35", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_36 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_36", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_37 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_37", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_38 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_38", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_39 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_39", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_40 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_40", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_41 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_41", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_42 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_42", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_43 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_43", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_44 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_44", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_45 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_45", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_46 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_46", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_47 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_47", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_48 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_48", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_49 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_49", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_JD0_50 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_50", resourceCulture);
            }
        }
        
        internal static string VIMWEBDATA_TK0_5 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_TK0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_10 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_10", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_11 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_11", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_12 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_12", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_13 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_13", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_AK0_9 {
            get {
                return ResourceManager.GetString("VIMWEBJS_AK0_9", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JD0_0 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JD0_0", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JD0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JD0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JD0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JD0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_10 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_10", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_11 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_11", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_12 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_12", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_13 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_13", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_14 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_14", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_15 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_15", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_16 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_16", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_17 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_17", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_18 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_18", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_19 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_19", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_20 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_20", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_21 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_21", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_22 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_22", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_23 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_23", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_24 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_24", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_25 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_25", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_26 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_26", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_27 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_27", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_28 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_28", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_29 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_29", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_30 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_30", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_31 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_31", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_32 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_32", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_33 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_33", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_34 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_34", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_35 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_35", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_36 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_36", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_37 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_37", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_38 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_38", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_39 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_39", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_40 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_40", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_41 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_41", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_42 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_42", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_43 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_43", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_44 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_44", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_45 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_45", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_46 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_46", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_47 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_47", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_48 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_48", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_49 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_49", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_50 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_50", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_51 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_51", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_52 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_52", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_53 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_53", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_54 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_54", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_55 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_55", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_56 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_56", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_57 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_57", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_58 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_58", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_59 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_59", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_60 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_60", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_61 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_61", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_62 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_62", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_63 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_63", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_64 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_64", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_65 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_65", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_66 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_66", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_67 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_67", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_68 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_68", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JH0_9 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JH0_9", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_JS0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_JS0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LB0_9 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LB0_9", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LC0_9 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LC0_9", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LM0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LM0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LM0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LM0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LM0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LM0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_LV0_9 {
            get {
                return ResourceManager.GetString("VIMWEBJS_LV0_9", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_RB0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_RB0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_RB0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_RB0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_SH0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_SH0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_SH0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_SH0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_5", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_6 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_6", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_7 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_7", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_8 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_8", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TK0_9 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TK0_9", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_1 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_1", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_10 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_10", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_11 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_11", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_12 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_12", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_13 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_13", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_14 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_14", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_15 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_15", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_16 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_16", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_17 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_17", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_18 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_18", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_19 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_19", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_2 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_2", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_20 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_20", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_21 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_21", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_22 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_22", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_23 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_23", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_24 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_24", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_25 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_25", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_26 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_26", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_27 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_27", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_28 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_28", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_3 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_3", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_30 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_30", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_31 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_31", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_4 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_4", resourceCulture);
            }
        }
        
        internal static string VIMWEBJS_TM0_5 {
            get {
                return ResourceManager.GetString("VIMWEBJS_TM0_5", resourceCulture);
            }
        }
    }
}
