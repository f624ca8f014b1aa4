namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {

        public static string SQLDATA_MZ_1_Unknown {
            get {
                return ResourceManager.GetString("SQLDATA_MZ_1_Unknown", resourceCulture);
            }
        }
        
        public static string SQLDATA_NodeChildStatusParticipationChanged {
            get {
                return ResourceManager.GetString("SQLDATA_NodeChildStatusParticipationChanged", resourceCulture);
            }
        }
        
        public static string SQLDATA_PCC_1 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_PCC_2 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_PCC_3 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_PCC_4 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_PCC_5 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_PS0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_PS0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_RV0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_RV0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_RV0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_RV0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_SA0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_SA0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_SH0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_SH0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_SH0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_SH0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_0 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_0", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_11 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_11", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_12 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_12", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_13 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_13", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_14 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_14", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_15 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_15", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_16 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_16", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_17 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_17", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_18 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_18", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_19 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_19", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_20 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_20", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_21 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_21", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_22 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_22", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_23", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_24", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_25", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_26 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_26", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_27 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_27", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_6", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_7 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_7", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_8 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_8", resourceCulture);
            }
        }
        
        public static string SQLDATA_SO0_9 {
            get {
                return ResourceManager.GetString("SQLDATA_SO0_9", resourceCulture);
            }
        }
        
        public static string SQLDATA_TD0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_TD0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_10 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_10", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_11 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_11", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_12 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_12", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_13 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_13", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_14 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_14", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_15 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_15", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_16 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_16", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_17 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_17", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_18 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_18", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_19 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_19", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_20 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_20", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_21 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_21", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_22 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_22", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_23", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_24", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_25", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_6", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_7 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_7", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_8 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_8", resourceCulture);
            }
        }
        
        public static string SQLDATA_TM0_9 {
            get {
                return ResourceManager.GetString("SQLDATA_TM0_9", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR001_dbm_AlertLog_DeleteStale {
            get {
                return ResourceManager.GetString("SQLDATA_TMR001_dbm_AlertLog_DeleteStale", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR002_dbm_BeginMaintenance {
            get {
                return ResourceManager.GetString("SQLDATA_TMR002_dbm_BeginMaintenance", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR004_dbm_EndMaintenance_Completed {
            get {
                return ResourceManager.GetString("SQLDATA_TMR004_dbm_EndMaintenance_Completed", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR005_dbm_Events_DeleteStale {
            get {
                return ResourceManager.GetString("SQLDATA_TMR005_dbm_Events_DeleteStale", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR006_dbm_NotificationItems_DeleteStale_Blogs {
            get {
                return ResourceManager.GetString("SQLDATA_TMR006_dbm_NotificationItems_DeleteStale_Blogs", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR007_dbm_NotificationItems_DeleteStale_MaintenanceRenewal {
            get {
                return ResourceManager.GetString("SQLDATA_TMR007_dbm_NotificationItems_DeleteStale_MaintenanceRenewal", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR008_dbm_NotificationItems_DeleteStale_Generic {
            get {
                return ResourceManager.GetString("SQLDATA_TMR008_dbm_NotificationItems_DeleteStale_Generic", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR009_dbm_SysLogMessages_DeleteStale {
            get {
                return ResourceManager.GetString("SQLDATA_TMR009_dbm_SysLogMessages_DeleteStale", resourceCulture);
            }
        }
        
        public static string SQLDATA_TMR010_dbm_TrapMessages_DeleteStale {
            get {
                return ResourceManager.GetString("SQLDATA_TMR010_dbm_TrapMessages_DeleteStale", resourceCulture);
            }
        }
        
        public static string SQLDATA_UserChanged {
            get {
                return ResourceManager.GetString("SQLDATA_UserChanged", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_10 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_10", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_11 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_11", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_12 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_12", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_13 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_13", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_14 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_14", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_15 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_15", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_16 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_16", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_17 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_17", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_18 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_18", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_19 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_19", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_20 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_20", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_21 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_21", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_22 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_22", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_23", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_24", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_25", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_26 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_26", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_27 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_27", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_28 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_28", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_29 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_29", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_30 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_30", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_31 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_31", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_32 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_32", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_33 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_33", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_34 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_34", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_35 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_35", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_6", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_7 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_7", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_8 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_8", resourceCulture);
            }
        }
        
        public static string SQLDATA_VB0_9 {
            get {
                return ResourceManager.GetString("SQLDATA_VB0_9", resourceCulture);
            }
        }
        
        public static string SQLDATA_VM0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_VM0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_VM0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_VM0_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_VM0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_VM0_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_VM0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_VM0_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_VM0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_VM0_6", resourceCulture);
            }
        }
        
        public static string SQLDATA_VS0_0 {
            get {
                return ResourceManager.GetString("SQLDATA_VS0_0", resourceCulture);
            }
        }
        
        public static string SQLDATA_VS0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_VS0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_VS0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_VS0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_VS0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_VS0_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_VS0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_VS0_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_VS0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_VS0_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_YH0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_YH0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_10 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_10", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_11 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_11", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_12 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_12", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_13 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_13", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_14 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_14", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_15 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_15", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_16 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_16", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_17 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_17", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_18 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_18", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_19 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_19", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_2", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_20 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_20", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_21 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_21", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_22 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_22", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_23", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_24", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_25", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_26 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_26", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_27 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_27", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_28 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_28", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_29 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_29", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_3", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_30 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_30", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_31 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_31", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_32 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_32", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_33 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_33", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_34 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_34", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_35 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_35", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_36 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_36", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_37 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_37", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_38 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_38", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_39 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_39", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_4", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_40 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_40", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_41 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_41", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_42 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_42", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_43 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_43", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_44 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_44", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_45 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_45", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_46 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_46", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_47 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_47", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_48 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_48", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_49 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_49", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_5", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_50 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_50", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_51 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_51", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_52 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_52", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_53 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_53", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_54 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_54", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_55 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_55", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_56 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_56", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_57 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_57", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_58 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_58", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_59 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_59", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_6", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_60 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_60", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_61 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_61", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_62 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_62", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_63 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_63", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_64 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_64", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_65 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_65", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_66 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_66", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_67 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_67", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_68 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_68", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_69 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_69", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_7 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_7", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_70 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_70", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_71 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_71", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_72 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_72", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_73 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_73", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_8 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_8", resourceCulture);
            }
        }
        
        public static string SQLDATA_YK0_9 {
            get {
                return ResourceManager.GetString("SQLDATA_YK0_9", resourceCulture);
            }
        }
        
        public static string SQLDATA_ZB0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_1", resourceCulture);
            }
        }
        
        public static string SQLDATA_ZB0_DelimEnd {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_DelimEnd", resourceCulture);
            }
        }
        
        public static string SQLDATA_ZB0_DelimMiddle {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_DelimMiddle", resourceCulture);
            }
        }
        
        public static string StatusDesc_Active {
            get {
                return ResourceManager.GetString("StatusDesc_Active", resourceCulture);
            }
        }
        
        public static string StatusDesc_Critical {
            get {
                return ResourceManager.GetString("StatusDesc_Critical", resourceCulture);
            }
        }
        
        public static string StatusDesc_Disabled {
            get {
                return ResourceManager.GetString("StatusDesc_Disabled", resourceCulture);
            }
        }
        
        public static string StatusDesc_Dormant {
            get {
                return ResourceManager.GetString("StatusDesc_Dormant", resourceCulture);
            }
        }
    }
}
