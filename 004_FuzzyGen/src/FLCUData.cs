/*
 * Turns a fuzzy logic controller's input bounds, membership functions, output functions and
 * production rules into one delimited text line, then hands that line to another consumer.
 * writeMMF picks the channel from MainForm.Context. In the Simulink context the text goes to a
 * plain file named by MMFileName; otherwise it goes into a named memory-mapped file. Both paths
 * build the text with getOutputString and report failure with a message box and a false return.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Rennofen.IO.FileMap;
namespace FuzzyGen
{
	[Serializable]
	public class FLCUData
	{
		public Bounds Bounds_U;

		public Bounds Bounds_V;

		public Bounds Bounds_Y;

		public BindingList<MembershipFunction> MsfList_U = new BindingList<MembershipFunction>();

		public BindingList<MembershipFunction> MsfList_V = new BindingList<MembershipFunction>();

		public BindingList<OutputFunction> MsfList_Y = new BindingList<OutputFunction>();

		/// <summary>
		/// Rules refer to functions by Id, and getOutputString turns each Id into a 1-based
		/// position in its list, so list order defines the exported indices.
		/// </summary>
		public BindingList<ProductionRule> ProdRulesList = new BindingList<ProductionRule>();

		/// <summary>
		/// Serves as the file path in the Simulink context and as the memory-mapped file's name
		/// otherwise.
		/// </summary>
		public static string MMFileName = "FuzzyGen_MMF_0";

		public FLCUData()
		{
			this.Bounds_U = new Bounds();
			this.Bounds_V = new Bounds();
			this.Bounds_Y = new Bounds();
		}

		public bool writeMMF()
		{
			// Both exports force a period decimal separator while the text is built, and the saved
			// culture is restored however they end.
			CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
			if (MainForm.Context == MainForm.ContextSimulinkEnum)
			{
				TextWriter textWriter = null;
				try
				{
					// Passing false overwrites any existing file, and the ASCII encoding replaces
					// non-ASCII characters with question marks.
					textWriter = new StreamWriter(FLCUData.MMFileName, false, Encoding.ASCII);
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
					textWriter.Write(this.getOutputString());
					textWriter.Close();
				}
				catch (Exception exception)
				{
					MessageBox.Show(string.Concat(MainForm.GetLocalizedString("WFMB.sendingTSimulink"), "\n\n", exception.ToString()), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = currentCulture;
					if (textWriter != null)
					{
						textWriter.Close();
					}
				}
				return true;
			}
			try
			{
				// Opens a mapping by MMFileName and maps a view of its first 8192 bytes, which
				// bounds how much output can be written.
				MemoryMappedFile mappedFile = Rennofen.IO.FileMap.MemoryMappedFile.Open(MapAccess.FileMapWrite, FLCUData.MMFileName);
				Stream stream = mappedFile.MapView(MapAccess.FileMapWrite, 0, 8192);
				BinaryWriter binaryWriter = new BinaryWriter(stream);
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				// BinaryWriter writes the UTF-8 bytes with a 7-bit encoded length prefix, so the
				// reader gets a length-prefixed string at offset 0 rather than raw text.
				binaryWriter.Write(this.getOutputString());
				mappedFile.Close();
			}
			catch
			{
				MessageBox.Show(MainForm.GetLocalizedString("FailedInteractingWithFuzzyLogicControllerUnit"));
				return false;
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = currentCulture;
			}
			return true;
		}

		private string getOutputString()
		{
			// Numbers take the current culture, which writeMMF sets to en-US for both exports, so a
			// comma decimal separator cannot collide with the space and semicolon delimiters.
			string output = this.Bounds_U.Max.ToString() + ";" + this.Bounds_U.Min.ToString() + ";" + this.MsfList_U.Count.ToString() + ";";
			output = output + this.Bounds_V.Max.ToString() + ";" + this.Bounds_V.Min.ToString() + ";" + this.MsfList_V.Count.ToString() + ";";
			// With U bounds 10 and -10 and 3 functions, V bounds 5 and 0 and 2 functions, 4
			// outputs and 6 rules, the header reads "10;-10;3;5;0;2;4;6;[". The four bracketed
			// groups follow it.
			output = output + this.MsfList_Y.Count.ToString() + ";" + this.ProdRulesList.Count.ToString() + ";[";
			foreach (MembershipFunction msfU in this.MsfList_U)
			{
				output = output + msfU.X1.ToString() + " " + msfU.X2.ToString() + " " + msfU.X3.ToString() + " " + msfU.X4.ToString();
				// The separator is left out only after the item that matches the last list entry,
				// so a group reads like "0 1 2 3;2 3 4 5".
				if (msfU != this.MsfList_U[this.MsfList_U.Count - 1])
				{
					output += ";";
				}
			}
			output += "];[";
			foreach (MembershipFunction msfV in this.MsfList_V)
			{
				output = output + msfV.X1.ToString() + " " + msfV.X2.ToString() + " " + msfV.X3.ToString() + " " + msfV.X4.ToString();
				if (msfV != this.MsfList_V[this.MsfList_V.Count - 1])
				{
					output += ";";
				}
			}
			output += "];[";
			foreach (OutputFunction outputFunction in this.MsfList_Y)
			{
				output = output + outputFunction.FunctionValue.ToString() + " " + outputFunction.A.ToString() + " " + outputFunction.B.ToString();
				if (outputFunction != this.MsfList_Y[this.MsfList_Y.Count - 1])
				{
					output += ";";
				}
			}
			output += "];[";
			foreach (ProductionRule rule in this.ProdRulesList)
			{
				// Each rule becomes "u v y weight". For example, a rule whose Uid matches the
				// second U function starts with "2 ". An Id with no match adds nothing, which
				// shortens that rule's fields.
				for (int i = 0; i < this.MsfList_U.Count; i++)
				{
					if (this.MsfList_U[i].Id == rule.Uid)
					{
						output = output + (i + 1).ToString() + " ";
						break;
					}
				}
				for (int i = 0; i < this.MsfList_V.Count; i++)
				{
					if (this.MsfList_V[i].Id == rule.Vid)
					{
						output = output + (i + 1).ToString() + " ";
						break;
					}
				}
				for (int i = 0; i < this.MsfList_Y.Count; i++)
				{
					if (this.MsfList_Y[i].Id == rule.Yid)
					{
						output = output + (i + 1).ToString() + " ";
						break;
					}
				}
				// The weight is formatted through its ToString during concatenation, so it also
				// follows the current culture.
				output = output + rule.Weight;
				if (rule != this.ProdRulesList[this.ProdRulesList.Count - 1])
				{
					output += ";";
				}
			}
			return output + "]";
		}
	}
}
