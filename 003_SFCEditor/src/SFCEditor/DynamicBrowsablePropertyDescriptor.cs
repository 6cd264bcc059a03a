/*
 * Wraps another PropertyDescriptor and forwards nearly every member to it, changing only what a
 * property grid shows. Category, description and display name are looked up through
 * MainForm.GetLocalizableString with the prefixes "ATG.", "ATD." and "ATN.", and fall back to the
 * wrapped values when the lookup returns null. A FriendlyNameAttribute overrides the display name
 * before any lookup, and a ReplaceNull attribute makes GetValue return its text instead of null.
 * Writes, resets and change notifications pass straight through, so the wrapped descriptor still
 * does all reading and writing of the component.
 */
using System;
using System.Security.Policy;
using System.ComponentModel;

namespace SFCEditor
{
    public class DynamicBrowsablePropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor basePropertyDescriptor;

        /// <summary>
        /// The base constructor copies pd's name and attributes, so AttributeArray here holds the
        /// same attributes as the wrapped descriptor.
        /// </summary>
        public DynamicBrowsablePropertyDescriptor(PropertyDescriptor pd):base(pd)
        {
            this.basePropertyDescriptor = pd;
        }

        public override void AddValueChanged(object component, EventHandler handler)
        {
            basePropertyDescriptor.AddValueChanged(component, handler);
        }

        public override AttributeCollection Attributes
        {
            get { return basePropertyDescriptor.Attributes; }
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override string Category
        {
            // Only the first CategoryAttribute counts, since both of its branches return. For
            // example, category "Layout" is looked up as "ATG.Layout", and the original category
            // is used when the lookup returns null.
            get { foreach (System.Attribute attr in this.AttributeArray){
                    if (attr is CategoryAttribute) {
                        string loc = MainForm.GetLocalizableString("ATG." + ((attr as CategoryAttribute).Category));
                        if (loc != null)
                            return loc;
                        else
                            return basePropertyDescriptor.Category;
                    }
            }
            return basePropertyDescriptor.Category;
            }
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override TypeConverter Converter
        {
            get { return basePropertyDescriptor.Converter; }
        }

        public override string Description
        {
            // The key comes from the property name, so a property Name is looked up as "ATD.Name".
            get { string loc = MainForm.GetLocalizableString("ATD." + basePropertyDescriptor.Name);
                    if (loc != null)
                        return loc;
                    else
            return basePropertyDescriptor.Description; }
        }

        public override bool DesignTimeOnly
        {
            get { return basePropertyDescriptor.DesignTimeOnly;; }
        }

        public override string DisplayName
        {
            get
            {
                // A FriendlyNameAttribute returns at once, so the localized "ATN." name is never
                // consulted for that property.
                foreach (System.Attribute attr in this.AttributeArray)
                {
                    if (attr is FriendlyNameAttribute)
                    {
                        return ((FriendlyNameAttribute)attr).Name;
                    }
                }
                string loc = MainForm.GetLocalizableString("ATN." + basePropertyDescriptor.Name);
                if (loc != null)
                    return loc;
                else
                    return basePropertyDescriptor.DisplayName;
            }
        }

        /// <summary>
        /// Equality and hash come from the wrapped descriptor, so comparisons are answered as if
        /// this were the wrapped one.
        /// </summary>
        public override bool Equals(object obj)
        {
            return basePropertyDescriptor.Equals(obj);
        }

        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        {
            return basePropertyDescriptor.GetChildProperties(instance, filter);
        }

        public override object GetEditor(Type editorBaseType)
        {
            return basePropertyDescriptor.GetEditor(editorBaseType);
        }

        public override int GetHashCode()
        {
            return basePropertyDescriptor.GetHashCode();
        }

        public override object GetValue(object component)
        {
            // The real value is read first; replacement happens only when it is null.
            object value = basePropertyDescriptor.GetValue(component);
            foreach (Attribute attr in this.Attributes)
            {//preklad na hodnotu "default" (pokud je) pokud je value = null
                // The replacement is a string whatever the PropertyType is, for example
                // ReplaceNull("none") turns null into "none".
                if (attr is ReplaceNull && value == null) {
                    return (attr as ReplaceNull).Replace;
                }
            }
            return value;
        }

        public override bool IsBrowsable
        {
            get { return basePropertyDescriptor.IsBrowsable; }
        }

        public override bool IsLocalizable
        {
            get { return basePropertyDescriptor.IsLocalizable; }
        }

        public override bool IsReadOnly
        {
            get { return  basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            basePropertyDescriptor.RemoveValueChanged(component, handler);
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            // There is no reverse mapping, so if the grid writes back the replacement text it is
            // stored as given.
            basePropertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override string ToString()
        {
            return basePropertyDescriptor.ToString();
        }
    }
}
