/*
 * Declares a sealed marker attribute with no behavior that can be placed on classes, structs,
 * interfaces, enums, delegates and most member kinds, carrying two settable flags.
 */
namespace Draberix.OrderCheck.Application.RefitInternalGenerated {
using global::System;
using global::System.Diagnostics.CodeAnalysis;

#pragma warning disable

[AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Struct)]    
[ExcludeFromCodeCoverage]
sealed class PreserveAttribute : Attribute {
    /// <summary>
    /// Plain public fields, so they are set as named arguments, e.g. [Preserve(AllMembers = true)];
    /// both default to false.
    /// </summary>
    public bool AllMembers;
    public bool Conditional;
}

#pragma warning restore
}
