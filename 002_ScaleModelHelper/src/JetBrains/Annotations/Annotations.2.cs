using System;

namespace JetBrains.Annotations
{
	internal enum AssertionConditionType
	{
		IS_TRUE = 0,
		IS_FALSE = 1,
		IS_NULL = 2,
		IS_NOT_NULL = 3,
	}

	[Flags]
	internal enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Combines the first three flags, giving the value 7.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8,
	}

	[Flags]
	internal enum ImplicitUseTargetFlags
	{
		Default = Itself,
		Itself = 1,
		Members = 2,
		/// <summary>
		/// Combines Itself and Members, giving the value 3.
		/// </summary>
		WithMembers = Itself | Members,
	}
}
