using System;
using System.IO;

namespace GardeVel
	{
    /// <summary>
    /// This class converts an MDL file from Release 10 format to Release 11 format
    /// </summary>
	internal class MdlConversion {


        // class for holding old/new names of blocks
        private class _oldnew
        {
            public string sOld;
            public string sNew;
            public _oldnew(string so, string sn) { sOld = so; sNew = sn; }
        }

        // names of blocks to be changed to their new equivalents
        private static _oldnew[] OldNew;

        /// <summary>
        /// This method converts a project from R10 to R11 format
        /// </summary>
        /// <param name="co">Interface for output</param>
        /// <param name="lReader">Input file</param>
        /// <param name="lWriter">Output file</param>
        /// <param name="overwrite">True=overwrite the output file, False=do not overwrite the output file</param>
        /// <param name="pocetRadku">Out. Number of lines of the input file</param>
        /// <returns>Number of changed lines</returns>
		public static int Convert(IConversionOutput co, TextReader lReader, TextWriter lWriter, bool overwrite, out int pocetRadku) {
		
			int cisloRadku = 0;		// line number
			int changeLinenum = 0;		// count of changed lines
		
			// -1 means no SourceType line has been seen yet in the current block.
			int SourceTypeLine = -1;		// Line number of the SourceType attribute
			string SourceType = "";		// Value of the source type
			string s;					// Line that has been read
			int index; 
            int index2;					// Two indexes for modifications
			bool changed = false;		// true if the line has been changed
			bool isTask = false;		// true if the block is a task
			bool iksi = false;
			bool iycn = false;
			bool igrads = false;		// true if the block is a GRADS block

            bool sRepl = false;         // true if the mode attribute has to be added
			// for all lines
			while ((s = lReader.ReadLine()) != null) {
				cisloRadku = cisloRadku + 1;
	
				// write the original file if overwrite
				if (overwrite) 
					lWriter.WriteLine(s);
				
				// Block line									
				if (s.IndexOf("Block {") != -1) 
				{
					// The flags that a SourceBlock line sets hold for this block alone.
					iksi = iycn = igrads = sRepl = false;
					// for all lines inside the block
					while ((s = lReader.ReadLine()) != null && s.IndexOf("}") == -1) {
						// Lines inside a block are counted here, so numbering in the log matches
						// the input file.
						cisloRadku = cisloRadku + 1;
						changed = false;
				
						// SourceBlock attribute
						if (JeSourceBlock(s)) 
						{
							// get the code of the block style instance
							index = s.IndexOf("/") + 1;
							index2 = s.LastIndexOf("\"");
							// Takes everything after the first slash up to and including the last
							// quote, e.g. SourceBlock "reglib/MDL" gives MDL" (with its closing
							// quote), which the SourceType line later reuses.
							SourceType = s.Substring(index, index2-index+1);

							// It is a task
							if (JeTask(s))
								isTask = true;

							// MDL block that has PARR attribute
							if (PatriDoParamLib(s))
							{
								changed = true;
								changeLinenum ++;
								VypisPuvodniRadek(co, cisloRadku, s);
								index = s.IndexOf("\"") + 1;
								index2 = s.IndexOf("/");
								// Replaces the library part between the first quote and the slash,
								// e.g. "reglib/PARR" becomes "paramlib/PARR".
								s = s.Remove(index, index2-index);
								s = s.Insert(index, "paramlib");
								VypisZmenenyRadek(co, cisloRadku, s);
								if (overwrite)
									lWriter.WriteLine(s);
							}
							else
							// MDL block that has 'EDGE' is style instance code
							if (JeEDGE(s))
							{
								changed = true;
								changeLinenum ++;
								VypisPuvodniRadek(co, cisloRadku, s);
								index = s.IndexOf("/") + 1;
								// Drops the four characters after the first slash and inserts
								// "EDGE_" in their place.
								s = s.Remove (index, 4);
								s = s.Insert (index, "EDGE_");
								VypisZmenenyRadek(co, cisloRadku, s);
								if (overwrite)
									lWriter.WriteLine(s);
							}

							// These flags are set from the SourceBlock line and hold for the rest
							// of that block's lines, so the SourceBlock line must come before the
							// parameters they affect.
							iksi = Nahradit_ksi(s);
							iycn = JeCNI(s);
							igrads = JeGRADS(s);
							sRepl = JeSHLD(s);
						
							// rename block and insert the transformation rules
							string s2 = RenameBlock(s);
							// An empty string means no rename applied; the line is then written
							// unchanged by the copy below.
							if (!(s2.Equals(""))) {
								changed = true;
								changeLinenum ++;
								VypisPuvodniRadek(co, cisloRadku, s);
								VypisZmenenyRadek(co, cisloRadku, s2);
								if (overwrite) 
									lWriter.WriteLine(s2);
							}
						}
	
						// SourceType attribute
						if (JeSourceType(s)) {
							SourceTypeLine = cisloRadku;
							changed = true;
							changeLinenum ++;
							VypisPuvodniRadek(co, cisloRadku, s);
							index = s.IndexOf("\"") + 1;
							// Cuts the line just after its first quote, so the old value and any
							// trailing text go, and the stored SourceType (which carries its own
							// closing quote) is appended, e.g. SourceType "MDL".
							s = s.Remove(index);
							s = s.Insert(index, SourceType);
							VypisZmenenyRadek(co, cisloRadku, s);
							if (overwrite) 
								lWriter.WriteLine(s);
						}
	
						// boolean parameters with number value, e.g. RPT "1"
						if (JeBoolSCislem(s) && s.IndexOf("\"0\"") != -1) {
							// The "0" case runs first. Replacing the quoted digit removes its
							// quotes, so the "1" check below cannot match the same token again.
							changed = true;
							changeLinenum ++;
							VypisPuvodniRadek(co, cisloRadku, s);
							s = s.Replace("\"0\"", "off");
							VypisZmenenyRadek(co, cisloRadku, s);
							if (overwrite) 
								lWriter.WriteLine(s);
						}
	
						if (JeBoolSCislem(s) && s.IndexOf("\"1\"") != -1) {
							changed = true;
							changeLinenum ++;
							VypisPuvodniRadek(co, cisloRadku, s);
							s = s.Replace("\"1\"", "on");
							VypisZmenenyRadek(co, cisloRadku, s);
							if (overwrite) 
								lWriter.WriteLine(s);
						}
	
						// A quoted continuation line right after the SourceType line moves the
						// marker forward, so a chain of continuation lines is followed line by
						// line.
						if (ZacinaUvozovkou(s) && (cisloRadku - SourceTypeLine) == 1) {
							SourceTypeLine = cisloRadku;
						}

						// Continuation lines of the SourceType attribute are deleted
						if (ZacinaUvozovkou(s)) {
							// The difference is 0 when the marker was just moved to this line, and
							// 1 for the line right after it. Since SourceTypeLine starts at -1,
							// neither can hold before a SourceType line is seen.
							if ((cisloRadku - SourceTypeLine) == 1 || (cisloRadku - SourceTypeLine) == 0) {
								// Marking the line as changed keeps it out of the unchanged-line
								// write below, so in the output the line is dropped, not
								// rewritten.
								changed = true;
							    VypisPuvodniRadek(co, cisloRadku, "      " + s);
								co.VypisExtraRadekDoLB("\t\t!!!THIS LINE WAS DELETED!!!");
							}
						}
	
						// Change ksi, ksicl1, ksicl2, dksi, rksi to xi
						if (iksi && Obsahuje_ksi(s))						
						{
							changed = true;
							changeLinenum ++;
							VypisPuvodniRadek(co, cisloRadku, s);
							
							// ksi
							index = s.IndexOf("ksi");
							// Only the first "ksi" is replaced, so rksi becomes rxi and ksicl1
							// becomes xicl1.
							s = s.Remove(index, 3);
							s = s.Insert(index, "xi");

							// Insert a white character before the string literal that follows
							index = s.IndexOf("\"");
							// The name is one character shorter now, so a space goes before the
							// first quote to keep the value column in place.
							if (index > 0)
								s = s.Insert(index, " ");

							VypisZmenenyRadek(co, cisloRadku, s);
							if (overwrite)
								lWriter.WriteLine(s);
						}

						// Change ycn to icn
						if (iycn && Obsahuje_ycn(s))						
						{
							changed = true;
							changeLinenum ++;
							VypisPuvodniRadek(co, cisloRadku, s);						
							
							index = s.IndexOf("ycn");
							s = s.Remove(index, 3);
							s = s.Insert(index, "icn");

							VypisZmenenyRadek(co, cisloRadku, s);
							if (overwrite) 
								lWriter.WriteLine(s);
						}
						
						// Change 'gama' to 'gamma' 
						if (igrads && Obsahuje_gama(s))
						{
							changed = true;
							changeLinenum ++;
							VypisPuvodniRadek(co, cisloRadku, s);

							// A space after the name is taken up by the extra letter, so the
							// line keeps its width; a tab after it stays.
							index = System.Text.RegularExpressions.Regex.Match(s, @"gama\s").Index;
							s = s.Remove(index, s[index + 4] == ' ' ? 5 : 4);
							s = s.Insert(index, "gamma");

							VypisZmenenyRadek(co, cisloRadku, s);
							if (overwrite)
							    lWriter.WriteLine(s);
						}

						// mode attribute is present, it does not have to be added
						if (sRepl && Obsahuje_mode(s)) 
						{
							sRepl = false;
						}

						// Changed lines were already written by their own branch, so only
						// untouched lines are copied here, and each line is written once.
						if (overwrite && !changed)
							lWriter.WriteLine(s);
						
						// is it MDLOPEN off?
						if (JeMDLOPEN(s)) 
						{
							// If the block already has MDLOPEN, nothing is added at the closing
							// brace.
							isTask = false;
						}
				
					}
		
					// reset the line number of the SourceType attribute
					SourceTypeLine = -1;
					
					// add the mode attribute to the SHLD instances if it is missing
					if (s != null && s.IndexOf("}") != -1)
					{
						// The mode line goes just before the closing brace. It is added only if no
						// mode line was found inside the block.
						if (sRepl)
						{
							changeLinenum ++;
							VypisZmenenyRadek(co, cisloRadku, "        mode \"3: Hold current value\"");
							if (overwrite)
								lWriter.WriteLine("        mode \"3: Hold current value\"");
						}

						// end of block 
						if (overwrite) 
							
							// task without MDLOPEN attribute?
							if (!isTask)
								lWriter.WriteLine(s);
							else
							{
								lWriter.WriteLine("      MDLOPEN\t\t      off");
								lWriter.WriteLine("}");
								co.VypisExtraRadekDoLB("\tLINE " + cisloRadku + "  \"}\"  WAS CHANGED TO \"MDLOPEN     off\" ");
							}

						// The closing-brace line ends the inner loop before that loop counts it,
						// so it is counted here.
						cisloRadku++;
					}
				}
				// Cleared for every outer line, so a task flag never carries over into the next
				// block.
				isTask = false;
				// Progress is reported once per outer line, which covers a whole block at a time.
				co.AktualizujProgressBar(cisloRadku);
			} 
	
			// The count includes the closing-brace lines of blocks.
			pocetRadku = cisloRadku;
			return changeLinenum;
		}
		
		/// <summary>
		/// Write the original line
		/// </summary>
		/// <param name="cisloRadku">the line number</param>
		/// <param name="Radek">the source code of the line</param>
		private static void VypisPuvodniRadek(IConversionOutput co, int cisloRadku, string Radek) { 
			co.VypisCislovanyRadekDoLB("   original", cisloRadku, Radek);
		}
	
		/// <summary>
		/// Write the changed line
		/// </summary>
		/// <param name="cisloRadku">the line number</param>
		/// <param name="Radek">the source code of the line</param>
		private static void VypisZmenenyRadek(IConversionOutput co, int cisloRadku, String Radek) {
			co.VypisRadekDoLB("   changed", Radek);
		}

		/// <summary>
		/// Decides whether the given line is SourceType attribute
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true=it is instance code attribute</returns>
		private static bool JeSourceType(string Retezec) { 
			// [\s] on both sides requires whitespace before and after the keyword, so an attribute
			// at the very start of a line does not match.
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@".*[\s]SourceType[\s]");
			return rx.IsMatch (Retezec);
		}
	
		/// <summary>
		/// Decides whether the given line is SourceBlock attribute
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true=it is block (function) name attribute</returns>
		private static bool JeSourceBlock(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@".*[\s]SourceBlock[\s]");
			return rx.IsMatch (Retezec);
		}

		/// <summary>
		/// Decides whether the given line is a boolean attribute with a numeric value
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if line is a boolean attribute with a numeric value</returns>
		private static bool JeBoolSCislem(string Retezec) {
			// Matches only the listed attribute names followed by whitespace; the value itself is
			// checked by the caller.
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@".*[\s](RPT|morestps|Y0|YCN|BINF|SATF|BSTATE|PAR|GSCF|HLD)[\s]");
			return rx.IsMatch (Retezec);
		}

		/// <summary>
		/// Decides whether the line begins a two-quote
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if line begins a two-quote</returns>
		private static bool ZacinaUvozovkou(string Retezec) {		
			if (Retezec.StartsWith("\""))
				return true;
			return false;
		}

		/// <summary>
		/// Decides whether the line is a task
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if line is a task</returns>
		private static bool JeTask(string Retezec) {		
			// The trailing quote anchors the name at the end of the quoted block path, so TASK
			// matches only as the final part of the name.
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(TASK|QTASK|IOTASK)\"");
			return rx.IsMatch (Retezec);
		}
	
		/// <summary>
		/// Decides whether the line contains MDLOPEN attribute
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if line contains MDLOPEN attribute</returns>
		private static bool JeMDLOPEN(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@".*[\s]MDLOPEN[\s]");
			return rx.IsMatch (Retezec);
		}
		
		/// <summary>
		/// Decides whether the block belongs to the paramLib sublibrary
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if the block belongs to the paramLib sublibrary</returns>
		private static bool PatriDoParamLib(string Retezec) {		
			// The name must end just before a closing quote, as in "reglib/PARR".
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(PARR|PARI|PARB|SETPR|SETPI|SETPB|GETPR|GETPI|GETPB|SGSLP)\"");
			return rx.IsMatch (Retezec);
		}

		/// <summary>
		/// Decides whether the block has 'ksi' parameters that have to be renamed
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if the 'ksi' parameters have to be renamed</returns>
		private static bool Nahradit_ksi(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(SC2FA|SMHCC|SMHCCA|SOPDT|LPF|BPF|ZV4IS)\"");
			return rx.IsMatch (Retezec);
		}

		/// <summary>
		/// Decides whether the line contains 'ksi' or 'ksicl' or 'dksi' or 'rksi' attribute of a block
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'ksi' attribute found</returns>
		private static bool Obsahuje_ksi(string Retezec) {		
			// Needs whitespace after the name, so longer names that merely start with ksi do not
			// match.
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\s*(ksi|rksi|dksi|ksicl1|ksicl2)\s");
			return rx.IsMatch (Retezec);
		}
	
		/// <summary>
		/// Decides whether the block is a CNI type instance
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'CNI' type attribute found</returns>
		private static bool JeCNI(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(CNI)\"");
			return rx.IsMatch (Retezec);
		}
	
		/// <summary>
		/// Decides whether the block contains ycn parameter
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'ycn' attribute found</returns>	
		private static bool Obsahuje_ycn(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\s*(ycn)\s");
			return rx.IsMatch (Retezec);
		}
	
		/// <summary>
		/// Decides whether the block is a GRADS block
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'GRADS' attribute found</returns>	
		private static bool JeGRADS(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(GRADS)\"");
			return rx.IsMatch (Retezec);
		}
	
		/// <summary>
		/// Decides whether the block contains 'gama' attribute
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'gama' attribute found</returns>	
		private static bool Obsahuje_gama(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\s*(gama)\s");
			return rx.IsMatch (Retezec);
		}

		/// <summary>
		/// Decides whether the line contains 'EDGE' as the block style instance code
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'EDGE' style instance code found</returns>	
		private static bool JeEDGE(string Retezec) {
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(EDGE)\"");
			return rx.IsMatch(Retezec);
		}

		/// <summary>
		/// Fills the structure containing old and new names of blocks
		/// </summary>
		protected static void InitOldNew() 
		{
			// Fixed-size array; unused slots stay null and end the lookup in RenameBlock.
			OldNew = new _oldnew[100];
							
			// Lookup stops at the first entry found in the line, so the order of these entries
			// decides which rename applies.
			OldNew[0] = new _oldnew("reglib/MDL", "modellib/MDL");
			OldNew[1] = new _oldnew("reglib/MDLI", "modellib/MDLI");
			OldNew[2] = new _oldnew("reglib/MVD", "modellib/MVD");
			OldNew[3] = new _oldnew("reglib/SOPDT", "modellib/SOPDT");
			OldNew[4] = new _oldnew("reglib/GRADS", "mathlib/GRADS");
			OldNew[5] = new _oldnew("reglib/DIF_", "mathlib/DIF_");
			OldNew[6] = new _oldnew("reglib/CNDR", "analoglib/CNDR");
			OldNew[7] = new _oldnew("reglib/SINT", "analoglib/SINT");
			OldNew[8] = new _oldnew("reglib/SSW", "analoglib/SSW");
			OldNew[9] = new _oldnew("reglib/NSCL", "analoglib/NSCL");
			OldNew[10] = new _oldnew("mc_singlelib/RM_AxisSwitch", "matrixlib/SWVMR");
			OldNew[11] = new _oldnew("mc_coordlib/RM_Vector", "matrixlib/RTOV");
			OldNew[12] = new _oldnew("mc_coordlib/RM_VecOut", "matrixlib/VTOR");
			OldNew[13] = new _oldnew("/OCTBD", "/BDOCT");
			OldNew[14] = new _oldnew("/HEXDBD", "/BDHEXD");
			OldNew[15] = new _oldnew("/QUADBD", "/BDQUAD");
			OldNew[16] = new _oldnew("/OCTBM", "/BMOCT");
			OldNew[17] = new _oldnew("/HEXDBM", "/BMHEXD");
			OldNew[18] = new _oldnew("/QUADBM", "/BMQUAD");
			OldNew[19] = new _oldnew("/OCTIN", "/INOCT");
			OldNew[20] = new _oldnew("/HEXDIN", "/INHEXD");
			OldNew[21] = new _oldnew("/QUADIN", "/INQUAD");
			// The OUTR names come before the OUT names that are their prefixes.
			OldNew[22] = new _oldnew("/OCTOUTR", "/OUTROCT");
			OldNew[23] = new _oldnew("/HEXDOUTR", "/OUTRHEXD");
			OldNew[24] = new _oldnew("/QUADOUTR", "/OUTRQUAD");
			OldNew[25] = new _oldnew("/OCTOUT", "/OUTOCT");
			OldNew[26] = new _oldnew("/HEXDOUT", "/OUTHEXD");
			OldNew[27] = new _oldnew("/QUADOUT", "/OUTQUAD");
			OldNew[28] = new _oldnew("/MC_Axis", "/RM_Axis");
		}
		
		/// <summary>
		/// Decides whether the block is an SHLD block
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if 'SHLD' found</returns>
		private static bool JeSHLD(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("(SHLD)\"");
			return rx.IsMatch (Retezec);
		}
		
		/// <summary>
		/// Decides whether the block contains 'mode' attribute
		/// </summary>
		/// <param name="Retezec">Line to be checked</param>
		/// <returns>true, if the line contains 'mode' attribute</returns>
		private static bool Obsahuje_mode(string Retezec) {		
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"\s*(mode)\s");
			return rx.IsMatch (Retezec);

		}

		/// <summary>
		/// Renames the block from old to new name
		/// </summary>
		/// <param name="Retezec"> Line to be changed</param>
		/// <returns>Returns the line with the changed block file name and subroutine name</returns>
		private static string RenameBlock(string Retezec) 
		{	
			int index = Retezec.IndexOf("anallib/");
			// Requires index > 0, so a match at the very start of the line is ignored; block lines
			// are indented, so real matches come later.
			if (index > 0) 
			{
				    // Removes "anal" and inserts "analog", turning anallib/ into analoglib/. This
				    // is checked before the table and returns straight away.
				    Retezec = Retezec.Remove(index, 4);
				    Retezec = Retezec.Insert(index, "analog");
				    return Retezec;
			}

			// The table is filled lazily on first use and then kept for later calls.
			if (OldNew == null)
				InitOldNew();
			for (int i = 0; i < OldNew.Length; i ++) {
				// A null slot marks the end of the filled entries.
				if (OldNew[i] == null)
					break;
				index = Retezec.IndexOf(OldNew[i].sOld);
				// The first matching entry wins, and only its first occurrence in the line is
				// replaced.
				if (index > 0) 
				{
					Retezec = Retezec.Remove(index, OldNew[i].sOld.Length);
					Retezec = Retezec.Insert(index, OldNew[i].sNew);
					return Retezec;
				}
			}
			// An empty string tells Convert that no rename happened.
			return "";
		}		

	}
}
