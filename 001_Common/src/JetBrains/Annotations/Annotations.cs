/*
 * Declares internal attribute classes in the JetBrains.Annotations namespace that mark code for
 * code-analysis tools. They cover localization, format-string methods, assertions, program
 * termination, required base types, implicit use, public API, instant handling and purity. Most
 * carry no data, and a few keep a constructor argument behind a read-only property.
 */
using System;
using System.Collections.Generic;

namespace JetBrains.Annotations
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizationRequiredAttribute : Attribute
	{
		public LocalizationRequiredAttribute(bool required)
		{
			Required = required;
		}

		public bool Required { get; set; }

		/// <summary>
		/// Two instances are equal when their Required values match, regardless of reference.
		/// </summary>
		public override bool Equals(object obj)
		{
			var attribute = obj as LocalizationRequiredAttribute;
			return attribute != null && attribute.Required == Required;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// Stores the name of the parameter that holds the format string.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	internal sealed class StringFormatMethodAttribute : Attribute
	{
		private readonly string myFormatParameterName;

		public StringFormatMethodAttribute(string formatParameterName)
		{
			myFormatParameterName = formatParameterName;
		}

		public string FormatParameterName
		{
			get { return myFormatParameterName; }
		}
	}

	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	internal sealed class InvokerParameterNameAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	internal sealed class AssertionMethodAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	internal sealed class AssertionConditionAttribute : Attribute
	{
		/// <summary>
		/// Holds the condition kind passed in, exposed read-only through ConditionType.
		/// </summary>
		private readonly AssertionConditionType myConditionType;

		public AssertionConditionAttribute(AssertionConditionType conditionType)
		{
			myConditionType = conditionType;
		}

		public AssertionConditionType ConditionType
		{
			get { return myConditionType; }
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	internal sealed class TerminatesProgramAttribute : Attribute
	{
	}

	/// <summary>
	/// Applying this attribute to itself restricts it to attribute classes; the single constructor
	/// type is wrapped in a one-element array.
	/// </summary>
	[BaseTypeRequired(typeof(Attribute))]
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	internal sealed class BaseTypeRequiredAttribute : Attribute
	{
		private readonly Type[] myBaseTypes;

		public BaseTypeRequiredAttribute(Type baseType)
		{
			myBaseTypes = new[] { baseType };
		}

		public IEnumerable<Type> BaseTypes
		{
			get { return myBaseTypes; }
		}
	}

	/// <summary>
	/// Placed on an attribute class, so anything that attribute decorates counts as used.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	internal sealed class MeansImplicitUseAttribute : Attribute
	{
	}

	/// <summary>
	/// Because of MeansImplicitUse, anything marked PublicAPI counts as used. The comment argument
	/// of the second constructor is accepted but not stored.
	/// </summary>
	[MeansImplicitUse]
	internal sealed class PublicAPIAttribute : Attribute
	{
		public PublicAPIAttribute()
		{
		}

		public PublicAPIAttribute(string comment)
		{
		}
	}

	/// <summary>
	/// Like the other empty attributes here, this is a marker whose meaning comes only from tools
	/// that read it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
	internal sealed class InstantHandleAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	internal sealed class PureAttribute : Attribute
	{
	}
}
