/*
 * Validates an SFC chart for the Telretia EATMT target and turns it into a state-transition table
 * plus per-step timeouts. Validate rejects DivD and KonvD shapes, a missing or repeated start
 * block, more steps than maxNStep, duplicate step tags, and step or transition tags outside the
 * q/c numbering scheme. BuildChart first sorts the transitions. It then expands each one into
 * (previous step, transition, next step) rows, with rows leaving the start block placed in front.
 * It fills a timeout array indexed by step number, enforces the row limit, sorts the table and
 * stores it in result. In the EATMT or MATLAB run context it also sends the table out through
 * ToMMFile.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SFCEditor
{
    public class BuildToTelretia_EATMT : Build
    {
            /*
             maxNStep - varijabla koja cuva informaciju o max broju stepova (za Telretia)
             maxNTR - varijabla koja cuva informaciju o max broju tranzicija (za Telretia)
            */
        private int maxNStep;
        private int maxNTR;

        private ChartData data;

        /// <summary>
        /// Both limits are copied once here, so BuildChart and Validate use the chart's NSteps and
        /// NTrasitions as they were at construction.
        /// </summary>
        public BuildToTelretia_EATMT(ChartData cd)
        {
            data = cd;
            maxNStep = cd.NSteps;
            maxNTR = cd.NTrasitions;
        }

        public override bool Validate()
        {
            errors = new List<ValidatingMessage>();
            warnings = new List<ValidatingMessage>();

            //Check if there are any DivD or KonvD:
            if (data.ShapeList.FindAll(delegate(Shape s) { if (s is DivD || s is KonvD) return true; else return false; }).Count != 0)
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.EATMT.Err1")));

            // Each Item contributes at most one message of its own, sorted into errors or warnings
            // by its MessageType.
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
            if(data.ShapeList.FindAll(isStartBlock).Count > 1)
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err6")));

            // The step count is checked against maxNStep because BuildChart indexes a timeout
            // array of that size by step number.
            if (data.ShapeList.FindAll(isStepBlock).Count > maxNStep)
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err5")));

            // Transition tags are an optional '!', then 'c' and either one to three digits (c7,
            // !c120) or two groups of one to two digits joined by a dot (c1.15). Step tags follow
            // the same two forms with 'q' and no '!'.
            Regex patternTransition = new Regex("^\\!?c\\d\\d?\\d?$");
            Regex patternTransition2 = new Regex("^\\!?c\\d\\d?\\.\\d\\d?$");
            Regex patternStep = new Regex("^q\\d\\d?\\d?$");
            Regex patternStep2 = new Regex("^q\\d\\d?\\.\\d\\d?$");
            foreach (Shape s in data.ShapeList)
            {
                if (s is Item)
                {
                    Item I = (Item)s;
                    if (I is Transition)
                    {
                        if (patternTransition.IsMatch(I.Tag))
                        {
                            // For the plain form, the first digit run must be at most 255. For
                            // example, c300 fails and c0 passes.
                            if (int.Parse(Regex.Match(I.Tag, "\\d\\d?\\d?").Value) > 255 ||
                                int.Parse(Regex.Match(I.Tag, "\\d\\d?\\d?").Value) < 0)
                                errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                        }
                        else if (patternTransition2.IsMatch(I.Tag))
                        {
                            // For the dotted form, each of the two numbers must be at most 15.
                            // Each part is checked separately, so c16.16 adds two errors.
                            System.Collections.IEnumerator en = Regex.Matches(I.Tag, "\\d\\d?").GetEnumerator();
                            while (en.MoveNext())
                            {
                                if (int.Parse(en.Current.ToString()) > 15 || int.Parse(en.Current.ToString()) < 0)
                                    errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                            }
                        }
                        else
                            errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                    }
                    else if (I is Step && !isStartBlock(I))
                    {
                        if (patternStep.IsMatch(I.Tag))
                        {
                            // Plain step numbers must be 1 to 255. Zero is refused here, unlike
                            // for transitions, because slot 0 of the timeout array is taken by the
                            // start block.
                            if (int.Parse(Regex.Match(I.Tag, "\\d\\d?\\d?").Value) > 255 ||
                                int.Parse(Regex.Match(I.Tag, "\\d\\d?\\d?").Value) <= 0)
                                errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                        }
                        else if (patternStep2.IsMatch(I.Tag))
                        {
                            // Dotted step tags map later to index first*16 + second. Each part
                            // must be 0 to 15, and q0.0 is refused through the sum because it
                            // would map to index 0.
                            int sum = 0;
                            System.Collections.IEnumerator en = Regex.Matches(I.Tag, "\\d\\d?").GetEnumerator();
                            while (en.MoveNext())
                            {
                                if (int.Parse(en.Current.ToString()) > 15 || int.Parse(en.Current.ToString()) < 0)
                                    errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                                sum += int.Parse(en.Current.ToString());
                            }
                            if (sum == 0)
                                errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                        }
                        else
                            errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                    }
                    else if (I.Tag.Length > 16)
                        warnings.Add(new ValidatingMessage(I, Enumerators.MessageType.WARNING, MainForm.GetLocalizableString("Build.Err2")));

                    actualName = I.Tag;
                    // A duplicate tag is an error only on a non-start Step, since two steps with
                    // one number would share a timeout slot.
                    if (data.ShapeList.FindAll(sameName).Count > 1 && s is Step && !isStartBlock(s))
                        errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err3")));
                }
            }

            // Warnings do not affect the result; any error makes the chart invalid.
            if (errors.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gradi STTable i promenjiv timeOut[MAXN] i formira mmfile
        /// </summary>
        /// <returns>True ako je chart uspesno izgradjen</returns>
        public override bool BuildChart()
        {
            /*
             STTable - struktura u koju se sprema truth table koji se salje u Telretia
            */
            STTable = new STTable();
            
            /*
             timeOut - nulti element je toOut pocetnog Step-a
             ostali su ucitani iz pojedinacnih Step-ova sa indeksi od onog dela taga gde je broj
            */
            double[] timeOut = new double[maxNStep];

            // Only transitions drive the table. Steps and other elements are reached through each
            // transition's PreviousItems and NextItems.
            List<Shape> sTr = data.ShapeList.FindAll(isTransitionBlock);
            // Transitions that leave a divergence (DivS) come after all other transitions, ordered
            // among themselves by the priority of their incoming path pin, equal priorities as equal.
            // Any other pair compares as equal.
            sTr.Sort(delegate(Shape i, Shape j)
            {
                Transition ti = (Transition)i;
                Transition tj = (Transition)j;
                if (ti == null || tj == null)
                    return 0;

                if (ti.Equals(tj))
                    return 0;

                // PreviousItems()[0] assumes every transition has at least one predecessor.
                if (ti.PreviousItems()[0] is DivS)
                {
                    if (tj.PreviousItems()[0] is DivS)
                    {
                        // The priority is read from the destination pin of the path that feeds the
                        // transition's first input. A lower priority sorts first, so a branch with
                        // priority 1 comes before one with priority 2.
                        Path p1 = (((ti.Inputs[0] as Pin).ConnectedVertex.Owner as Path));
                        Path p2 = (((tj.Inputs[0] as Pin).ConnectedVertex.Owner as Path));

                        return p1.DestinationPin(ti.Inputs[0] as Pin).Priority.CompareTo(p2.DestinationPin(tj.Inputs[0] as Pin).Priority);
                    }
                    else
                        return 1;
                }
                else if (tj.PreviousItems()[0] is DivS)
                {
                    if (ti.PreviousItems()[0] is DivS)
                    {
                        Path p1 = (((tj.Inputs[0] as Pin).ConnectedVertex.Owner as Path));
                        Path p2 = (((ti.Inputs[0] as Pin).ConnectedVertex.Owner as Path));

                        if (p1.DestinationPin(tj.Inputs[0] as Pin).Priority <= p2.DestinationPin(ti.Inputs[0] as Pin).Priority)
                            return 1;

                        return -1;
                    }
                    else
                        return -1;
                }

                return 0;
            });



            // The first predecessor decides where rows come from. For a step, rows are appended.
            // For the start block, rows go to the front. For anything else, each predecessor of
            // that element is used as a source step. On the output side, a next Step or start
            // block gives one row; otherwise each successor of the next element gives its own row.
            // For example, q1 -> c1 -> an element leading to q2 and q3 yields the rows (q1,c1,q2)
            // and (q1,c1,q3).
            foreach (Transition s in sTr)
            {
                Item previous = s.PreviousItems()[0];
                Item next;
                STTableRow tableRow = null;
                if (isStepBlock(previous))
                {
                    next = s.NextItems()[0];
                    if (isStepBlock(next) || (isStartBlock(next)))
                    {
                        tableRow = new STTableRow((Step)previous, s, (Step)next);
                        STTable.AddRow(tableRow);
                    }
                    else
                        foreach (Step i in next.NextItems())
                        {
                            tableRow = new STTableRow((Step)previous, s, i);
                            STTable.AddRow(tableRow);
                        }
                }
                else if (isStartBlock(previous))
                {
                    next = s.NextItems()[0];
                    if (isStepBlock(next) || (isStartBlock(next)))
                    {
                        tableRow = new STTableRow((Step)previous, s, (Step)next);
                        // Rows from the start block are inserted ahead of all appended rows and
                        // keep their own insertion order through frontRowCount.
                        STTable.AddRowToBegin(tableRow);
                    }
                    else
                        foreach (Step i in next.NextItems())
                        {
                            tableRow = new STTableRow((Step)previous, s, i);
                            STTable.AddRowToBegin(tableRow);
                        }
                }
                else
                {
                    // Each predecessor of the intermediate element is cast to Step in this loop.
                    foreach (Step p in previous.PreviousItems())
                        if (isStepBlock(p))
                        {
                            next = s.NextItems()[0];
                            if (isStepBlock(next) || (isStartBlock(next)))
                            {
                                tableRow = new STTableRow(p, s, (Step)next);
                                STTable.AddRow(tableRow);
                            }
                            else
                                foreach (Step i in next.NextItems())
                                {
                                    tableRow = new STTableRow(p, s, i);
                                    STTable.AddRow(tableRow);
                                }
                        }
                        else if (isStartBlock(p))
                        {
                            next = s.NextItems()[0];
                            if (isStepBlock(next) || (isStartBlock(next)))
                            {
                                tableRow = new STTableRow(p, s, (Step)next);
                                STTable.AddRowToBegin(tableRow);
                            }
                            else
                                foreach (Step i in next.NextItems())
                                {
                                    tableRow = new STTableRow(p, s, i);
                                    STTable.AddRowToBegin(tableRow);
                                }
                        }
                }
            }

            //ucitavanje timeout-a
            timeOut[0] = (data.ShapeList.Find(isStartBlock) as Step).TimeOut;

            // rg takes the trailing digit run of a plain tag, so q12 gives index 12. Slot 0
            // already holds the start block's timeout.
            Regex rg = new Regex("\\d\\d*$");
            int maxIndex = -1;

            foreach (Shape s in data.ShapeList.FindAll(isStepBlock))
            {
                int currIndex = 0;
                // In a dotted tag, the first number counts sixteens and the second adds units. For
                // example, q2.5 gives 2*16 + 5 = 37 and q1.15 gives 31.
                if (Regex.IsMatch((s as Step).Tag, "^q\\d\\d?\\.\\d\\d?$"))
                {
                    System.Collections.IEnumerator en = Regex.Matches((s as Step).Tag, "\\d\\d?").GetEnumerator();
                    en.MoveNext();
                    currIndex = int.Parse(en.Current.ToString()) * 16;
                    en.MoveNext();
                    currIndex += int.Parse(en.Current.ToString());
                } 
                else
                    currIndex = int.Parse(rg.Match((s as Step).Tag).ToString());
                // An index that lands outside the table is skipped, and so does not raise
                // maxIndex.
                if (currIndex < timeOut.Length && currIndex >= 0)
                {
                    maxIndex = Math.Max(currIndex, maxIndex);
                    timeOut[currIndex] = (s as Step).TimeOut;
                }
            }

            // The table receives only slots 0..maxIndex. For example, steps q1 and q3 give
            // TimeOuts of length 4, with slot 2 left at 0. If no step index fell inside the array,
            // TimeOuts is left unset.
            if (maxIndex >= 0)
            {
                double[] tmp = new double[maxIndex + 1];
                Array.Copy(timeOut, tmp, maxIndex + 1);
                STTable.TimeOuts = tmp;
            }

            // The limit counts expanded rows, not transitions, so one transition leading to
            // several steps uses several rows. The message appends the limit.
            if (STTable.Rows.Count > maxNTR)
            {
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err4") + " " + maxNTR.ToString()));
                return false;
            }

            // Sorting happens after the row limit check, so a table that fails the check is
            // neither sorted nor stored.
            STTable.SortTable();

            // result is set before sending, so the table is kept even if ToMMFile fails.
            result = STTable;

            // The table is sent only in the EATMT or MATLAB run context, and a failed send makes
            // the build fail.
            if(STTable != null)
                if (MainForm.mainForm.RunContext == Enumerators.RunContext.TELRETIA_EATMT || MainForm.mainForm.RunContext == Enumerators.RunContext.MATLAB)
                    if (!STTable.ToMMFile(data))
                        return false;

            return true;
        }
    }
}
