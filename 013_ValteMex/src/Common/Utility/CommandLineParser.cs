using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValteMex.Common.Utility
{
    /// <summary>
    /// Very simple command line parser for simple switches and unnamed parameters.
    /// </summary>
    public class CommandLineParser
    {
        #region Static Methods
        /// <summary>
        /// Returns true if the begining of the specified parameter is a switch.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static bool IsSwitch(string parameterName)
        {
            if (parameterName == null)
                throw new ArgumentNullException(parameterName);
            //A switch starts with a dash or a slash.
            return (parameterName.StartsWith("-") || parameterName.StartsWith("/"));
        }
        /// <summary>
        /// Returns the switch text without its leading dash or slash, upper-cased invariantly, so
        /// "-Out=a.txt" becomes "OUT=A.TXT". Any value after "=" is upper-cased too.
        /// </summary>
        private static string GetSwitchName(string s)
        {
            if (!IsSwitch(s))
                throw new ArgumentException("Invalid switch. Switches must start with / or -");

            return (s.ToUpperInvariant().Substring(1));
        }
        #endregion

        private Dictionary<string, string> _Switches = new Dictionary<string, string>();
        private List<string> _Arguments = new List<string>();

        /// <summary>
        /// Parses straight away, so a null array throws here rather than on a later lookup.
        /// </summary>
        public CommandLineParser(string[] args)
        {
            Parse(args);
        }

        public void Parse(string[] args)
        {
            // Clearing first lets Parse be called again on the same instance without keeping
            // results from earlier calls.
            _Switches.Clear();
            _Arguments.Clear();

            foreach (string s in args)
            {
                if (CommandLineParser.IsSwitch(s))
                    AddSwitch(s);
                else
                    _Arguments.Add(s);
            }
        }

        /// <summary>
        /// Returns true of the command line contains the specified switch.
        /// </summary>
        /// <param name="theSwitch"></param>
        /// <returns></returns>
        public bool HasSwitch(string theSwitch)
        {
            // The lookup name goes through the same prefix and case handling as parsing, so "/out"
            // and "-OUT" find the same switch. A name without a prefix throws ArgumentException.
            return _Switches.ContainsKey(CommandLineParser.GetSwitchName(theSwitch));
        }
        /// <summary>
        /// Gets the value of the specified switch. Switch names are case-insensitive.
        /// Throws a KeyNotFOundException if the specified switch was not specified
        /// </summary>
        /// <param name="theSwitch"></param>
        /// <returns></returns>
        public string GetSwitchValue(string theSwitch)
        {
            return _Switches[CommandLineParser.GetSwitchName(theSwitch)];
        }
        /// <summary>
        /// Returns any unnamed parameters.
        /// </summary>
        public Collection<string> Arguments
        {
            // Wraps the live list rather than copying it, so callers see later Parse results
            // through the returned collection.
            get { return new Collection<string>(_Arguments); }
        }

        private void AddSwitch(string s)
        {
            string switchName = CommandLineParser.GetSwitchName(s);
            // Only the first "=" splits, so "/A=B=C" gives key "A" and value "B=C". "/A=" gives an
            // empty value.
            int indexOfSeperator = switchName.IndexOf("=");
            if (indexOfSeperator == -1)
            {
                //No "=" so we'll just add the swith with an empty value.
                _Switches.Add(switchName, "");
            }
            else
            {
                //switchName should normally be in the form Key=Value.
                //We need to parse just the key into its own variable.
                _Switches.Add(switchName.Substring(0, indexOfSeperator), switchName.Substring(indexOfSeperator + 1));
            }
        }
    }
}
