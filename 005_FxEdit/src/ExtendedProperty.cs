using System;
using System.ComponentModel;
using ICSharpCode.Core;
using FBeditor.Base;

namespace FxEdit
{
	/// <summary>
	/// GlobalizedPropertyAttribute class provides globalized properties support.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=true)]
	public class GlobalizedPropertyAttribute : Attribute
	{
		string resourceName = "";
		string resourceDescription = "";
		string resourceTable = "";

		/// <summary>
		/// Global Property default constructor
		/// </summary>
		/// <param name = "name">name of globalized property</param>
		public GlobalizedPropertyAttribute(string name)
		{
			resourceName = name;			
		}
		
		/// <summary>
		/// Gets the name of this Globalized Property.
		/// </summary>
		public string Name
		{
			get 
			{ 
				return resourceName;
			}
			set
			{
				resourceName = value;
			}
		}
		/// <summary>
		/// Gets or set the resource key of the description
		/// </summary>
		
		public string Description
		{
			get 
			{ 
				return resourceDescription;
			}
			set
			{
				resourceDescription = value;
			}
		}

		/// <summary>
		/// Gets or set the table name in the resource file
		/// </summary>
		public string Table
		{
			get
			{
				return this.resourceTable;
			}
			set
			{
				resourceTable = value;
			}
		}
	}

	/// <summary>
	/// GlobalizedCategoryAttribute class implements Localized Category Attributes
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true)]
	public class GlobalizedCategoryAttribute : CategoryAttribute
	{
		string _table = "";
		string _value = string.Empty;

		/// <summary>
		/// Constructor 
		/// </summary>
		public GlobalizedCategoryAttribute():base()
		{ 
			
		}

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="name">table name </param>
		public GlobalizedCategoryAttribute(string name):base(name)
		{ 
			_value = name;
		}

		/// <summary>
		/// Gets or set the table name in the resource file
		/// </summary>

		public string TableName
		{
			get
			{
				return this._table;
			}
			set
			{
				_table = value;
			}
		}

		/// <summary>
		/// Gets receive the name of the value
		/// </summary>
		public string ValueName
		{
			get
			{
				return _value;
			}
		}

		/// <summary>
		/// GetLocalizedString override hook
		/// </summary>
		/// <param name="value">category value</param>
		/// <returns></returns>
		protected override string GetLocalizedString(string value) 
		{
			// The framework passes the raw category here, so it is kept for ValueName. The
			// Category property of the descriptor reads it back.
			_value = value; 

			// The base result is discarded; only the resource lookup or the raw key is returned.
			base.GetLocalizedString(value);

			try
			{
				// A missing key is not caught here unless ResourceService throws. Whatever it
				// returns for an unknown key is shown as is.
				return ResourceService.GetString(value);
			}
			catch (Exception)
			{
				return value;
			}			
		}
	}

	/// <summary>
	/// Provides the ability to globalize the class name for use in the designer
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class GlobalizedObjectAttribute : Attribute
	{
		string resourceTable = "";

		/// <summary>
		/// Initializes the GlobalizedObject attribute
		/// </summary>
		/// <param name = "name">resource file name</param>
		public GlobalizedObjectAttribute(string name)
		{
			resourceTable = name;
		}

		/// <summary>
		/// Gets the table name in the resource file
		/// </summary>

		public string Table
		{
			get
			{
				return this.resourceTable;
			}
		}


	}

	/// <summary>
	/// GlobalizedPropertyDescriptor class gets and set property's value.
	/// </summary>
	public class GlobalizedPropertyDescriptor : PropertyDescriptor
	{
		// Must pass this in to allow GlobalizedPropertyDescriptor
		// to redirect method calls to it.
		PropertyDescriptor basePropertyDescriptor;

		/// <summary>
		/// Default contructor
		/// </summary>
		/// <param name="basePropertyDescriptor">property descriptor</param>
		public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
			: base(basePropertyDescriptor)
		{
			this.basePropertyDescriptor = basePropertyDescriptor;
		}

		/// <summary>
		/// Sets the table name on any GlobalizedCategoryAttribute to the component's full type
		/// name, e.g. "FxEdit.DataPaint". This changes the shared attribute instance on each read.
		/// </summary>
		public override AttributeCollection Attributes
		{
			get
			{
				AttributeCollection attrs = basePropertyDescriptor.Attributes;
				foreach (Attribute attr in attrs)
				{
					if (attr is GlobalizedCategoryAttribute)
					{
						GlobalizedCategoryAttribute glca =
							(GlobalizedCategoryAttribute)attr;
						glca.TableName = this.basePropertyDescriptor.ComponentType.Namespace + "." +
										 this.basePropertyDescriptor.ComponentType.Name;
					}
				}
				return attrs;
			}
		}
        
		/// <summary>
		/// Gets localized string by using property name as a key into a resource file
		/// </summary>
		public override string DisplayName
		{
			get
			{
				string s = "";
                
				foreach (Attribute attr in basePropertyDescriptor.Attributes)
				{
					// The exact type is compared, so subclasses of GlobalizedPropertyAttribute are
					// ignored. If several are present, the last one wins.
					if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
					{
						s = ((GlobalizedPropertyAttribute)attr).Name;
					}
				}
				// Without an explicit name, the plain display name is itself used as the resource
				// key.
				if (s.Length == 0)
				{
					s = basePropertyDescriptor.DisplayName;
				}
                
				//Get the display name from the resource service
				string localizedValue = string.Empty;
           
				try
				{
					localizedValue = ResourceService.GetString(s);
				}
				catch
				{
					localizedValue = basePropertyDescriptor.DisplayName;
				}

				return localizedValue;
			}
		}
		/// <summary>
		///  Gets localized Description by using property name as a key into a resource file
		/// </summary>
		public override string Description
		{
			get
			{
				string s = "";
                
				foreach (Attribute attr in basePropertyDescriptor.Attributes)
				{
					if (attr.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
					{
						s = ((GlobalizedPropertyAttribute)attr).Description;
					}
				}
				if (s.Length == 0)
				{
					// The default description key is the display name plus "Description", e.g.
					// "DX1Description".
					s = basePropertyDescriptor.DisplayName + "Description";
				}
                
				//Get the description from the resource service
				string localizedValue = string.Empty;
                
				try
				{
					localizedValue = ResourceService.GetString(s);
                    
				}
				catch
				{
					localizedValue = basePropertyDescriptor.Description;
				}

				return localizedValue;
			}
		}

		public override string Category
		{
			get
			{
                
				string  s = string.Empty;
				//Get the category from the resource service
				foreach (Attribute attr in basePropertyDescriptor.Attributes)
				{
					// ValueName is only filled once GetLocalizedString has run on the attribute.
					// Until then it holds the constructor argument.
					if (attr.GetType().Equals(typeof(GlobalizedCategoryAttribute)))
					{
						s = ((GlobalizedCategoryAttribute)attr).ValueName;
					}
				}

				if (s == string.Empty)
				{
					// The default key is namespace plus property name, e.g. "FxEdit.DX1.Category".
					// It is not the type name.
					s = basePropertyDescriptor.ComponentType.Namespace + "." +
						basePropertyDescriptor.Name + ".Category";
				}

				string localizedValue = string.Empty;
                
				try
				{
					localizedValue = ResourceService.GetString(s);

				}
				catch
				{
					// On a lookup failure, the category of the wrapped descriptor is used.
					localizedValue = base.Category;
				}

				return localizedValue;
			}
		}

		/// <summary>
		/// CanResetValue override
		/// </summary>
		/// <param name="component">component</param>
		/// <returns></returns>
		public override bool CanResetValue(object component)
		{
			return basePropertyDescriptor.CanResetValue(component);
		}

		/// <summary>
		/// Gets the component type
		/// </summary>
		public override Type ComponentType
		{
			get
			{
				return basePropertyDescriptor.ComponentType;
			}
		}

		/// <summary>
		/// Gets a value.
		/// </summary>
		/// <param name="component">component</param>
		/// <returns></returns>
		public override object GetValue(object component)
		{
			return basePropertyDescriptor.GetValue(component);
		}

		/// <summary>
		/// Gets the value of IsReadOnly property
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return basePropertyDescriptor.IsReadOnly;
			}
		}

		/// <summary>
		/// Gets the Property type
		/// </summary>
		public override Type PropertyType
		{
			get { return basePropertyDescriptor.PropertyType; }
		}

		/// <summary>
		/// Reset value override
		/// </summary>
		/// <param name="component">default component</param>
		public override void ResetValue(object component)
		{
			basePropertyDescriptor.ResetValue(component);
		}

		/// <summary>
		/// Sets a value.
		/// </summary>
		/// <param name="component">default component</param>
		/// <param name="value">new value</param>
		public override void SetValue(object component, object value)
		{
			basePropertyDescriptor.SetValue(component, value);
		}

		/// <summary>
		/// Serialize a value override
		/// </summary>
		/// <param name="component">default component</param>
		/// <returns></returns>
		public override bool ShouldSerializeValue(object component)
		{
			return basePropertyDescriptor.ShouldSerializeValue(component);
		}
	}
}
