using System.IO;

namespace ValteMex.Common.IO
{
    /// <summary>
    /// In-memory stream that grows as it is written.
    /// </summary>
    public class DynamicStream : MemoryStream
    {
    }
}
