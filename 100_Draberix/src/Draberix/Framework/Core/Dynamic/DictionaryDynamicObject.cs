using System.Collections.Generic;
using System.Dynamic;

namespace Draberix.Framework.Core.Dynamic
{
    /// <summary>
    /// Dynamic object whose members live in a dictionary keyed by member name. SetMember adds or
    /// replaces a member by name, also when called through a dynamic reference.
    /// </summary>
    public class DictionaryDynamicObject : DynamicObject
    {
        private readonly Dictionary<string, object> members = new Dictionary<string, object>();

        public DictionaryDynamicObject()
        {
        }

        public void SetMember(string name, object value)
        {
            this.members[name] = value;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return this.members.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this.SetMember(binder.Name, value);
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return this.members.Keys;
        }
    }
}
