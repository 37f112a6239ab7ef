/*
 * End-to-end tests that run the built console program under mono in a throwaway working folder,
 * optionally seeded with temp.txt, and compare its standard output. The expected output begins
 * with a True or False mode line. Quiet mode then echoes header and other lines and writes each
 * joined chain as a pl block of interpolated points followed by a pl block of its vertices; /3
 * adds two points per segment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
    // P1-P4: the built ConsoleApplication1.exe started under mono, as the CAD host starts it.
    public class ProgramTests
    {
        static string Run(string tempTxt, string mode, string divisions)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            if (tempTxt != null)
                File.WriteAllText(Path.Combine(folder, "temp.txt"), tempTxt, Encoding.GetEncoding(932));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConsoleApplication1.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + mode + " " + divisions);
            psi.WorkingDirectory = folder;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            // The UTF-8 locale and output encoding let the echoed Japanese layer name decode to
            // the same string.
            psi.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (Process p = Process.Start(psi))
            {
                // Reading all output before WaitForExit keeps a full pipe from blocking the child.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Directory.Delete(folder, true);
                Assert.Equal(0, p.ExitCode);
                return output.Replace("\r\n", "\n");
            }
        }

        [Fact]
        public void QuietModeJoinsSegmentsInAnyOrderAndEchoesTheRest()
        {
            // Segments given in either direction and any order join into the chain 0 0, 1 1, 2 0,
            // 3 1. The lone 5 5 6 6 forms its own chain with straight interpolation.
            string output = Run("hq\nlc 1 線\n 2 0 3 1\n 1 1 0 0\n 5 5 6 6\n 2 0 1 1\n", "-q0", "/3");
            Assert.Equal(
                "True\nhd\nlc 1 線\n" +
                "pl\n0 0\n0.3333333 0.5308642\n0.6666667 0.9135803\n1 1\n1.333333 0.7160494\n" +
                "1.666667 0.2839506\n2 0\n2.333333 0.08641975\n2.666667 0.4691358\n3 1\n#\n" +
                "pl\n0 0\n1 1\n2 0\n3 1\n#\n" +
                "pl\n5 5\n5.333333 5.333333\n5.666667 5.666667\n6 6\n#\npl\n5 5\n6 6\n#\n", output);
        }

        [Fact]
        public void NormalModeTakesOnlySegmentsInsidePlBlocks()
        {
            // In -q1 mode the segment outside pl is ignored, no hd line is written, /2 adds one
            // point per segment, and the vertex block is empty.
            string output = Run("hq\n 9 9 8 8\npl\n 1 0 1 1\n 0 0 1 0\n#\n", "-q1", "/2");
            Assert.Equal("False\npl\n0 0\n0.59375 -0.09375\n1 0\n1.09375 0.40625\n1 1\n#\npl\n#\n", output);
        }

        [Fact]
        public void ClosedChainFixesBothEndSlopes()
        {
            // The square closes back on 0 0, so both end slopes are set. The reversed duplicate of
            // 7 7 8 8 adds no second chain.
            string output = Run("hq\n 0 0 1 0\n 1 1 1 0\n 0 1 1 1\n 0 0 0 1\n 7 7 8 8\n 8 8 7 7\n", "-q0", "/2");
            Assert.Equal(
                "True\nhd\npl\n0 0\n0.5401785 16.00447\n1 0\n1.174107 -4.897322\n1 1\n" +
                "0.5133929 6.584821\n0 1\n-0.2276786 -15.69196\n0 0\n#\npl\n0 0\n1 0\n1 1\n0 1\n0 0\n#\n" +
                "pl\n7 7\n7.5 7.5\n8 8\n#\npl\n7 7\n8 8\n#\n", output);
        }

        [Fact]
        public void MissingTempTxtPrintsOnlyTheModeLine()
        {
            Assert.Equal("True\n", Run(null, "-q0", "/4"));
        }
    }
}
