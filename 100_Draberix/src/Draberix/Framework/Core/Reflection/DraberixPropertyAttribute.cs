/*
 * Property-level attribute carrying priority, group, description and initial value, plus a
 * PropertyInfo slot. At most one is allowed per property, and its string fields start empty rather
 * than null.
 */
using System;
using System.Reflection;

namespace Draberix.Framework.Core.Reflection
{
    /// <summary>
    /// Attribute to define a special atribute for a Property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DraberixPropertyAttribute : Attribute
    {
        #region < Properties >
        /// <summary>
        /// PropertyInfo isn't a valid attribute argument type, so this can only be set in code
        /// after the attribute instance is obtained.
        /// </summary>
        public PropertyInfo Property { get; set; }
        public Int32 Priority { get; set; }
        public String GroupName { get; set; }
        public String Description { get; set; }
        public object InitialValue { get; set; }
        #endregion

        public DraberixPropertyAttribute()
        {
            Description = string.Empty;
            GroupName = string.Empty;
            InitialValue = null;
        }
    }
}
