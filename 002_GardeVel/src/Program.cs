/*
 * Converts one .mdl file into another from the command line. It requires exactly two arguments and
 * an existing input, and otherwise prints usage and returns 1. It counts the input's lines to size
 * the progress display, then streams the input to the output through MdlConversion.Convert and
 * reports the lines read and changed.
 */
using System;
using System.IO;

namespace GardeVel
	{
    /// <summary>
    /// Console start of the converter: GardeVel input.mdl output.mdl
    /// </summary>
	internal static class Program {

		internal static int Main(string[] args) {
			if (args.Length != 2 || !File.Exists(args[0])) {
				Console.Error.WriteLine("usage: GardeVel <input R10 .mdl> <output R11 .mdl>");
				return 1;
			}
			int pocetRadku;
			int zmeneno;
			ConsoleOut co = new ConsoleOut(File.ReadAllLines(args[0]).Length);
			using (StreamReader lReader = new StreamReader(args[0]))
			using (StreamWriter lWriter = new StreamWriter(args[1])) {
				zmeneno = MdlConversion.Convert(co, lReader, lWriter, true, out pocetRadku);
			}
			// Ends the progress line, which is rewritten in place with a carriage return.
			Console.Error.WriteLine();
			Console.WriteLine("Lines read: " + pocetRadku + ", lines changed: " + zmeneno);
			return 0;
		}
	}

    /// <summary>
    /// Writes the conversion log to the console and the progress to stderr
    /// </summary>
	internal class ConsoleOut : IConversionOutput {
		private readonly int maxRadku;

		/// <summary>
		/// The total is at least 1, so an empty input still prints a total of 1, and progress is
		/// clamped to that total.
		/// </summary>
		public ConsoleOut(int maxRadku) { this.maxRadku = Math.Max(1, maxRadku); }

		public void VypisCislovanyRadekDoLB(string stav, int cisloRadku, string Radek) {
			Console.WriteLine(stav + " " + cisloRadku + ": " + Radek);
		}

		public void VypisRadekDoLB(string stav, string Radek) {
			Console.WriteLine(stav + ": " + Radek);
		}

		public void VypisExtraRadekDoLB(string text) {
			Console.WriteLine(text);
		}

		public void AktualizujProgressBar(int cisloRadku) {
			Console.Error.Write("\rprogress: " + Math.Min(cisloRadku, maxRadku) + "/" + maxRadku);
		}
	}
}
