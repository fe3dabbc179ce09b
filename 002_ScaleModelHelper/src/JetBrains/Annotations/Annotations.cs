/*
 * Declares annotation attributes and their flag enums for static analysis tools. Each attribute
 * only records its constructor arguments in read-only or privately set properties, and its
 * AttributeUsage limits where it may be applied. The file also applies some of these attributes to
 * its own types. It marks constructors and properties as used implicitly, tags PublicAPIAttribute
 * with MeansImplicitUse, and restricts BaseTypeRequiredAttribute to attribute classes.
 */
namespace JetBrains.Annotations
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Equals treats two instances as equal when both carry the same Required value. Any other
    /// object, including null, fails the as-cast and compares unequal.
    /// </summary>
    [AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    internal sealed class LocalizationRequiredAttribute : Attribute
    {
        public LocalizationRequiredAttribute( bool required )
        {
            this.Required = required;
        }

        public bool Required { get; set; }

        public override bool Equals( object obj )
        {
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == this.Required;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Names the parameter that holds a format string. The name is stored exactly as given, null
    /// included, and returned through FormatParameterName.
    /// </summary>
    [AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true )]
    internal sealed class StringFormatMethodAttribute : Attribute
    {
        private readonly string myFormatParameterName;

        public StringFormatMethodAttribute( string formatParameterName )
        {
            this.myFormatParameterName = formatParameterName;
        }

        public string FormatParameterName
        {
            get
            {
                return this.myFormatParameterName;
            }
        }
    }

    [AttributeUsage( AttributeTargets.Parameter, AllowMultiple = false, Inherited = true )]
    internal sealed class InvokerParameterNameAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Method, AllowMultiple = false, Inherited = true )]
    internal sealed class AssertionMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Goes on a parameter to state which AssertionConditionType the asserted value is checked
    /// against. The value is fixed at construction.
    /// </summary>
    [AttributeUsage( AttributeTargets.Parameter, AllowMultiple = false, Inherited = true )]
    internal sealed class AssertionConditionAttribute : Attribute
    {
        private readonly AssertionConditionType myConditionType;

        public AssertionConditionAttribute( AssertionConditionType conditionType )
        {
            this.myConditionType = conditionType;
        }

        public AssertionConditionType ConditionType
        {
            get
            {
                return this.myConditionType;
            }
        }
    }

    [AttributeUsage( AttributeTargets.Method, AllowMultiple = false, Inherited = true )]
    internal sealed class TerminatesProgramAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true )]
    internal sealed class CanBeNullAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true )]
    internal sealed class NotNullAttribute : Attribute
    {
    }

    [AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true )]
    internal sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    /// <summary>
    /// AllowMultiple is true, so a class can carry several of these, and each wraps its single type
    /// in a one-element array exposed as BaseTypes. The attribute is applied to itself with
    /// typeof(Attribute), so it is meant only for attribute classes.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
    [BaseTypeRequired( typeof( Attribute ) )]
    internal sealed class BaseTypeRequiredAttribute : Attribute
    {
        private readonly Type[] myBaseTypes;

        public BaseTypeRequiredAttribute( Type baseType )
        {
            this.myBaseTypes = new[] { baseType };
        }

        public IEnumerable<Type> BaseTypes
        {
            get
            {
                return this.myBaseTypes;
            }
        }
    }

    [AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    internal sealed class UsedImplicitlyAttribute : Attribute
    {
        /// <summary>
        /// Each shorter constructor chains to the two-argument one and fills any omitted argument
        /// with its enum's Default. For example, the parameterless form stores kind 7 (Access |
        /// Assign | InstantiatedWithFixedConstructorSignature) and target 1 (Itself).
        /// </summary>
        [UsedImplicitly]
        public UsedImplicitlyAttribute()
            : this( ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default )
        {
        }

        [UsedImplicitly]
        public UsedImplicitlyAttribute( ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags )
        {
            this.UseKindFlags = useKindFlags;
            this.TargetFlags = targetFlags;
        }

        [UsedImplicitly]
        public UsedImplicitlyAttribute( ImplicitUseKindFlags useKindFlags )
            : this( useKindFlags, ImplicitUseTargetFlags.Default )
        {
        }

        [UsedImplicitly]
        public UsedImplicitlyAttribute( ImplicitUseTargetFlags targetFlags )
            : this( ImplicitUseKindFlags.Default, targetFlags )
        {
        }

        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }

    /// <summary>
    /// Uses the same constructor chain and defaults as UsedImplicitlyAttribute but is limited to
    /// classes. PublicAPIAttribute below carries it.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
    internal sealed class MeansImplicitUseAttribute : Attribute
    {
        [UsedImplicitly]
        public MeansImplicitUseAttribute()
            : this( ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default )
        {
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute( ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags )
        {
            this.UseKindFlags = useKindFlags;
            this.TargetFlags = targetFlags;
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute( ImplicitUseKindFlags useKindFlags )
            : this( useKindFlags, ImplicitUseTargetFlags.Default )
        {
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute( ImplicitUseTargetFlags targetFlags )
            : this( ImplicitUseKindFlags.Default, targetFlags )
        {
        }

        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }

    /// <summary>
    /// It has no AttributeUsage, so the language defaults apply: any target, one instance per
    /// target, and inherited. The comment argument is accepted and then discarded, so nothing is
    /// stored.
    /// </summary>
    [MeansImplicitUse]
    internal sealed class PublicAPIAttribute : Attribute
    {
        public PublicAPIAttribute()
        {
        }

        public PublicAPIAttribute( string comment )
        {
        }
    }

    /// <summary>
    /// Only Inherited is given here, so AllowMultiple keeps its default of false.
    /// </summary>
    [AttributeUsage( AttributeTargets.Parameter, Inherited = true )]
    internal sealed class InstantHandleAttribute : Attribute
    {
    }

    /// <summary>
    /// Limited to methods. AllowMultiple keeps its default of false.
    /// </summary>
    [AttributeUsage( AttributeTargets.Method, Inherited = true )]
    internal sealed class PureAttribute : Attribute
    {
    }

    /// <summary>
    /// The explicit values 0 to 3 fix each member's number regardless of declaration order.
    /// </summary>
    internal enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// Default is declared before the members it combines, which C# allows. Its value is 1 | 2 | 4
    /// = 7, which leaves out InstantiatedNoFixedConstructorSignature (8).
    /// </summary>
    [Flags]
    internal enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Default equals Itself (1), and WithMembers is 1 | 2 = 3, so callers can combine and test the
    /// values as bits.
    /// </summary>
    [Flags]
    internal enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
    }
}
