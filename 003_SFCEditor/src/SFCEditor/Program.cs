/*
 * Starts the editor and sets up how the main window runs from the command-line arguments. With no
 * arguments it edits normally. With /mon it opens a monitoring chart for the /mmf name. Otherwise
 * it opens the chart file for the /fb block type, or creates that file after asking; ATMT and
 * EATMT also take /nstep, /ntr and /s. Each small parser scans the whole argument array and
 * reports bad input through the shared err flag, which startingContext checks right after every
 * call; a false result makes Main show a usage message instead of running the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace SFCEditor
{
    static class Program
    {
        /// <summary>
        /// Set by the parsers on bad input and never cleared; because it is static and read after
        /// each parser call, the first failure ends startingContext with false.
        /// </summary>
        static bool err = false;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The form is built before parsing because startingContext sets its modes and may load
            // documents into it.
            MainForm mF = new MainForm();
            
            // Every false result leads to the usage box below, whether it comes from bad switches,
            // an unknown block type, a failed monitoring open or a failed file creation.
            if (startingContext(args, mF))
            {
                Application.Run(mF);
            }
            else
            {
                // In this branch the form is never shown; the box lists the accepted command
                // lines.
                MessageBox.Show("Chybně zadané parametry z příkazové řádky.\n\nMožné parametry:\nSFCEditor.exe /mon /fb=ATMT /mmf=<mmf_name>\nSFCEditor.exe /fb=<ATMT\\EATMT\\REXLANG> /nstep=<number> ntr=<number> <File Path>", MainForm.GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Reached both after Run returns and after the error box, so the form is disposed on
            // both paths.
            mF.Dispose();
        }


        static bool startingContext(string[] args, MainForm mF)
        {
            if (args.Length != 0)
            {
                // Editing is the default; only an exact "/mon" argument switches to monitoring.
                if (isEdit(args))
                {
                    string mmfName;
                    // Also read in edit mode: ATMT and EATMT store it in Build.mmfName, and
                    // without /mmf the default from getMMFName is used.
                    mmfName = getMMFName(args);
                    if (err) { return false; }

                    string blockType;
                    blockType = getBlockType(args);
                    // A missing /fb gives an empty string, which falls to the default case and
                    // returns false.
                    if (err) { return false; }

                    switch (blockType)
                    {
                        case "EATMT":
                            mF.RunContext = Enumerators.RunContext.TELRETIA_EATMT;

                            // /s replaces the run context with SIMULINK, while a chart created
                            // below still targets TELRETIA_EATMT.
                            if (isSimulink(args))
                            {
                                mF.RunContext = Enumerators.RunContext.SIMULINK;                            
                            }

                            mF.RunMode = Enumerators.RunMode.EDITING;
                            int nOfSteps;
                            // Without the switches this uses 16 steps and 64 transitions; the
                            // counts matter only if a new chart has to be created.
                            nOfSteps = getNumberOfSteps(args);
                            if (err) { return false; }

                            int nOfRules;
                            nOfRules = getNumberOfRules(args);
                            if (err) { return false; }

                            string f_name;
                            f_name = getSFCFileName(args);
                            if (err) { return false; }

                            mF.telretia_f_name = f_name;
                            Build.mmfName = mmfName;

                            // A false return from addDocument leads to the offer of creating a new
                            // chart at this path.
                            if (!mF.addDocument(f_name, true))
                            {
                                if (MessageBox.Show(MainForm.GetLocalizableString("WFMB.canNotOpen") + f_name + "\n" + MainForm.GetLocalizableString("WFMB.createNew"), MainForm.GetLocalizableString("WFMB.createNewTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    ChartData cD = new ChartData();
                                    cD.TargetDevice = Enumerators.TargetDevice.TELRETIA_EATMT;
                                    cD.FullPath = f_name;
                                    cD.NSteps = nOfSteps;
                                    cD.NTrasitions = nOfRules;

                                    // FileMode.Create makes an empty file, or truncates an
                                    // existing one, so the path exists before the chart is saved
                                    // there. An exception, such as a missing folder or no write
                                    // access, shows the error and ends with false, and Main then
                                    // also shows the usage box.
                                    Stream fs = null;
                                    try
                                    {
                                        fs = new FileStream(f_name, FileMode.Create);
                                        fs.Close();
                                    }
                                    catch (Exception e)
                                    {

                                        MessageBox.Show(MainForm.GetLocalizableString("WFMB.chartWith") + " \"" + f_name + "\"\n\n" + e.ToString(), MainForm.GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return false;
                                    }
                                    finally
                                    {
                                        if (fs != null)
                                        {
                                            fs.Close();
                                        }
                                    }
                                    // The new chart is added first and then saved through the menu
                                    // handler, which is called with a null sender and null args.
                                    mF.addDocument(cD);
                                    mF.saveTSMI_Click(null, null);
                                }
                                else
                                {
                                    // Declining still returns true, so the editor opens without a
                                    // document.
                                    return true;
                                }
                            }
                            return true;
                        // Same flow as EATMT, with TELRETIA_ATMT as context and target; nOfSteps,
                        // nOfRules and f_name reuse locals declared in the EATMT section, since
                        // case sections share the switch block's scope.
                        case "ATMT":
                            mF.RunContext = Enumerators.RunContext.TELRETIA_ATMT;

                            if (isSimulink(args))
                            {
                                mF.RunContext = Enumerators.RunContext.SIMULINK;
                            }

                            mF.RunMode = Enumerators.RunMode.EDITING;
                            nOfSteps = getNumberOfSteps(args);
                            if (err) { return false; }

                            nOfRules = getNumberOfRules(args);
                            if (err) { return false; }

                            f_name = getSFCFileName(args);
                            if (err) { return false; }

                            mF.telretia_f_name = f_name;
                            Build.mmfName = mmfName;

                            if (!mF.addDocument(f_name, true))
                            {
                                if (MessageBox.Show(MainForm.GetLocalizableString("WFMB.canNotOpen") + f_name + "\n" + MainForm.GetLocalizableString("WFMB.createNew"), MainForm.GetLocalizableString("WFMB.createNewTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    ChartData cD = new ChartData();
                                    cD.TargetDevice = Enumerators.TargetDevice.TELRETIA_ATMT;
                                    cD.FullPath = f_name;
                                    cD.NSteps = nOfSteps;
                                    cD.NTrasitions = nOfRules;

                                    Stream fs = null;
                                    try
                                    {
                                        fs = new FileStream(f_name, FileMode.Create);
                                        fs.Close();
                                    }
                                    catch (Exception e)
                                    {

                                        MessageBox.Show(MainForm.GetLocalizableString("WFMB.chartWith") + " \"" + f_name + "\"\n\n" + e.ToString(), MainForm.GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return false;
                                    }
                                    finally
                                    {
                                        if (fs != null)
                                        {
                                            fs.Close();
                                        }
                                    }
                                    mF.addDocument(cD);
                                    mF.saveTSMI_Click(null, null);
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            return true;
                        // REXLANG reads neither step nor rule counts nor /s. The mmf name parsed
                        // above is not used, and a new chart gets only its target device and path.
                        case "REXLANG":
                            mF.RunContext = Enumerators.RunContext.TELRETIA_LANG;
                            mF.RunMode = Enumerators.RunMode.EDITING;
                            f_name = getSFCFileName(args);
                            if (err) { return false; }

                            mF.telretia_f_name = f_name;
                            if (!mF.addDocument(f_name, true))
                            {
                                if (MessageBox.Show(MainForm.GetLocalizableString("WFMB.canNotOpen") + f_name + "\n" + MainForm.GetLocalizableString("WFMB.createNew"), MainForm.GetLocalizableString("WFMB.createNewTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {

                                    ChartData cD = new ChartData();
                                    cD.TargetDevice = Enumerators.TargetDevice.TELRETIA_LANG;
                                    cD.FullPath = f_name;

                                    Stream fs = null;
                                    try
                                    {
                                        fs = new FileStream(f_name, FileMode.Create);
                                        fs.Close();
                                    }
                                    catch (Exception e)
                                    {

                                        MessageBox.Show(MainForm.GetLocalizableString("WFMB.chartWith") + " \"" + f_name + "\"\n\n" + e.ToString(), MainForm.GetLocalizableString("WFMB.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return false;
                                    }
                                    finally
                                    {
                                        if (fs != null)
                                        {
                                            fs.Close();
                                        }
                                    }
                                    mF.addDocument(cD);
                                    mF.saveTSMI_Click(null, null);
                                }
                                else
                                {
                                    return true;
                                }
                            }

                            return true;
                        // Any other /fb value makes the command line invalid.
                        default:
                            return false;
                    }
                }
                else
                {
                    // Monitoring reads no file path; the chart comes from openMonitorChart with
                    // the mmf name, and only EATMT and ATMT are accepted.
                    string mmfName = getMMFName(args);
                    if (err) { return false; }

                    string blockType = getBlockType(args);
                    if (err) { return false; }

                    switch (blockType)
                    {
                        case "EATMT":
                            mF.RunContext = Enumerators.RunContext.TELRETIA_EATMT;
                            if (mF.openMonitorChart(mmfName))
                            {
                                mF.RunMode = Enumerators.RunMode.MONITORING;
                                // Setting TopMost and then clearing it raises the window above the
                                // others without keeping it always on top.
                                mF.TopMost = true;
                                mF.Focus();
                                mF.BringToFront();
                                mF.TopMost = false;
                                return true;
                            }
                            // When openMonitorChart fails, RunMode is left untouched and the
                            // result is false.
                            return false;
                        case "ATMT":
                            mF.RunContext = Enumerators.RunContext.TELRETIA_ATMT;
                            if (mF.openMonitorChart(mmfName))
                            {
                                mF.RunMode = Enumerators.RunMode.MONITORING;
                                mF.TopMost = true;
                                mF.Focus();
                                mF.BringToFront();
                                mF.TopMost = false;
                                return true;
                            }
                            return false;
                        // REXLANG, an empty /fb or any other value cannot be monitored.
                        default:
                            return false;
                    }
                }
            }
            else
            {
                // With no arguments there is nothing to open, so the editor starts empty in plain
                // editing mode.
                mF.RunContext = Enumerators.RunContext.WIN;
                mF.RunMode = Enumerators.RunMode.EDITING;
                return true;
            }
        }

        static bool isSimulink(string[] args)
        {
            // Only an exact, case-sensitive match counts, so "/S" is not recognised.
            foreach (string s in args)
            {
                if (s.Equals(@"/s"))
                {
                    return true;
                }
            }

            return false;
        }

        static bool isEdit(string[] args)
        {
            foreach (string s in args)
            {
                // Any one "/mon" anywhere in the list selects monitoring, whatever its position.
                if (s.Equals(@"/mon"))
                {
                    return false;
                }
            }

            return true;
        }

        static string getBlockType(string[] args)
        {
            foreach (string s in args)
            {
                // The switch is matched with Contains rather than StartsWith, and the first
                // matching argument wins; "/fb=ATMT" splits into "/fb" and "ATMT".
                if (s.Contains("/fb="))
                {
                    string[] splitLine = s.Split('=');
                    if (splitLine[1].Equals(""))
                    {
                        // An empty value such as "/fb=" sets err, and break then falls through to
                        // the empty return.
                        err = true;
                        break;
                    }
                    return splitLine[1];
                }
            }

            // An absent /fb returns an empty string without setting err; the caller rejects it
            // through its default case.
            return "";
        }

        static string getMMFName(string[] args)
        {
            foreach (string s in args)
            {
                if (s.Contains("/mmf="))
                {
                    string[] splitLine = s.Split('=');
                    if (splitLine[1].Equals(""))
                    {
                        err = true;
                        break;
                    }
                    return splitLine[1];
                }
            }
            // Used when /mmf is absent; an empty "/mmf=" sets err and, after break, also reaches
            // this return.
            return "SFCEditor_MMF_0";
        }

        static int getNumberOfSteps(string[] args)
        {
            foreach (string s in args)
            {
                if (s.Contains("/nstep="))
                {
                    string[] splitLine = s.Split('=');
                    int nOfSteps;
                    try
                    {
                        // A non-numeric value such as "/nstep=abc" sets err; after break the
                        // default 16 is returned, but the caller stops on err. Zero and negative
                        // numbers parse and are returned.
                        nOfSteps = int.Parse(splitLine[1]);
                    }
                    catch (Exception)
                    {
                        err = true;
                        break;
                    }
                    return nOfSteps;
                }
            }

            return 16;
        }

        static int getNumberOfRules(string[] args)
        {
            foreach (string s in args)
            {
                if (s.Contains("/ntr="))
                {
                    string[] splitLine = s.Split('=');
                    int nOfRul;
                    try
                    {
                        // A non-numeric value sets err and, after break, the default 64 is
                        // returned; zero and negative counts pass through.
                        nOfRul = int.Parse(splitLine[1]);
                    }
                    catch (Exception)
                    {
                        err = true;
                        break;
                    }
                    return nOfRul;
                }
            }

            return 64;
        }

        /// <summary>
        /// The first argument that is none of the switches is taken as the chart path. If no
        /// argument qualifies, err is set.
        /// </summary>
        static string getSFCFileName(string[] args)
        {
            foreach(string argument in args)
            {
                // Switches are compared by prefix or exact text, case-sensitively, so "/ntr=8" is
                // skipped wherever it appears, while an unknown switch such as "/x" would be taken
                // as the path.
                if (!argument.StartsWith("/nstep=") && !argument.Equals("/mon") && !argument.StartsWith("/ntr=") &&  !argument.StartsWith("/mmf=") && !argument.StartsWith("/fb=") && !argument.Equals(@"/s"))
                {
                    return argument;
                }
            }
            // A command line made only of switches makes edit mode fail here.
            err = true;
            return "";
        }
    }
}
