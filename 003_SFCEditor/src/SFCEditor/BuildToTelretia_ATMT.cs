using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SFCEditor
{
    /// <summary>
    /// Build for the ATMT automaton: steps Q1..Q15 plus the start step, transitions C0..C15, at
    /// most maxNStep steps (start included) and maxNTR rows in the state-transition table.
    /// </summary>
    public class BuildToTelretia_ATMT : Build
    {
        private int maxNStep;
        private int maxNTR;

        private ChartData data;

        public BuildToTelretia_ATMT(ChartData cd)
        {
            data = cd;
            maxNStep = cd.NSteps;
            maxNTR = cd.NTrasitions;
        }

        public override bool Validate()
        {
            errors = new List<ValidatingMessage>();
            warnings = new List<ValidatingMessage>();

            foreach (Shape s in data.ShapeList)
                if (s is Item)
                {
                    ValidatingMessage msg = (s as Item).Validate();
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
            // The start step counts towards the limit.
            if (data.ShapeList.FindAll(isStartBlock).Count + data.ShapeList.FindAll(isStepBlock).Count > maxNStep)
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err5")));

            // C0 - C15 for transitions, Q1 - Q15 for steps.
            Regex patternTransition = new Regex("^C[0-9][0-5]?$");
            Regex patternStep = new Regex("^Q[1-9][0-5]?$");
            foreach (Shape s in data.ShapeList)
            {
                if (s is Item)
                {
                    Item I = (Item)s;
                    if (I is Transition)
                    {
                        if (!patternTransition.IsMatch(I.Tag))
                            errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                    }
                    else if (isStepBlock(I))
                    {
                        if (!patternStep.IsMatch(I.Tag))
                            errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err1")));
                    }
                    else if (I.Tag.Length > 16)
                        warnings.Add(new ValidatingMessage(I, Enumerators.MessageType.WARNING, MainForm.GetLocalizableString("Build.Err2")));

                    // Transitions may share a tag; every other item's tag must be unique.
                    actualName = I.Tag;
                    if (data.ShapeList.FindAll(sameName).Count > 1 && !(I is Transition))
                        errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err3")));
                }
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// One row for each transition from each step before it to each step after it; rows from
        /// the start step come first. The time-outs are indexed by step number, the start step's
        /// at 0.
        /// </summary>
        public override bool BuildChart()
        {
            if (!Validate())
            {
                STTable = null;
                return false;
            }

            STTable = new STTable();
            double[] timeOut = new double[maxNStep];

            foreach (Transition t in data.ShapeList.FindAll(isTransitionBlock))
            {
                Item previous = t.PreviousItems()[0];
                // A step before the transition, or the steps before a convergence.
                Item[] froms = previous is Step ? new Item[] { previous } : previous.PreviousItems();
                Item next = t.NextItems()[0];
                // A step after the transition, or the steps after a divergence.
                Item[] tos = next is Step ? new Item[] { next } : next.NextItems();
                foreach (Item from in froms)
                    if (from is Step)
                        foreach (Item to in tos)
                        {
                            STTableRow row = new STTableRow(from, t, to);
                            if (isStartBlock(from))
                                STTable.AddRowToBegin(row);
                            else
                                STTable.AddRow(row);
                        }
            }

            timeOut[0] = (data.ShapeList.Find(isStartBlock) as Step).TimeOut;
            Regex rg = new Regex("\\d\\d*$");
            foreach (Shape s in data.ShapeList.FindAll(isStepBlock))
            {
                int index = int.Parse(rg.Match(s.Tag).ToString());
                if (index < timeOut.Length)
                    timeOut[index] = (s as Step).TimeOut;
            }
            STTable.TimeOuts = timeOut;

            if (STTable.Rows.Count > maxNTR)
            {
                errors.Add(new ValidatingMessage(null, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err4") + " " + maxNTR.ToString()));
                return false;
            }

            STTable.SortTable();
            result = STTable;

            if (MainForm.mainForm.RunContext == Enumerators.RunContext.TELRETIA_ATMT || MainForm.mainForm.RunContext == Enumerators.RunContext.MATLAB)
                if (!STTable.ToMMFile(data))
                    return false;

            return true;
        }
    }
}
