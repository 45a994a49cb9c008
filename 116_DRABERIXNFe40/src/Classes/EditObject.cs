/*
 * Reads and writes an object's public fields and properties by name through reflection. LoadObject
 * stores the object and caches its member lists, and getFields, getAllFields, getValue and
 * setValue all work on that cached state, so LoadObject has to be called first. getAllFields
 * reloads that state for each member's value and puts the original back afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DRABERIX.NFe40.Classes
{
    public class EditObject
    {
        private object obj { get; set; }
        private FieldInfo[] Fields { get; set; }
        private PropertyInfo[] Properties { get; set; }

        public void LoadObject(object Obj)
        {
            obj = Obj;
            // A null object leaves Fields and Properties as they were from the previous load, but
            // getFields then returns an empty array because obj is null.
            if (obj != null)
            {
                // Parameterless GetFields and GetProperties return only public members, both
                // instance and static.
                Fields = obj.GetType().GetFields();
                Properties = obj.GetType().GetProperties();
                
            }
        }

        public string[] getFields()
        {

            if (obj != null)
            {
                // Names come out fields first, then properties: a type with 2 fields and 3
                // properties gives 5 names, with the properties at indexes 2 to 4.
                string[] ret = new string[Fields.Length + Properties.Length];
                for (int i = 0; i < Fields.Length; i++)
                {
                    ret[i] = Fields[i].Name;
                }
                for (int i = 0; i < Properties.Length; i++)
                {
                    ret[i + Fields.Length] = Properties[i].Name;

                }
                return ret;
            }
            return new string[] { };
        }

        /// <summary>
        /// Each LoadObject call inside the loops loads a member's value to collect its names; the
        /// original object and its members are loaded again before returning.
        /// </summary>
        public string[] getAllFields()
        {
            // lst collects only the names of each member value's own members, one level deep; a
            // member whose value is null adds nothing, since getFields then returns an empty
            // array.
            List<string> lst = new List<string>();
            if (obj != null)
            {
                // These copies are needed because the LoadObject calls in the loops overwrite obj,
                // Fields and Properties.
                object loaded = obj;
                FieldInfo[] fields = Fields;
                PropertyInfo[] properties = Properties;
                string[] ret = new string[fields.Length + properties.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    ret[i] = fields[i].Name;
                    LoadObject(fields[i].GetValue(loaded));
                    lst.AddRange(getFields());
                }
                for (int i = 0; i < properties.Length; i++)
                {
                    ret[i + fields.Length] = properties[i].Name;
                    LoadObject(properties[i].GetValue(loaded, null));
                    lst.AddRange(getFields());
                }
                obj = loaded;
                Fields = fields;
                Properties = properties;
                return lst.ToArray();
            }
            return new string[] { };
        }

        public void setValue(string VarName,object Value)
        {
            // Every member with a matching name is set, fields before properties; a name that
            // matches nothing changes nothing.
            for (int i = 0; i < Fields.Length; i++)
            {
                if (VarName == Fields[i].Name)
                {
                    Fields[i].SetValue(obj, Value);
                }
            }
            for (int i = 0; i < Properties.Length; i++)
            {
                if (VarName == Properties[i].Name)
                {
                    Properties[i].SetValue(obj, Value, null);
                }
            }
        }
        public object getValue(string VarName)
        {
            // The null-conditional makes the loop condition false when nothing was loaded, so the
            // method falls through to null; the first match wins, with fields checked before
            // properties.
            for (int i = 0; i < Fields?.Length; i++)
            {
                if (VarName == Fields[i].Name)
                {
                    return Fields[i].GetValue(obj);
                }
            }
            for (int i = 0; i < Properties?.Length; i++)
            {
                if (VarName == Properties[i].Name)
                {
                    return Properties[i].GetValue(obj,null);
                }
            }
            // A null result means either that no member has that name or that the member's value
            // is null.
            return null;
        }

    }
}
