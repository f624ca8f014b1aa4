using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;

namespace ValteMex.Orion.MacroProcessor.My
{
    /// <summary>
    /// The My.Application members this assembly reads: the information of this assembly.
    /// </summary>
    [StandardModule]
    internal sealed class MyProject
    {
        internal static readonly MyApplication Application = new MyApplication();

        internal sealed class MyApplication
        {
            private readonly AssemblyInfo info = new AssemblyInfo(typeof(MyProject).Assembly);

            internal AssemblyInfo Info
            {
                get { return info; }
            }
        }
    }
}
