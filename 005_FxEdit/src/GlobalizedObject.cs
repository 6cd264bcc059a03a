/*
 * Wraps every property descriptor that TypeDescriptor finds for the object in a
 * GlobalizedPropertyDescriptor and returns these in a new collection. A property grid that reads
 * the object through ICustomTypeDescriptor therefore sees only the wrapped descriptors. Every
 * other member passes the request to TypeDescriptor's default handling.
 */
using System;
using System.ComponentModel;

namespace FxEdit
{
	/// <summary>
	/// Base of the objects shown in the property pad: their properties are described by
	/// GlobalizedPropertyDescriptor, so the grid shows names and descriptions from the resources.
	/// </summary>
	public class GlobalizedObject : ICustomTypeDescriptor
	{
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection globalized = new PropertyDescriptorCollection(null);
			// Passing true makes TypeDescriptor skip this class's own ICustomTypeDescriptor
			// members. Without it, the lookup would call back into GetProperties and recurse.
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this, attributes, true))
				globalized.Add(new GlobalizedPropertyDescriptor(pd));
			return globalized;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// An empty attribute array applies no filter, so every property is wrapped.
			return GetProperties(new Attribute[0]);
		}

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
