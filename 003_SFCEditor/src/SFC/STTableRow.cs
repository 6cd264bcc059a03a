/*
 * Builds one row of a step-transition table from a source step, a transition and a target step.
 * Each item becomes the number at the end of its name. A START step is always 0, whatever its
 * name. The three numbers can be read as properties, as a space-separated string or as a
 * three-element array.
 */
using System.Text.RegularExpressions;

namespace SFC
{
    public class STTableRow
    {
        int oldStep;
        int transition;
        int newStep;
        StepItem oldStepItem;
        TransitionItem transitionItem;
        StepItem newStepItem;

        /// <summary>
        /// Matches only digits at the very end of a name, so "Step12" gives 12. With no trailing
        /// digits the match is empty and int.Parse throws a FormatException; a run of digits too
        /// large for an int throws an OverflowException.
        /// </summary>
        Regex number = new Regex(@"\d+$");

        #region INITIALIZE
        public STTableRow(StepItem s, TransitionItem t, StepItem nS)
        {
            this.newStepItem = nS;
            this.oldStepItem = s;
            this.transitionItem = t;


            // START steps are numbered 0 without reading their name, so the start step needs no
            // digits.
            if (newStepItem.ItemType == Enumerators.ItemType.START)
            {
                newStep = 0;
            }
            else
            {
                newStep = int.Parse(number.Match(newStepItem.Name).ToString());
            }

            if (oldStepItem.ItemType == Enumerators.ItemType.START)
            {
                oldStep = 0;
            }
            else
            {
                oldStep = int.Parse(number.Match(oldStepItem.Name).ToString());
            }

            // Transitions have no START case, so every transition name must end in digits or this
            // constructor throws.
            transition = int.Parse(number.Match(transitionItem.Name).ToString());
        }
        #endregion

        #region PROPERTIES
        public int ActiveState
        {
            get { return this.oldStep; }
        }

        public int Condition
        {
            get { return this.transition; }
        }

        public int NewState
        {
            get { return this.newStep; }
        }

        public StepItem ActiveStep
        {
            get { return this.oldStepItem; }
        }
        #endregion

        #region PUBLIC METHODS
        public override string ToString()
        {
            // For example, step 0 joined by transition 2 to step 3 gives "0 2 3".
            return ("" + oldStep + " " + transition + " " + newStep);
        }

        public int[] ToArray()
        {
            // Holds the same order as ToString: source step, transition, target step.
            return new int[] { oldStep, transition, newStep};
        }
        #endregion
    }
}
