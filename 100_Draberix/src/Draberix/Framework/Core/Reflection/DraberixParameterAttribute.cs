/*
 * Attribute for a method parameter that carries one arbitrary default value object.
 */
using System;

namespace Draberix.Framework.Core.Reflection
{
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    public sealed class DraberixParameterAttribute : Attribute
    {
        public object DefaultValue { get; set; }
    }
}
