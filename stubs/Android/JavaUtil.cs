// Stands in for Java.Util (Xamarin.Android): only the members the code calls.
using System;

namespace Java.Util
{
    public class UUID
    {
        private readonly Guid _value;

        private UUID(Guid value)
        {
            _value = value;
        }

        public static UUID FromString(string uuid)
        {
            return new UUID(Guid.Parse(uuid));
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
