#pragma warning disable 1591

namespace ValteMex.VIM.Strings {
    internal partial class Resources {
        
        internal static string VIMLIBCODE_LV0_12 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_12", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_13 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_13", resourceCulture);
            }
        }

        internal static string VIMLIBCODE_LV0_14 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_14", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_15 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_15", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_16 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_16", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_17 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_17", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_18 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_18", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_19 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_19", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_20 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_20", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_21 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_21", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_5 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_5", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_6 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_6", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_7 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_7", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_8 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_8", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LV0_9 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LV0_9", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_LVO_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_LVO_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PF0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PF0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PF0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PF0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_02 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_02", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_03 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_03", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_04 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_04", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_05 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_05", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_06 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_06", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_07 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_07", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_08 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_08", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PK0_09 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PK0_09", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PS0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PS0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PS0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PS0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PS0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PS0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PS0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PS0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PS0_5 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PS0_5", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PS0_6 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PS0_6", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_PV0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_PV0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_10 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_10", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_11 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_11", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_12 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_12", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_13 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_13", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_14 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_14", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_15 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_15", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_16 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_16", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_RB0_9 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_RB0_9", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_SH0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_SH0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_SH0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_SH0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_SH0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_SH0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_SH0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_SH0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_10 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_10", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_11 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_11", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_12 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_12", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_13 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_13", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_14 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_14", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_15 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_15", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_16 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_16", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_17 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_17", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_18 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_18", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_19 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_19", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_20 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_20", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_21 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_21", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_22 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_22", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_23 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_23", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_24 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_24", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_25 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_25", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_26 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_26", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_27 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_27", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_28 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_28", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_29 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_29", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_30 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_30", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_31 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_31", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_32 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_32", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_33 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_33", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_34 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_34", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_35 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_35", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_36 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_36", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_37 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_37", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_38 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_38", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_39 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_39", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_40 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_40", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_41 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_41", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_42 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_42", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_43 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_43", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_44 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_44", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_45 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_45", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_46 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_46", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_47 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_47", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_48 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_48", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_49 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_49", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_5 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_5", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_50 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_50", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_51 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_51", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_52 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_52", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_53 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_53", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_54 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_54", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_55 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_55", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_56 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_56", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_57 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_57", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_58 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_58", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_59 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_59", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_6 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_6", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_60 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_60", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_61 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_61", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_62 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_62", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_63 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_63", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_64 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_64", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_7 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_7", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_8 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_8", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TK0_9 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TK0_9", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_10 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_10", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_11 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_11", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_12 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_12", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_13 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_13", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_14 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_14", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_15 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_15", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_16 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_16", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_17 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_17", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_18 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_18", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_19 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_19", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_20 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_20", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_21 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_21", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_22 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_22", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_23 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_23", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_24 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_24", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_25 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_25", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_5 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_5", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_6 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_6", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_7 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_7", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_8 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_8", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_TM0_9 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_TM0_9", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_1 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_1", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_10 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_10", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_11 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_11", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_12 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_12", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_13 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_13", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_14 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_14", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_15 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_15", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_16 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_16", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_17 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_17", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_18 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_18", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_19 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_19", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_2 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_2", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_20 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_20", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_21 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_21", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_22 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_22", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_23 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_23", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_24 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_24", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_26 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_26", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_27 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_27", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_28 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_28", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_29 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_29", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_3 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_3", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_30 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_30", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_31 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_31", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_32 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_32", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_33 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_33", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_34 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_34", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_35 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_35", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_36 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_36", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_37 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_37", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_38 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_38", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_39 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_39", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_4 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_4", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_40 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_40", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_41 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_41", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_42 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_42", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_43 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_43", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_45 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_45", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_46 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_46", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_47 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_47", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_5 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_5", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_55 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_55", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_56 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_56", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_57 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_57", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_58 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_58", resourceCulture);
            }
        }
        
        internal static string VIMLIBCODE_VB0_59 {
            get {
                return ResourceManager.GetString("VIMLIBCODE_VB0_59", resourceCulture);
            }
        }
    }
}
