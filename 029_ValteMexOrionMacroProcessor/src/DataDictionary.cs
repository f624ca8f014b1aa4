/*
 * Loads field definitions from *.FieldFormats XML files and serves them by key. The definitions
 * sit in a process-wide cache, so every instance that uses the same folder string shares one field
 * table. Two static tables, both keyed case-insensitively by folder string, hold each folder's
 * field table and the time that folder was last refreshed. An instance creates its folder's table
 * when it is constructed or when DictionaryFolder is set. Refresh refills the table through
 * LoadDictionary unless the folder was refreshed less than a minute ago, and LookupField reads it.
 * Load failures are recorded in LastError instead of being thrown.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ValteMex.Orion.MacroProcessor
{
    internal sealed class DataDictionary
    {
        /// <summary>
        /// Key into both static tables; it may hold several folders separated by semicolons, which
        /// Refresh splits when no load folder is given.
        /// </summary>
        private string mDictionaryFolder;

        private string mLastError;

        /// <summary>
        /// Bit flags that only gain DictionaryFolderSet and DictionaryLoaded until Clear resets
        /// them to None.
        /// </summary>
        private DataDictionaryStates mDictionaryState;

        /// <summary>
        /// Guards only the check-then-add in AddDataDictionaryCache; the synchronized wrapper makes
        /// single operations atomic, but not that pair.
        /// </summary>
        private static object mDataDictionaryFieldsCacheLock;
        /// <summary>
        /// Folder string mapped to a synchronized, case-insensitive table of DataDictionaryField
        /// objects keyed by their Key.
        /// </summary>
        private static Hashtable mDataDictionaryFieldsCache;

        private static object mLastUpdatesLock;
        /// <summary>
        /// Folder string mapped to the DateTime of its last Refresh, which IsExpired reads.
        /// </summary>
        private static Hashtable mLastUpdates;

        static DataDictionary()
        {
            mDataDictionaryFieldsCacheLock = RuntimeHelpers.GetObjectValue(new object());
            mDataDictionaryFieldsCache = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
            mLastUpdatesLock = RuntimeHelpers.GetObjectValue(new object());
            mLastUpdates = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Defaults the folder to the Schemas subfolder of the install path and creates its cache
        /// table, so the table exists before Count, Clear or LookupField index it.
        /// </summary>
        public DataDictionary()
        {
            this.mDictionaryFolder = CommonFunctions.AppDotPath() + "\\Schemas";
            this.mLastError = string.Empty;
            this.mDictionaryState = DataDictionaryStates.None;
            this.AddDataDictionaryCache(this.mDictionaryFolder);
        }

        internal int Count
        {
            get
            {
                // Counts the fields in the shared table for this folder, including fields loaded
                // by any other instance that uses the same folder string.
                return ((Hashtable)DataDictionary.mDataDictionaryFieldsCache[this.mDictionaryFolder]).Count;
            }
        }

        internal string DictionaryFolder
        {
            get
            {
                return this.mDictionaryFolder;
            }
            // Null is ignored. Any other value is trimmed, flagged as set and given a cache table.
            // A value that is empty after trimming makes AddDataDictionaryCache throw
            // ArgumentNullException, but only after the folder and the state have already changed.
            set
            {
                if (value != null)
                {
                    this.mDictionaryFolder = value.Trim();
                    this.mDictionaryState = DataDictionaryStates.DictionaryFolderSet | this.mDictionaryState;
                    this.AddDataDictionaryCache(this.mDictionaryFolder);
                }
            }
        }

        internal DataDictionaryStates DictionaryState
        {
            get
            {
                return this.mDictionaryState;
            }
        }

        internal string LastError
        {
            get
            {
                return this.mLastError;
            }
        }

        /// <summary>
        /// Empties the shared table for this folder, which affects every instance using it, and
        /// drops the folder's timestamp so the next Refresh reloads instead of returning early.
        /// </summary>
        internal void Clear()
        {
            ((Hashtable)DataDictionary.mDataDictionaryFieldsCache[this.mDictionaryFolder]).Clear();
            DataDictionary.mLastUpdates.Remove(this.mDictionaryFolder);
            this.mDictionaryState = DataDictionaryStates.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal bool Refresh(string DictionaryLoadFolder)
        {
            bool flag = false;
            if (!this.IsExpired())
            {
                flag = true;
            }
            else
            {
                string[] strArray = null;
                if (DictionaryLoadFolder == null || DictionaryLoadFolder.Length <= 0)
                {
                    if (this.mDictionaryFolder != null)
                    {
                        strArray = Microsoft.VisualBasic.Strings.Split(this.mDictionaryFolder, ";", -1, CompareMethod.Binary);
                    }
                }
                else
                {
                    strArray = Microsoft.VisualBasic.Strings.Split(DictionaryLoadFolder, ";", -1, CompareMethod.Binary);
                }
                if (strArray != null)
                {
                    ((Hashtable)DataDictionary.mDataDictionaryFieldsCache[this.mDictionaryFolder]).Clear();
                    int upperBound = strArray.GetUpperBound(0);
                    for (int i = 0; i <= upperBound; i = checked(i + 1))
                    {
                        string str;
                        // FileSystem.Dir keeps one search in progress: the call with a pattern
                        // starts it, and each call without arguments returns the next match, with
                        // an empty string at the end. Nothing inside this loop may start another
                        // Dir search.
                        for (str = FileSystem.Dir(strArray[i] + "\\*.FieldFormats", FileAttribute.Normal); str != null && str.Length > 0; str = FileSystem.Dir())
                        {
                            // The OR keeps flag true once any file has loaded; the ternary leaves
                            // the value unchanged.
                            flag = flag | this.LoadDictionary(strArray[i] + "\\" + str) ? true : false;
                        }
                    }
                }
                // Recorded even when no folder or file was found.
                this.SetLastUpdate();
            }
            return flag;
        }

        /// <summary>
        /// Looks the key up as given, ignoring case. If it is absent and the key contains a dot,
        /// everything up to and including the first dot is dropped and the lookup is tried once
        /// more. Example: "DB.NODES.CAPTION" is retried as "NODES.CAPTION", while "CAPTION", which
        /// has no dot, returns null at once.
        /// </summary>
        internal DataDictionaryField LookupField(string Key)
        {
            DataDictionaryField dataDictionaryField;
            Hashtable item = (Hashtable)DataDictionary.mDataDictionaryFieldsCache[this.mDictionaryFolder];
            if (item.ContainsKey(Key))
            {
                dataDictionaryField = (DataDictionaryField)item[Key];
            }
            else if (!Key.Contains("."))
            {
                dataDictionaryField = null;
            }
            else
            {
                string str = Key.Substring(checked(Key.IndexOf('.') + 1));
                if (!item.ContainsKey(str))
                {
                    dataDictionaryField = null;
                }
                else
                {
                    dataDictionaryField = (DataDictionaryField)item[str];
                }
            }
            return dataDictionaryField;
        }

        /// <summary>
        /// Reads one file through TokenSubstitution.LoadXDoc, turns the result's text into an
        /// XmlDocument, and adds each FieldFormats/Field node that loads with a name to this
        /// folder's table. Returns false and sets LastError when the document has no child nodes or
        /// when anything throws. A duplicate key makes Add throw, which stops the file at that
        /// node; fields added before it stay in the table.
        /// </summary>
        internal bool LoadDictionary(string Filename)
        {
            bool flag = false;
            IEnumerator enumerator = null;
            
            Hashtable hashtables;
            XmlDocument xmlDocument;
            hashtables = (Hashtable)DataDictionary.mDataDictionaryFieldsCache[this.mDictionaryFolder];
            try
            {
                new ValteMex.Orion.Core.Common.i18n.TokenSubstitution();                
                var xData = ValteMex.Orion.Core.Common.i18n.TokenSubstitution.LoadXDoc(Filename);
                xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xData.ToString());
                if (xmlDocument.HasChildNodes)
                {
                    // Only Field elements directly under a root element named FieldFormats are
                    // selected; other elements are ignored.
                    XmlNodeList xmlNodeLists = xmlDocument.SelectNodes("FieldFormats/Field");
                    try
                    {
                        enumerator = xmlNodeLists.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            XmlNode xmlNodes = (XmlNode)enumerator.Current;
                            DataDictionaryField dataDictionaryField = new DataDictionaryField();
                            // Load returns false for a node without a non-empty NAME attribute, so
                            // such nodes are skipped without any error.
                            if (dataDictionaryField.Load(ref xmlNodes))
                            {
                                hashtables.Add(dataDictionaryField.Key, dataDictionaryField);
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
                    // The loaded flag is set even when the file held no Field node.
                    this.mDictionaryState = DataDictionaryStates.DictionaryLoaded | this.mDictionaryState;
                    flag = true;
                }
                else
                {
                    this.mLastError = "Cannot load '" + Filename + "'\r\nDocument does not have any child nodes";
                    flag = false;
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception exception1 = exception;
                this.mLastError = "Cannot load '" + Filename + "'\r\n" + exception1.Message;
                ProjectData.ClearProjectError();
            }
            return flag;
        }

        /// <summary>
        /// Creates the per-folder table if it does not exist yet. The check and the Add run under
        /// one lock, because Add throws on a key that another thread added in between.
        /// </summary>
        private void AddDataDictionaryCache(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }
            object obj = DataDictionary.mDataDictionaryFieldsCacheLock;
            ObjectFlowControl.CheckForSyncLockOnValueType(obj);
            bool flag = false;
            try
            {
                Monitor.Enter(obj, ref flag);
                if (!DataDictionary.mDataDictionaryFieldsCache.ContainsKey(folderName))
                {
                    DataDictionary.mDataDictionaryFieldsCache.Add(folderName, Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase)));
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        /// <summary>
        /// A folder is expired when it was never refreshed or was last refreshed at least a minute
        /// ago. A refresh 30 seconds ago is later than now minus one minute, so it is not expired;
        /// one 90 seconds ago is.
        /// </summary>
        private bool IsExpired()
        {
            bool flag;
            object item = DataDictionary.mLastUpdates[this.mDictionaryFolder];
            if (item != null)
            {
                flag = ((DateTime)item).CompareTo(DateTime.Now.AddMinutes(-1)) <= 0;
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Stamps this folder with the current local time, under its own lock.
        /// </summary>
        private void SetLastUpdate()
        {
            object obj = DataDictionary.mLastUpdatesLock;
            ObjectFlowControl.CheckForSyncLockOnValueType(obj);
            bool flag = false;
            try
            {
                Monitor.Enter(obj, ref flag);
                DataDictionary.mLastUpdates[this.mDictionaryFolder] = DateTime.Now;
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(obj);
                }
            }
        }
    }
}
