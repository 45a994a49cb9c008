/*
 * Deep-copies public properties from one object into another, matching them by name and exact
 * declared type through reflection. Primitive-like and value-type values are assigned directly.
 * Arrays and generic list-like collections are rebuilt element by element, and any other class is
 * recreated with its parameterless constructor and filled by recursing into CopyInstance. Nested
 * reference values in the target therefore end up as new objects rather than shared ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Draberix.Fiscal.Core.Extensions
{
    public static class TypeExtension
    {
        /// <summary>
        /// Looks up a public property by name on the runtime type of value; the result is null when
        /// no such property exists.
        /// </summary>
        public static PropertyInfo GetProperty(this object value, string propertyName)
        {
            var type = value.GetType();
            return type.GetProperty(propertyName);
        }

        /// <summary>
        /// Counts string, decimal, DateTime, enums and CLR primitives as values that can be
        /// assigned as they are.
        /// </summary>
        public static bool IsPrimitiveType(this Type type)
        {
            // check if is primitive
            var tipo = type == typeof(string) || type == typeof(decimal) || type == typeof(float) || type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(bool) || type == typeof(double) || type == typeof(char) || type == typeof(DateTime) || type.BaseType == typeof(Enum) || type.IsPrimitive;
            return tipo;
        }

        private static bool IsCopiedDirectly(object value)
        {
            // Null counts as directly copyable, so null elements keep null slots in rebuilt arrays
            // and lists.
            return value == null || value.GetType().IsValueType || IsPrimitiveType(value.GetType());
        }

        public static void CopyInstance<T>(T from, object target)
        {
            // Uses the runtime type of from, not T, so every public property of a derived instance
            // is visited.
            var type = from.GetType();
            var properties = type.GetProperties();

            foreach (var origin in properties)
            {
                var destiny = GetProperty(target, origin.Name);
                if (destiny == null)
                {
                    continue;
                }
                // Properties whose types differ are skipped even when assignable, e.g. int to
                // long.
                if (origin.PropertyType != destiny.PropertyType)
                {
                    continue;
                }
                var set = destiny.GetSetMethod();
                if (set == null)
                {
                    continue;
                }
                var originValue = origin.GetValue(from);
                // Null source values are skipped, so the target keeps its existing value instead
                // of being set to null.
                if (originValue == null)
                {
                    continue;
                }
                var originValueType = originValue.GetType();
                var primitive = IsPrimitiveType(originValueType);
                // Structs are copied by assignment and strings are shared, since they are
                // immutable.
                if (primitive || originValueType.IsValueType)
                {
                    destiny.SetValue(target, originValue);
                }
                else if (originValueType.IsArray)
                {
                    // Array elements other than nulls, values and primitives are rebuilt one by one
                    // with a parameterless constructor and copied recursively, so those need one.
                    var arrayType = originValueType.GetElementType();
                    // dynamic lets the code read Length and enumerate without knowing the element
                    // type at compile time.
                    dynamic newArray = originValue;

                    var array = Array.CreateInstance(arrayType,
                        newArray.Length);
                    var index = 0;

                    foreach (dynamic itemArray in newArray)
                    {
                        if (IsCopiedDirectly((object)itemArray))
                        {
                            array.SetValue((object)itemArray, index);
                            index++;
                            continue;
                        }
                        // Instantiates the declared element type, not each element's runtime type,
                        // so properties that exist only on a derived element find no match and are
                        // skipped.
                        var novoObjeto = Activator.CreateInstance(arrayType ?? throw new InvalidOperationException());
                        CopyInstance(itemArray, novoObjeto);
                        array.SetValue(novoObjeto, index);
                        index++;
                    }

                    destiny.SetValue(target, array);
                }
                else if (originValueType.IsClass && originValueType.IsGenericType &&
                         originValueType.ToString().Contains("List"))
                {
                    if (originValueType.GetGenericArguments().Length == 0)
                    {
                        continue;
                    }

                    // Creates a new collection of the same runtime type and appends items with Add
                    // in enumeration order.
                    dynamic novoObjeto = Activator.CreateInstance(originValueType);
                    dynamic newArray = originValue;

                    // Nested items are created as the first generic argument's type.
                    var itemType = originValueType.GetGenericArguments()[0];
                    foreach (dynamic itemArray in newArray)
                    {
                        if (IsCopiedDirectly((object)itemArray))
                        {
                            novoObjeto.Add(itemArray);
                            continue;
                        }
                        dynamic newFieldItem = Activator.CreateInstance(itemType);
                        CopyInstance(itemArray, newFieldItem);
                        novoObjeto.Add(newFieldItem);
                    }

                    destiny.SetValue(target, novoObjeto);
                }
                else
                {
                    // Any other reference type gets a fresh instance of the source's runtime type,
                    // filled recursively.
                    var newFieldItem = Activator.CreateInstance(originValueType);
                    CopyInstance(originValue, newFieldItem);
                    destiny.SetValue(target, newFieldItem);
                }
            }
        }
    }
}
