/*
 * Keeps a process-wide default LoggingSetting, created once by the static constructor, and a
 * reflection helper that turns an object's attributed properties into attributes carrying their
 * current values. LogWriter draws on Settings when it builds its own setting object.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Draberix.Framework.Log
{
    public static class Globals
    {
        /// <summary>
        /// Writers already built keep their own LoggingSetting object, so replacing this one
        /// reaches only writers created later; null makes the LogWriter constructors throw at
        /// CopyInstance.
        /// </summary>
        static Draberix.Framework.Log.Properties.LoggingSetting settings = null;
        public static Draberix.Framework.Log.Properties.LoggingSetting Settings
        {
            get { return Globals.settings; }
            set { Globals.settings = value; }
        }
        static Globals()
        {
            Globals.settings = new Draberix.Framework.Log.Properties.LoggingSetting();
        }

        /// <summary>
        /// Returns one attribute per public property carrying a DraberixPropertyAttribute, with
        /// that attribute's Property and InitialValue set from the given object. A null value
        /// yields an empty collection.
        /// </summary>
        public static System.Collections.ObjectModel.Collection<Draberix.Framework.Core.Reflection.DraberixPropertyAttribute> GetPropertyCollection(Object value)
        {
            System.Collections.ObjectModel.Collection<Draberix.Framework.Core.Reflection.DraberixPropertyAttribute> property = new Collection<Core.Reflection.DraberixPropertyAttribute>();
            if (value != null)
            {
                PropertyInfo[] propertyInfo = value.GetType().GetProperties();
                for (int i = 0; i < propertyInfo.Length; i++)
                {
                    // GetValue runs each getter, so getter side effects happen here; reading Date
                    // on an entry with no date stores the 1950-01-01 default.
                    object[] atts = propertyInfo[i].GetCustomAttributes(false);
                    bool haveAtt = false;
                    for (int j = 0; j < atts.Length; j++)
                    {
                        Draberix.Framework.Core.Reflection.DraberixPropertyAttribute att = atts[j] as Draberix.Framework.Core.Reflection.DraberixPropertyAttribute;
                        haveAtt = !(att == null);
                        if (haveAtt)
                        {
                            // The attribute object returned by GetCustomAttributes is filled in
                            // and kept as the record of that property; only the first matching
                            // attribute per property is taken.
                            att.Property = propertyInfo[i];
                            att.InitialValue = propertyInfo[i].GetValue(value, null);
                            property.Add(att);
                            break;
                        }
                    }
                }
            }
            return property;
        }

    }
}
