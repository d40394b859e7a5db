// Stand-in for the Windows shell that opens a saved document in Hangul, a host program that is not
// rebuilt here: Start writes the full path of the document it would open to standard output.
// Compiled only when not building on Windows.
using System.IO;

namespace System.Diagnostics
{
    internal class Process
    {
        public static void Start(string fileName)
        {
            Console.WriteLine(Path.GetFullPath(fileName.Replace('\\', Path.DirectorySeparatorChar)));
        }
    }
}
