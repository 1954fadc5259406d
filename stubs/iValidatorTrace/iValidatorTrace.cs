// Stand-in for the port trace program that frmApp's Create Port Trace Diagram starts beside the
// exe: it appends the file it was given to iValidatorTrace.log beside itself and exits.
using System;
using System.IO;

static class clsTrace
{
    static void Main(string[] args)
    {
        // frmApp names this exe with a backslash, which Mono leaves in Location.
        string folder = Path.GetDirectoryName(typeof(clsTrace).Assembly.Location.Replace('\\', '/'));
        File.AppendAllText(Path.Combine(folder, "iValidatorTrace.log"), string.Join(" ", args) + Environment.NewLine);
    }
}
