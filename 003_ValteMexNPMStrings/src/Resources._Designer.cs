/*
 * Exposes a block of named string entries as static read-only properties, each of which fetches
 * its own entry through ResourceManager.GetString, passing resourceCulture as the culture
 * argument. No property stores a value: every read performs a new lookup, so each result reflects
 * the current state of those two shared members. The properties do not depend on one another and
 * need no set-up order or call sequence among themselves, so any of them can be read at any time
 * and as often as needed. The keys fall into two runs, NPMCFGDATA_TM0_ and NPMCFGDATA_VB0_, and
 * the properties are listed in text order of the key rather than numeric order.
 */
namespace ValteMex.NPM.Strings {
    internal partial class Resources {
        
        /// <summary>
        /// Every accessor here has the same shape: the property name and the string literal passed
        /// to GetString match exactly, and that literal alone decides which entry is read. Renaming
        /// the property while leaving the literal unchanged still reads the old entry. Changing
        /// only the literal makes the property read a different entry under its unchanged name.
        /// </summary>
        internal static string NPMCFGDATA_TM0_46 {
            get {
                // The getter returns the result of GetString unchanged. It does no null check,
                // supplies no default and does no trimming, so callers receive exactly what the
                // lookup yields and must handle a null or empty result themselves.
                return ResourceManager.GetString("NPMCFGDATA_TM0_46", resourceCulture);
            }
        }
        
        /// <summary>
        /// resourceCulture is read on each get, not captured once. If it changes between two reads
        /// of the same property, the two reads can return different strings.
        /// </summary>
        internal static string NPMCFGDATA_TM0_47 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_47", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_48 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_48", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_49 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_49", resourceCulture);
            }
        }
        
        /// <summary>
        /// TM0_5 sits between TM0_49 and TM0_50 because the list compares key text character by
        /// character. After "NPMCFGDATA_TM0_", "49" against "5" compares '4' with '5', so 49 comes
        /// first. "5" is then a prefix of "50", and the shorter key sorts first.
        /// </summary>
        internal static string NPMCFGDATA_TM0_5 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_5", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_50 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_50", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_51 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_51", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_52 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_52", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_53 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_53", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_54 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_54", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_55 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_55", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_56 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_56", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_57 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_57", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_58 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_58", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_59 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_59", resourceCulture);
            }
        }
        
        /// <summary>
        /// Placed by the same text ordering: "59" sorts before "6" because '5' &lt; '6', and "6"
        /// sorts before "60" because it is a prefix of it.
        /// </summary>
        internal static string NPMCFGDATA_TM0_6 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_6", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_60 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_60", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_61 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_61", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_62 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_62", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_63 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_63", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_64 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_64", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_65 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_65", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_66 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_66", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_67 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_67", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_68 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_68", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_69 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_69", resourceCulture);
            }
        }
        
        /// <summary>
        /// TM0_7 follows TM0_69 and precedes TM0_70, again by text order rather than numeric value.
        /// </summary>
        internal static string NPMCFGDATA_TM0_7 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_7", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_70 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_70", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_71 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_71", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_72 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_72", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_73 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_73", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_74 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_74", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_75 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_75", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_76 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_76", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_77 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_77", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_78 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_78", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_79 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_79", resourceCulture);
            }
        }
        
        /// <summary>
        /// Under text order each single-digit key opens its own tens run. TM0_8 comes right after
        /// TM0_79 and just before TM0_80.
        /// </summary>
        internal static string NPMCFGDATA_TM0_8 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_8", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_80 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_80", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_81 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_81", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_82 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_82", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_83 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_83", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_84 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_84", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_85 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_85", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_86 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_86", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_87 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_87", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_88 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_88", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_89 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_89", resourceCulture);
            }
        }
        
        /// <summary>
        /// TM0_9 is the last single-digit key in the TM0 run. It comes before TM0_90 through
        /// TM0_99, which close the group.
        /// </summary>
        internal static string NPMCFGDATA_TM0_9 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_9", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_90 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_90", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_91 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_91", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_92 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_92", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_93 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_93", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_94 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_94", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_95 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_95", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_96 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_96", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_97 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_97", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_TM0_98 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_98", resourceCulture);
            }
        }
        
        /// <summary>
        /// TM0_99 is the final TM0 key. The next accessor starts the VB0 run because, at the first
        /// differing character of the key, 'T' sorts before 'V'.
        /// </summary>
        internal static string NPMCFGDATA_TM0_99 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_TM0_99", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_1 opens the VB0 run. Text order puts VB0_10 next, followed by the three-digit keys
        /// VB0_100 to VB0_109, all before VB0_11.
        /// </summary>
        internal static string NPMCFGDATA_VB0_1 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_1", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_10 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_10", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_100 follows VB0_10 because "10" is a prefix of "100", so the shorter key sorts
        /// first.
        /// </summary>
        internal static string NPMCFGDATA_VB0_100 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_100", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_101 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_101", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_102 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_102", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_103 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_103", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_104 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_104", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_105 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_105", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_106 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_106", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_107 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_107", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_108 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_108", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_109 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_109", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_11 comes after VB0_109: at the second digit, '1' in "11" is greater than '0' in
        /// "109". VB0_110 to VB0_119 follow it.
        /// </summary>
        internal static string NPMCFGDATA_VB0_11 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_11", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_110 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_110", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_111 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_111", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_112 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_112", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_113 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_113", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_114 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_114", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_115 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_115", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_116 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_116", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_117 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_117", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_118 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_118", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_119 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_119", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same pattern repeats from here. VB0_12 precedes VB0_120 to VB0_129, and VB0_13 then
        /// opens the next block.
        /// </summary>
        internal static string NPMCFGDATA_VB0_12 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_12", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_120 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_120", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_121 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_121", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_122 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_122", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_123 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_123", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_124 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_124", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_125 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_125", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_126 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_126", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_127 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_127", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_128 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_128", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_129 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_129", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_13 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_13", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_130 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_130", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_131 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_131", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_132 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_132", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_133 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_133", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_134 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_134", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_135 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_135", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_136 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_136", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_137 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_137", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_138 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_138", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_139 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_139", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_14 follows VB0_139 and leads the VB0_140 to VB0_149 block, each block keyed by its
        /// first two digits.
        /// </summary>
        internal static string NPMCFGDATA_VB0_14 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_14", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_140 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_140", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_141 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_141", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_142 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_142", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_143 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_143", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_144 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_144", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_145 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_145", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_146 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_146", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_147 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_147", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_148 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_148", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_149 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_149", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_15 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_15", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_150 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_150", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_151 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_151", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_152 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_152", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_153 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_153", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_154 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_154", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_155 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_155", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_156 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_156", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_157 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_157", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_158 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_158", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_159 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_159", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_16 precedes VB0_160 and VB0_161, which are the highest three-digit VB0 keys listed.
        /// VB0_17 then follows directly, because no VB0_17x keys appear in the list.
        /// </summary>
        internal static string NPMCFGDATA_VB0_16 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_16", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_160 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_160", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_161 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_161", resourceCulture);
            }
        }
        
        /// <summary>
        /// From VB0_17 onward the VB0 keys are one or two digits long, so the order looks numeric
        /// within each tens run.
        /// </summary>
        internal static string NPMCFGDATA_VB0_17 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_17", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_18 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_18", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_19 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_19", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_2 comes after VB0_19 and before VB0_20, by the same text comparison used throughout:
        /// '1' &lt; '2', then "2" is a prefix of "20".
        /// </summary>
        internal static string NPMCFGDATA_VB0_2 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_2", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_20 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_20", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_21 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_21", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_22 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_22", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_23 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_23", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_24 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_24", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_25 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_25", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_26 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_26", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_27 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_27", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_28 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_28", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_29 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_29", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_3 follows VB0_29 and opens the thirties, which run up to VB0_37 in this list.
        /// </summary>
        internal static string NPMCFGDATA_VB0_3 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_3", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_30 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_30", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_31 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_31", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_32 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_32", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_33 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_33", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_34 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_34", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_35 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_35", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_36 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_36", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_37 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_37", resourceCulture);
            }
        }
        
        /// <summary>
        /// After VB0_37 the list continues with VB0_4 and then VB0_40. No accessor here reads a key
        /// numbered 38 or 39, so those keys cannot be read through this block.
        /// </summary>
        internal static string NPMCFGDATA_VB0_4 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_4", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_40 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_40", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_41 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_41", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_42 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_42", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_43 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_43", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_47 follows VB0_43 directly. None of the accessors listed reads keys 44 to 46 in the
        /// VB0 run.
        /// </summary>
        internal static string NPMCFGDATA_VB0_47 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_47", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_48 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_48", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_49 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_49", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_5 sits between VB0_49 and VB0_50, following the same text-order rule as TM0_5.
        /// </summary>
        internal static string NPMCFGDATA_VB0_5 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_5", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_50 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_50", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_51 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_51", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_52 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_52", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_53 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_53", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_54 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_54", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_55 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_55", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_56 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_56", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_57 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_57", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_58 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_58", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_59 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_59", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_6 follows VB0_59 and precedes VB0_60.
        /// </summary>
        internal static string NPMCFGDATA_VB0_6 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_6", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_60 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_60", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_61 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_61", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_62 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_62", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_63 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_63", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_64 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_64", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_65 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_65", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_66 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_66", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_67 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_67", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_68 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_68", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_69 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_69", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_7 sits between VB0_69 and VB0_70.
        /// </summary>
        internal static string NPMCFGDATA_VB0_7 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_7", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_70 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_70", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_71 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_71", resourceCulture);
            }
        }
        
        internal static string NPMCFGDATA_VB0_72 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_72", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB0_73 is the last accessor in the list. A new entry belongs at its text-order position,
        /// not appended at the end, to keep the ordering the whole list follows. For example, a
        /// VB0_74 key would go directly after this one, and a VB0_8 key would follow that.
        /// </summary>
        internal static string NPMCFGDATA_VB0_73 {
            get {
                return ResourceManager.GetString("NPMCFGDATA_VB0_73", resourceCulture);
            }
        }
    }
}
