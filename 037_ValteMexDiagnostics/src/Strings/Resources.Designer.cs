namespace ValteMex.Diagnostics.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValteMex.Diagnostics.Strings.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics.
        /// </summary>
        public static string DIAGNCFGDATA_SO0_17 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_SO0_17", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics.
        /// </summary>
        public static string DIAGNCFGDATA_SO0_18 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_SO0_18", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics Results.
        /// </summary>
        public static string DIAGNCFGDATA_SO0_19 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_SO0_19", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ValteMex Diagnostics.
        /// </summary>
        public static string DIAGNCODE_VB1_1 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Collecting diagnostics....
        /// </summary>
        public static string DIAGNCODE_VB1_3 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Information.
        /// </summary>
        public static string DIAGNCODE_VB1_4 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics is not installed and its installer was not found..
        /// </summary>
        public static string DIAGNCODE_VB1_10 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_10", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics.
        /// </summary>
        public static string DIAGNCODE_VB1_11 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_11", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics is registered on this computer, but its program was not found..
        /// </summary>
        public static string DIAGNCODE_VB1_12 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_12", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics.
        /// </summary>
        public static string DIAGNCODE_VB1_13 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_13", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Diagnostics is not installed. Do you want to install it now?.
        /// </summary>
        public static string DIAGNCODE_VB1_14 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_14", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Install Active Diagnostics.
        /// </summary>
        public static string DIAGNCODE_VB1_15 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_15", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Diagnostics_Cancel_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Cancel_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Crash Dumps.
        /// </summary>
        public static string Diagnostics_Carsh_Dumps_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Carsh_Dumps_Category_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration Files.
        /// </summary>
        public static string Diagnostics_Configuration_Files_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Files_Category_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Configuration and Statistics.
        /// </summary>
        public static string Diagnostics_Database_Configuration_and_Statistics_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Database_Configuration_and_Statistics_Category_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Credentials.
        /// </summary>
        public static string Diagnostics_Database_Credential_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Database_Credential_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Data.
        /// </summary>
        public static string Diagnostics_Database_Data_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Database_Data_Category_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        public static string Diagnostics_Finish_Button {
            get {
                return ResourceManager.GetString("Diagnostics_Finish_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Diagnostics_Issue_Table_Description_Column {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_Description_Column", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discovered.
        /// </summary>
        public static string Diagnostics_Issue_Table_Discovered_Column {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_Discovered_Column", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select an issue to see its details..
        /// </summary>
        public static string Diagnostics_Issue_Table_ExpandHint {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_ExpandHint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to KB.
        /// </summary>
        public static string Diagnostics_Issue_Table_KB_Column {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_KB_Column", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resolution.
        /// </summary>
        public static string Diagnostics_Issue_Table_Resolution_Header {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_Resolution_Header", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to See .
        /// </summary>
        public static string Diagnostics_Issue_Table_SeeKbTextPrefix {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_SeeKbTextPrefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  for more information..
        /// </summary>
        public static string Diagnostics_Issue_Table_SeeKbTextSuffix {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_SeeKbTextSuffix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string Diagnostics_Issue_Table_Title_Column {
            get {
                return ResourceManager.GetString("Diagnostics_Issue_Table_Title_Column", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log Files.
        /// </summary>
        public static string Diagnostics_Log_Files_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Log_Files_Category_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open file location.
        /// </summary>
        public static string Diagnostics_Open_File_Location_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Open_File_Location_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} known issues were found..
        /// </summary>
        public static string Diagnostics_Outcome_Issues_Found {
            get {
                return ResourceManager.GetString("Diagnostics_Outcome_Issues_Found", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No known issues were found..
        /// </summary>
        public static string Diagnostics_Outcome_No_known_issues_were_found {
            get {
                return ResourceManager.GetString("Diagnostics_Outcome_No_known_issues_were_found", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching for known issues....
        /// </summary>
        public static string Diagnostics_Outcome_Searching_for_issues_Message {
            get {
                return ResourceManager.GetString("Diagnostics_Outcome_Searching_for_issues_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open a support case before you send the diagnostics..
        /// </summary>
        public static string Diagnostics_Outview_Create_Support_Case {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_Create_Support_Case", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open a support case.
        /// </summary>
        public static string Diagnostics_Outview_Create_Support_Ticket {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_Create_Support_Ticket", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to I have a support case.
        /// </summary>
        public static string Diagnostics_Outview_Has_Support_Case {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_Has_Support_Case", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send the diagnostics to support.
        /// </summary>
        public static string Diagnostics_Outview_InformSupport_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_InformSupport_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next steps.
        /// </summary>
        public static string Diagnostics_Outview_NextSteps_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_NextSteps_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send the diagnostics to support, or keep the file to send it later..
        /// </summary>
        public static string Diagnostics_Outview_NextSteps_Detail {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_NextSteps_Detail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to I don't have a support case.
        /// </summary>
        public static string Diagnostics_Outview_No_Support_Case {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_No_Support_Case", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Working with support.
        /// </summary>
        public static string Diagnostics_Outview_Working_With_Support {
            get {
                return ResourceManager.GetString("Diagnostics_Outview_Working_With_Support", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to and {0} more.
        /// </summary>
        public static string Diagnostics_Progress_More_Running_Task {
            get {
                return ResourceManager.GetString("Diagnostics_Progress_More_Running_Task", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Storing {0}.
        /// </summary>
        public static string Diagnostics_Progress_Storing_Label {
            get {
                return ResourceManager.GetString("Diagnostics_Progress_Storing_Label", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File size: {0} {1}.
        /// </summary>
        public static string Diagnostics_Size_Of_The_File_Message {
            get {
                return ResourceManager.GetString("Diagnostics_Size_Of_The_File_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The diagnostics were collected..
        /// </summary>
        public static string Diagnostics_Success_Text {
            get {
                return ResourceManager.GetString("Diagnostics_Success_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Information.
        /// </summary>
        public static string Diagnostics_System_Information_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_System_Information_Category_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send the diagnostics to support..
        /// </summary>
        public static string Diagnostics_Upload_Button_Description {
            get {
                return ResourceManager.GetString("Diagnostics_Upload_Button_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No licence was found..
        /// </summary>
        public static string Diagnostics_Upload_License_Not_Found {
            get {
                return ResourceManager.GetString("Diagnostics_Upload_License_Not_Found", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending diagnostics to support needs a commercial licence..
        /// </summary>
        public static string Diagnostics_Upload_License_Not_Valid {
            get {
                return ResourceManager.GetString("Diagnostics_Upload_License_Not_Valid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Collect diagnostics.
        /// </summary>
        public static string Diagnostics_Window_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Window_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose what to collect.
        /// </summary>
        public static string Diagnostics_Configuration_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save the diagnostics to.
        /// </summary>
        public static string Diagnostics_Configuration_File_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_File_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log files of the last.
        /// </summary>
        public static string Diagnostics_Configuration_Days_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Days_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} days.
        /// </summary>
        public static string Diagnostics_Configuration_Days_Item {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Days_Item", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string Diagnostics_Configuration_All_Days_Item {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_All_Days_Item", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Comments.
        /// </summary>
        public static string Diagnostics_Configuration_Comments_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Comments_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attachments.
        /// </summary>
        public static string Diagnostics_Configuration_Attachments_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Attachments_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string Diagnostics_Configuration_Start_Button {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Start_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Run Active Diagnostics.
        /// </summary>
        public static string Diagnostics_Configuration_Run_Active_Diagnostics_Button {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Run_Active_Diagnostics_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send diagnostics to support.
        /// </summary>
        public static string Diagnostics_Send_Caption {
            get {
                return ResourceManager.GetString("Diagnostics_Send_Caption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send.
        /// </summary>
        public static string Diagnostics_Send_Button {
            get {
                return ResourceManager.GetString("Diagnostics_Send_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The diagnostics were sent..
        /// </summary>
        public static string Diagnostics_Send_Succeeded {
            get {
                return ResourceManager.GetString("Diagnostics_Send_Succeeded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending the diagnostics failed: {0}.
        /// </summary>
        public static string Diagnostics_Send_Failed {
            get {
                return ResourceManager.GetString("Diagnostics_Send_Failed", resourceCulture);
            }
        }
    }
}
