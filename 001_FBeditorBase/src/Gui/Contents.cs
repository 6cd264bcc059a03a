using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FBeditor.Base.Gui
{
    /// <summary>A tool window of the workbench; Name is its key in a saved layout.</summary>
    public interface IPadContent
    {
        string Name { get; }
        Control Control { get; }
        string Title { get; }
        Icon Icon { get; }
    }

    public abstract class AbstractPadContent : IPadContent
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual Control Control
        {
            get { return null; }
        }

        public virtual string Title
        {
            get { return name; }
            set { }
        }

        public virtual Icon Icon
        {
            get { return null; }
        }
    }

    public class PadCollection : List<IPadContent>
    {
    }

    /// <summary>A document of the workbench, with the pads that belong to it.</summary>
    public abstract class AbstractViewContent : IDisposable
    {
        public readonly PadCollection PadCollection = new PadCollection();

        public virtual Control Control
        {
            get { return null; }
        }

        /// <summary>File that SaveLayout and LoadWithLayout use for this view's layout.</summary>
        public virtual string PathToSaveLayout
        {
            get { return null; }
            set { }
        }

        public virtual bool Close()
        {
            Dispose();
            return true;
        }

        public virtual void Dispose()
        {
        }
    }

    public interface IWorkbenchLayout
    {
        void ActivatePad(IPadContent content);
    }
}
