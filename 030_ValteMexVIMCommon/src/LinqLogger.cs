/*
 * A TextWriter that sends written text to the debug log. The char-array overload turns the
 * requested slice into a string and passes it to Write(string), so each call to either override
 * becomes one log entry.
 */
using System.Text;
using System.IO;
using ValteMex.Logging;

namespace ValteMex.VIM.Common
{
    public class LinqLogger : System.IO.TextWriter
    {
        private static readonly Log log = new Log();

        public override Encoding Encoding
        {
            get
            {
                return Encoding.Default;
            }
        }
        public override void Write(string value)
        {
            log.Debug(value);
        }

        public override void Write(char[] buffer, int index, int count)
        {
            Write(new string(buffer,index,count));
        }
    }
}
