/*
 * Declares bindings to functions exported by PdvSerialize.dll; none takes a handle, so every call
 * acts on whatever state the DLL holds inside itself.
 */
using System;
using System.Runtime.InteropServices;

namespace ClsSerializar{
    class PdvSerialize{
        [DllImport("PdvSerialize.dll")]
        public static extern bool Clear();
        [DllImport("PdvSerialize.dll")]
        public static extern bool LoadFile(string FileName);
        [DllImport("PdvSerialize.dll")]
        public static extern bool SaveFile(string FileName);
        [DllImport("PdvSerialize.dll")]
        public static extern bool setValue(string Field, string Value);
        /// <summary>
        /// A string return is marshaled as ANSI, and the runtime frees the returned pointer with
        /// CoTaskMemFree.
        /// </summary>
        [DllImport("PdvSerialize.dll")]
        public static extern string getValue(string Field);
        [DllImport("PdvSerialize.dll")] 
        public static extern string getFieldName(int Index);
        [DllImport("PdvSerialize.dll")]
        public static extern int getFieldCount();
    }
}
