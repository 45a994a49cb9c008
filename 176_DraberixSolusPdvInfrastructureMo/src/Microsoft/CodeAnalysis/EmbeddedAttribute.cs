/*
 * Declares an empty, internal, sealed marker attribute that can be applied to classes, structs,
 * enums, fields, events, methods, interfaces and delegates.
 */
namespace Microsoft.CodeAnalysis
{
    
    [System.Runtime.CompilerServices.CompilerGenerated]
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Method | System.AttributeTargets.Interface | System.AttributeTargets.Delegate)]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
