// Stand-in for the control-system host that launches the editors (SFCEditor, FuzzyGen, FxEdit)
// and exchanges data with them through a named memory mapping. The real host is not rebuilt:
// this console program only creates the mapping, reads what an editor wrote into it and writes
// a string, or a sequence of strings (a monitored automaton's states), into it, through the same
// Rennofen.IO.FileMap wrapper the editors use.
using System;
using System.IO;
using Rennofen.IO.FileMap;

namespace Host
{
    internal static class Program
    {
        private const string Usage = "usage: Host create <name> [size] | read <name> | write <name> <text> | play <name> <ms> <text>...";

        private static void Write(string name, string text)
        {
            using (MemoryMappedFile mmf = MemoryMappedFile.Open(MapAccess.FileMapWrite, name))
                new BinaryWriter(mmf.MapView(MapAccess.FileMapWrite, 0, 8192)).Write(text);
        }

        internal static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            string name = args[1];
            try
            {
                switch (args[0])
                {
                    case "create":
                        // A file-backed mapping of size bytes; on Windows the wrapper opens a named
                        // mapping object instead, which this stand-in does not create.
                        int size = args.Length > 2 ? int.Parse(args[2]) : 8192;
                        using (FileStream fs = new FileStream(Path.Combine("/dev/shm", name), FileMode.Create))
                            fs.SetLength(size);
                        return 0;
                    case "read":
                        using (MemoryMappedFile mmf = MemoryMappedFile.Open(MapAccess.FileMapRead, name))
                            Console.WriteLine(new BinaryReader(mmf.MapView(MapAccess.FileMapRead, 0, 8192)).ReadString());
                        return 0;
                    case "write":
                        if (args.Length < 3)
                            break;
                        Write(name, args[2]);
                        return 0;
                    case "play":
                        if (args.Length < 4)
                            break;
                        for (int i = 3; i < args.Length; i++)
                        {
                            Write(name, args[i]);
                            System.Threading.Thread.Sleep(int.Parse(args[2]));
                        }
                        return 0;
                }
            }
            catch (IOException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }
    }
}
