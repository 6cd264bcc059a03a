/*
 * Three property attributes: FriendlyNameAttribute holds a fixed display name, ReplaceNull holds
 * text to show in place of a null value, and DynamicBrowsable holds a list of class-name strings.
 * DynamicBrowsablePropertyDescriptor reads the first two when it builds what a property grid
 * shows.
 */
using System;

namespace SFCEditor
{
    [AttributeUsage(AttributeTargets.Property)]
    class FriendlyNameAttribute : System.Attribute
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The name given here wins over any localized display name in
        /// DynamicBrowsablePropertyDescriptor.
        /// </summary>
        public FriendlyNameAttribute(string name)
        {
            this._name = name;
        }
    }


    [AttributeUsage(AttributeTargets.Property)]
    class DynamicBrowsable : System.Attribute
    {
        // Private fields.
        private string[] _classes;

        public string[] Classes
        {
            get { return _classes; }
            set { _classes = value; }
        }

        /// <summary>
        /// params lets the attribute take any number of names, so [DynamicBrowsable("A", "B")]
        /// gives Classes two elements.
        /// </summary>
        public DynamicBrowsable(params string[] classes)
        {
            this.Classes = classes;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    class ReplaceNull : System.Attribute
    {
        private string replace;

        public string Replace
        {
            get { return replace; }
            set { replace = value; }
        }

        /// <summary>
        /// GetValue in the descriptor returns this text only when the real value is null.
        /// </summary>
        public ReplaceNull(string nullReplace)
        {
            this.Replace = nullReplace;
        }
    }
}
