/*
 * Builds a log record of where an event came from: the assembly and method that raised it, the
 * hosting application, and the current process, thread, machine and user. Each constructor
 * resolves an entry assembly and a source method and passes them to Init, so an instance is filled
 * as soon as it exists. The inherited entry and source properties are redeclared here to carry
 * DraberixPropertyAttribute, which EqualTo and GetDataTableInstance look for when they walk the
 * properties by reflection.
 */
using System;
using System.Linq;
using Draberix.Framework.Core.Reflection;
using System.Reflection;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.IO;
using System.Data;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Log
{
    public class AssemblyLogEntry : LogEntry
    {
        /// <summary>
        /// Wraps the assembly that declares SourceMethod, not the hosting application's assembly;
        /// Init derives it from _sourceMethod.DeclaringType.Assembly.
        /// </summary>
        AssemblyData sourceAssemblyData;
        MethodBase sourceMethod;
        AssemblyData entryAssemblyData;

        /// <summary>
        /// Takes the application assembly from ReflectionAssembly.GetEntryAssemblyData and the
        /// origin method from ReflectionMethod.GetCallerMethod, so the caller passes nothing.
        /// </summary>
        public AssemblyLogEntry()
        {
            AssemblyData _entry = ReflectionAssembly.GetEntryAssemblyData();
            string callerAssemblyName = _entry.Name;
            MethodBase _sourceMethod = ReflectionMethod.GetCallerMethod();
            AssemblyLogEntry.Init(this, _entry, _sourceMethod);
        }
        /// <summary>
        /// Lets the caller name the application assembly while the origin method is still looked up
        /// through ReflectionMethod.GetCallerMethod.
        /// </summary>
        public AssemblyLogEntry(Assembly _entry)
        {
            AssemblyData entryAssembly = new AssemblyData(_entry);
            MethodBase _sourceMethod = ReflectionMethod.GetCallerMethod();
            AssemblyLogEntry.Init(this, entryAssembly, _sourceMethod);
        }
        /// <summary>
        /// Uses both values as given, with no reflection lookup, for callers that already know
        /// which method to report.
        /// </summary>
        public AssemblyLogEntry(Assembly _entry, MethodBase _sourceMethod)
        {
            AssemblyData entryAssembly = new AssemblyData(_entry);
            AssemblyLogEntry.Init(this, entryAssembly, _sourceMethod);
        }

        /// <summary>
        /// Carries no attribute, so EqualTo ignores it and GetDataTableInstance lists no row for
        /// it; Init does not set it, so it starts false.
        /// </summary>
        bool createLogFileGroupedByDate;
        public bool CreateLogFileGroupedByDate
        {
            get { return this.createLogFileGroupedByDate; }
            set { this.createLogFileGroupedByDate = value; }
        }

        /// <summary>
        /// SourceData, SourceMethod and EntryData carry no attribute either; assigning them later
        /// does not refresh the string properties Init copied from them.
        /// </summary>
        public AssemblyData SourceData
        {
            get { return this.sourceAssemblyData; }
            set { this.sourceAssemblyData = value; }
        }

        public MethodBase SourceMethod
        {
            get { return this.sourceMethod; }
            set { this.sourceMethod = value; }
        }

        public AssemblyData EntryData
        {
            get { return this.entryAssemblyData; }
            set { this.entryAssemblyData = value; }
        }
        
        /// <summary>
        /// Redeclared with new so the attribute sits on this declaration while the value stays in
        /// the LogEntry field; group c with priorities 80 to 130 puts the source rows after the
        /// application rows of group b.
        /// </summary>
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "c", Description = "Nome do módulo", Priority = 80)]
        public new string SourceName
        {
            get
            {
                return base.SourceName;
            }
            set
            {
                base.SourceName = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "c", Description = "Caminho do módulo", Priority = 90)]
        public new string SourceLocation
        {
            get
            {
                return base.SourceLocation;
            }
            set
            {
                base.SourceLocation = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "c", Description = "Arquivo do módulo", Priority = 100)]
        public new string SourceClassName
        {
            get
            {
                return base.SourceClassName;
            }
            set
            {
                base.SourceClassName = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "c", Description = "Método do módulo", Priority = 110)]
        public new string SourceMethodName
        {
            get
            {
                return base.SourceMethodName;
            }
            set
            {
                base.SourceMethodName = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "c", Description = "Versão do módulo", Priority = 120)]
        public new string SourceVersion
        {
            get
            {
                return base.SourceVersion;
            }
            set
            {
                base.SourceVersion = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "c", Description = "Carimbo do módulo", Priority = 130)]
        public new string SourceTimestamp
        {
            get
            {
                return base.SourceTimestamp;
            }
            set
            {
                base.SourceTimestamp = value;
            }
        }

        /// <summary>
        /// Group b with priorities 40 to 70 puts these application rows after the date, category
        /// and severity rows of group a declared in LogEntry.
        /// </summary>
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "b", Description = "Nome do aplicativo", Priority = 40)]
        public new string EntryName
        {
            get
            {
                return base.EntryName;
            }
            set
            {
                base.EntryName = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "b", Description = "Caminho do aplicativo", Priority = 50)]
        public new string EntryLocation
        {
            get
            {
                return base.EntryLocation;
            }
            set
            {
                base.EntryLocation = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "b", Description = "Versão do aplicativo", Priority = 60)]
        public new string EntryVersion
        {
            get
            {
                return base.EntryVersion;
            }
            set
            {
                base.EntryVersion = value;
            }
        }
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "b", Description = "Carimbo do aplicativo", Priority = 70)]
        public new string EntryTimestamp
        {
            get
            {
                return base.EntryTimestamp;
            }
            set
            {
                base.EntryTimestamp = value;
            }
        }

        /// <summary>
        /// Works in a fixed order: keeps the three inputs, stamps the time, defaults Severity to
        /// Information and Category to a fixed text, copies the source and entry details, then the
        /// process, thread and machine details. _sourceMethod and its DeclaringType must be
        /// non-null, since both are dereferenced before any check; a null _entryData leaves the
        /// Entry properties unset.
        /// </summary>
        public static void Init(AssemblyLogEntry log, AssemblyData _entryData, MethodBase _sourceMethod)
        {
            log.sourceAssemblyData = new AssemblyData(_sourceMethod.DeclaringType.Assembly);
            log.sourceMethod = _sourceMethod;
            log.entryAssemblyData = _entryData;
            // Local time, not UTC; it passes the 1950 lower bound of the LogEntry setter unless
            // the system clock is set before 1950.
            log.Date = System.DateTime.Now;
            log.Severity = TraceLogEventType.Information;
            log.Category = "Outros Eventos do Sistema";

            // Gets MethodBase.ToString, the signature with return and parameter types, for example
            // Void Run(System.String).
            log.StackSite = _sourceMethod.ToString();

            //Module
            if(log.sourceAssemblyData != null) log.SourceName = log.sourceAssemblyData.Name;
            if(log.sourceAssemblyData != null) log.SourceLocation = log.sourceAssemblyData.Location;
            if (log.sourceMethod != null)
                if (log.sourceMethod.DeclaringType != null)
                    log.SourceClassName = log.sourceMethod.DeclaringType.Name;
            if(log.sourceMethod != null)log.SourceMethodName = log.sourceMethod.Name;
            if (log.sourceMethod != null) log.SourceMethodName = log.sourceMethod.Name;
            if(log.sourceAssemblyData != null) log.SourceVersion = log.sourceAssemblyData.Version;
            if(log.sourceAssemblyData != null) log.SourceTimestamp = log.sourceAssemblyData.LastWriteDate;

            //Entry Application
            if(log.entryAssemblyData != null) log.EntryName = log.entryAssemblyData.Name;
            if(log.entryAssemblyData != null) log.EntryLocation = log.entryAssemblyData.Location;
            if(log.entryAssemblyData != null) log.EntryVersion = log.entryAssemblyData.Version;
            if(log.entryAssemblyData != null) log.EntryTimestamp = log.entryAssemblyData.LastWriteDate;

            log.ProcessId = Hardware.GetSafeProcessId();
            log.ProcessName = Hardware.GetSafeProcessName();

            log.ThreadName = Hardware.GetSafeThreadName();
            log.ThreadId = Hardware.GetSafeThreadId();

            log.MachineName = Hardware.GetSafeMachineName();
            log.MachineUser = Hardware.GetSafeUserName();
        }
        /// <summary>
        /// Compares the string form of each property carrying DraberixPropertyAttribute on this
        /// instance's runtime type, stopping at the first mismatch; unattributed properties such as
        /// SourceMethod are not compared. Any exception, for example a null obj making GetValue
        /// throw, gives false instead of propagating.
        /// </summary>
        public bool EqualTo(AssemblyLogEntry obj)
        {
            bool isEqual = true;
            try
            {
                Type instance = this.GetType();
                PropertyInfo[] propertyInfo = instance.GetProperties();
                for (int p = 0; p < propertyInfo.Length; p++)
                {
                    PropertyInfo property = propertyInfo[p];
                    // Only the first DraberixPropertyAttribute on a property counts; the break
                    // leaves the inner loop after it.
                    object[] atts = property.GetCustomAttributes(false);

                    for (int j = 0; j < atts.Length; j++)
                    {
                        DraberixPropertyAttribute att = atts[j] as DraberixPropertyAttribute;
                        if (att != null)
                        {
                            object objValue1 = property.GetValue(this, null);
                            object objValue2 = property.GetValue(obj, null);
                            String obj1 = objValue1.AsString();
                            String obj2 = objValue2.AsString();

                            isEqual &= (obj1 == obj2);
                            break;
                        }
                    }

                    if (!isEqual)
                    {
                        break;
                    }
                }
            }
            catch
            {
                isEqual = false;
            }

            return (isEqual);
        }

        /// <summary>
        /// Return a initialized instance of a DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTableInstance()
        {
            // Produces one row per attributed property, holding its label, its current value in
            // string form, its group and its priority.
            DataTable dt = new DataTable("Table");

            try
            {
                var att = Globals.GetPropertyCollection(this);
                // Sorts by group letter, then priority, then description; with groups a to e this
                // yields date, category and severity, then application, source, machine and
                // process details, and last stack site, stack trace and message.
                var attOrdered = from p in att
                                 orderby p.GroupName,
                                         p.Priority,
                                         p.Description
                                 select p;

                dt.Columns.Add("description", typeof(String));
                dt.Columns.Add("value", typeof(Object));
                dt.Columns.Add("groupName", typeof(String));
                dt.Columns.Add("priority", typeof(Int32));

                foreach (DraberixPropertyAttribute p in attOrdered)
                {
                    var description = p.Description.AsString();
                    var value = p.InitialValue.AsString();
                    var groupName = p.GroupName.AsString();
                    var priority = p.Priority;

                    var objRow = new
                    {
                        description,
                        value,
                        groupName,
                        priority
                    };

                    DataRowHelper.SetDataRow(dt, objRow);
                }

            }
            catch
            {
                throw;
            }


            return (dt);
        }
    }
}
