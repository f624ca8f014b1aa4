/*
 * Describes one log4net configuration file that the tool can read and rewrite. LoadDefinitions
 * deserializes the definitions as an array. For each one, LoadCurrentValue reads the level found
 * by ConfigLevelXPath, the log file location and the rolling-file limits, and Apply writes the
 * level and limits back and saves. Every read reloads the file from ConfigFilePath after expanding
 * %VAR% references, and each load resets Valid. Only a level that parsed in LoadCurrentValue
 * leaves Valid true.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net.Util;
using ValteMex.Orion.Core.Common.i18n;

namespace LogAdjuster
{
    [Serializable()]
    public class LogConfig
    {
        /// <summary>
        /// Both paths match only appenders whose type attribute is exactly the RollingFileAppender
        /// class name, and they take the first match.
        /// </summary>
        private const string maxSizeRollBackupsXPath = "/configuration/log4net/appender[@type=\"log4net.Appender.RollingFileAppender\"]/maxSizeRollBackups";
        private const string maximumFileSizeXPath = "/configuration/log4net/appender[@type=\"log4net.Appender.RollingFileAppender\"]/maximumFileSize";

        private static readonly ValteMex.Logging.Log _log = new ValteMex.Logging.Log();

        private string _valueParserType;

        private bool Valid { get; set; }

        public int Id { get; set; }
        [XmlIgnore()]
        public bool changed { get; set; }
        public string ConfigFilePath { get; set; }
        public string ConfigLevelXPath { get; set; }
        public string LogName { get; set; } // file
        public string LogLevel { get; set; } // value


        public string MaxSizeRollBackups { get; set; } // value
        public string MaximumFileSize { get; set; } // value
        public string LogFileLocation { get; set; }

        public string ServiceName { get; set; }

        /// <summary>
        /// Product, ProductDescription and DisableParentComboBox are read from attributes of each
        /// LogConfig element; the other serialized properties come from child elements.
        /// </summary>
        [XmlAttribute()]
        public string Product { get; set; }
        [XmlAttribute()]
        public string ProductDescription { get; set; }

        public string ValueParserType
        {
            get { return _valueParserType; }
            set
            {
                // Setting the type name also replaces ValueParser through the factory, so a
                // ValueParserType element in the definitions file changes how LogLevel is parsed.
                _valueParserType = value;
                ValueParser = ValueParserFactory.CreateInstance(_valueParserType);
            }
        }
        [XmlIgnore()]
        public IValueParser ValueParser { get; private set; }
        [XmlAttribute()]
        public bool DisableParentComboBox { get; set; }

        public LogConfig()
        {
            // Gives every instance the log-level parser unless deserialization later sets another
            // type.
            ValueParserType = "LogLevelParser";
        }

        private XmlDocument LoadConfig()
        {
            _log.DebugFormat("Loading config for {0}", ConfigFilePath);
            // Clearing here means that any reload, including the reloads made while reading the
            // limits, drops validity until LoadCurrentValue restores it.
            Valid = false;
            XmlDocument doc = new XmlDocument();
            doc.Load(Environment.ExpandEnvironmentVariables(ConfigFilePath));
            return doc;
        }

        public bool IsValid()
        {
            return Valid;
        }

        /// <summary>
        /// Returns false for a missing file without loading it; an existing file is parsed, so
        /// malformed XML raises the load exception instead of returning false.
        /// </summary>
        public bool Exists()
        {
            string logFile = Environment.ExpandEnvironmentVariables(ConfigFilePath);
            if (!File.Exists(logFile))
            {
                return false;
            }

            XmlDocument doc = LoadConfig();

            XmlElement node = doc.SelectSingleNode(ConfigLevelXPath) as XmlElement;
            return node != null;
        }

        /// <summary>
        /// Apply your changes
        /// </summary>
        public void Apply()
        {
            XmlDocument doc = LoadConfig();
            bool containsChange = false;

            // The three updates are independent: a missing level node only produces a warning, and
            // each rolling limit is written only when its node exists and its value is non-empty.
            XmlElement node = doc.SelectSingleNode(ConfigLevelXPath) as XmlElement;
            if (node == null)
            {
                _log.WarnFormat("'LogLevel' element not found in config file '{0}'", ConfigFilePath);
                // continue with other log4net elements such as rollingFiles ... 
            }
            else
            {
                node.SetAttribute("value", LogLevel.ToString());
                containsChange = true;
            }

            node = doc.SelectSingleNode(maxSizeRollBackupsXPath) as XmlElement;

            if (node != null && !String.IsNullOrEmpty(MaxSizeRollBackups))
            {
                node.SetAttribute("value", MaxSizeRollBackups);
                containsChange = true;
            }

            node = doc.SelectSingleNode(maximumFileSizeXPath) as XmlElement;
            if (node != null && !String.IsNullOrEmpty(MaximumFileSize))
            {
                node.SetAttribute("value", MaximumFileSize);
                containsChange = true;
            }

            // For example, if the level node is found but neither limit node is present, only the
            // level changes and the file is still saved to the expanded path.
            if (containsChange)
            {
                doc.Save(Environment.ExpandEnvironmentVariables(ConfigFilePath));
                _log.DebugFormat("Changes saved for file '{0}'.", ConfigFilePath);
            }
            else
            {
                _log.WarnFormat("There was no change for file '{0}'. Nothing was applied", ConfigFilePath);
            }
        }

        public void LoadCurrentValue()
        {
            _log.DebugFormat("Loading current value for {0} in {1}", LogName, Product);
            XmlDocument doc = LoadConfig();
            XmlElement node = doc.SelectSingleNode(ConfigLevelXPath) as XmlElement;
            // A missing level node is fatal for this entry and is thrown after logging, unlike a
            // value that fails to parse.
            if (node == null)
            {
                ApplicationException ex = new ApplicationException(String.Format("There was a problem loading the current log configuration for {0} in {1}.", LogName, Product));
                _log.Error("Failure loading log configuration", ex);
                throw ex;
            }

            try
            {
                // A parse failure is logged and leaves Valid false, but loading continues, so the
                // log file location and the limits are still read.
                LogLevel = ValueParser.Parse(node.GetAttribute("value"));
                Valid = true;
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format("Failure loading current value for {0} in {1}.  It will not show up in the UI", LogName, Product);
                _log.Error(errorMessage, ex);
            }

            // get log file location  
            TryToDetermineLogFile();
            // The limit loaders call LoadConfig again, which clears Valid; saving the flag here
            // and restoring it afterwards keeps the level result as the validity outcome.
            bool levelValid = Valid;

            // Both limit loaders share one try block, so a failure in the first one skips reading
            // the maximum file size.
            try
            {
                LoadMaxSizeRollBackupValue();
                LoadMaximumFileSizeValue();
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format("Failure loading 'file log size' values for {0} in {1}.", LogName, Product);
                _log.Error(errorMessage, ex);
            }
            Valid = levelValid;

        }

        /// <summary>
        /// Each limit loader reloads the file and reads the value attribute; a node without that
        /// attribute yields an empty string.
        /// </summary>
        private void LoadMaxSizeRollBackupValue()
        {
            _log.DebugFormat("Loading MaxSizeRollBackups value for {0} in {1}", LogName, Product);
            XmlDocument doc = LoadConfig();
            XmlElement node = doc.SelectSingleNode(maxSizeRollBackupsXPath) as XmlElement;
            if (node == null)
            {
                _log.Error("Failure loading MaxSizeRollBackups");
            }

            try
            {
                MaxSizeRollBackups = node.GetAttribute("value");
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format("Failure loading MaxSizeRollBackups value for {0} in {1}. ", LogName, Product);
                _log.Error(errorMessage, ex);
            }
        }
        private void LoadMaximumFileSizeValue()
        {
            _log.DebugFormat("Loading MaximumFileSize value for {0} in {1}", LogName, Product);
            XmlDocument doc = LoadConfig();
            XmlElement node = doc.SelectSingleNode(maximumFileSizeXPath) as XmlElement;
            if (node == null)
            {
                _log.Error("Failure loading MaximumFileSize");
            }

            try
            {
                MaximumFileSize = node.GetAttribute("value");
            }
            catch (Exception ex)
            {
                string errorMessage = String.Format("Failure loading MaximumFileSize value for {0} in {1}.", LogName, Product);
                _log.Error(errorMessage, ex);
            }
        }

        private void TryToDetermineLogFile()
        {
            // The file is opened read-only and shared for reading; the finally block closes it
            // whether the load succeeds or not.
            FileInfo configInfo = new FileInfo(Environment.ExpandEnvironmentVariables(ConfigFilePath));
            FileStream fs = configInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
            XmlDocument configDoc = new XmlDocument();
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are processed, but with no resolver, external references are not fetched.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                XmlReader configDocReader = XmlReader.Create(fs, settings);
                configDoc.Load(configDocReader);
            }
            catch (Exception)
            {
                _log.WarnFormat("Unable to load XML to determine log file for {0} in {1}", LogName, Product);
                // Any load failure leaves LogFileLocation unchanged.
                return;
            }
            finally
            {
                fs.Close();
            }

            // Takes the first appender in document order that has a file child, whatever the
            // appender type.
            XmlNode fileNode = configDoc.SelectSingleNode("/configuration/log4net/appender/file");
            if (fileNode == null)
            {
                _log.WarnFormat("Unable to find file node to determine log file for {0} in {1}", LogName, Product);
                return;
            }

            XmlAttribute valueAttribute = fileNode.Attributes["value"];
            if (valueAttribute == null)
            {
                _log.WarnFormat("Unable to find file value to determine log file for {0} in {1}", LogName, Product);
                return;
            }

            // The value goes through ${NAME} substitution, and then log4net turns a relative
            // result into a full path.
            string value = ExpandEnvironmentVariables(valueAttribute.Value);
            value = SystemInfo.ConvertToFullPath(value);
            LogFileLocation = value;
        }

        /// <summary>
        /// Handles the ${NAME} syntax, which Environment.ExpandEnvironmentVariables does not. With
        /// TEMP set to C:\Tmp, "${TEMP}\app.log" becomes "C:\Tmp\app.log". Keys must match the
        /// exact text returned by the environment; unknown tokens stay as written.
        /// </summary>
        private string ExpandEnvironmentVariables(string file)
        {
            var envVariable = Environment.GetEnvironmentVariables();

            string value = file;
            foreach (DictionaryEntry item in envVariable)
            {
                value = value.Replace("${" + item.Key + "}", item.Value.ToString());
            }

            return value;
        }

        public static LogConfig[] LoadDefinitions(string path)
        {
            _log.DebugFormat("Loading definitions - {0}", path);
            try
            {
                XmlDocument configPaths = new XmlDocument();
                TokenSubstitution.LoadXml(configPaths, path);

                // An array serializer expects the default ArrayOfLogConfig root element with
                // LogConfig child elements.
                XmlSerializer logConfigsSerializer = new XmlSerializer(typeof(LogConfig[]));
                using (XmlNodeReader nr = new XmlNodeReader(configPaths))
                {
                    return logConfigsSerializer.Deserialize(nr) as LogConfig[];
                }
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Unable to load definition for {0}", path), ex);
                return new LogConfig[0];
            }
        }
    }
}
