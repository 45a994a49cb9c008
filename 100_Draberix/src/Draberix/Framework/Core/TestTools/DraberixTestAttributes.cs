/*
 * Marker attributes that tag classes, methods, parameters and properties with test settings such
 * as descriptions, initial or test values and extra assembly names. The collection methods above
 * carry DraberixTestMethodAttribute. Each is declared with Inherited = false, so a derived class
 * or an override does not pick the attribute up from its base.
 */
using System;

namespace Draberix.Framework.Core.TestTools
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DraberixTestExtendClassAttribute : Attribute
    {

        public string ExtendAssemblyName1 { get; set; }
        public string ExtendAssemblyName2 { get; set; }
        public string ExtendAssemblyName3 { get; set; }
        public string ExtendAssemblyName4 { get; set; }
        public string ExtendAssemblyName5 { get; set; }
        public string ExtendAssemblyName6 { get; set; }
        public string ExtendAssemblyName7 { get; set; }
        public string ExtendAssemblyName8 { get; set; }
        public string ExtendAssemblyName9 { get; set; }

        /// <summary>
        /// All nine names start as empty strings, so a name not set where the attribute is applied
        /// reads as empty rather than null.
        /// </summary>
        public DraberixTestExtendClassAttribute() {
            ExtendAssemblyName1 = "";
            ExtendAssemblyName2 = "";
            ExtendAssemblyName3 = "";
            ExtendAssemblyName4 = "";
            ExtendAssemblyName5 = "";
            ExtendAssemblyName6 = "";
            ExtendAssemblyName7 = "";
            ExtendAssemblyName8 = "";
            ExtendAssemblyName9 = "";
        }
    }

    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    public sealed class DraberixTestParameterAttribute : Attribute
    {
        /// <summary>
        /// InitialValue and TestValue are typed object, so any constant allowed as an attribute
        /// argument can be given.
        /// </summary>
        public object InitialValue { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class DraberixTestPropertyAttribute : Attribute
    {
        public object TestValue { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DraberixTestAssemblySettingAttribute : Attribute
    {
        public DraberixTestAssemblySettingAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DraberixTestClassAttribute : Attribute
    {

        public string Description { get; set; }

        /// <summary>
        /// Description defaults to an empty string, and DraberixTestMethodAttribute does the same.
        /// </summary>
        public DraberixTestClassAttribute() {
            Description = "";
        }
    }

    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public sealed class DraberixTestMethodAttribute : Attribute
    {
        public string Description { get; set; }
        public DraberixTestMethodAttribute() {
            Description = "";
        }
    }

}
