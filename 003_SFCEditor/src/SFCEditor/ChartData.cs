/*
 * Holds one chart in a form XmlSerializer can write and read back: its name, target device, step
 * and transition counts, the list of shapes, the global variable and in/out declaration texts, and
 * print settings. XmlSerializer writes only public read/write properties, so the internal FullPath
 * is left out of the saved file. Doc reads TargetDevice to choose its build logic and hands this
 * same instance to GraphicsEngine and to the monitor.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using SFCEditor.Enumerators;
using SFCEditor.DialogForms.PrintDialog;
using System.ComponentModel;

namespace SFCEditor
{
    [Serializable]
    [XmlInclude(typeof(Shape))]
    public class ChartData
    {
        private string name = string.Empty;
        private string fullPath = string.Empty;
        private TargetDevice targetDevice;
        private int nSteps;
        private int nTransitions;
        /// <summary>
        /// Starts as an empty list rather than null, so a new chart can have shapes added right
        /// away.
        /// </summary>
        private List<Shape> shapeList = new List<Shape>();
        private string globalVariable = string.Empty;
        private string inOut = string.Empty;
        private PrintSettings printSet;

        #region Public
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object when
        /// loading.
        /// </summary>
        public ChartData()
        {
            
        }

        public int NSteps
        {
            set { nSteps = value; }
            get { return nSteps; }
        }

        public int NTrasitions
        {
            set { nTransitions = value; }
            get { return nTransitions; }
        }

        public TargetDevice TargetDevice
        {
            get { return targetDevice; }
            set { targetDevice = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Internal, so it is set only at run time and never stored in the XML.
        /// </summary>
        internal string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; }
        }

        public List<Shape> ShapeList
        {
            get { return shapeList; }
            set { shapeList = value; }
        }

        /// <summary>
        /// With this default, XmlSerializer omits the element when the text is empty.
        /// </summary>
        [DefaultValue("")]
        public string GlobalVariable
        {
            set { globalVariable = value; }
            get { return globalVariable; }
        }

        [DefaultValue("")]
        public string InOutDeclaration
        {
            set { inOut = value; }
            get { return inOut; }
        }

        /// <summary>
        /// With a null default, no print settings element is written until settings exist.
        /// </summary>
        [DefaultValue(null)]
        public PrintSettings PrintSetting
        {
            set { printSet = value; }
            get { return printSet; }
        }
        #endregion
    }
}
