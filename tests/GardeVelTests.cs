/*
 * Runs the GardeVel converter's Main on a small model file and compares the output file line by
 * line. For this input, source block paths are rewritten, "0" and "1" become off and on, gama
 * becomes gamma, lines are added to the TASK and SHLD blocks, and the other lines stay as they
 * were. Main returns the exit code: zero here, and nonzero when the input file is missing.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class GardeVelTests
    {
        [Fact]
        public void ConvertsRelease10Model()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gv" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string input = Path.Combine(dir, "in.mdl"), output = Path.Combine(dir, "out.mdl");
            File.WriteAllLines(input, new[] {
                "Model {",
                "    Block {",
                "      SourceBlock \"reglib/CNDR\"",
                "      RPT \"0\"",
                "      HLD \"1\"",
                "    }",
                "    Block {",
                "      SourceBlock \"execlib/TASK\"",
                "    }",
                "    Block {",
                "      SourceBlock \"reglib/GRADS\"",
                "      gama\t\"0.5\"",
                "    }",
                "    Block {",
                "      SourceBlock \"reglib/SHLD\"",
                "    }",
                "    Block {",
                "      SourceBlock \"iolib/OCTOUTR\"",
                "    }",
                "}" });

            var console = new StringWriter();
            TextWriter stdout = System.Console.Out;
            // Console.Out is redirected to capture what Main prints and is put back in finally, so
            // a throwing Main does not leave later tests writing into this buffer.
            System.Console.SetOut(console);
            int rc;
            try { rc = GardeVel.Program.Main(new[] { input, output }); }
            finally { System.Console.SetOut(stdout); }

            Assert.Equal(0, rc);
            Assert.Equal(new[] {
                "Model {",
                "    Block {",
                "      SourceBlock \"analoglib/CNDR\"",
                "      RPT off",
                "      HLD on",
                "    }",
                "    Block {",
                "      SourceBlock \"execlib/TASK\"",
                "      MDLOPEN\t\t      off",
                "}",
                "    Block {",
                "      SourceBlock \"mathlib/GRADS\"",
                "      gamma\t\"0.5\"",
                "    }",
                "    Block {",
                "      SourceBlock \"reglib/SHLD\"",
                "        mode \"3: Hold current value\"",
                "    }",
                "    Block {",
                "      SourceBlock \"iolib/OUTROCT\"",
                "    }",
                "}" }, File.ReadAllLines(output));
            // Only the end of the captured text is checked: 20 input lines read and 7 reported as
            // changed.
            Assert.EndsWith("Lines read: 20, lines changed: 7", console.ToString().TrimEnd());
        }

        [Fact]
        public void MissingInputGivesNonZeroExit()
        {
            Assert.NotEqual(0, GardeVel.Program.Main(new[] { "/nonexistent/in.mdl", "/tmp/out.mdl" }));
        }
    }
}
