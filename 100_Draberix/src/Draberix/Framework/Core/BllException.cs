/*
 * Builds a business-layer exception that collects several messages, each optionally tagged with a
 * key, and joins them into Message. Every constructor routes through Init, which sets Type to
 * Information and records the constructor message. When an inner exception exists, Data, HelpLink,
 * Source, StackTrace and TargetSite read from it; otherwise they return null, except Data, which
 * falls back to the base dictionary.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Framework.Core
{
    public class BllException : Exception
    {
        public override System.Collections.IDictionary Data
        {
            get
            {
                if (InnerException != null) return InnerException.Data;
                else return base.Data;
            }
        }

        public override string HelpLink
        {
            get
            {
                if (InnerException != null) return InnerException.HelpLink;
                else return null;
            }
            set
            {
                // Without an inner exception the assignment is dropped, so the getter keeps
                // returning null.
                if (InnerException != null) InnerException.HelpLink = value;
            }
        }

        public void Add(string message)
        {
            Add(null, message);
        }
        private KeyPairCollection<string, string> source = null;
        public void Add(string key, string message)
        {


            // Every constructor reaches here through Init, so Count and Message never see a null
            // collection.
            if (source==null)
             source = new KeyPairCollection<string, string>();

            // Null or empty messages are ignored, so new BllException() starts with Count 0 and an
            // empty Message.
            if (!string.IsNullOrEmpty(message))
            {
                KeyPair<string, string> item = new KeyPair<string, string>();
                item.Key = key;
                item.Value =message ;
                source.Add(item);
            }
        }

        public int Count
        {
            get { return source.Count; }
        }

        public BllType Type { get; set; }

        public override string Message
        {
            get
            {
                string str = null;
                // After Add("Name", "required") and Add("too long"), the result is "Name:
                // required", a newline, then "too long"; no newline follows the last entry.
                for (int i = 0; i < source.Count; i++)
                {
                    if (string.IsNullOrEmpty(source[i].Key))
                    {
                        str += source[i].Value;
                    }
                    else
                    {
                        str += source[i].Key + ": " + source[i].Value;
                    }

                    int j = i + 1;
                    if (j < source.Count)
                    {
                        str += Environment.NewLine;
                    }
                }

                // base.Message is the empty string passed by every constructor, so only the joined
                // entries show; with no entries, str stays null and the result is empty.
                return base.Message + str;
            }
        }

        public override string Source
        {
            get
            {
                if (InnerException != null) return InnerException.Source;
                else return null;
            }
            set
            {
                if (InnerException != null) InnerException.Source = value;
            }
        }

        public override string StackTrace
        {
            get
            {
                if (InnerException != null) return InnerException.StackTrace;
                else return null;
            }
        }

        public System.Reflection.MethodBase TargetSite
        {
            get
            {
                if (InnerException != null) return InnerException.TargetSite;
                else return null;
            }
        }

        public override Exception GetBaseException()
        {
            return base.GetBaseException();
        }

        public BllException(): base("") {
            Init(null);
        }

        public BllException(string message): base("") {
            Init(message);
        }
	
        public BllException(string message,Exception innerException): base("",innerException) {
            Init(message);
        }

        /// <summary>
        /// Type defaults to Information; callers may overwrite it later.
        /// </summary>
        private void Init(string message) {
            Type = BllType.Information;
            Add(message);
        }
    }
}
