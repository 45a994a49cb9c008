/*
 * Static helpers that find assemblies at run time: the caller's assembly, found by walking the
 * call stack; the program's entry assembly, taken from the process main module; and the class
 * types an assembly defines, sorted by simple name. GetEntryAssemblyData wraps GetEntryAssembly
 * and yields null when no entry assembly is found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Draberix.Framework.Core.Reflection
{
    public static class ReflectionAssembly
    {
        /// <summary>
        /// Walks the stack from the innermost frame and skips frames whose method or declaring type
        /// is missing, as well as frames in the assembly holding this class. The first frame from
        /// any other assembly is passed over, and the second one's assembly is returned; with fewer
        /// than two such frames the result is null. Example: frames GetCallerAssembly, A.Foo,
        /// A.Main give assembly A, taken from the A.Main frame.
        /// </summary>
        public static Assembly GetCallerAssembly()
        {
            StackFrame[] stackFrames = new StackTrace().GetFrames();
            if (stackFrames == null) { return null; }
            int count = 0;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            foreach (StackFrame stackFrame in stackFrames)
            {
                MethodBase method = stackFrame.GetMethod();
                if (method == null || method.DeclaringType == null) { continue; }
                Assembly methodAssembly = method.DeclaringType.Assembly;
                if (methodAssembly != executingAssembly)
                {
                    if (count > 0)
                    {
                        return methodAssembly;
                    }
                    count++;
                }
            }
            return null;
        }

        public static AssemblyData GetEntryAssemblyData()
        {
            AssemblyData assemblyData = null;
            Assembly assemblyEntry = GetEntryAssembly();
            if (assemblyEntry != null)
                assemblyData = new AssemblyData(assemblyEntry);
            return assemblyData;
        }

        /// <summary>
        /// Loads the assembly from the main module file of the process; when that file is not a
        /// managed assembly (a runtime host), the runtime's entry assembly, which may be null.
        /// </summary>
        public static Assembly GetEntryAssembly()
        {
            Process p = Process.GetCurrentProcess();
            Assembly entryAss = null;
            try
            {
                entryAss = System.Reflection.Assembly.LoadFile(p.MainModule.FileName);
            }
            catch
            {
                // Under a runtime host (mono) the main module is the host itself, not the program.
                entryAss = System.Reflection.Assembly.GetEntryAssembly();
            }
            return entryAss;
        }

        public static List<Type> GetAssemblyClasses(Assembly assembly)
        {
            List<Type> result = new List<Type>();
            Type[] assemblyArray = assembly.GetTypes();
            // Sorts by simple Name with string.CompareTo, which is culture-sensitive, so types
            // that share a name sit next to each other in no fixed order. FindAll keeps this order
            // while dropping interfaces, structs and enums.
            Array.Sort(assemblyArray, delegate(Type user1, Type user2)
            {
                return user1.Name.CompareTo(user2.Name);
            });
            result = assemblyArray.ToList<Type>().FindAll(
                x =>
                    x.IsClass
                );
            return result;
        }
    }
}
