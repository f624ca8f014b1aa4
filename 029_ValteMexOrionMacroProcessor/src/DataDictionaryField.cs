/*
 * Holds one field definition read from the attributes of a Field XML element. It records where the
 * field lives (table and name), how it is shown (header, alignment, format, units, width,
 * hyperlink) and how it may be edited (editable, valid range, parser, selection). Load fills the
 * definition from the element, and setting TableName or Name rebuilds the upper-case key under
 * which DataDictionary stores and finds it. Each construction checks a static Engine shared by all
 * instances and assigns its license when it reports unlicensed.
 */
using System;
using System.Collections;
using System.Xml;

using Microsoft.VisualBasic.CompilerServices;
using System.Globalization;

namespace ValteMex.Orion.MacroProcessor
{
    internal sealed class DataDictionaryField
    {
        /// <summary>
        /// Assigned to Engine.License by the constructor.
        /// </summary>
        private const string STR_SWA = "{SW-4072-0023-1624-A}";

        private string mTableName;

        private string mName;

        /// <summary>
        /// Upper-case "TABLE.NAME" text kept current by SetMyKey; DataDictionary stores the field
        /// under this value.
        /// </summary>
        private string mKey;

        /// <summary>
        /// Set from the PRIORITY attribute through Conversions.ToShort, so text outside the short
        /// range throws.
        /// </summary>
        private short mPriority;

        /// <summary>
        /// Set from HIDDEN and EDITABLE through XML2Boolean; a missing attribute leaves false.
        /// </summary>
        private bool mHidden;

        private bool mEditable;

        /// <summary>
        /// Keeps its default when VALIDRANGE is missing or is not one of the four words Load
        /// recognises.
        /// </summary>
        private ValidRange mRange;

        /// <summary>
        /// Parser and selection text are stored trimmed and are not interpreted here.
        /// </summary>
        private string mParser;

        private string mSelection;

        private string mHeader;

        /// <summary>
        /// Keeps its default when ALIGNMENT is missing or is not LEFT, CENTER, RIGHT or GENERAL.
        /// </summary>
        private AlignmentFormat mAlignment;

        private string mFormatString;

        private string mUnits;

        private string mHyperLink;

        private string mDescription;

        /// <summary>
        /// Set from WIDTH through Conversions.ToInteger; zero when the attribute is missing.
        /// </summary>
        private int mWidth;

        /// <summary>
        /// Static, so one license check covers all fields; Engine also keeps its license flag in a
        /// static field, which makes it visible to every Engine.
        /// </summary>
        private static Engine DiscoveryServices = new Engine();

        /// <summary>
        /// Reads Licensed, then reads it again under a lock on the shared Engine before assigning,
        /// so concurrent constructors do not both assign. Once Licensed is true, later
        /// constructions skip the lock.
        /// </summary>
        internal DataDictionaryField()
        {
            if (!DataDictionaryField.DiscoveryServices.Licensed)
            {
                lock (DataDictionaryField.DiscoveryServices)
                {
                    if (!DataDictionaryField.DiscoveryServices.Licensed)
                    {
                        DataDictionaryField.DiscoveryServices.License = STR_SWA;
                    }
                }
            }
        }

        internal AlignmentFormat Alignment
        {
            get
            {
                return this.mAlignment;
            }
        }

        internal string Description
        {
            get
            {
                return this.mDescription;
            }
        }

        internal bool Editable
        {
            get
            {
                return this.mEditable;
            }
        }

        internal string FormatString
        {
            get
            {
                return this.mFormatString;
            }
        }

        internal string Header
        {
            get
            {
                return this.mHeader;
            }
        }

        internal bool Hidden
        {
            get
            {
                return this.mHidden;
            }
        }

        internal string HyperLink
        {
            get
            {
                return this.mHyperLink;
            }
        }
        /// <summary>
        /// Read-only; it changes only through the TableName and Name setters.
        /// </summary>
        internal string Key
        {
            get
            {
                return this.mKey;
            }
        }

        /// <summary>
        /// Copies each attribute of Node into this field. Attribute names are matched
        /// case-insensitively by upper-casing them with the invariant culture, values are trimmed
        /// and unknown attributes are ignored. TABLE and NAME go through their setters so the key
        /// is rebuilt. Returns true only when a non-empty name has been set. A PRIORITY or WIDTH
        /// value that does not convert makes Load throw to its caller, and the finally block still
        /// disposes the enumerator.
        /// </summary>
        internal bool Load(ref XmlNode Node)
        {
            bool flag = false;
            IEnumerator enumerator = null;
            try
            {
                enumerator = Node.Attributes.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    XmlAttribute current = (XmlAttribute)enumerator.Current;
                    string str = current.Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    switch (str)
                    {
                        case "TABLE":
                            this.TableName = current.Value.Trim();
                            break;
                        case "NAME":
                            this.Name = current.Value.Trim();
                            break;
                        case "PRIORITY":
                            // Throws on text that is not a short, for example "high" or "40000".
                            this.mPriority = Conversions.ToShort(current.Value.Trim());
                            break;
                        case "HIDDEN":
                            // XML2Boolean looks only at the first character, so "Yes" and "True"
                            // both give true.
                            this.mHidden = CommonFunctions.XML2Boolean(current.Value.Trim());
                            break;
                        case "EDITABLE":
                            this.mEditable = CommonFunctions.XML2Boolean(current.Value.Trim());
                            break;
                        case "VALIDRANGE":
                            {
                                // Compared after upper-casing, so "positive" and "Positive" both
                                // match; an unrecognised word leaves the earlier value.
                                string str1 = current.Value.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                                if (StringType.StrCmp(str1, "ALL", false) == 0)
                                {
                                    this.mRange = ValidRange.Range_All;
                                }
                                else if (StringType.StrCmp(str1, "POSITIVE", false) == 0)
                                {
                                    this.mRange = ValidRange.Range_Positive;
                                }
                                else if (StringType.StrCmp(str1, "NEGATIVE", false) == 0)
                                {
                                    this.mRange = ValidRange.Range_Negative;
                                }
                                else if (StringType.StrCmp(str1, "ZEROANDABOVE", false) == 0)
                                {
                                    this.mRange = ValidRange.Range_ZeroAndAbove;
                                }
                                break;
                            }
                        case "PARSER":
                            this.mParser = current.Value.Trim();
                            break;
                        case "SELECTION":
                            this.mSelection = current.Value.Trim();
                            break;
                        case "HEADER":
                            this.mHeader = current.Value.Trim();
                            break;
                        case "ALIGNMENT":
                            {
                                // Same matching as VALIDRANGE: case-insensitive through
                                // upper-casing, and an unknown word changes nothing.
                                string str2 = current.Value.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                                if (StringType.StrCmp(str2, "LEFT", false) == 0)
                                {
                                    this.mAlignment = AlignmentFormat.Alignment_Left;
                                }
                                else if (StringType.StrCmp(str2, "CENTER", false) == 0)
                                {
                                    this.mAlignment = AlignmentFormat.Alignment_Center;
                                }
                                else if (StringType.StrCmp(str2, "RIGHT", false) == 0)
                                {
                                    this.mAlignment = AlignmentFormat.Alignment_Right;
                                }
                                else if (StringType.StrCmp(str2, "GENERAL", false) == 0)
                                {
                                    this.mAlignment = AlignmentFormat.Alignment_General;
                                }
                                break;
                            }
                        case "FORMAT":
                            this.mFormatString = current.Value.Trim();
                            break;
                        case "UNITS":
                            this.mUnits = current.Value.Trim();
                            break;
                        case "HYPERLINK":
                            this.mHyperLink = current.Value.Trim();
                            break;
                        case "DESCRIPTION":
                            this.mDescription = current.Value.Trim();
                            break;
                        case "WIDTH":
                            // Same rule as PRIORITY, but with the int range.
                            this.mWidth = Conversions.ToInteger(current.Value.Trim());
                            break;
                    }
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
            // A name is required for the field to be kept; a missing TABLE is allowed and produces
            // a key that starts with a dot.
            if (!string.IsNullOrEmpty(this.mName))
            {
                flag = true;
            }

            return flag;
        }

        internal short Priority
        {
            get
            {
                return this.mPriority;
            }
        }

        internal ValidRange Range
        {
            get
            {
                return this.mRange;
            }
        }

        internal string Selection
        {
            get
            {
                return this.mSelection;
            }
        }
        internal string Units
        {
            get
            {
                return this.mUnits;
            }
        }

        internal int Width
        {
            get
            {
                return this.mWidth;
            }
        }
        /// <summary>
        /// A null part joins as empty text, so table "Nodes" and name "Caption" give
        /// "NODES.CAPTION", and the name alone gives ".CAPTION".
        /// </summary>
        private void SetMyKey()
        {
            this.mKey = (this.mTableName + "." + this.mName).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }
        #region open properties

        internal string Name
        {
            get
            {
                return this.mName;
            }
            // Changing the name after the field is stored in a DataDictionary table changes Key,
            // but not the key the table holds it under.
            set
            {
                this.mName = value;
                this.SetMyKey();
            }
        }

        internal string Parser
        {
            get
            {
                return this.mParser;
            }
            set
            {
                this.mParser = value;
            }
        }
        internal string TableName
        {
            get
            {
                return this.mTableName;
            }
            // Rebuilds Key the same way Name does, with the same effect on fields already stored.
            set
            {
                this.mTableName = value;
                this.SetMyKey();
            }
        }
        #endregion
    }
}
