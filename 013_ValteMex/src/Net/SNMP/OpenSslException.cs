/*
 * Turns OpenSSL's pending error queue into one exception. CreateException reads every queued code,
 * wraps each in an OpenSslError, and joins their messages one per line to form the exception
 * message.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace ValteMex.Net.SNMP
{
    [Serializable]
    public sealed class OpenSslException : Exception
    {
        List<OpenSslError> errors = new List<OpenSslError>();

        OpenSslException(List<OpenSslError> errors)
             : base(GetErrorMessage(errors))
        {
            this.errors = errors;
        }

        /// <summary>
        /// The error list stays empty and the base message is used.
        /// </summary>
        public OpenSslException()
        {

        }

        public static OpenSslException CreateException()
        {
            return new OpenSslException(GetCurrentContext());
        }

        /// <summary>
        /// Loops until ERR_get_error returns 0, which also empties the queue. A second call
        /// straight after therefore returns an empty list and gives an empty message.
        /// </summary>
        static List<OpenSslError> GetCurrentContext()
        {
            List<OpenSslError> ocErrors = new List<OpenSslError>();
            while (true)
            {
                uint errCode = OpenSSLWrapper.ERR_get_error();
                if (errCode == 0)
                {
                    break;
                }

                ocErrors.Add(new OpenSslError(errCode));
            }

            return ocErrors;
        }

        static string GetErrorMessage(List<OpenSslError> context)
        {
            StringBuilder message = new StringBuilder();
            foreach (OpenSslError error in context)
            {
                message.AppendLine(error.Message);
            }

            return message.ToString();
        }
    }
}
