// Stand-in for ixMark.exe, the main program that Auth.exe starts: not the real program.
// It writes the arguments it was given (the token) to ixMark.log beside itself,
// holds the named mutex "mutex_signal" for a few seconds, and ends.
using System;
using System.IO;
using System.Threading;

namespace ixMark
{
    static class Program
    {
        static void Main(string[] args)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location));
            File.AppendAllText(Path.Combine(dir, "ixMark.log"), string.Join(" ", args) + Environment.NewLine);
            using (Mutex signal = new Mutex(true, "mutex_signal"))
            {
                Thread.Sleep(5000);
            }
        }
    }
}
