using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Reflection
{
    /// <summary>
    /// Static reflection helpers for type checks, attribute lookup, display names and instance
    /// creation.
    /// </summary>
    public static class ReflectionType
    {
        /// <summary>
        /// TypeInfo API: http://msdn.microsoft.com/en-us/library/windows/apps/hh967732.aspx
        /// Examples:
        /// https://code.msdn.microsoft.com/Creating-the-main-page-4d056ed9/sourcecode
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [DraberixTestMethod]
        public static bool IsPrimitiveType(Type type)
        {
            // Treats string, decimal, DateTime and any enum as simple values alongside the CLR
            // primitives, so callers store them whole instead of walking their properties.
            bool isPrimitive = type == typeof(System.String) || type == typeof(System.Decimal) ||
                               type == typeof(System.Decimal) || type == typeof(System.Single) ||
                                type == typeof(System.Int16) || type == typeof(System.Int32) ||
                               type == typeof(System.Int64) || type == typeof(System.Boolean) ||
                               type == typeof(System.Double) || type == typeof(System.Char) ||
                               type == typeof(System.DateTime) || type.BaseType == typeof(System.Enum) || type.IsPrimitive;
            return isPrimitive;
        }
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/system.appdomain(v=vs.90).aspx
        /// Retrieve the actual assemblies of the current App Domain
        /// </summary>
        /// <param name="type"></param>
        /// <param name="assemblyNameContains"></param>
        /// <returns></returns>
        public static bool IsTypeDefinedInDomain(Type type, string assemblyNameContains)
        {
            bool result = false;
            Assembly currentAssembly = Assembly.GetEntryAssembly();
            List<Assembly> assemblies = new List<Assembly>();
            // Only assemblies already loaded whose full name contains the given text are searched.
            // An assembly that is not loaded yet is never found.
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.FullName.Contains(assemblyNameContains))
                    assemblies.Add(a);

            for (int i = 0; i < assemblies.Count; i++)
            {
                Assembly assembly = assemblies[i];
                if (assembly != null)
                {
                    // The first matching assembly ends the search. The result is true only when
                    // the type's own assembly is one of the filtered ones.
                    result = IsTypeDefinedInAssembly(type, assembly);
                    if (result == true) break;
                }
            }

            return result;
        }

        public static bool IsTypeDefinedInAssembly(Type type, Assembly assembly)
        {
            // A null type or assembly gives false instead of throwing.
            if (type != null && assembly != null)
                return assembly == type.Assembly;

            return false;
        }


        /// <summary>
        /// Retrieves the CustomAttributes by Type
        /// </summary>
        public static object[] GetCustomAttributes(Type from, Type returnType)
        {
            ArrayList retorno = new ArrayList();
            object[] atributos = from.GetCustomAttributes(false);
            for (int i = 0; i < atributos.Length; i++)
            {
                // Matches the exact attribute type only. Subclasses of returnType are not
                // returned, and inherited attributes are skipped because of the false flag.
                if (atributos[i].GetType() == returnType)
                    retorno.Add(atributos[i]);
            }
            return retorno.ToArray();
        }

        /// <summary>
        /// Retrieves the first CustomAttribute by Type
        /// </summary>
        public static object GetFirstCustomAttribute(Type from, Type returnType)
        {
            object resultado = null;

            object[] atributos = GetCustomAttributes(from, returnType);

            // Returns null when no attribute of that type is present.
            if ((atributos != null) && (atributos.Length > 0))
            {
                resultado = atributos[0];
            }

            return resultado;
        }
        /// <summary>
        /// set to object all parameters
        /// http://www.codeproject.com/Articles/15411/Create-New-Generic-Type-from-Old-One-with-Differe
        /// http://stackoverflow.com/questions/9921031/can-i-use-makegenerictype-to-set-all-generic-parameters-to-object
        /// http://msdn.microsoft.com/en-us/library/system.type.getgenerictypedefinition.aspx
        /// http://stackoverflow.com/questions/10322897/reflection-initializing-a-new-instance-of-a-genericobject
        /// http://stackoverflow.com/questions/1749966/c-sharp-how-to-determine-whether-a-type-is-a-number
        /// http://stackoverflow.com/questions/1894481/get-the-actual-type-of-a-class-from-a-member-of-a-generic-type
        /// http://msdn.microsoft.com/en-us/library/w6sc52fh.aspx
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type MakeObjectType(Type type)
        {
            // check for generics types
            Type[] genericTypeArguments = type.GetGenericArguments();

            // create new array
            Type[] objectTypeArguments = new Type[genericTypeArguments.Length];

            // set all generic type parameters to object type
            for (int i = 0; i < genericTypeArguments.Length; i++)
                objectTypeArguments[i] = typeof(System.Object);

            // make the chosen type to object
            type = type.MakeGenericType(objectTypeArguments);

            // Every generic parameter is replaced with object, for example List<T> becomes
            // List<object>. The type passed in must be a generic type definition, or
            // MakeGenericType throws.
            return type;
        }


        /// <summary>
        /// Retrieves a correct FullName of the current Class (Only for Generic Type)
        /// </summary>
        public static string GetFormattedFullName(Type from)
        {
            return GetFormattedName(from, "FullName");
        }
        /// <summary>
        /// Retrieves a correct name of the current Class (Only for Generic Type)
        /// </summary>
        private static string GetFormattedName(Type from, string enm)
        {
            string strRetorno = string.Empty;

            try
            {
                if (enm.Equals("FullName", StringComparison.InvariantCultureIgnoreCase))
                {

                    strRetorno = from.FullName;
                    // Cuts the full name right after the short name, which drops the bracketed
                    // assembly-qualified argument list that FullName adds for generic types.
                    strRetorno = strRetorno.Remove(strRetorno.IndexOf(from.Name) + from.Name.Length);
                }
                else
                {
                    strRetorno = from.Name;
                }
                if (from.IsGenericType)
                {
                    string strGenericPart = "<";
                    Type[] arguments = from.GetGenericArguments();
                    Type[] objectTypeArguments = new Type[arguments.Length];

                    for (int i = 0; i < arguments.Length; i++)
                    {
                        if (i > 0) strGenericPart += ",";
                        strGenericPart += SystemReflectionExtensions.GetFormattedName(arguments[i]);

                        // set all generic type parameters to object type
                        objectTypeArguments[i] = typeof(System.Object);
                    }
                    strGenericPart += ">";

                    // Turns the arity marker into readable arguments, for example Dictionary`2
                    // becomes Dictionary<String,Int32>.
                    strRetorno = strRetorno.Replace("`" + arguments.Length, strGenericPart);
                }
            }
            catch { }

            return strRetorno;
        }
        /// <summary>
        /// Retrieves a correct name of the current Class (Only for Generic Type)
        /// </summary>
        public static string GetFormattedName(Type from)
        {
            return GetFormattedName(from, "Name");
        }
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/system.type.isbyref.aspx
        /// </summary>
        /// <param name="byRefType"></param>
        /// <returns></returns>
        public static Type GetNotByRefType(Type byRefType)
        {
            Type type = null;

            // Returns null for a type that is not by-ref.
            if (byRefType.IsByRef)
            {
                Type[] types = byRefType.Assembly.GetTypes();
                // Removes the trailing & to get the element type name, then tries the runtime
                // lookup first and the assembly's own types second.
                string typeName = byRefType.FullName.Replace("&", "");
                type = Type.GetType(typeName, false, true);

                if (type == null)
                    type = (from x in types where x.FullName == typeName select x).FirstOrDefault();

                if (type == null)
                {
                    var arrayTpye = byRefType.HasElementType;
                    if (arrayTpye)
                    {
                        // For array element types, the element type is taken twice and an empty
                        // array is built from it, so the type returned comes from the created
                        // array's type.
                        type = byRefType.GetElementType().GetElementType();
                        dynamic obj = Array.CreateInstance(type, 0);
                        type = obj.GetType();
                    }
                }
            }

            return type;
        }
        /// <summary>
        /// Creates a specified instance of a type otherwise created Null.
        /// </summary>
        public static Object TryCreateInstance(Type type)
        {
            return TryCreateInstance(type, null);
        }
        /// <summary>
        /// Creates a specified instance of a type otherwise created Null.
        /// </summary>
        public static Object TryCreateInstance(Type type, params Object[] args)
        {
            // Any failure in construction gives null instead of an exception.
            Object retValue;
            try
            {
                retValue = CreateInstance(type, args);

            }
            catch
            {
                retValue = null;
            }
            return retValue;
        }
        /// <summary>
        /// Creates a specified instance of a type.
        /// </summary>
        public static Object CreateInstance(Type type)
        {
            return CreateInstance(type, null);
        }
        /// <summary>
        /// Creates a specified instance of a type.
        /// </summary>
        public static Object CreateInstance(Type type, params Object[] args)
        {
            Object retValue = null;

            try
            {
                //http://stackoverflow.com/questions/854273/string-as-type-parameter
                if (type == typeof(string))
                {
                    retValue = "";
                }
                else
                {
                    // Null args means the parameterless constructor is used.
                    if (args != null)
                        retValue = System.Activator.CreateInstance(type, args);
                    else
                        retValue = System.Activator.CreateInstance(type);
                }
            }
            catch
            {
                // Unable to auto-create instance of item type.
                throw;
            }

            return retValue;
        }

    }
   
}
