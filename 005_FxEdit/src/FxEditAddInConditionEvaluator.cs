/*
 * Enables a menu condition only while a workbench exists, the condition's name contains the active
 * add-in name, and its states property is exactly Edit; otherwise it returns false.
 */
using System;
using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FxEdit
{
	/// <summary>
	/// Evaluate if the condition matches and perform the appropriate action.
	/// </summary>
	public class FxEditAddInConditionEvaluator : IConditionEvaluator
	{
		public bool IsValid(object caller, Condition condition)
        {
			string states = condition.Properties["states"];
            if (Workbench.Instance != null)
            {
                // For example, name "FxEdit" with active add-in "FxEdit" gives i = 0, Resul
                // "FxEdit" and b = 0; if the name is absent, b stays -1 and the result is false.
                int i = condition.Properties["name"].IndexOf(Workbench.ActiveAddIn);
                string Resul;
                int b = -1;
                if (i != -1)
                {
                    Resul = condition.Properties["name"].Substring(i, Workbench.ActiveAddIn.Length);
                    b = String.Compare(Resul, Workbench.ActiveAddIn);
                }

                if (b == 0)
                {
                    if (states == "Edit")
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
		}
	}
}
