/*
 * Exposes a run of localized text entries as static read-only string properties. Each property
 * passes its own key, together with the class-level resourceCulture, to ResourceManager.GetString
 * and returns the result unchanged. ResourceManager and resourceCulture are shared by every
 * accessor, so a change to resourceCulture affects the text all of these properties return on
 * their next read. Nothing is cached or transformed at this level, and no accessor depends on
 * another or must be read in any particular order.
 */
namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        /// <summary>
        /// The literal passed to GetString is the only link between this property and its resource
        /// entry. The manager compares names case-sensitively unless its IgnoreCase is set, so
        /// renaming the property without also renaming the literal keeps reading the old entry.
        /// </summary>
        public static string WEBJS_TK0_30 {
            // There is no backing field: the getter runs a full lookup every time it is read, and
            // the property has no setter, so the text can change only through the resource data or
            // resourceCulture.
            get {
                // When resourceCulture is null, ResourceManager uses the current thread's UI
                // culture. Otherwise it searches that culture, then its parent cultures, then the
                // neutral resources, and returns the first entry with this name.
                return ResourceManager.GetString("WEBJS_TK0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_31 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_32 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_33 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_33", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString returns null when no culture in the fallback chain has an entry with this
        /// name. Code that concatenates, formats or measures the result must be ready for null.
        /// </summary>
        public static string WEBJS_TK0_34 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_35 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_35", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_36 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_36", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the manager cannot locate any resource set, not even the neutral one, GetString
        /// throws MissingManifestResourceException instead of returning null. The exception
        /// surfaces from whichever getter happens to be read first.
        /// </summary>
        public static string WEBJS_TK0_37 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_37", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_38 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_39 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_39", resourceCulture);
            }
        }
        
        /// <summary>
        /// Members are listed in ordinal order of their key text, which puts WEBJS_TK0_4 after
        /// WEBJS_TK0_39 and before WEBJS_TK0_40. A new key belongs wherever a
        /// character-by-character sort of the key strings would place it.
        /// </summary>
        public static string WEBJS_TK0_4 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_40 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_41 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_42 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_42", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_43 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_43", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_44 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_44", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the entry with this name holds a non-string value, such as an image or a byte array,
        /// GetString throws InvalidOperationException rather than converting it.
        /// </summary>
        public static string WEBJS_TK0_45 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_45", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_46 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_46", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_47 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_48 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_49 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_49", resourceCulture);
            }
        }
        
        /// <summary>
        /// WEBJS_TK0_5 sits between _49 and _50 for the same text-ordering reason that places _4
        /// after _39.
        /// </summary>
        public static string WEBJS_TK0_5 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_50 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_51 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_51", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_52 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_52", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_53 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_53", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_54 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_54", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_55 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_55", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_56 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_56", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TK0 group ends with the single-digit keys 6, 7, 8 and 9, each of which sorts after
        /// every longer key that begins with a smaller digit.
        /// </summary>
        public static string WEBJS_TK0_6 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_7 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_8 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_TK0_9 {
            get {
                return ResourceManager.GetString("WEBJS_TK0_9", resourceCulture);
            }
        }

        /// <summary>
        /// The TM0 keys read through the same ResourceManager and resourceCulture as the TK0 keys,
        /// so both groups switch language together.
        /// </summary>
        public static string WEBJS_TM0_1 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_10 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked ordering example: "WEBJS_TM0_10" is a prefix of "WEBJS_TM0_100", so it sorts
        /// first. "WEBJS_TM0_109" then precedes "WEBJS_TM0_11" because the last characters compared
        /// are '0' and '1'.
        /// </summary>
        public static string WEBJS_TM0_100 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_100", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_101 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_101", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_102 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_102", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_103 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_103", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_104 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_104", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_105 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_105", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_106 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_106", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_107 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_107", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_108 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_108", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_109 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_109", resourceCulture);
            }
        }
        
        /// <summary>
        /// WEBJS_TM0_11 follows _109 and precedes _110. Comparing "11" with "110", the shorter
        /// string is a prefix of the longer one, so it sorts earlier.
        /// </summary>
        public static string WEBJS_TM0_11 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_11", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_110 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_110", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_111 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_111", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_112 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_112", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_113 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_113", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_114 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_114", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_115 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_115", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_116 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_116", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_117 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_117", resourceCulture);
            }
        }
        
        /// <summary>
        /// In this class the accessor after WEBJS_TM0_117 is WEBJS_TM0_119. Each property name
        /// still matches its key literal exactly, as in every accessor shown here.
        /// </summary>
        public static string WEBJS_TM0_119 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_119", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_12 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_12", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_120 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_120", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_121 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_121", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_122 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_122", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_123 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_123", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_124 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_124", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_125 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_125", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_126 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_126", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_127 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_127", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_128 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_128", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_129 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_129", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_13 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_13", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_130 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_130", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_131 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_131", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_132 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_132", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_133 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_133", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_134 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_134", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_135 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_135", resourceCulture);
            }
        }
        
        /// <summary>
        /// After WEBJS_TM0_135 the next accessor is _137. A property whose key has no entry would
        /// return null, not throw, as long as some resource set can be loaded.
        /// </summary>
        public static string WEBJS_TM0_137 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_137", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_138 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_138", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_139 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_139", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_14 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_14", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_140 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_140", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_141 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_141", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_142 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_142", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_143 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_143", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_144 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_144", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_145 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_145", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_146 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_146", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_147 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_147", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_148 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_148", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_149 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_149", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_15 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_15", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_150 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_150", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_151 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_151", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_152 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_152", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_153 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_153", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the entry's raw text. If an entry contains composite-format
        /// placeholders, filling them in is the caller's job, for example through string.Format
        /// with the right culture.
        /// </summary>
        public static string WEBJS_TM0_155 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_155", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_156 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_156", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_157 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_157", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_158 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_158", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_159 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_159", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_16 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_16", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_160 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_160", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_161 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_161", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_17 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_17", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_18 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_18", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_19 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_19", resourceCulture);
            }
        }
        
        /// <summary>
        /// WEBJS_TM0_2 comes only after every key beginning with "1" (from 1 up through 19 and
        /// 161), because the comparison stops at the first differing character, '1' against '2'.
        /// </summary>
        public static string WEBJS_TM0_2 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_20 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_20", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_21 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_21", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_22 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_22", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_23 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_23", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_24 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_24", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_25 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_25", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_26 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_26", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_27 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_27", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_28 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_28", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_29 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_29", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_3 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_30 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_30", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_31 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_31", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_32 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_32", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_33 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_33", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_34 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_34", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_35 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_35", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_36 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_36", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_37 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_37", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_38 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_38", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_39 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_39", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_4 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_40 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_40", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_41 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_41", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_42 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_42", resourceCulture);
            }
        }
        
        /// <summary>
        /// In this class the accessor after WEBJS_TM0_42 is _47. The group continues in text order
        /// with _48 and _49, then _5.
        /// </summary>
        public static string WEBJS_TM0_47 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_47", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_48 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_48", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_49 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_49", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_5 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked lookup example: with resourceCulture set to fr-CA, the manager tries fr-CA, then
        /// fr, then the neutral resources, and returns the first entry named WEBJS_TM0_50 it finds.
        /// </summary>
        public static string WEBJS_TM0_50 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_50", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_51 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_51", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_52 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_52", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_53 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_53", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_54 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_54", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_55 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_55", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_56 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_56", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_57 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_57", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_58 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_58", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_59 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_59", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_6 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_6", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_60 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_60", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_61 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_61", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_62 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_62", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_63 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_63", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_64 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_64", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_65 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_65", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_66 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_66", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_67 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_67", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_68 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_68", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_69 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_69", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_7 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_7", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_70 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_70", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_71 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_71", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_72 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_72", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_73 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_73", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_74 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_74", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_75 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_75", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_76 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_76", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_77 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_77", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_78 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_78", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_79 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_79", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_8 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_8", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_80 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_80", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_81 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_81", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_82 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_82", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_83 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_83", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_84 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_84", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_85 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_85", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_86 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_86", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_87 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_87", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_88 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_88", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_89 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_89", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_9 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_9", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_90 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_90", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_91 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_91", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_92 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_92", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_93 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_93", resourceCulture);
            }
        }
        
        /// <summary>
        /// The accessor that follows WEBJS_TM0_93 reads key _95. The remaining TM0 keys, _96
        /// through _99, keep the same ordinal ordering.
        /// </summary>
        public static string WEBJS_TM0_95 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_95", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_96 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_96", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_97 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_97", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_98 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_98", resourceCulture);
            }
        }
        
        public static string WEBJS_TM0_99 {
            get {
                return ResourceManager.GetString("WEBJS_TM0_99", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TM1 keys carry word suffixes instead of numbers but are resolved the same way.
        /// Because the whole suffix is part of the key, a change in spelling or case of
        /// "CUSTOMQUERY_NEXT" means a different entry.
        /// </summary>
        public static string WEBJS_TM1_CUSTOMQUERY_NEXT {
            get {
                return ResourceManager.GetString("WEBJS_TM1_CUSTOMQUERY_NEXT", resourceCulture);
            }
        }
        
        public static string WEBJS_TM1_CUSTOMQUERY_NOQUERY {
            get {
                return ResourceManager.GetString("WEBJS_TM1_CUSTOMQUERY_NOQUERY", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ordinal ordering puts "NEXT" and "NOQUERY" before "PREVIOUS" and "SHOWALL", which is why
        /// the four CUSTOMQUERY keys appear in this sequence.
        /// </summary>
        public static string WEBJS_TM1_CUSTOMQUERY_PREVIOUS {
            get {
                return ResourceManager.GetString("WEBJS_TM1_CUSTOMQUERY_PREVIOUS", resourceCulture);
            }
        }
        
        public static string WEBJS_TM1_CUSTOMQUERY_SHOWALL {
            get {
                return ResourceManager.GetString("WEBJS_TM1_CUSTOMQUERY_SHOWALL", resourceCulture);
            }
        }
        
        /// <summary>
        /// A key sorts ahead of any longer key it prefixes, so WEBJS_TM1_ENABLE_ALERT comes before
        /// the _ERROR and _FAILED variants. Those two are then ordered by 'E' before 'F'.
        /// </summary>
        public static string WEBJS_TM1_ENABLE_ALERT {
            get {
                return ResourceManager.GetString("WEBJS_TM1_ENABLE_ALERT", resourceCulture);
            }
        }
        
        public static string WEBJS_TM1_ENABLE_ALERT_ERROR {
            get {
                return ResourceManager.GetString("WEBJS_TM1_ENABLE_ALERT_ERROR", resourceCulture);
            }
        }
        
        public static string WEBJS_TM1_ENABLE_ALERT_FAILED {
            get {
                return ResourceManager.GetString("WEBJS_TM1_ENABLE_ALERT_FAILED", resourceCulture);
            }
        }

        /// <summary>
        /// The TP0 group consists of six consecutive keys, 1 through 6, each looked up with the
        /// same culture argument as the rest of the class.
        /// </summary>
        public static string WEBJS_TP0_1 {
            get {
                return ResourceManager.GetString("WEBJS_TP0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_TP0_2 {
            get {
                return ResourceManager.GetString("WEBJS_TP0_2", resourceCulture);
            }
        }
        
        public static string WEBJS_TP0_3 {
            get {
                return ResourceManager.GetString("WEBJS_TP0_3", resourceCulture);
            }
        }
        
        public static string WEBJS_TP0_4 {
            get {
                return ResourceManager.GetString("WEBJS_TP0_4", resourceCulture);
            }
        }
        
        public static string WEBJS_TP0_5 {
            get {
                return ResourceManager.GetString("WEBJS_TP0_5", resourceCulture);
            }
        }
        
        public static string WEBJS_TP0_6 {
            get {
                return ResourceManager.GetString("WEBJS_TP0_6", resourceCulture);
            }
        }
        
        /// <summary>
        /// In this class the VB0 accessors run 1, 10, 100 through 109, then 11, following the text
        /// ordering of the key strings rather than their numeric values.
        /// </summary>
        public static string WEBJS_VB0_1 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_1", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_10 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_10", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_100 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_100", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_101 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_101", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_102 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_102", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_103 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_103", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_104 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_104", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_105 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_105", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_106 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_106", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_107 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_107", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_108 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_108", resourceCulture);
            }
        }
        
        public static string WEBJS_VB0_109 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_109", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every accessor above, this getter repeats the lookup on each read. Code that reads
        /// it many times with a fixed culture can keep the returned string in a local variable.
        /// </summary>
        public static string WEBJS_VB0_11 {
            get {
                return ResourceManager.GetString("WEBJS_VB0_11", resourceCulture);
            }
        }
    }
}
