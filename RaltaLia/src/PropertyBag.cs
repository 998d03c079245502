/*
 * Lets a PropertyGrid show a set of properties defined at run time, with no class behind them.
 * Callers add PropertySpec lines to the bag's Properties. When the grid calls
 * ICustomTypeDescriptor.GetProperties, each line becomes a PropertySpecDescriptor whose attributes
 * carry its category, description, editor, converter and extra attributes. The descriptors keep no
 * values. Reads raise the bag's GetValue event and writes raise SetValue, so whoever handles those
 * events owns the data. A reset writes the line's DefaultValue back through the same SetValue
 * path.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace RaltaLia
{
	/// <summary>
	/// One line of a PropertyBag: name, category, description, value type, and the editor and
	/// converter the PropertyGrid uses for it.
	/// </summary>
	public class PropertySpec
	{
		private string mName;
		private Type mType;
		private string mCategory;
		private string mDescription;
		/// <summary>
		/// A null default means the line can never be reset and is never shown as changed, because
		/// CanResetValue returns false at once.
		/// </summary>
		private object mDefaultValue;
		/// <summary>
		/// The editor and converter are given as type-name strings and become attributes only when
		/// not null; the component model resolves the names when the grid reads them.
		/// </summary>
		private string mEditorTypeName;
		private string mConverterTypeName;
		/// <summary>
		/// These attributes are added after the generated ones. Null adds nothing.
		/// </summary>
		private Attribute[] mAttributes;

		public PropertySpec(string paramName, Type paramType, string paramCategory, string paramDescription,
			object paramDefaultValue, string paramEditorTypeName, string paramConverterTypeName)
		{
			mName = paramName;
			mType = paramType;
			mCategory = paramCategory;
			mDescription = paramDescription;
			mDefaultValue = paramDefaultValue;
			mEditorTypeName = paramEditorTypeName;
			mConverterTypeName = paramConverterTypeName;
		}

		public string Name { get { return mName; } }
		public Type Type { get { return mType; } }
		public string Category { get { return mCategory; } }
		public string Description { get { return mDescription; } }
		public object DefaultValue { get { return mDefaultValue; } }
		public string EditorTypeName { get { return mEditorTypeName; } }
		public string ConverterTypeName { get { return mConverterTypeName; } }

		/// <summary>
		/// Further attributes of the line (ReadOnly, Browsable, ...).
		/// </summary>
		public Attribute[] Attributes
		{
			get { return mAttributes; }
			set { mAttributes = value; }
		}
	}

	/// <summary>
	/// The lines of a PropertyBag, in the order they were added.
	/// </summary>
	public class PropertySpecCollection
	{
		/// <summary>
		/// Insertion order is kept and becomes the order of the descriptors and the default
		/// property. Duplicate names are not rejected.
		/// </summary>
		private ArrayList mSpecs = new ArrayList();

		public int Count { get { return mSpecs.Count; } }

		public PropertySpec this[int index] { get { return (PropertySpec)mSpecs[index]; } }

		/// <summary>
		/// Returns the index where the line was placed, for example 0 for the first line.
		/// </summary>
		public int Add(PropertySpec paramSpec)
		{
			return mSpecs.Add(paramSpec);
		}
	}

	/// <summary>
	/// Line whose value is read or written, and the value.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec mProperty;
		/// <summary>
		/// Starts as null when the descriptor reads a value. A GetValue handler replaces it, which
		/// is why it has a setter.
		/// </summary>
		private object mValue;

		public PropertySpecEventArgs(PropertySpec paramProperty, object paramValue)
		{
			mProperty = paramProperty;
			mValue = paramValue;
		}

		public PropertySpec Property { get { return mProperty; } }

		public object Value
		{
			get { return mValue; }
			set { mValue = value; }
		}
	}

	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>
	/// Object shown by a PropertyGrid whose properties are the PropertySpecs added to it; their
	/// values are read and written through the GetValue and SetValue events.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		private PropertySpecCollection mProperties = new PropertySpecCollection();

		public PropertySpecCollection Properties { get { return mProperties; } }

		/// <summary>
		/// Raised when the grid reads a value; the handler sets e.Value.
		/// </summary>
		public event PropertySpecEventHandler GetValue;

		/// <summary>
		/// Raised when the grid writes e.Value.
		/// </summary>
		public event PropertySpecEventHandler SetValue;

		/// <summary>
		/// With no handler attached, e.Value stays null and the grid shows null.
		/// </summary>
		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			if (GetValue != null)
				GetValue(this, e);
		}

		/// <summary>
		/// With no handler attached, the written value is dropped.
		/// </summary>
		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			if (SetValue != null)
				SetValue(this, e);
		}

		#region PropertySpecDescriptor
		/// <summary>
		/// A new descriptor is built for each line on every GetProperties call. It keeps a
		/// reference to the bag, never a value.
		/// </summary>
		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private PropertyBag mBag;
			private PropertySpec mSpec;

			public PropertySpecDescriptor(PropertySpec paramSpec, PropertyBag paramBag, Attribute[] paramAttributes)
				: base(paramSpec.Name, paramAttributes)
			{
				mBag = paramBag;
				mSpec = paramSpec;
			}

			public override Type ComponentType { get { return mBag.GetType(); } }
			/// <summary>
			/// True only when the line's Attributes include ReadOnly(true), because only that
			/// attribute matches ReadOnlyAttribute.Yes.
			/// </summary>
			public override bool IsReadOnly { get { return Attributes.Matches(ReadOnlyAttribute.Yes); } }
			public override Type PropertyType { get { return mSpec.Type; } }

			public override bool CanResetValue(object component)
			{
				// Each call raises GetValue. For example, with a default of 5, a handler returning
				// 5 gives false, and one returning 7 gives true. A null value with a non-null
				// default also gives true.
				return mSpec.DefaultValue != null && !mSpec.DefaultValue.Equals(GetValue(component));
			}

			/// <summary>
			/// The component argument is ignored; the value always comes from the bag's handler.
			/// </summary>
			public override object GetValue(object component)
			{
				PropertySpecEventArgs e = new PropertySpecEventArgs(mSpec, null);
				mBag.OnGetValue(e);
				return e.Value;
			}

			public override void ResetValue(object component)
			{
				// Goes through SetValue so that the SetValue event handler receives the default
				// like any other write.
				SetValue(component, mSpec.DefaultValue);
			}

			public override void SetValue(object component, object value)
			{
				mBag.OnSetValue(new PropertySpecEventArgs(mSpec, value));
			}

			public override bool ShouldSerializeValue(object component)
			{
				// The grid shows a value in bold when this returns true, so that happens exactly
				// when the value differs from a non-null default.
				return CanResetValue(component);
			}
		}
		#endregion

		#region ICustomTypeDescriptor
		/// <summary>
		/// The passthroughs call TypeDescriptor with noCustomTypeDesc true. This reads the class's
		/// static metadata and does not call back into this descriptor.
		/// </summary>
		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		/// <summary>
		/// The first line's descriptor, taken with no filter; null when the bag is empty.
		/// </summary>
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return mProperties.Count > 0 ? ((ICustomTypeDescriptor)this).GetProperties()[0] : null; }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]); }
		/// <summary>
		/// Returning the bag makes it the component that the descriptors receive.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

		/// <summary>
		/// Rebuilt on every call, so lines added later appear the next time the grid refreshes.
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			ArrayList aDescriptors = new ArrayList();
			for (int i = 0; i < mProperties.Count; i++)
			{
				PropertySpec aSpec = mProperties[i];
				ArrayList aAttributes = new ArrayList();
				if (aSpec.Category != null)
					aAttributes.Add(new CategoryAttribute(aSpec.Category));
				if (aSpec.Description != null)
					aAttributes.Add(new DescriptionAttribute(aSpec.Description));
				if (aSpec.EditorTypeName != null)
					aAttributes.Add(new EditorAttribute(aSpec.EditorTypeName, typeof(UITypeEditor)));
				if (aSpec.ConverterTypeName != null)
					aAttributes.Add(new TypeConverterAttribute(aSpec.ConverterTypeName));
				if (aSpec.Attributes != null)
					aAttributes.AddRange(aSpec.Attributes);
				PropertySpecDescriptor aDescriptor = new PropertySpecDescriptor(aSpec, this, (Attribute[])aAttributes.ToArray(typeof(Attribute)));
				// An empty or null filter keeps every line. Otherwise a line is kept only when it
				// matches all requested attributes. Attribute types the line lacks are compared
				// through their defaults, so a line without a Browsable attribute still passes a
				// Browsable(true) filter.
				if (attributes == null || attributes.Length == 0 || aDescriptor.Attributes.Contains(attributes))
					aDescriptors.Add(aDescriptor);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])aDescriptors.ToArray(typeof(PropertyDescriptor)));
		}
		#endregion
	}
}
