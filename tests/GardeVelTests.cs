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
                "}" });

            int rc = GardeVel.Program.Main(new[] { input, output });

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
                "}" }, File.ReadAllLines(output));
            int lines;
            using (var r = new StreamReader(input))
                Assert.Equal(3, GardeVel.MdlConversion.Convert(new GardeVel.ConsoleOut(10), r, StringWriter.Null, false, out lines));
            Assert.Equal(10, lines);
        }

        [Fact]
        public void MissingInputGivesNonZeroExit()
        {
            Assert.NotEqual(0, GardeVel.Program.Main(new[] { "/nonexistent/in.mdl", "/tmp/out.mdl" }));
        }
    }
}
