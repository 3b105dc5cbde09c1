using System;
using System.Collections;
using System.ComponentModel;

namespace com.taldaza.Common
{
	/// <summary>
	/// Converts enum values from and to their member names or [Description] texts.
	/// </summary>
	public static class EnumConverter
	{
		/// <summary>
		/// Returns the enum value whose member name or description matches the text
		/// (ignoring case), or null when none matches.
		/// </summary>
		/// <param name="enumType">Type of the enum</param>
		/// <param name="text">Member name or description</param>
		public static object GetValue(Type enumType, string text)
		{
			foreach (Enum value in Enum.GetValues(enumType))
			{
				if (String.Compare(value.ToString(), text, true) == 0 ||
					String.Compare(GetDescription(value), text, true) == 0)
					return value;
			}
			return null;
		}

		/// <summary>
		/// Returns the enum value named by member name or description, or null when none matches.
		/// </summary>
		/// <param name="enumType">Type of the enum</param>
		/// <param name="name">Member name or description</param>
		public static Enum GetValueFromName(Type enumType, string name)
		{
			return (Enum) GetValue(enumType, name);
		}

		/// <summary>
		/// Returns one item (Description, Value) for every member of the enum, for data binding.
		/// </summary>
		/// <param name="enumType">Type of the enum</param>
		public static IList GetEnumItems(Type enumType)
		{
			ArrayList items = new ArrayList();
			foreach (Enum value in Enum.GetValues(enumType))
				items.Add(new EnumItem(value));
			return items;
		}

		/// <summary>
		/// Returns the [Description] text of an enum value, or its member name when it has none.
		/// </summary>
		/// <param name="value">Enum value</param>
		public static string GetDescription(Enum value)
		{
			string name = value.ToString();
			System.Reflection.FieldInfo field = value.GetType().GetField(name);
			if (field == null) return name;
			DescriptionAttribute[] attributes = (DescriptionAttribute[]) field.GetCustomAttributes(typeof(DescriptionAttribute), false);
			return attributes.Length > 0 ? attributes[0].Description : name;
		}
	}

	/// <summary>
	/// An enum value with its description, as listed by EnumConverter.GetEnumItems.
	/// </summary>
	public class EnumItem
	{
		private Enum _value;

		/// <summary>
		/// Description (or member name) of the value.
		/// </summary>
		public string Description
		{
			get { return EnumConverter.GetDescription(_value); }
		}

		/// <summary>
		/// The enum value.
		/// </summary>
		public Enum Value
		{
			get { return _value; }
		}

		public EnumItem(Enum value)
		{
			_value = value;
		}

		public override string ToString()
		{
			return Description;
		}
	}
}
