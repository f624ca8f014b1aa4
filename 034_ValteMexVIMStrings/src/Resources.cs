/*
 * Exposes named, localized text entries as read-only static string properties. Each getter passes
 * its own name as the key to the class's shared ResourceManager, together with resourceCulture,
 * and returns whatever string that lookup yields. No getter holds state of its own: both lookup
 * inputs live in other members of this partial class, so every property reads the culture setting
 * current at the moment of the call. Entries fall into prefixed families with sub-groups and
 * numeric suffixes, and the getters are laid out in ordinal order of their names. There is no
 * required call order; any property may be read at any time, and each read performs a fresh
 * lookup.
 */
namespace ValteMex.VIM.Strings {
    internal partial class Resources {
        
        /// <summary>
        /// This is the only VIMCWLIBCODE getter outside the TM0 run. Its key is the literal
        /// "VIMCWLIBCODE_PV0_6", spelled exactly like the property, and every getter in this class
        /// keeps that one-to-one pairing. Renaming a property without changing its string, or
        /// editing the string without renaming the property, still compiles. The lookup would then
        /// search for a different key and return null or the wrong text. Because the property is
        /// internal, only code in the declaring assembly, or an assembly it names as a friend, can
        /// read it.
        /// </summary>
        internal static string VIMCWLIBCODE_PV0_6 {
            get {
                // GetString looks the key up for resourceCulture. When that value is null, the
                // calling thread's current UI culture is used instead. When the chosen culture has
                // no string for the key, the lookup falls back through parent cultures to the
                // neutral resources. If the key exists nowhere, the result is null rather than an
                // empty string, so a caller that dereferences it fails at its own call site. If no
                // resource set can be located at all, ResourceManager throws
                // MissingManifestResourceException instead of returning.
                return ResourceManager.GetString("VIMCWLIBCODE_PV0_6", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TM0 run has fifteen getters, suffixes 1 through 15, with none skipped. Each property
        /// has only a getter, so code elsewhere cannot replace the text through it. Changing what a
        /// caller sees means editing the resource data or the culture passed to the lookup, not
        /// this class.
        /// </summary>
        internal static string VIMCWLIBCODE_TM0_1 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Getters follow the ordinal string order of their names. That is why suffix 10 comes
        /// straight after 1 and ahead of 2, and why a new TM0_16 would belong between TM0_15 and
        /// TM0_2 in this layout.
        /// </summary>
        internal static string VIMCWLIBCODE_TM0_10 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each read calls GetString again rather than caching the text here. If resourceCulture
        /// changes between two reads of the same property, they can return two different strings.
        /// ResourceManager keeps the resource sets it has already loaded, so repeated reads do not
        /// reload the underlying data every time.
        /// </summary>
        internal static string VIMCWLIBCODE_TM0_11 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_11", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_12 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_12", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_13 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_13", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_14 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_14", resourceCulture);
            }
        }
        
        /// <summary>
        /// TM0_15 is the highest suffix in its run. The following TM0_2 is the ordinal order
        /// wrapping back to single digits, not the start of a new group.
        /// </summary>
        internal static string VIMCWLIBCODE_TM0_15 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_15", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here to TM0_9 the single-digit suffixes run in plain ascending order, completing
        /// the fifteen-entry TM0 set begun with TM0_1.
        /// </summary>
        internal static string VIMCWLIBCODE_TM0_2 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_2", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_3 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_3", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_4 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_4", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_5 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_5", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_6 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_6", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_7 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_7", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_8 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_8", resourceCulture);
            }
        }
        
        internal static string VIMCWLIBCODE_TM0_9 {
            get {
                return ResourceManager.GetString("VIMCWLIBCODE_TM0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The VIMDIAGNCFGDATA family starts here and is divided into JD0, LC0, PV0, SH0 and VB1
        /// sub-groups. Its JD0 run holds suffixes 1 and 3 through 13, twelve getters in all. No
        /// property exists for JD0_2, and nothing here shows whether the resource data holds such
        /// an entry.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_JD0_1 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_1", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_10 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_10", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_11 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_11", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_12 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_12", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_13 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_13", resourceCulture);
            }
        }
        
        /// <summary>
        /// JD0_3 follows JD0_13 directly because the JD0 run has no suffix 2 getter. A getter added
        /// for a key that has no resource entry would compile and then return null from GetString.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_JD0_3 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_3", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_4 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_4", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_5 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_5", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_6 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_6", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_7 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_7", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_8 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_8", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_JD0_9 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_JD0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// LC0 under VIMDIAGNCFGDATA runs 1 through 15 with no suffix skipped. The same LC0 label
        /// reappears under VIMFILEDATA further down. The full key strings differ, though, and
        /// lookup compares the whole name, so the two sets never resolve to each other's text.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_LC0_1 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_1", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_10 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_10", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_11 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_11", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_12 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_12", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_13 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_13", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_14 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_14", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_15 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_15", resourceCulture);
            }
        }
        
        /// <summary>
        /// LC0_2 marks the wrap from the two-digit suffixes 10 to 15 back to single digits, again
        /// purely a consequence of ordinal name ordering.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_LC0_2 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_2", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_3 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_3", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_4 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_4", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_5 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_5", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_6 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_6", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_7 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_7", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_8 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_8", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_LC0_9 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_LC0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// Under VIMDIAGNCFGDATA there are only two PV0 getters, suffixes 1 and 2. They are
        /// separate keys from VIMCWLIBCODE_PV0_6 at the top, even though the sub-group label
        /// matches.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_PV0_1 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_PV0_1", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_PV0_2 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_PV0_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// SH0 runs 1 through 12 with every suffix present. As elsewhere, 10 to 12 sort ahead of 2,
        /// so the run reads 1, 10, 11, 12, 2, 3 and so on.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_SH0_1 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_1", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_10 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_10", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_11 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_11", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_12 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_12", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_2 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_2", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_3 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_3", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_4 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_4", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_5 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_5", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_6 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_6", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_7 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_7", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_8 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_8", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_SH0_9 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_SH0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB1 is the only sub-group label in this class that ends in 1 rather than 0. The property
        /// names and key strings carry it unchanged, so a key typed with the 0 form would not match
        /// these entries. The run covers suffixes 1, 2 and 5 through 29, twenty-seven getters.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_VB1_1 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_1", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_10 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_10", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_11 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_11", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_12 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_12", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_13 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_13", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_14 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_14", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_15 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_15", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_16 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_16", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_17 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_17", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_18 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_18", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB1_19 is followed by VB1_2 and then VB1_20. Ordinal sorting interleaves single- and
        /// double-digit suffixes, so finding a given number means searching by name rather than by
        /// position.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_VB1_19 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_19", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_2 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Suffixes 20 through 29 form one unbroken block in this run, ending with VB1_29 before
        /// the order returns to single digits.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_VB1_20 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_20", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_21 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_21", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_22 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_22", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_23 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_23", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_24 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_24", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_25 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_25", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_26 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_26", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_27 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_27", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_28 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_28", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_29 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_29", resourceCulture);
            }
        }
        
        /// <summary>
        /// VB1_5 comes straight after VB1_29 because there are no getters for suffixes 3 and 4. The
        /// single-digit part of the run therefore reads 1, 2, 5, 6, 7, 8, 9.
        /// </summary>
        internal static string VIMDIAGNCFGDATA_VB1_5 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_5", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_6 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_6", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_7 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_7", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_8 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_8", resourceCulture);
            }
        }
        
        internal static string VIMDIAGNCFGDATA_VB1_9 {
            get {
                return ResourceManager.GetString("VIMDIAGNCFGDATA_VB1_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The VIMFILEDATA family opens with its IY0 run. Suffixes go up to 80, but many values are
        /// skipped, for example 17 and 18, 23 and 24, and 29 and 30, leaving sixty getters. A
        /// suffix is therefore a label, not a count of entries. Code that builds names such as
        /// "VIMFILEDATA_IY0_" plus a number and passes them straight to ResourceManager has no
        /// getter here confirming those names exist.
        /// </summary>
        internal static string VIMFILEDATA_IY0_1 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_1", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_10 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_10", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_11 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_11", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_12 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_12", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_13 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_13", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_14 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_14", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_15 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_15", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_16 ends the contiguous block 10 through 16.
        /// </summary>
        internal static string VIMFILEDATA_IY0_16 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_16", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_19 follows IY0_16; suffixes 17 and 18 have no getter.
        /// </summary>
        internal static string VIMFILEDATA_IY0_19 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_19", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_2 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_2", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_20 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_20", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_21 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_21", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_22 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_22", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_25 follows IY0_22, with 23 and 24 skipped. The block 25 through 28 is then
        /// contiguous.
        /// </summary>
        internal static string VIMFILEDATA_IY0_25 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_25", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_26 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_26", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_27 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_27", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_28 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_28", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_3 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_31 sorts after IY0_3 by ordinal order. Suffixes 29 and 30 have no getter, and the
        /// thirties continue only with 32 before skipping to 35.
        /// </summary>
        internal static string VIMFILEDATA_IY0_31 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_31", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_32 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_32", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_35 follows IY0_32; 33 and 34 are absent, and 35 through 38 form a contiguous block.
        /// </summary>
        internal static string VIMFILEDATA_IY0_35 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_35", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_36 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_36", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_37 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_37", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_38 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_38", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_4 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_41 follows IY0_4 in the ordinal layout, with 39 and 40 absent between the thirties
        /// and forties.
        /// </summary>
        internal static string VIMFILEDATA_IY0_41 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_41", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_42 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_42", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_43 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_43", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_44 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_44", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_47 follows IY0_44, skipping 45 and 46; only 47 and 48 exist in the upper forties.
        /// </summary>
        internal static string VIMFILEDATA_IY0_47 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_47", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_48 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_48", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_5 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_51 comes after IY0_5 in name order. Suffixes 49 and 50 have no getter, and after 52
        /// the run jumps to 55.
        /// </summary>
        internal static string VIMFILEDATA_IY0_51 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_51", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_52 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_52", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_55 through IY0_59 form a contiguous block, following IY0_52 with 53 and 54 skipped.
        /// </summary>
        internal static string VIMFILEDATA_IY0_55 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_55", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_56 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_56", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_57 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_57", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_58 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_58", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_59 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_59", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_6 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_6", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_60 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_60", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_61 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_61", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_62 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_62", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_67 follows IY0_62; 63 through 66 have no getters. The sixties present here are 60,
        /// 61, 62, 67, 68 and 69.
        /// </summary>
        internal static string VIMFILEDATA_IY0_67 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_67", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_68 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_68", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_69 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_69", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_7 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_70 starts the longest unbroken IY0 block, 70 through 80, interrupted in the layout
        /// only by IY0_8 sorting between 79 and 80.
        /// </summary>
        internal static string VIMFILEDATA_IY0_70 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_70", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_71 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_71", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_72 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_72", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_73 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_73", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_74 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_74", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_75 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_75", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_76 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_76", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_77 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_77", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_78 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_78", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_79 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_79", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_8 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// IY0_80 is the highest IY0 suffix. IY0_9, which follows, is the last single-digit name in
        /// ordinal order.
        /// </summary>
        internal static string VIMFILEDATA_IY0_80 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_80", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_IY0_9 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_IY0_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// LB0 holds three getters, suffixes 1 to 3, with none skipped.
        /// </summary>
        internal static string VIMFILEDATA_LB0_1 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LB0_1", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LB0_2 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LB0_2", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LB0_3 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LB0_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// LC0 under VIMFILEDATA has five getters, suffixes 1 to 5. The keys carry the VIMFILEDATA
        /// prefix, so they do not collide with the VIMDIAGNCFGDATA_LC0 entries above.
        /// </summary>
        internal static string VIMFILEDATA_LC0_1 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LC0_1", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LC0_2 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LC0_2", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LC0_3 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LC0_3", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LC0_4 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LC0_4", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LC0_5 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LC0_5", resourceCulture);
            }
        }
        
        /// <summary>
        /// LK0 runs 1 through 25 with every suffix present, laid out as 1, 10 to 19, 2, 20 to 25,
        /// then 3 to 9.
        /// </summary>
        internal static string VIMFILEDATA_LK0_1 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_1", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_10 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_10", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_11 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_11", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_12 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_12", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_13 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_13", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_14 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_14", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_15 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_15", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_16 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_16", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_17 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_17", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_18 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_18", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_19 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_19", resourceCulture);
            }
        }
        
        /// <summary>
        /// LK0_2 separates the teens block from the twenties block, the same ordinal wrap seen in
        /// every multi-digit run.
        /// </summary>
        internal static string VIMFILEDATA_LK0_2 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_2", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_20 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_20", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_21 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_21", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_22 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_22", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_23 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_23", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_24 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_24", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_25 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_25", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_3 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_3", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_4 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_4", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_5 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_5", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_6 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_6", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_7 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_7", resourceCulture);
            }
        }
        
        internal static string VIMFILEDATA_LK0_8 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// LK0_9 is the last getter in the class. A new key that sorts after it by ordinal
        /// comparison belongs below this property, before the class's closing brace.
        /// </summary>
        internal static string VIMFILEDATA_LK0_9 {
            get {
                return ResourceManager.GetString("VIMFILEDATA_LK0_9", resourceCulture);
            }
        }
    }
}
