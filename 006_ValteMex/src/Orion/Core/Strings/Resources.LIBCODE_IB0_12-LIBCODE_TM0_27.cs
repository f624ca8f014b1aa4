/*
 * Exposes named text entries as static, read-only string properties of Resources. Each property
 * fetches its text by a fixed key through the class's shared ResourceManager. Every getter passes
 * the same shared resourceCulture, so the language a caller gets depends on that field's value at
 * the moment of the read. Nothing is cached, checked or changed here: each read goes straight to
 * GetString and returns its result. Any exception from the lookup reaches the caller unchanged. In
 * every property the key string is the property's own name, letter for letter, so the property a
 * caller picks is what selects the entry.
 */
namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        /// <summary>
        /// All the properties below follow this one's shape. It has a static getter with no setter
        /// and no backing field, so callers need no instance, cannot assign text through it, and
        /// get a fresh lookup on every read rather than a value fixed at first use.
        /// </summary>
        public static string LIBCODE_IB0_12 {
            get {
                // The culture is passed as an argument on each call instead of being stored with
                // the result. If resourceCulture is changed between two reads, the second read
                // asks GetString for that new culture. What a null culture or an absent key yields
                // is decided by GetString, since this getter adds no fallback of its own.
                return ResourceManager.GetString("LIBCODE_IB0_12", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both accessors here are static and get-only. The text can therefore only be changed
        /// through the resource data behind ResourceManager, not through the property.
        /// </summary>
        public static string LIBCODE_IB0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_13", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entries are listed in character order of their keys rather than numeric order.
        /// "LIBCODE_IB0_2" follows "LIBCODE_IB0_13" because the characters after "IB0_" are
        /// compared one at a time, and "1" comes before "2". This order has no effect on behaviour,
        /// but new entries placed by the same rule stay easy to find.
        /// </summary>
        public static string LIBCODE_IB0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_IB0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_IB0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_1 {
            get {
                // The key is a plain string literal, not derived from the property name. Renaming
                // the property alone keeps reading the same entry, while editing the literal alone
                // changes which entry is read and breaks the name-equals-key match the other
                // properties keep.
                return ResourceManager.GetString("LIBCODE_IO0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_IO0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_IO0_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// A leading zero makes a different key. "LIBCODE_JK0_01" is looked up by exactly that
        /// text, so a lookup for "LIBCODE_JK0_1" would not reach this entry.
        /// </summary>
        public static string LIBCODE_JK0_01 {
            get {
                return ResourceManager.GetString("LIBCODE_JK0_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// In the JM0 group the keys run 0, then 10 through 30, then 8 and 9. That is the same
        /// character-by-character order, where "1" and "2" and "3" all come before "8".
        /// </summary>
        public static string LIBCODE_JM0_0 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_0", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_16 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_17 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_18 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_18", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_19 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_19", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_20 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_21 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_21", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_22 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_23 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_23", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_24 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_25 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_26 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_27 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_27", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_28 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_28", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_29 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_29", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_30 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_30", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry sits after "LIBCODE_JM0_30" because the first differing character is "8"
        /// against "3", and "3" comes first. Its position says nothing about how it relates to
        /// JM0_9 or JM0_30 when used.
        /// </summary>
        public static string LIBCODE_JM0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_JM0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_JM0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_JT0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_JT0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The JV0 keys are zero-padded to two digits, 01 through 07. For these keys character
        /// order and numeric order agree, unlike the unpadded groups around them.
        /// </summary>
        public static string LIBCODE_JV0_01 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_01", resourceCulture);
            }
        }
        
        public static string LIBCODE_JV0_02 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_02", resourceCulture);
            }
        }
        
        public static string LIBCODE_JV0_03 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_03", resourceCulture);
            }
        }
        
        public static string LIBCODE_JV0_04 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_04", resourceCulture);
            }
        }
        
        public static string LIBCODE_JV0_05 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_05", resourceCulture);
            }
        }
        
        public static string LIBCODE_JV0_06 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_06", resourceCulture);
            }
        }
        
        public static string LIBCODE_JV0_07 {
            get {
                return ResourceManager.GetString("LIBCODE_JV0_07", resourceCulture);
            }
        }
        
        public static string LIBCODE_LB0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_LB0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_LC0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_LC0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_LF0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_LF0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_LK0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_LK0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_LL0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_LL0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This descriptive key sits among the coded ones by comparing letters without regard to
        /// case. "Macros" precedes "MD0" because "a" is compared as if it were "d"'s lower-case
        /// peer and comes before it. In a case-sensitive order, upper-case "D" would sort first.
        /// </summary>
        public static string LIBCODE_Macros_ObjectIsNotPermitted {
            get {
                return ResourceManager.GetString("LIBCODE_Macros_ObjectIsNotPermitted", resourceCulture);
            }
        }
        
        public static string LIBCODE_MD0_01 {
            get {
                return ResourceManager.GetString("LIBCODE_MD0_01", resourceCulture);
            }
        }
        
        public static string LIBCODE_MD0_02 {
            get {
                return ResourceManager.GetString("LIBCODE_MD0_02", resourceCulture);
            }
        }
        
        public static string LIBCODE_MD0_03 {
            get {
                return ResourceManager.GetString("LIBCODE_MD0_03", resourceCulture);
            }
        }
        
        public static string LIBCODE_MD0_04 {
            get {
                return ResourceManager.GetString("LIBCODE_MD0_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// Under the same case-blind comparison, "MenuBarName_Default" follows "MD0_04" ("e" after
        /// "d") and precedes "MY0_1" ("e" before "y").
        /// </summary>
        public static string LIBCODE_MenuBarName_Default {
            get {
                return ResourceManager.GetString("LIBCODE_MenuBarName_Default", resourceCulture);
            }
        }
        
        public static string LIBCODE_MY0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_MY0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_MY0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_MY0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_MZ0_22 {
            get {
                return ResourceManager.GetString("LIBCODE_MZ0_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_MZ0_23 {
            get {
                return ResourceManager.GetString("LIBCODE_MZ0_23", resourceCulture);
            }
        }
        
        public static string LIBCODE_MZ0_24 {
            get {
                return ResourceManager.GetString("LIBCODE_MZ0_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_MZ0_25 {
            get {
                return ResourceManager.GetString("LIBCODE_MZ0_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_OJ0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_OJ0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_OJ0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_OJ0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_OJ0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_OJ0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_OJ0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_OJ0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_PC0_01 {
            get {
                return ResourceManager.GetString("LIBCODE_PC0_01", resourceCulture);
            }
        }
        
        public static string LIBCODE_PC0_02 {
            get {
                return ResourceManager.GetString("LIBCODE_PC0_02", resourceCulture);
            }
        }
        
        public static string LIBCODE_PC0_03 {
            get {
                return ResourceManager.GetString("LIBCODE_PC0_03", resourceCulture);
            }
        }
        
        public static string LIBCODE_PC0_04 {
            get {
                return ResourceManager.GetString("LIBCODE_PC0_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PCC group starts after "LIBCODE_PC0_04" because, at the first differing position,
        /// the digit "0" comes before the letter "C".
        /// </summary>
        public static string LIBCODE_PCC_10 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_11 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_12 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_13 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_14 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_15 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_16 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_17 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_18 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_18", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_19 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_19", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_20 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_21 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_21", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_22 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_24 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_25 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_26 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_27 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_27", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_28 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_28", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_31 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_31", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_32 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_32", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_33 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_33", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_34 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_34", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_35 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_35", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_36 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_36", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_37 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_37", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_38 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_38", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_39 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_39", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_40 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_40", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_41 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_41", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_42 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_42", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_43 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_43", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_44 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_44", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_45 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_45", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_46 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_46", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_47 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_47", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_48 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_48", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_49 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_49", resourceCulture);
            }
        }
        
        /// <summary>
        /// "LIBCODE_PCC_5" falls between 49 and 50. It sorts after "49" since "5" is greater than
        /// "4", and before "50" since it matches that key's start and is shorter.
        /// </summary>
        public static string LIBCODE_PCC_5 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_50 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_50", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_51 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_51", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_52 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_52", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_53 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_53", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_54 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_54", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_55 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_55", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_56 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_56", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_57 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_57", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_58 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_58", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_6 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_7 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_8 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_PCC_9 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is the last of the PCC group. At the position after "PCC_", the letter "S"
        /// comes after every digit, so it follows "LIBCODE_PCC_9".
        /// </summary>
        public static string LIBCODE_PCC_SWIS3 {
            get {
                return ResourceManager.GetString("LIBCODE_PCC_SWIS3", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_PF0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_PF0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_16 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_17 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_18 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_18", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_19 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_19", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_20 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_PS0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_PS0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// "LIBCODE_PS1_1" follows the whole PS0 group because the character after "PS" is "1"
        /// rather than "0". That difference is the whole of the distinction between this key and
        /// "LIBCODE_PS0_1".
        /// </summary>
        public static string LIBCODE_PS1_1 {
            get {
                return ResourceManager.GetString("LIBCODE_PS1_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PSR keys come after "PS1_1" because the letter "R" sorts after the digit "1" at the
        /// same position.
        /// </summary>
        public static string LIBCODE_PSR_1 {
            get {
                return ResourceManager.GetString("LIBCODE_PSR_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_PSR_2 {
            get {
                return ResourceManager.GetString("LIBCODE_PSR_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_PV0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_PV0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_RB0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_RB0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_RB0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_RB0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_RB0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_RB0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_RB0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_RB0_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// "LIBCODE_SO0_0", "LIBCODE_SO0_01" and "LIBCODE_SO0_1" are three separate keys, each read
        /// by its own property. Treating "01" as the same as "1" when adding or looking up an entry
        /// would pick the wrong text.
        /// </summary>
        public static string LIBCODE_SO0_0 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_0", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_01 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_01", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and its key use "Libcode" in mixed case, and the literal matches the
        /// property name exactly. Whether a lookup spelled "LIBCODE_SO0_10" would find the same
        /// entry depends on how ResourceManager compares names, so both spellings should be kept in
        /// step with the resource data.
        /// </summary>
        public static string Libcode_SO0_10 {
            get {
                return ResourceManager.GetString("Libcode_SO0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_SO0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_SO0_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite its mixed-case prefix, this entry is placed with the other SO0 keys because the
        /// ordering ignores case. Its position after "LIBCODE_SO0_5" comes from "9" following "5".
        /// </summary>
        public static string Libcode_SO0_9 {
            get {
                return ResourceManager.GetString("Libcode_SO0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_TD0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_TD0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_TD0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_TD0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_TK0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_TK0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_TK0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_TK0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_TK0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_TK0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_TK0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_TK0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_TK0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_TK0_6", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TM0 keys show the ordering rule at full length: 1, then 10 through 19, then 2, then
        /// 20 through 27. Numbers that share a leading digit are grouped together.
        /// </summary>
        public static string LIBCODE_TM0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_16 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_17 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_18 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_18", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_19 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_19", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_20 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_21 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_21", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_22 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_23 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_23", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_24 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_25 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_26 {
            get {
                return ResourceManager.GetString("LIBCODE_TM0_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_TM0_27 {
            get {
                // Because no getter keeps its result, every read repeats the GetString call. A
                // caller that uses the same text many times, for instance inside a loop, can read
                // the property once and keep the string in a local variable.
                return ResourceManager.GetString("LIBCODE_TM0_27", resourceCulture);
            }
        }
    }
}
