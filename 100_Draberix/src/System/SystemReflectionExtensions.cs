using Draberix.Framework.Core.Reflection;
using System.Reflection;

namespace System
{
    /// <summary>
    /// Extension class for the .NET reflection classes, this
    /// extension class adds many more methods to it and leaves
    /// it ready to use in any type of application.
    /// </summary>
    public static class SystemReflectionExtensions
    {
        #region Property extensions

        /// <summary>
        /// Gets the first DraberixPropertyAttribute in the property passed as the base object
        /// of this extension.
        /// </summary>
        /// <param name="property">Property object to extend its functionality</param>
        public static DraberixPropertyAttribute GetFirstDraberixProperty( this PropertyInfo property )
        {
            // The "as" cast yields null both when no attribute exists and when the result is of
            // another type.
            DraberixPropertyAttribute attribute = ReflectionProperty.GetFirstCustomAttribute( property, typeof( DraberixPropertyAttribute ) ) as DraberixPropertyAttribute;

            // Callers never receive null: a missing attribute becomes a default-constructed
            // DraberixPropertyAttribute. Code cannot use null to tell "absent" from "default".
            if ( attribute == null ) attribute = new DraberixPropertyAttribute();

            return attribute;
        }
        /// <summary>
        /// Gets the PropertyInfo based on a name and the extended value.
        /// </summary>
        /// <param name="value">The object to extend the method to.</param>
        /// <param name="propertyName">Name of the property in this object.</param>
        public static PropertyInfo GetProperty( this object value, string propertyName )
        {
            // GetType is the runtime type, so a derived instance exposes its own properties. A
            // null value throws NullReferenceException here.
            Type type = value.GetType();
            // Type.GetProperty returns null when no public property has this name, and throws
            // AmbiguousMatchException when several do.
            return type.GetProperty( propertyName );
        }
        /// <summary>
        /// Gets the List of properties from this extended object.
        /// </summary>
        /// <param name="value">The object to extend the method to.</param>
        public static PropertyInfo[] GetProperties( this object value )
        {
            Type type = value.GetType();
            // Only public properties are returned, with no guaranteed order.
            return type.GetProperties();
        }
        /// <summary>
        /// Gets the custom attributes for Type objects by extension of that type of object.
        /// </summary>
        /// <param name="from">Type extended.</param>
        /// <param name="returnType">Type to filter the attributes.</param>
        public static Object[] GetCustomAttributes( this Type from, Type returnType )
        {
            // The filtering by returnType is done by ReflectionType, not here.
            return ReflectionType.GetCustomAttributes( from, returnType );
        }
        /// <summary>
        /// Gets the first custom attribute for Type objects by extension of that type of object.
        /// </summary>
        /// <param name="from">Type extended.</param>
        /// <param name="returnType">Type to filter the attributes.</param>
        public static Object GetFirstCustomAttribute( this Type from, Type returnType )
        {
            // May return null. Callers must cast the result to returnType themselves.
            return ReflectionType.GetFirstCustomAttribute( from, returnType );
        }
        /// <summary>
        /// Gets the custom attributes for MethodInfo objects by extension of that type of object.
        /// </summary>
        /// <param name="from">MethodInfo extended.</param>
        /// <param name="returnType">Type to filter the attributes.</param>
        public static Object[] GetCustomAttributes( this MethodInfo from, Type returnType )
        {
            // The MethodInfo overload delegates to ReflectionMethod, not ReflectionType.
            return ReflectionMethod.GetCustomAttributes( from, returnType );
        }
        /// <summary>
        /// Gets the first custom attribute for MethodInfo objects by extension of that type of object.
        /// </summary>
        /// <param name="from">MethodInfo extended.</param>
        /// <param name="returnType">Type to filter the attributes.</param>
        public static Object GetFirstCustomAttribute( this MethodInfo from, Type returnType )
        {
            // May return null. The caller casts to the wanted attribute type.
            return ReflectionMethod.GetFirstCustomAttribute( from, returnType );
        }
        /// <summary>
        /// Gets the first custom attribute for PropertyInfo objects by extension of that type of object.
        /// </summary>
        /// <param name="from">PropertyInfo extended.</param>
        /// <param name="returnType">Type to filter the attributes.</param>
        public static Object GetFirstCustomAttribute( this PropertyInfo from, Type returnType )
        {
            // Unlike GetFirstDraberixProperty, this returns the raw result, so null is possible.
            return ReflectionProperty.GetFirstCustomAttribute( from, returnType );
        }
        /// <summary>
        /// Gets the custom attributes for PropertyInfo objects by extension of that type of object.
        /// </summary>
        /// <param name="from">PropertyInfo extended.</param>
        /// <param name="returnType">Type to filter the attributes.</param>
        public static Object[] GetCustomAttributes( this PropertyInfo from, Type returnType )
        {
            // Same filtering as the Type overload, but for properties via ReflectionProperty.
            return ReflectionProperty.GetCustomAttributes( from, returnType );
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the MethodInfo with its declaring type pointing to the object type.
        /// </summary>
        /// <param name="method">The MethodInfo to extends its behavior.</param>
        public static MethodInfo MakeObjectMethod( this MethodInfo method )
        {
            // Delegates entirely to ReflectionMethod.MakeObjectMethod.
            return ReflectionMethod.MakeObjectMethod( method );
        }

        #endregion

        #region Type extensions

        /// <summary>
        /// Gets the object type for this native type of one.
        /// </summary>
        /// <param name="type">The type of object to convert UNTYPED the object returned.</param>
        public static Type MakeObjectType( this Type type )
        {
            // Delegates entirely to ReflectionType.MakeObjectType.
            return ReflectionType.MakeObjectType( type );
        }
        /// <summary>
        /// Determines whether the current type is defined in the defined
        /// assembly.
        /// </summary>
        /// <param name="type">Type to analyze.</param>
        /// <param name="assembly">Assembly to test against.</param>
        /// <returns>True if such type is defined in the specified assembly.</returns>
        public static bool IsTypeDefinedInAssembly( this Type type, Assembly assembly )
        {
            // The assembly is passed through as given, including null.
            return ReflectionType.IsTypeDefinedInAssembly( type, assembly );
        }
        /// <summary>
        /// Determines whether the current type is defined in the defined
        /// application domain within a defined list of characters.
        /// </summary>
        /// <param name="type">Type to analyze.</param>
        /// <param name="assemblyNameContains">String of characters to look for in the application domain.</param>
        /// <returns>True if such type is defined within such application domain.</returns>
        public static bool IsTypeDefinedInDomain( this Type type, string assemblyNameContains )
        {
            // assemblyNameContains is a substring test value, not a full assembly name.
            return ReflectionType.IsTypeDefinedInDomain( type, assemblyNameContains );
        }
        /// <summary>
        /// Determines whether the current type is a primitive type.
        /// </summary>
        /// <param name="type">Type to analyze</param>
        public static bool IsPrimitiveType( this Type type )
        {
            // What counts as primitive is defined by ReflectionType, not by Type.IsPrimitive.
            return ReflectionType.IsPrimitiveType( type );
        }
        /// <summary>
        /// Gets the full name formatted as XMI for enumerations on
        /// both Visual Basic and DotNet/CSharp.
        /// </summary>
        /// <param name="from">Type to format the name.</param>
        public static string GetFormattedFullName( this Type from )
        {
            // Formatting of the full name is done by ReflectionType.
            return ReflectionType.GetFormattedFullName( from );
        }
        /// <summary>
        /// Gets the name formatted as XMI for enumerations on
        /// both Visual Basic and DotNet/CSharp.
        /// </summary>
        /// <param name="from">Type to format the name.</param>
        public static string GetFormattedName( this Type from )
        {
            // Same as GetFormattedFullName, without the namespace.
            return ReflectionType.GetFormattedName( from );
        }
        /// <summary>
        /// Gets the name without the namespace of the specified type.
        /// </summary>
        /// <param name="from">MethodInfo to format the name.</param>
        public static string GetReducedName( this MethodInfo from )
        {
            return ReflectionMethod.GetReducedName( from );
        }
        /// <summary>
        /// Gets the type of object name without the ampersand character at its end
        /// in case the type is referencing a value type.
        /// </summary>
        /// <param name="byRefType">Type passed by value.</param>
        public static Type GetNotByRefType( this Type byRefType )
        {
            // Intended for ref/out parameter types, whose names end in "&".
            return ReflectionType.GetNotByRefType( byRefType );
        }
        /// <summary>
        /// Tries to create an instance of the type specified, returning
        /// NULL if something was wrong while doing so.
        /// </summary>
        /// <param name="type">Type of object to be created.</param>
        public static object TryCreateInstance( this Type type )
        {
            // Per the summary, failures come back as null rather than an exception, so callers
            // must check for null.
            return ReflectionType.TryCreateInstance( type );
        }

        #endregion

        #region MethodInfo extensions

        /// <summary>
        /// Invokes a method based on its argument or what is more
        /// convenient, based on the arguments it has.
        /// </summary>
        /// <param name="methodInfo">Method to invoke.</param>
        /// <param name="args">Arguments to pass to the method.</param>
        public static object InvokeMethod( this MethodInfo methodInfo, params object[] args )
        {
            // args is a params array, so calling with no arguments passes an empty array, not
            // null.
            return ReflectionMethod.InvokeMethod( methodInfo, args );
        }

        #endregion
    }
}
