/*
 * Generates REXLANG source text from the chart by inserting generated fragments into a template
 * taken from the resources, each placed right after a marker comment. Validate collects item
 * messages, checks for exactly one start block, warns on tags longer than 16 characters and
 * reports duplicate step tags. BuildChart reruns Validate, then fills in globals, declarations and
 * STEP_MAX/ARRAY_MAX_SIZE defines. For every start or step shape it adds a #define, variables and
 * functions for its actions, and a switch case built by addCase and getTransitionRule. The
 * finished code is written to TelretiaLang_source_code.txt and stored in result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SFCEditor
{
    public class BuildToTelretia_REXLANG : Build
    {
        private string code;
        /// <summary>
        /// Recomputed in BuildChart as the number of start and step shapes before it is used.
        /// </summary>
        private int step_max = 2000;

        private ChartData data;

        public BuildToTelretia_REXLANG(ChartData cd)
        {
            data = cd;
        }

        /// <summary>
        /// Appended after "int " plus the action's name, this gives the function's signature and
        /// the start of its body. The action's own code goes between actionStart and actionStop.
        /// The action code runs only while action_L is positive or INFINITE and action_D has
        /// reached 0, and action_L is decremented first when positive.
        /// </summary>
        private const string actionStart = "(int action_L, int action_D, int qualifier)\n{\n" +
                                            "\tif(action_L > 0 || action_L == INFINITE)\n" +
                                            "\t{\n" +
                                            "\t\tif(action_D == 0)\n" +
                                            "\t\t{\n" +
                                            "\t\t\tif(action_L > 0)\n" +
                                            "\t\t\t\taction_L--;\n";

        /// <summary>
        /// Closes the body. While action_D is not zero it is only decremented, and the function
        /// always returns 0.
        /// </summary>
        private const string actionStop =  "\t\t\t\n" +
                                            "\t\t}\n" +
                                            "\t\telse\n" +
                                            "\t\t{\n" +
                                            "\t\t\taction_D--;\n" +
                                            "\t\t}\n" +
                                            "\t}\n" +
                                            "\treturn 0;\n" +
                                            "}";
        
        public override bool Validate()
        {
            errors = new List<ValidatingMessage>();
            warnings = new List<ValidatingMessage>();

            // Each Item adds at most one message of its own, into errors or warnings by type.
            for (int i = 0; i < data.ShapeList.Count; i++)
                if (data.ShapeList[i] is Item)
                {
                    ValidatingMessage msg = (data.ShapeList[i] as Item).Validate();
                    if (msg != null)
                        if (msg.MessageType == Enumerators.MessageType.ERROR)
                            errors.Add(msg);
                        else
                            warnings.Add(msg);
                }

            if (data.ShapeList.FindAll(isStartBlock).Count == 0)
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err7")));
            if (data.ShapeList.FindAll(isStartBlock).Count > 1)
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err6")));

            foreach (Shape s in data.ShapeList)
            {
                if (s is Item)
                {
                    Item I = (Item)s;
                    actualName = I.Tag;
                    if (I.Tag.Length > 16)
                        warnings.Add(new ValidatingMessage(I, Enumerators.MessageType.WARNING, MainForm.GetLocalizableString("Build.Err2")));

                    // Only non-start Steps are reported for a shared tag, because each step tag
                    // becomes a #define and a case label below.
                    if (data.ShapeList.FindAll(sameName).Count > 1 && s is Step && !isStartBlock(s))
                        errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err3")));
                }
            }

            if (errors.Count == 0)
                return true;
            else
                return false;
        }

        public override bool BuildChart()
        {
            // Validation runs again here, so errors and warnings reflect the chart as it is at
            // build time.
            if (Validate())
            {
                // Numbers the #defines of ordinary steps from 1. The start block gets step_max +
                // 1, so with step_max 4 the steps get 1, 2 and 3 and the start block gets 5.
                int db_c = 1;
                try
                {   
                    // If the template cannot be read, the build fails without a message.
                    TextReader tr = new StringReader(SFCEditor.Properties.Resources.REXLANG_source_code);
                    code = tr.ReadToEnd();
                }
                catch (Exception e)
                {
                    return false;
                }

                //external variables
                pasteCode("/*external global variables*/", data.GlobalVariable,ref code);

                // pasteCode inserts right after the marker, so several fragments pasted at one
                // marker end up in reverse order of pasting.
                pasteCode("/*input/output/parameter declaration*/", data.InOutDeclaration, ref code);

                step_max = data.ShapeList.FindAll(isStartStepBlock).Count;
                // ARRAY_MAX_SIZE is two above STEP_MAX, which leaves room for the start block's
                // number step_max + 1.
                pasteCode("/*intern define*/", "#define STEP_MAX " + step_max.ToString() + "\n#define ARRAY_MAX_SIZE " + (step_max + 2).ToString(),ref code);

                foreach (Shape s in data.ShapeList)
                {
                    if (isStartStepBlock(s))
                    {
                        //external define
                        int indexSTART = code.IndexOf("/*extern define*/");
                        // The search window assumes the extern define marker comes before the
                        // declaration marker in the template.
                        int indexEND = code.IndexOf("/*input/output/parameter declaration*/");

                        // The tag's own #define is searched for only in the define section, so each
                        // tag gets one #define even if it shows up more than once.
                        if (code.IndexOf("#define " + s.Tag + "\t", indexSTART, indexEND - indexSTART) == -1)
                        {
                            // db_c advances only when a new #define is written, so step numbers
                            // stay consecutive.
                            if (!isStartBlock(s))
                                pasteCode("/*extern define*/", "#define " + s.Tag + "\t\t" + db_c++.ToString(), ref code);
                            else
                                pasteCode("/*extern define*/", "#define " + s.Tag + "\t\t" + (step_max + 1).ToString(), ref code);
                        }

                        //external variables
                        foreach (Action a in getActions(s))
                        {
                            // Each action gets _L, _D and _T variables and a function named after
                            // it. Nested actions are included through getActions.
                            pasteCode("/*external variables*/", ("\nint " + a.Tag + "_L;\nint " + a.Tag + "_D;\n" + "double " + a.Tag + "_T;"), ref code);
                            //external (action) methods
                            pasteCode("/*external (action) methods*/", "\nint " + a.Name + actionStart + a.ActionCode + actionStop, ref code);
                        }

                        // Every start or step shape adds one switch case, labelled with its tag.
                        pasteCode("/*cases*/", addCase((Step)s), ref code);
                    }
                }

                FileStream fs = null;
                TextWriter tw = null;

                try
                {
                    // The file goes into the current working directory and replaces any earlier
                    // copy.
                    fs = File.Create("TelretiaLang_source_code.txt");
                    tw = new StreamWriter(fs);
                    tw.Write(code);
                }
                catch (Exception ex)
                {
                    // A write failure shows a message box and fails the build.
                    MessageBox.Show("Error in saveing \"TelretiaLang_source_code.txt\"", "Error", MessageBoxButtons.OK);
                    return false;
                }
                finally
                {
                    if (tw != null)
                    {
                        // The writer is closed before the stream is disposed.
                        tw.Close();
                        tw.Dispose();
                    }
                    if (fs != null)
                        fs.Dispose();
                }


                // result is set only after the file has been written.
                result = code;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The emitted case first runs an entry block once, guarded by _fci. It clears _fci, sets
        /// _float_throught, resets tout, stores the step's timeout and entry time, and sets up and
        /// calls each action. It then checks elapsed time against the timeout, tests outgoing
        /// transitions as an if/else-if chain, and keeps the step in _state_tmp in a final else.
        /// </summary>
        private string addCase(Step s)
        {
            string retStr = "\n" +
                "       case " + s.Tag.ToString() + ":\n" + 
                "           if(_fci[" + s.Tag + "])\n" +
                "           {\n" + 
                "                _float_throught = TRUE;\n" + 
                "                tout = FALSE;\n" + 
                "                _fci[" + s.Tag + "] = FALSE;\n" +
                "                _timeOut[" + s.Tag + "] = " + s.TimeOut.ToString(CultureInfo.InvariantCulture) + ";\n" +
                "                _timeIn[" + s.Tag + "] = CurrentTime();\n";

            foreach (Action a in getActions(s))
            {
               retStr += "                set_action_duration(" + a.Tag.ToString() + "_T, " + a.Qualifier.ToString() + ");\n" +
                                "                " + a.Tag.ToString() + "_L = _step_tmp[0];\n" +
                                "                " + a.Tag.ToString() + "_D = _step_tmp[1];\n";

               retStr += "                " + a.Name + "(" + a.Tag + "_L, " + a.Tag + "_D, " + a.Qualifier.ToString() + ");\n";
            }

            retStr += "           }\n" +
                "\n" + 
                "           _timeElapsed[" + s.Tag + "] = ElapsedTime(_timeIn[" + s.Tag + "]);\n" +
                "           if(_timeElapsed[" + s.Tag + "] >= _timeOut[" + s.Tag + "])\n" +
                "               tout = TRUE;\n\n";

            Item next = (s.NextItems().Length != 0) ? s.NextItems()[0] : null;

            if (next != null)
            {
                // A directly following transition gives one rule. Otherwise each transition after
                // the next element is chained, the first as "if" and the rest as "else if".
                if (next is Transition)
                    retStr += getTransitionRule(s, (Transition)next);
                else
                {
                    bool bo = true;
                    foreach (Item ne in nextTransitionItems(next).ToArray())
                    {
                        if (ne is Transition)
                        {
                            retStr += (bo) ? ("           " + getTransitionRule(s, (Transition)ne)) : ("           else " + getTransitionRule(s, (Transition)ne));
                            bo = false;
                        }
                        else
                            MessageBox.Show("Error in SFC chart", "Error", MessageBoxButtons.OK);
                    }
                }
            }

            // This else pairs with the last generated transition rule and keeps the step active in
            // the next state list.
            retStr += "           else\n" +
                "           {\n" +
                "                _state_tmp[_state_i] = _state[i];\n" +
                "                _state_i++;\n" +
                "                _simult_c_tmp++;\n" +
                "           }\n";

            // Each action gets a guarded call. The flag set in the entry block skips one call and
            // is cleared in that else branch.
            foreach (Action a in getActions(s))
            {
                retStr += "           if(_float_throught == FALSE)\n" +
                    "                " + a.Name + "(" + a.Tag + "_L, " + a.Tag + "_D, " + a.Qualifier.ToString() + ");\n" +
                    "           else\n" +
                    "              _float_throught = FALSE;\n";
            }


            retStr += "           break;\n";

            return retStr;
        }

        /// <summary>
        /// The condition is the code of the transition's first attached action, ANDed with
        /// contains() for each step before it, for example "if(x &gt; 0 &amp;&amp; contains(q1)
        /// &amp;&amp; contains(q2))". getActions(t)[0] requires the transition to have at least one
        /// Action.
        /// </summary>
        private string getTransitionRule(Step s, Transition t)
        {
            string retStr = "if(" + getActions(t)[0].ActionCode.ToString();

            foreach(Item i in previousStepItems(t))
                retStr += " && contains(" + i.Tag + ")";

            retStr += ")" + "\t\t\t\t//condition\n" + 
                "           {\n";

            // When the transition fires, the source step's actions are ended, and their _L and _D
            // values are reloaded from _step_tmp.
            foreach (Action a in getActions(s))
            {
                retStr +=   "                set_action_end(" + a.Tag.ToString() + "_D," + a.Tag.ToString() + "_T, " + a.Qualifier.ToString() + ");\n" +
                                "                " + a.Tag.ToString() + "_L = _step_tmp[0];\n" +
                                "                " + a.Tag.ToString() + "_D = _step_tmp[1];\n";
            }
            

            Item next = (t.NextItems().Length != 0) ? t.NextItems()[0] : null;

            // With no successor, the transition ends the program by queuing PROGRAM_END.
            if (next == null)
                retStr += "               _state_tmp[_state_i++] = PROGRAM_END;\n";
            else if (isStartStepBlock(next))
            {
                // A target step is added only if it is not already in _state_tmp. Its _fci flag is
                // set so its entry block runs in the next cycle.
                retStr += "               if(tmp_contains(" + ((Step)next).Tag + ") == FALSE)\n" +
                    "               {\n" +
                    "                    _state_tmp[_state_i] = " + ((Step)next).Tag + ";\n";
                retStr += "                    _simult_c_tmp++;\n";
                retStr += "                    _fci[" + ((Step)next).Tag + "] = TRUE;\n" +
                    "                    _state_i++;\n" +
                    "               }\n";
            }
            else
            {
                // For any other element, each step reached through it is activated in the same
                // guarded way.
                Item[] nexts = nextStepItems(next).ToArray();
                for (int i = 0; i < nexts.Length; i++)
                {
                    retStr += "               if(tmp_contains(" + ((Step)nexts[i]).Tag + ") == FALSE)\n" +
                        "               {\n";
                    retStr += "                    _state_tmp[_state_i] = " + ((Step)nexts[i]).Tag + ";\n";
                    retStr += "                    _fci[" + ((Step)nexts[i]).Tag + "] = TRUE;\n" +
                        "                    _state_i++;\n";
                    retStr += "                    _simult_c_tmp++;\n" +
                        "               }\n";
                }
            }

            retStr += "           }\n";

            return retStr;
        }

        /// <summary>
        /// Walks dependents depth first. Each Action is listed before its own nested actions, and
        /// non-Action dependents are skipped together with their children.
        /// </summary>
        private List<Action> getActions(Shape s)
        {
            List<Action> ret = new List<Action>();
            foreach(Shape sh in s.DependentShape)
            {
                if(sh is Action)
                {
                    ret.Add((Action)sh);
                    ret.AddRange(getActions(sh).ToArray());
                }
            }

            return ret;
        }

        /// <summary>
        /// Inserts a newline plus the text right after the anchor. If the anchor is absent, IndexOf
        /// gives -1 and the text lands at position anchor.Length - 1.
        /// </summary>
        private void pasteCode(string anchor, string pastedText, ref string targetString)
        {
            int index = targetString.IndexOf(anchor) + anchor.Length;
            targetString = targetString.Insert(index, ("\n" + pastedText));
        }
    }
}
