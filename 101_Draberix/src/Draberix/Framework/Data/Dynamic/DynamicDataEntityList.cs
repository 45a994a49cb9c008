/*
 * Holds the row entities built by DynamicDataContext, one list per source plus one for entities
 * marked for removal. The add, remove, search and insert members cast their argument with as to
 * DictionaryDynamicObject and forward it to the base collection. Entities, and any other object of
 * that base type, therefore pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;

using Draberix.Framework.Core.Dynamic;
using Draberix.Framework.Core;

namespace Draberix.Framework.Data.Dynamic
{
    public class DynamicDataEntityList : DictionaryDynamicObjectCollection
    {
        
        private List<string> membersAcquired = new List<string>();


        public DynamicDataEntityList()
            : base()
        {
        }


        /// <summary>
        /// Takes object rather than a typed entity; an item that isn't a DictionaryDynamicObject
        /// reaches base.Add as null, because as yields null instead of throwing.
        /// </summary>
        public void Add(object item)
        {
            if (this.Count <= 0)
            {
                
            } else {

            }

            base.Add(item as DictionaryDynamicObject);
        }

        /// <summary>
        /// Remove is declared with new, hiding the base member, so a call made through a reference
        /// typed as the base collection skips this method.
        /// </summary>
        [System.Runtime.TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public new void Remove(dynamic item)
        {
            if (this.Count <= 0)
            {
                 
            }
            else
            {

            }

            base.Remove(item as DictionaryDynamicObject);
        }

        /// <summary>
        /// With a dynamic argument the as cast is decided at run time by the object's actual type,
        /// so a value of any other type is searched for as null.
        /// </summary>
        public bool Contains(dynamic item)
        {
            if (this.Count <= 0)
            {

            }
            else
            {

            }

            return base.Contains(item as DictionaryDynamicObject);
        }
        
        public void Insert(int index, dynamic item)
        {
            if (this.Count <= 0)
            {
                
            }
            else
            {

            }

            base.Insert(index, item as DictionaryDynamicObject);
        }

        public int LastIndexOf(dynamic item)
        {
            if (this.Count <= 0)
            {

            }
            else
            {

            }

            return base.LastIndexOf(item as DictionaryDynamicObject);
        }

        public int LastIndexOf(dynamic item, int index)
        {
            if (this.Count <= 0)
            {

            }
            else
            {

            }

            return base.LastIndexOf(item as DictionaryDynamicObject, index);
        }

        public int LastIndexOf(dynamic item, int index, int count)
        {
            if (this.Count <= 0)
            {

            }
            else
            {

            }

            return base.LastIndexOf(item as DictionaryDynamicObject, index, count);
        }

        public System.Linq.IQueryable<T> CreateQueryableObject<T>() where T: class, new()
        {
            
            return null;
        }

    }
}
