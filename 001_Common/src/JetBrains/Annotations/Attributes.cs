using System;

namespace JetBrains.Annotations
{
    /// <summary>
    /// Indicates the type of the value of the assertion condition
    /// </summary>
    internal enum AssertionConditionType
    {
        /// <summary>
        /// Conditions an assertion method may check; IS_TRUE is the default value.
        /// </summary>
        IS_TRUE = 0,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL
    }


    /// <summary>
    /// Indicates how uses of the element should be treated
    /// </summary>
    [Flags]
    internal enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is the same as Itself, and a use then covers the marked element alone.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Covers both the element and its members.
        /// </summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    ///  Indicate that the value of the element should be implicitly typed if element value source can be implicitly detected: 
    ///  i.e. this element is assigned with something inside constructor
    /// </summary>
    [Flags]
    internal enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines the values 1, 2 and 4, so it is 7.
        /// InstantiatedNoFixedConstructorSignature (8) is left out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Only entity marked with attribute considered used
        /// </summary>
        Access = 1,

        /// <summary>
        /// The write instructions considered as entity usage
        /// </summary>
        Assign = 2,

        /// <summary>
        /// The half of instantiation: usage due to class constructor calls
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// All instantiation usage detected without using any information about constuctor
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
