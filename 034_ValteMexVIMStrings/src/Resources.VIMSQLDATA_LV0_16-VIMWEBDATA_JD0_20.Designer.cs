namespace ValteMex.VIM.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_16.
        /// </summary>
        internal static string VIMSQLDATA_LV0_16 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_17.
        /// </summary>
        internal static string VIMSQLDATA_LV0_17 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_18.
        /// </summary>
        internal static string VIMSQLDATA_LV0_18 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_19.
        /// </summary>
        internal static string VIMSQLDATA_LV0_19 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_2.
        /// </summary>
        internal static string VIMSQLDATA_LV0_2 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_20.
        /// </summary>
        internal static string VIMSQLDATA_LV0_20 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_21.
        /// </summary>
        internal static string VIMSQLDATA_LV0_21 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_22.
        /// </summary>
        internal static string VIMSQLDATA_LV0_22 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_23.
        /// </summary>
        internal static string VIMSQLDATA_LV0_23 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_24.
        /// </summary>
        internal static string VIMSQLDATA_LV0_24 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_25.
        /// </summary>
        internal static string VIMSQLDATA_LV0_25 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_26.
        /// </summary>
        internal static string VIMSQLDATA_LV0_26 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_27.
        /// </summary>
        internal static string VIMSQLDATA_LV0_27 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_28.
        /// </summary>
        internal static string VIMSQLDATA_LV0_28 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_29.
        /// </summary>
        internal static string VIMSQLDATA_LV0_29 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_3.
        /// </summary>
        internal static string VIMSQLDATA_LV0_3 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_30.
        /// </summary>
        internal static string VIMSQLDATA_LV0_30 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_31.
        /// </summary>
        internal static string VIMSQLDATA_LV0_31 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_32.
        /// </summary>
        internal static string VIMSQLDATA_LV0_32 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_33.
        /// </summary>
        internal static string VIMSQLDATA_LV0_33 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_34.
        /// </summary>
        internal static string VIMSQLDATA_LV0_34 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_35.
        /// </summary>
        internal static string VIMSQLDATA_LV0_35 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_36.
        /// </summary>
        internal static string VIMSQLDATA_LV0_36 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_37.
        /// </summary>
        internal static string VIMSQLDATA_LV0_37 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_38.
        /// </summary>
        internal static string VIMSQLDATA_LV0_38 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_39.
        /// </summary>
        internal static string VIMSQLDATA_LV0_39 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_4.
        /// </summary>
        internal static string VIMSQLDATA_LV0_4 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_40.
        /// </summary>
        internal static string VIMSQLDATA_LV0_40 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_41.
        /// </summary>
        internal static string VIMSQLDATA_LV0_41 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_42.
        /// </summary>
        internal static string VIMSQLDATA_LV0_42 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_43.
        /// </summary>
        internal static string VIMSQLDATA_LV0_43 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_44.
        /// </summary>
        internal static string VIMSQLDATA_LV0_44 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_45.
        /// </summary>
        internal static string VIMSQLDATA_LV0_45 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_46.
        /// </summary>
        internal static string VIMSQLDATA_LV0_46 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_46", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_47.
        /// </summary>
        internal static string VIMSQLDATA_LV0_47 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_48.
        /// </summary>
        internal static string VIMSQLDATA_LV0_48 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_48", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_49.
        /// </summary>
        internal static string VIMSQLDATA_LV0_49 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_49", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_5.
        /// </summary>
        internal static string VIMSQLDATA_LV0_5 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_50.
        /// </summary>
        internal static string VIMSQLDATA_LV0_50 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_51.
        /// </summary>
        internal static string VIMSQLDATA_LV0_51 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_52.
        /// </summary>
        internal static string VIMSQLDATA_LV0_52 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_52", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_53.
        /// </summary>
        internal static string VIMSQLDATA_LV0_53 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_54.
        /// </summary>
        internal static string VIMSQLDATA_LV0_54 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_55.
        /// </summary>
        internal static string VIMSQLDATA_LV0_55 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_56.
        /// </summary>
        internal static string VIMSQLDATA_LV0_56 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_56", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_57.
        /// </summary>
        internal static string VIMSQLDATA_LV0_57 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_58.
        /// </summary>
        internal static string VIMSQLDATA_LV0_58 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_58", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_59.
        /// </summary>
        internal static string VIMSQLDATA_LV0_59 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_59", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_6.
        /// </summary>
        internal static string VIMSQLDATA_LV0_6 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_60.
        /// </summary>
        internal static string VIMSQLDATA_LV0_60 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_61.
        /// </summary>
        internal static string VIMSQLDATA_LV0_61 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_61", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_62.
        /// </summary>
        internal static string VIMSQLDATA_LV0_62 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_62", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_63.
        /// </summary>
        internal static string VIMSQLDATA_LV0_63 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_63", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_64.
        /// </summary>
        internal static string VIMSQLDATA_LV0_64 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_64", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_65.
        /// </summary>
        internal static string VIMSQLDATA_LV0_65 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_65", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_66.
        /// </summary>
        internal static string VIMSQLDATA_LV0_66 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_66", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_67.
        /// </summary>
        internal static string VIMSQLDATA_LV0_67 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_67", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_68.
        /// </summary>
        internal static string VIMSQLDATA_LV0_68 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_68", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_69.
        /// </summary>
        internal static string VIMSQLDATA_LV0_69 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_69", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_7.
        /// </summary>
        internal static string VIMSQLDATA_LV0_7 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_7", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_70.
        /// </summary>
        internal static string VIMSQLDATA_LV0_70 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_71.
        /// </summary>
        internal static string VIMSQLDATA_LV0_71 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_71", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_72.
        /// </summary>
        internal static string VIMSQLDATA_LV0_72 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_72", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_8.
        /// </summary>
        internal static string VIMSQLDATA_LV0_8 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_LV0_9.
        /// </summary>
        internal static string VIMSQLDATA_LV0_9 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_LV0_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_MS1_VMware.
        /// </summary>
        internal static string VIMSQLDATA_MS1_VMware {
            get {
                return ResourceManager.GetString("VIMSQLDATA_MS1_VMware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_MS2_HyperV.
        /// </summary>
        internal static string VIMSQLDATA_MS2_HyperV {
            get {
                return ResourceManager.GetString("VIMSQLDATA_MS2_HyperV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_1.
        /// </summary>
        internal static string VIMSQLDATA_SH0_1 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_10.
        /// </summary>
        internal static string VIMSQLDATA_SH0_10 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_11.
        /// </summary>
        internal static string VIMSQLDATA_SH0_11 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_12.
        /// </summary>
        internal static string VIMSQLDATA_SH0_12 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_13.
        /// </summary>
        internal static string VIMSQLDATA_SH0_13 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_14.
        /// </summary>
        internal static string VIMSQLDATA_SH0_14 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_15.
        /// </summary>
        internal static string VIMSQLDATA_SH0_15 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_16.
        /// </summary>
        internal static string VIMSQLDATA_SH0_16 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_17.
        /// </summary>
        internal static string VIMSQLDATA_SH0_17 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_18.
        /// </summary>
        internal static string VIMSQLDATA_SH0_18 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_19.
        /// </summary>
        internal static string VIMSQLDATA_SH0_19 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_2.
        /// </summary>
        internal static string VIMSQLDATA_SH0_2 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_20.
        /// </summary>
        internal static string VIMSQLDATA_SH0_20 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_21.
        /// </summary>
        internal static string VIMSQLDATA_SH0_21 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_22.
        /// </summary>
        internal static string VIMSQLDATA_SH0_22 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_23.
        /// </summary>
        internal static string VIMSQLDATA_SH0_23 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_24.
        /// </summary>
        internal static string VIMSQLDATA_SH0_24 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_25.
        /// </summary>
        internal static string VIMSQLDATA_SH0_25 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_26.
        /// </summary>
        internal static string VIMSQLDATA_SH0_26 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_27.
        /// </summary>
        internal static string VIMSQLDATA_SH0_27 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_28.
        /// </summary>
        internal static string VIMSQLDATA_SH0_28 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_29.
        /// </summary>
        internal static string VIMSQLDATA_SH0_29 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_3.
        /// </summary>
        internal static string VIMSQLDATA_SH0_3 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_30.
        /// </summary>
        internal static string VIMSQLDATA_SH0_30 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_31.
        /// </summary>
        internal static string VIMSQLDATA_SH0_31 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_32.
        /// </summary>
        internal static string VIMSQLDATA_SH0_32 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_33.
        /// </summary>
        internal static string VIMSQLDATA_SH0_33 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_34.
        /// </summary>
        internal static string VIMSQLDATA_SH0_34 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_35.
        /// </summary>
        internal static string VIMSQLDATA_SH0_35 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_36.
        /// </summary>
        internal static string VIMSQLDATA_SH0_36 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_37.
        /// </summary>
        internal static string VIMSQLDATA_SH0_37 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_38.
        /// </summary>
        internal static string VIMSQLDATA_SH0_38 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_39.
        /// </summary>
        internal static string VIMSQLDATA_SH0_39 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_4.
        /// </summary>
        internal static string VIMSQLDATA_SH0_4 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_5.
        /// </summary>
        internal static string VIMSQLDATA_SH0_5 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_6.
        /// </summary>
        internal static string VIMSQLDATA_SH0_6 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_7.
        /// </summary>
        internal static string VIMSQLDATA_SH0_7 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_8.
        /// </summary>
        internal static string VIMSQLDATA_SH0_8 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_SH0_9.
        /// </summary>
        internal static string VIMSQLDATA_SH0_9 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_SH0_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_TK0_1.
        /// </summary>
        internal static string VIMSQLDATA_TK0_1 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_TK0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_TK0_2.
        /// </summary>
        internal static string VIMSQLDATA_TK0_2 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_TK0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_TK0_3.
        /// </summary>
        internal static string VIMSQLDATA_TK0_3 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_TK0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_TK0_4.
        /// </summary>
        internal static string VIMSQLDATA_TK0_4 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_TK0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_TK0_5.
        /// </summary>
        internal static string VIMSQLDATA_TK0_5 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_TK0_5", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_TK0_6.
        /// </summary>
        internal static string VIMSQLDATA_TK0_6 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_TK0_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_VB1_1.
        /// </summary>
        internal static string VIMSQLDATA_VB1_1 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_VB1_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_VB1_2.
        /// </summary>
        internal static string VIMSQLDATA_VB1_2 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_VB1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_VL0_1.
        /// </summary>
        internal static string VIMSQLDATA_VL0_1 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_VL0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_VL0_2.
        /// </summary>
        internal static string VIMSQLDATA_VL0_2 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_VL0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_VL0_3.
        /// </summary>
        internal static string VIMSQLDATA_VL0_3 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_VL0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_VL0_4.
        /// </summary>
        internal static string VIMSQLDATA_VL0_4 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_VL0_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_1.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_1 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_11.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_11 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_12.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_12 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_13.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_13 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_14.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_14 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_15.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_15 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_16.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_16 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_17.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_17 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_18.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_18 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_19.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_19 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_2.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_2 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_3.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_3 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_4.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_4 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_5.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_5 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_6.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_6 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_7.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_7 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMSQLDATA_ZS0_8.
        /// </summary>
        internal static string VIMSQLDATA_ZS0_8 {
            get {
                return ResourceManager.GetString("VIMSQLDATA_ZS0_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_1.
        /// </summary>
        internal static string VIMWEBDATA_CLM_1 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_10.
        /// </summary>
        internal static string VIMWEBDATA_CLM_10 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_11.
        /// </summary>
        internal static string VIMWEBDATA_CLM_11 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_12.
        /// </summary>
        internal static string VIMWEBDATA_CLM_12 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_13.
        /// </summary>
        internal static string VIMWEBDATA_CLM_13 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_14.
        /// </summary>
        internal static string VIMWEBDATA_CLM_14 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_15.
        /// </summary>
        internal static string VIMWEBDATA_CLM_15 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_16.
        /// </summary>
        internal static string VIMWEBDATA_CLM_16 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_17.
        /// </summary>
        internal static string VIMWEBDATA_CLM_17 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_18.
        /// </summary>
        internal static string VIMWEBDATA_CLM_18 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_19.
        /// </summary>
        internal static string VIMWEBDATA_CLM_19 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_2.
        /// </summary>
        internal static string VIMWEBDATA_CLM_2 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_20.
        /// </summary>
        internal static string VIMWEBDATA_CLM_20 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_21.
        /// </summary>
        internal static string VIMWEBDATA_CLM_21 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_22.
        /// </summary>
        internal static string VIMWEBDATA_CLM_22 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_23.
        /// </summary>
        internal static string VIMWEBDATA_CLM_23 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_24.
        /// </summary>
        internal static string VIMWEBDATA_CLM_24 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_25.
        /// </summary>
        internal static string VIMWEBDATA_CLM_25 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_26.
        /// </summary>
        internal static string VIMWEBDATA_CLM_26 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_29.
        /// </summary>
        internal static string VIMWEBDATA_CLM_29 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_3.
        /// </summary>
        internal static string VIMWEBDATA_CLM_3 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_30.
        /// </summary>
        internal static string VIMWEBDATA_CLM_30 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_31.
        /// </summary>
        internal static string VIMWEBDATA_CLM_31 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_32.
        /// </summary>
        internal static string VIMWEBDATA_CLM_32 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_32", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_33.
        /// </summary>
        internal static string VIMWEBDATA_CLM_33 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_4.
        /// </summary>
        internal static string VIMWEBDATA_CLM_4 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_5.
        /// </summary>
        internal static string VIMWEBDATA_CLM_5 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_6.
        /// </summary>
        internal static string VIMWEBDATA_CLM_6 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_7.
        /// </summary>
        internal static string VIMWEBDATA_CLM_7 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_8.
        /// </summary>
        internal static string VIMWEBDATA_CLM_8 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_9.
        /// </summary>
        internal static string VIMWEBDATA_CLM_9 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_9", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_CLM_AS_0.
        /// </summary>
        internal static string VIMWEBDATA_CLM_AS_0 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_CLM_AS_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_01.
        /// </summary>
        internal static string VIMWEBDATA_JD0_01 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_02.
        /// </summary>
        internal static string VIMWEBDATA_JD0_02 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_03.
        /// </summary>
        internal static string VIMWEBDATA_JD0_03 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_04.
        /// </summary>
        internal static string VIMWEBDATA_JD0_04 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_05.
        /// </summary>
        internal static string VIMWEBDATA_JD0_05 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_06.
        /// </summary>
        internal static string VIMWEBDATA_JD0_06 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_07.
        /// </summary>
        internal static string VIMWEBDATA_JD0_07 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_08.
        /// </summary>
        internal static string VIMWEBDATA_JD0_08 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_09.
        /// </summary>
        internal static string VIMWEBDATA_JD0_09 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_10.
        /// </summary>
        internal static string VIMWEBDATA_JD0_10 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_11.
        /// </summary>
        internal static string VIMWEBDATA_JD0_11 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_12.
        /// </summary>
        internal static string VIMWEBDATA_JD0_12 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_13.
        /// </summary>
        internal static string VIMWEBDATA_JD0_13 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_14.
        /// </summary>
        internal static string VIMWEBDATA_JD0_14 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_15.
        /// </summary>
        internal static string VIMWEBDATA_JD0_15 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_16.
        /// </summary>
        internal static string VIMWEBDATA_JD0_16 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_17.
        /// </summary>
        internal static string VIMWEBDATA_JD0_17 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_18.
        /// </summary>
        internal static string VIMWEBDATA_JD0_18 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_19.
        /// </summary>
        internal static string VIMWEBDATA_JD0_19 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized resource string for VIMWEBDATA_JD0_20.
        /// </summary>
        internal static string VIMWEBDATA_JD0_20 {
            get {
                return ResourceManager.GetString("VIMWEBDATA_JD0_20", resourceCulture);
            }
        }
    }
}
