/*
 * Holds small helper types for the chart editor. STTableRow turns a triple of Shapes (source step,
 * transition, target step) into integer numbers parsed from their Tag strings, giving one row of a
 * state transition table. ValidatingMessage pairs an Item with a message type and text.
 * chartSettingsParser reads per-device limits and tag prefixes from the SfcChartSettings XML
 * resource and falls back to fixed defaults. SFCListViewItem adds a Description string to a list
 * entry. Number parsing reports bad tags in a message box and yields 0 instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using WeifenLuo.WinFormsUI.Docking;
using System.ServiceProcess;
using System.Security.Cryptography;
using SFCEditor.Properties;

namespace SFCEditor
{
    /// <summary>
    /// Class representing one row in state transition table. 
    /// </summary>
    public class STTableRow
    {
        /// <summary>
        /// All three numbers are computed once, here, so a later change to a Shape's Tag is not
        /// reflected in the row. Trace for a transition tagged "!c2.3": it matches the compound
        /// pattern, giving 2*16+3 = 35, and the '!' then adds 1000, so Condition is 1035.
        /// </summary>
        public STTableRow(Shape s, Shape t, Shape nS)
        {
            newStepItem = nS;
            oldStepItem = s;
            transitionItem = t;

            // number of all step blocks are 1 - Nstep, 0 could represent inital step only
            if (newStepItem is Step && (newStepItem as Step).InitialBlock) 
            {
                newStep = 0;
            }
            else
                newStep = ComputeStepNumber(newStepItem.Tag);

            if (oldStepItem is Step && (oldStepItem as Step).InitialBlock)
                oldStep = 0;
            else
                oldStep = ComputeStepNumber(oldStepItem.Tag);

            // number of all transition blocks are 1 - Ntr, so there is an offset of +1000 for Normaly Closed transitions (!)
            transition = ComputeTransitionNumber(transitionItem.Tag);
            // The pattern finds a '!' anywhere in the tag, not only at its start, so "!t7" gives
            // 7+1000 = 1007.
            if (Regex.IsMatch(transitionItem.Tag, @"\!")) //normaly closed condition
                transition += 1000;
        }

        /// <summary>
        /// Reads a step tag in one of two forms. In the compound form qH.L the result is H*16+L, so
        /// "q13.1" gives 13*16+1 = 209 and "q0.44" gives 44. Any other tag uses only its trailing
        /// digits, so "S12" gives 12. A tag with no trailing digits makes Int32.Parse fail, and the
        /// catch returns 0.
        /// </summary>
        public static int ComputeStepNumber(string tag)
        {
            try
            {
                int retVal;
                //special format qxx.yy for mixed redundancy step, q0-63 with x = high octade and .yy = low bits
                if (compoundNumber_q.IsMatch(tag))
                {
                    // Digits are taken one or two at a time. The compound pattern already limits
                    // each part to at most two digits, so the first match is always the high part
                    // and the second is always the low part.
                    System.Collections.IEnumerator e = Regex.Matches(tag, @"\d\d?").GetEnumerator();
                    e.MoveNext();
                    retVal = Int32.Parse(e.Current.ToString()) * 16; //high part first (hex number representation)
                    e.MoveNext();
                    retVal += Int32.Parse(e.Current.ToString());
                }
                else
                {
                    retVal = Int32.Parse(number.Match(tag).ToString()); 
                }
                return retVal;
            }
            catch (Exception)
            {
                MessageBox.Show("Bad number format \"" + tag + "\"!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1);
                // 0 is also the number given to the initial step, so in the table a bad tag cannot
                // be told apart from the initial step.
                return 0; // first step number in document will be used...
            }
        }

        /// <summary>
        /// Works like ComputeStepNumber, but the compound pattern also accepts a leading '!'. The
        /// error message does not name the tag. The +1000 offset for '!' is added by the
        /// constructor, not here.
        /// </summary>
        public static int ComputeTransitionNumber(string tag)
        {
            try
            {
                int retVal;
                //special format cxx.yy for mixed redundancy transition, with x = high octade and .yy = low bits
                if (compoundNumber_c.IsMatch(tag))
                {
                    System.Collections.IEnumerator e = Regex.Matches(tag, @"\d\d?").GetEnumerator();
                    e.MoveNext();
                    retVal = Int32.Parse(e.Current.ToString()) * 16; //high part first (hex number representation)
                    e.MoveNext();
                    retVal += Int32.Parse(e.Current.ToString());
                }
                else
                {
                    retVal = Int32.Parse(number.Match(tag).ToString());
                }
                return retVal;
            }
            catch (Exception)
            {
                MessageBox.Show("Bad number format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1);
                return 0; // first transition number in document will be used...
            }
        }

      
        /// <summary>
        /// The source step number. Condition is the transition number including any +1000 offset,
        /// and NewState is the target step number.
        /// </summary>
        public int ActiveState { get { return oldStep; } }

        public int Condition { get { return transition; } }

        public int NewState { get { return newStep; } }

        public Shape ActiveStep { get { return oldStepItem; } }

        public Shape Transition { get { return transitionItem; } }

        /// <summary>
        /// Space-separated in the order source, transition, target, for example "3 1035 4". ToArray
        /// uses the same order.
        /// </summary>
        public override string ToString()
        {
            return oldStep.ToString() + " " + transition.ToString() + " " + newStep.ToString();
        }

        public int[] ToArray()
        {
            return new int[3] { oldStep, transition, newStep };
        }

        private int oldStep;
        private int transition;
        private int newStep;
        private Shape oldStepItem;
        private Shape transitionItem;
        private Shape newStepItem;

        /// <summary>
        /// Anchored at the end, so "T3x" does not match, and parsing then falls into the error
        /// path.
        /// </summary>
        private static Regex number = new Regex(@"\d+$"); // number at the end of the string
        private static Regex compoundNumber_q = new Regex(@"^q\d\d?\.\d\d?$"); // eq. q13.1 or q0.44
        /// <summary>
        /// The optional '!' lets normally closed transitions in compound form be recognised. The
        /// '!' itself is counted by the constructor.
        /// </summary>
        private static Regex compoundNumber_c = new Regex(@"^\!?c\d\d?\.\d\d?$"); // eq. c13.1 or !c0.44
    }

    /// <summary>
    /// Holds one validation result. It is read-only after construction, and ToString formats it as
    /// "tag - message" using the sender's Tag.
    /// </summary>
    public class ValidatingMessage
    {
        public ValidatingMessage(Item sender, Enumerators.MessageType type, string message)
        {
            this.sender = sender;
            messageType = type;
            this.message = message;
        }

        public Enumerators.MessageType MessageType { get { return messageType; } }

        public string Message { get { return message; } }

        public Item Sender { get { return sender; } }
        public override string ToString()
        {
            return sender.Tag + " - " + message;
        }
        
        private Item sender;
        private string message;
        private Enumerators.MessageType messageType;
    }

    /// <summary>
    /// Every call loads and parses the SfcChartSettings resource again; nothing is cached. The
    /// lookups expect root children named TargetDevice whose first attribute is "value" and equals
    /// the enum name, with child elements Nstep, Ntr, BlockName and Actions.
    /// </summary>
    public class chartSettingsParser
    {

        private const string xmlFile = "SfcChartSettings.xml";

        /// <summary>
        /// Returns the text of the first Nstep element under the matching device, parsed as an
        /// integer. The node is recorded before parsing, so the FormatException message can name
        /// "Nstep".
        /// </summary>
        public static int getNstep(Enumerators.TargetDevice td)
        {
            XmlNode node = null;
            try
            {
                // open document
                XmlDocument doc = new XmlDocument();
                TextReader reader = new StringReader(Resources.SfcChartSettings);
                doc.Load(reader);
                // iterate over individual nodes
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                {
                    if (n.Name.Equals("TargetDevice"))
                    {
                        XmlAttributeCollection coll = n.Attributes;
                        // Only the first attribute is checked. A TargetDevice whose "value"
                        // attribute is not first is skipped.
                        if (coll[0].Name == "value")
                            if (coll[0].Value == td.ToString())
                                foreach (XmlNode m in n.ChildNodes)
                                    if (m.Name.Equals("Nstep"))
                                    {
                                        node = m;
                                        return int.Parse(m.InnerText);
                                    }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("Setting XML file not found, defout values will be used.", "Error!",
                    MessageBoxButtons.OK);
            }
            catch (FormatException)
            {
                MessageBox.Show("Wrong XML attribute value \"" + (node != null ? node.Name : "Unknow") + "\" in SfcChartSettings.xml " + ", defout values will be used.", "Error!",
                    MessageBoxButtons.OK);
            }
            
            // Reached when no device matches, when no Nstep element exists, or after an error
            // message has been shown.
            return 15; // defalut value

        }

        /// <summary>
        /// Same lookup as getNstep but for the Ntr element, with 64 as the fallback.
        /// </summary>
        public static int getNtr(Enumerators.TargetDevice td)
        {
            XmlNode node = null;
            try
            {
                // open document
                XmlDocument doc = new XmlDocument();
                TextReader reader = new StringReader(Resources.SfcChartSettings);
                doc.Load(reader);
                // handle individual nodes
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                {
                    if (n.Name.Equals("TargetDevice"))
                    {
                        XmlAttributeCollection coll = n.Attributes;
                        if (coll[0].Name == "value")
                            if (coll[0].Value == td.ToString())
                                foreach (XmlNode m in n.ChildNodes)
                                    if (m.Name.Equals("Ntr"))
                                    {
                                        node = m;
                                        return int.Parse(m.InnerText);
                                    }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("Setting XML file not found, defout values will be used.", "Error!",
                    MessageBoxButtons.OK);
            }
            catch (FormatException)
            {
                MessageBox.Show("Wrong XML attribute value \"" + (node != null ? node.Name : "Unknow") + "\" in SfcChartSettings.xml " + ", defout values will be used.", "Error!",
                    MessageBoxButtons.OK);
            }
            
            return 64;  // defalut value
        }

        /// <summary>
        /// Under the device's BlockName element, each child is compared by the value of its first
        /// attribute. The first child equal to block returns the value of its second attribute, and
        /// "??" means no match. Only FileNotFoundException is caught here, so other errors reach
        /// the caller.
        /// </summary>
        public static string getTagPrefix(Enumerators.TargetDevice td, string block)
        {

            try
            {
                // open document
                XmlDocument doc = new XmlDocument();
                TextReader reader = new StringReader(Resources.SfcChartSettings);
                doc.Load(reader);
                // handle individual nodes
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                {
                    if (n.Name.Equals("TargetDevice"))
                    {
                        XmlAttributeCollection coll = n.Attributes;
                        if (coll[0].Name == "value")
                            if (coll[0].Value == td.ToString())
                                foreach (XmlNode m in n.ChildNodes)
                                    if (m.Name.Equals("BlockName"))
                                        foreach (XmlNode l in m.ChildNodes)
                                            if (l.Attributes[0].Value == block)
                                                return l.Attributes[1].Value;
                    }
                }
            }
            catch (FileNotFoundException)
            {
            }

            return "??";
        }

        /// <summary>
        /// Returns the first attribute of the device's Actions element, parsed with Boolean.Parse,
        /// which accepts "true" or "false" in any letter case. The default is false when nothing
        /// matches, and a FormatException from the parse is not caught.
        /// </summary>
        public static bool visibleAction(Enumerators.TargetDevice td)
        {
            try
            {
                // open document
                XmlDocument doc = new XmlDocument();
                TextReader reader = new StringReader(Resources.SfcChartSettings);
                doc.Load(reader);
                // handle individual nodes
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                {
                    if (n.Name.Equals("TargetDevice"))
                    {
                        XmlAttributeCollection coll = n.Attributes;
                        if (coll[0].Name == "value")
                            if (coll[0].Value == td.ToString())
                                foreach (XmlNode m in n.ChildNodes)
                                    if (m.Name.Equals("Actions"))
                                        return Boolean.Parse(m.Attributes[0].Value.ToString());
                    }
                }
            }
            catch (FileNotFoundException)
            {
            }
            return false;
        }

    }

    // rozsireni pro Expand/Collaps POU info v kniznicnim okne SFCEditoru
    public class SFCListViewItem : ListViewItem
    {
        /// <summary>
        /// Stays "None" when the two-argument constructor is used.
        /// </summary>
        public String Description = "None";
        public SFCListViewItem(string text, int ImageIndex, string Description)
            : base(text, ImageIndex)
        {
            this.Description = Description;
        }

        public SFCListViewItem(string text, int ImageIndex)
            : base(text, ImageIndex)
        {

        }
    }
}//end namespace
