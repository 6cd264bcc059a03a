/*
 * Checks a chart for a target that produces no build output. Validate gathers each item's own
 * message, requires exactly one start block, warns on tags longer than 16 characters, and reports
 * duplicate tags on Steps that are not the start block. BuildChart builds nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SFCEditor
{
    public class BuildToBlanc : Build
    {
        /*
        maxNStep - varijabla koja cuva informaciju o max broju stepova (za Telretia)
        maxNTR - varijabla koja cuva informaciju o max broju tranzicija (za Telretia)
       */
        private int maxNStep;
        private int maxNTR;

        private ChartData data;

        public BuildToBlanc(ChartData cd)
        {
            data = cd;
            maxNStep = cd.NSteps;
            maxNTR = cd.NTrasitions;
            this.buildValidate = 0;
        }

        public override bool Validate()
        {
            errors = new List<ValidatingMessage>();
            warnings = new List<ValidatingMessage>();

            // Each Item returns at most one message. An ERROR goes into errors, and any other
            // message type goes into warnings.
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
                    if (I.Tag.Length > 16)
                        warnings.Add(new ValidatingMessage(I, Enumerators.MessageType.WARNING, MainForm.GetLocalizableString("Build.Err2")));
                    // The tag is stored in actualName before the sameName search below runs for
                    // this item.
                    actualName = I.Tag;

                    // Only Step items that are not the start block are reported for a shared tag.
                    // Other items with the same tag pass.
                    if (data.ShapeList.FindAll(sameName).Count > 1 && s is Step && !isStartBlock(s))
                        errors.Add(new ValidatingMessage(I, Enumerators.MessageType.ERROR, MainForm.GetLocalizableString("Build.Err3")));
                }
            }

            // Warnings never block: the chart is valid exactly when no error was collected.
            if (errors.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns false without setting result.
        /// </summary>
        public override bool BuildChart()
        {
            return false;
        }
    }
}
