/*
 * Exposes configuration-related text as read-only static string properties, so callers use a
 * property name instead of passing key strings around. Each getter passes a string literal equal
 * to its own property name, together with the class's resourceCulture, to
 * ResourceManager.GetString and returns that result unchanged. None of these members does any
 * caching, trimming or formatting of its own. These members keep no state; ResourceManager and
 * resourceCulture are the only shared inputs, so the culture in effect at the moment of each read
 * decides the text. The properties appear in ordinal key order, which places single-digit suffixes
 * between two-digit ones.
 */
namespace ValteMex.Orion.Core.Strings
{
    public partial class Resources {
        
        /// <summary>
        /// Each read performs a new lookup. Reading this property twice with resourceCulture
        /// changed in between can give two different strings, and a tight loop repeats the lookup
        /// on every pass. A caller that needs one stable value for a whole operation should read it
        /// once into a local.
        /// </summary>
        public static string CFGDATA_AK0_45 {
            get {
                // The literal is the resource key and must match the entry in the resource data
                // character for character. The property name matters only to callers: renaming the
                // property without touching the literal keeps the lookup working, but breaks every
                // caller that uses the old name.
                return ResourceManager.GetString("CFGDATA_AK0_45", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_46 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_46", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_47 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_47", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_48 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_48", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys made of AK0_4 and a second digit sort here, ahead of AK0_5, because the comparison
        /// stops at the first character that differs.
        /// </summary>
        public static string CFGDATA_AK0_49 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_49", resourceCulture);
            }
        }
        
        /// <summary>
        /// AK0_5 sits between AK0_49 and AK0_50 because keys compare character by character.
        /// Against AK0_49 the first difference is '5' (0x35) versus '4' (0x34), so AK0_5 comes
        /// after it. AK0_5 is a prefix of AK0_50, so the shorter key comes first. The same rule
        /// places AK0_6, AK0_7, AK0_8 and AK0_9 further down.
        /// </summary>
        public static string CFGDATA_AK0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// AK0_50 to AK0_59 follow AK0_5 as a block. None of them shares a lookup with AK0_5, since
        /// the key is the whole literal and not a number parsed from it.
        /// </summary>
        public static string CFGDATA_AK0_50 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_50", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_51 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_51", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_52 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_52", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_53 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_53", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_54 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_54", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_55 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_55", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_56 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_56", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_57 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_57", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_58 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_58", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_59 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_59", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like AK0_5, AK0_6 sits after the whole 50s block and before AK0_60. Compared with
        /// AK0_59, '6' beats '5' at the first position where the two differ.
        /// </summary>
        public static string CFGDATA_AK0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_60 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_60", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_61 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_61", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_62 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_62", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_63 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_63", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_64 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_64", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_65 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_65", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_66 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_66", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_67 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_67", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_68 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_68", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_69 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_69", resourceCulture);
            }
        }
        
        /// <summary>
        /// By the same rule AK0_7 follows AK0_69 and precedes AK0_70, so anyone scanning by eye for
        /// the seventh entry must look here rather than near the top of the AK0 run.
        /// </summary>
        public static string CFGDATA_AK0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_7", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_70 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_70", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_71 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_71", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_72 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_72", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_73 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_73", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_74 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_74", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_75 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_75", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_76 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_76", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_77 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_77", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_78 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_78", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_79 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_79", resourceCulture);
            }
        }
        
        /// <summary>
        /// AK0_8 sits after AK0_79 and before AK0_80. Its getter is identical to its neighbours
        /// apart from the literal, so a change to how one AK0 value is fetched has to be repeated
        /// in each getter separately.
        /// </summary>
        public static string CFGDATA_AK0_8 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_80 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_80", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_81 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_81", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_82 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_82", resourceCulture);
            }
        }
        
        public static string CFGDATA_AK0_83 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_83", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 80s run stops at AK0_84 in this list. The single-digit AK0_9 still follows it,
        /// because '9' (0x39) is greater than '8' (0x38) at the position where AK0_84 and AK0_9
        /// first differ.
        /// </summary>
        public static string CFGDATA_AK0_84 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_84", resourceCulture);
            }
        }
        
        /// <summary>
        /// AK0_9 closes the AK0 group even though its number is smaller than every two-digit key
        /// above it; that is the ordinal rule at work. A numeric sort of the suffixes would have
        /// put it right after AK0_8.
        /// </summary>
        public static string CFGDATA_AK0_9 {
            get {
                return ResourceManager.GetString("CFGDATA_AK0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has a word rather than a code after the prefix, yet it sorts by the same rule.
        /// After CFGDATA_A, 'U' (0x55) is greater than 'K' (0x4B), so it follows every AK0 key, and
        /// it precedes AY0 because 'Y' is 0x59. The return type is string, so any conversion to
        /// another type is left to the caller.
        /// </summary>
        public static string CFGDATA_AUTODEPENDENCY_ENABLED {
            get {
                return ResourceManager.GetString("CFGDATA_AUTODEPENDENCY_ENABLED", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, AY0_40 has only a getter. The class gives callers no way to
        /// assign a value, so the text can change only through the resource data or through
        /// resourceCulture.
        /// </summary>
        public static string CFGDATA_AY0_40 {
            get {
                return ResourceManager.GetString("CFGDATA_AY0_40", resourceCulture);
            }
        }
        
        public static string CFGDATA_AY0_41 {
            get {
                return ResourceManager.GetString("CFGDATA_AY0_41", resourceCulture);
            }
        }
        
        /// <summary>
        /// AY0_49 follows AY0_41 in ordinal order; the comparison reaches the last digit, '9'
        /// versus '1', before any difference appears.
        /// </summary>
        public static string CFGDATA_AY0_49 {
            get {
                return ResourceManager.GetString("CFGDATA_AY0_49", resourceCulture);
            }
        }
        
        /// <summary>
        /// BI0_0 is looked up as the literal text CFGDATA_BI0_0. Its trailing zero is a key
        /// character like any other, not a default or sentinel index.
        /// </summary>
        public static string CFGDATA_BI0_0 {
            get {
                return ResourceManager.GetString("CFGDATA_BI0_0", resourceCulture);
            }
        }
        
        public static string CFGDATA_BI0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_BI0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// DP0_1 to DP0_4 form a short run of single-digit suffixes, so ordinal and numeric order
        /// agree here. The two orders part ways in groups that mix one- and two-digit suffixes,
        /// such as AK0, IB0, PCC and PS0.
        /// </summary>
        public static string CFGDATA_DP0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_DP0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_DP0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_DP0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_DP0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_DP0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_DP0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_DP0_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// ED0_1 and ED0_2 sort after DP0 because 'E' follows 'D'. Within ED0 the getters differ
        /// only in the key literal, which is their whole behaviour.
        /// </summary>
        public static string CFGDATA_ED0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_ED0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_ED0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_ED0_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// ET0_01 and ET0_02 use a zero-padded suffix, unlike ED0_1 just above. The padding is part
        /// of the key, so a literal written as CFGDATA_ET0_1 names a different entry. With
        /// two-digit padding, ordinal and numeric order stay the same up to 99.
        /// </summary>
        public static string CFGDATA_ET0_01 {
            get {
                return ResourceManager.GetString("CFGDATA_ET0_01", resourceCulture);
            }
        }
        
        public static string CFGDATA_ET0_02 {
            get {
                return ResourceManager.GetString("CFGDATA_ET0_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// FL0_1 behaves exactly like the rest: one lookup per read, with resourceCulture passed as
        /// the culture.
        /// </summary>
        public static string CFGDATA_FL0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_FL0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four GroupsSampleMap keys share a long prefix and sort among themselves by their
        /// last word: Billing, FileName, OrderFullfilment, OrderProcessing. This follows from 'B'
        /// &lt; 'F' &lt; 'O', and from 'F' &lt; 'P' after the shared 'Order'. The group as a whole
        /// follows FL0_1 because 'G' (0x47) is greater than 'F' (0x46).
        /// </summary>
        public static string CFGDATA_GroupsSampleMap_Billing {
            get {
                return ResourceManager.GetString("CFGDATA_GroupsSampleMap_Billing", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal repeats the property name exactly, mixed case included, as in every entry
        /// here. A literal edited on its own would ask the resource data for a different entry.
        /// </summary>
        public static string CFGDATA_GroupsSampleMap_FileName {
            get {
                return ResourceManager.GetString("CFGDATA_GroupsSampleMap_FileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key reads OrderFullfilment in both the property name and the literal. Because the
        /// literal is the lookup key, changing the spelling in only one place would either break
        /// callers or make the getter ask for a different entry.
        /// </summary>
        public static string CFGDATA_GroupsSampleMap_OrderFullfilment {
            get {
                return ResourceManager.GetString("CFGDATA_GroupsSampleMap_OrderFullfilment", resourceCulture);
            }
        }
        
        public static string CFGDATA_GroupsSampleMap_OrderProcessing {
            get {
                return ResourceManager.GetString("CFGDATA_GroupsSampleMap_OrderProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IB0 group runs in ordinal order: IB0_1, then IB0_10 to IB0_19, then IB0_2, then
        /// IB0_20 to IB0_27, then IB0_3 to IB0_9.
        /// </summary>
        public static string CFGDATA_IB0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// IB0_10 comes straight after IB0_1 because IB0_1 is a prefix of it, and in ordinal order
        /// a key that is a prefix of a longer one sorts first.
        /// </summary>
        public static string CFGDATA_IB0_10 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_10", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_11 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_11", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_12 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_12", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_13 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_13", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_14 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_14", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_15 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_15", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_16 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_16", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_17 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_17", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_18 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_18", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_19 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_19", resourceCulture);
            }
        }
        
        /// <summary>
        /// IB0_2 sits after IB0_19. At the position after the underscore, '2' (0x32) is greater
        /// than '1' (0x31), and the comparison looks no further.
        /// </summary>
        public static string CFGDATA_IB0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_20 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_20", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_21 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_21", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_22 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_22", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_23 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_23", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_24 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_24", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_25 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_25", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_26 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_26", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_27 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_27", resourceCulture);
            }
        }
        
        /// <summary>
        /// From IB0_3 to IB0_9 the suffixes are single digits, so these seven entries close the
        /// group in plain numeric order.
        /// </summary>
        public static string CFGDATA_IB0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_7", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_8 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_IB0_9 {
            get {
                return ResourceManager.GetString("CFGDATA_IB0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key follows IB0_9 even though both start with 'I'. At the next character, 'p'
        /// (0x70) is greater than 'B' (0x42), and in ordinal comparison a lowercase ASCII letter
        /// sorts after every uppercase letter and digit.
        /// </summary>
        public static string CFGDATA_IpAddressDeDuplication {
            get {
                return ResourceManager.GetString("CFGDATA_IpAddressDeDuplication", resourceCulture);
            }
        }
        
        /// <summary>
        /// JK0_01, JV0_01, ML0_01 and ML0_02 use zero-padded suffixes, while LB0_1, LF0_1 and the
        /// LL0 keys do not. Each literal has to be copied exactly as it stands, since padding
        /// changes the key.
        /// </summary>
        public static string CFGDATA_JK0_01 {
            get {
                return ResourceManager.GetString("CFGDATA_JK0_01", resourceCulture);
            }
        }
        
        public static string CFGDATA_JV0_01 {
            get {
                return ResourceManager.GetString("CFGDATA_JV0_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// LB0, LF0 and LL0 follow JV0 and precede ML0 purely by their letters, with 'B' &lt; 'F'
        /// &lt; 'L' at the second character after the prefix.
        /// </summary>
        public static string CFGDATA_LB0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_LB0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_LF0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_LF0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_LF0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_LF0_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// LL0_1 to LL0_7 are single-digit keys, so their order is numeric as well as ordinal.
        /// LL0_8 and LL0_9 would slot in after LL0_7, but LL0_10 would sort between LL0_1 and
        /// LL0_2.
        /// </summary>
        public static string CFGDATA_LL0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_LL0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_LL0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_LL0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_LL0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_LL0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_LL0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_LL0_7", resourceCulture);
            }
        }

        /// <summary>
        /// ML0_01 and ML0_02 are padded like ET0. With two-digit padding, ML0_10 would sort after
        /// ML0_09, keeping the numeric order that unpadded groups lose.
        /// </summary>
        public static string CFGDATA_ML0_01 {
            get {
                return ResourceManager.GetString("CFGDATA_ML0_01", resourceCulture);
            }
        }
        
        public static string CFGDATA_ML0_02 {
            get {
                return ResourceManager.GetString("CFGDATA_ML0_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// MZ0_1 to MZ0_3 follow ML0 because 'Z' is greater than 'L'. The getters carry no logic
        /// beyond the key.
        /// </summary>
        public static string CFGDATA_MZ0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_MZ0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_MZ0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_MZ0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_MZ0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_MZ0_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Description key sorts before the Name key because, after the shared
        /// NodeCategoryLimitation prefix, 'D' (0x44) is less than 'N' (0x4E).
        /// </summary>
        public static string CFGDATA_NodeCategoryLimitationDescription {
            get {
                return ResourceManager.GetString("CFGDATA_NodeCategoryLimitationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// NodeCategoryLimitationName and NodeCategoryLimitationDescription are separate keys read
        /// independently. Reading both with different resourceCulture values in effect can pair a
        /// name and a description from different cultures.
        /// </summary>
        public static string CFGDATA_NodeCategoryLimitationName {
            get {
                return ResourceManager.GetString("CFGDATA_NodeCategoryLimitationName", resourceCulture);
            }
        }
        
        /// <summary>
        /// PC1_1 and PC1_2 come before every PCC key because, at the character after CFGDATA_PC,
        /// the digit '1' (0x31) is less than 'C' (0x43).
        /// </summary>
        public static string CFGDATA_PC1_1 {
            get {
                return ResourceManager.GetString("CFGDATA_PC1_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_PC1_2 {
            get {
                return ResourceManager.GetString("CFGDATA_PC1_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PCC group opens at PCC_10. Its single-digit keys here are 3 to 9, and each sits
        /// after the two-digit run that shares its leading digit, for example PCC_3 after PCC_29.
        /// </summary>
        public static string CFGDATA_PCC_10 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_10", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_11 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_11", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_12 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_12", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_13 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_13", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_14 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_14", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_15 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_15", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_16 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_16", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_17 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_17", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_18 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_18", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_19 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_19", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_20 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_20", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_21 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_21", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_22 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_22", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_23 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_23", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_24 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_24", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_25 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_25", resourceCulture);
            }
        }

        public static string CFGDATA_PCC_26 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_26", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_27 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_27", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_28 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_28", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_29 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_29", resourceCulture);
            }
        }
        
        /// <summary>
        /// PCC_3 comes after PCC_29 and before PCC_30. Against PCC_29 the first differing
        /// characters are '3' and '2', so PCC_3 is greater; against PCC_30, PCC_3 is a prefix, so
        /// it is smaller.
        /// </summary>
        public static string CFGDATA_PCC_3 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_30 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_30", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_31 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_31", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_32 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_32", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_33 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_33", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_34 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_34", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_35 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_35", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_36 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_36", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_37 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_37", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_38 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_38", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_39 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_39", resourceCulture);
            }
        }

        /// <summary>
        /// PCC_4 follows the 30s run in the same way, after PCC_39 and before PCC_40.
        /// </summary>
        public static string CFGDATA_PCC_4 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_40 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_40", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_41 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_41", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_42 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_42", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_43 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_43", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_44 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_44", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_45 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_45", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_46 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_46", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_47 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_47", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_48 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_48", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_49 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_49", resourceCulture);
            }
        }

        /// <summary>
        /// By the same rule as PCC_4, PCC_5 sits between PCC_49 and PCC_50.
        /// </summary>
        public static string CFGDATA_PCC_5 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_50 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_50", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_51 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_51", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_52 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_52", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_53 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_53", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_54 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_54", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_55 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_55", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_56 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_56", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_57 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_57", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_58 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_58", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_59 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_59", resourceCulture);
            }
        }

        /// <summary>
        /// PCC_6 sits between PCC_59 and PCC_60. With dozens of near-identical getters, copying a
        /// neighbour to add a key means changing both the property name and the literal. Missing
        /// either leaves a new property that returns the same entry as the old one.
        /// </summary>
        public static string CFGDATA_PCC_6 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_60 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_60", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_61 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_61", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_62 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_62", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_63 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_63", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_64 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_64", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_65 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_65", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_66 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_66", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_67 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_67", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_68 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_68", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_69 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_69", resourceCulture);
            }
        }

        /// <summary>
        /// PCC_7 falls between PCC_69 and PCC_70 by the ordinal rule.
        /// </summary>
        public static string CFGDATA_PCC_7 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_7", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_70 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_70", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_71 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_71", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_72 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_72", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_73 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_73", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_74 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_74", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_75 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_75", resourceCulture);
            }
        }

        public static string CFGDATA_PCC_76 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_76", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_77 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_77", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_78 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_78", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_79 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_79", resourceCulture);
            }
        }

        /// <summary>
        /// PCC_8 sits after PCC_79 and before PCC_80, the last two-digit PCC key here.
        /// </summary>
        public static string CFGDATA_PCC_8 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_PCC_80 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_80", resourceCulture);
            }
        }

        /// <summary>
        /// No two-digit PCC key here starts with 9, so PCC_9 ends the group, after PCC_80, because
        /// '9' is greater than '8'.
        /// </summary>
        public static string CFGDATA_PCC_9 {
            get {
                return ResourceManager.GetString("CFGDATA_PCC_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// PF0_1 follows every PCC key because 'F' (0x46) is greater than 'C' (0x43) at the first
        /// position after CFGDATA_P. It precedes PS0 because 'F' is less than 'S'.
        /// </summary>
        public static string CFGDATA_PF0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_PF0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// PS0 runs in ordinal order: PS0_1, then PS0_10 to PS0_16, then PS0_2 to PS0_7. PS0_1 and
        /// PS0_10 are unrelated entries; no getter derives one key from another.
        /// </summary>
        public static string CFGDATA_PS0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// PS0_10 to PS0_16 sit between PS0_1 and PS0_2. PS0_1 is a prefix of each of them, and
        /// each is less than PS0_2 at the digit after the underscore.
        /// </summary>
        public static string CFGDATA_PS0_10 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_10", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_11 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_11", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_12 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_12", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_13 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_13", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_14 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_14", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_15 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_15", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_16 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_16", resourceCulture);
            }
        }
        
        /// <summary>
        /// PS0_2 comes after PS0_16 because, at the character after the underscore, '2' is greater
        /// than '1'.
        /// </summary>
        public static string CFGDATA_PS0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_PS0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_6", resourceCulture);
            }
        }
        
        /// <summary>
        /// PS0_7 is the last property in the list. Like the rest it is public and static, so it can
        /// be read from anywhere without an instance, and renaming it breaks every caller that
        /// refers to it by name.
        /// </summary>
        public static string CFGDATA_PS0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_PS0_7", resourceCulture);
            }
        }
    }
}
