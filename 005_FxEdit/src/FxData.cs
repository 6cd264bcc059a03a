/*
 * Holds the current graph's point set and paint settings, with one shared object reachable
 * statically. The static NewInstance event fires when the flag constructor runs, when MakeFxData
 * swaps the data, or when Instance is assigned, so subscribers can rebind to the new data.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace FxEdit
{
    public class FxData
    {
        public event EventHandler EditPointEvent;

        public static event EventHandler NewInstance;
        DataPoints dataPoints;
        DataPaint dataPaint;
        private static FxData instance;

        public FxData()
        {
            dataPaint = new DataPaint();
            dataPoints = new DataPoints();
        }

        /// <summary>
        /// Only true replaces the shared instance, but NewInstance fires either way, with this
        /// object as sender, after the default constructor has created empty data.
        /// </summary>
        public FxData(bool instan)
            : this()
        {
            if (instan)
            {
                instance = this;
            }
            NewInstanceMethod();
        }

        public void MakeFxData(DataPoints datapoints, DataPaint datapaint)
        {
            dataPaint = datapaint;
            dataPoints = datapoints;
            NewInstanceMethod();    
        }

        public DataPoints DataPoints
        {
            get
            {
                return dataPoints;
            }
            set { dataPoints = value; }
        }
        public DataPaint DataPaint
        {
            get
            {
                return dataPaint;
            }
            set { dataPaint = value; }
        }

        public static FxData Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
                // Raised on the newly assigned object, so handlers receive it as sender.
                instance.NewInstanceMethod();
            }
        }
        protected void NewInstanceMethod()
        {
            if (NewInstance != null)
                NewInstance(this, EventArgs.Empty);
        }
    }
}
