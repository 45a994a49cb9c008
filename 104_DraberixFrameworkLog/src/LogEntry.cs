/*
 * Holds the fields of one log record, stored as strings except Date and Severity, and marks most
 * of them with DraberixPropertyAttribute giving a group letter, a label and a priority that
 * reflection-based code uses to order and label them. The entry and source properties have no
 * attribute here; AssemblyLogEntry redeclares them with one. Date is the only property with rules:
 * it never reads as empty and rejects values before 1950.
 */
using System;

namespace Draberix.Framework.Log
{
    [Serializable()]
    public class LogEntry
    {
        /// <summary>
        /// Nullable so an unset date can be told apart; the getter replaces null with 1950-01-01 on
        /// first read and stores it, so that first read changes state.
        /// </summary>
        private DateTime? date = null;
        /// <summary>
        /// Group a with priorities 10 to 30 puts Date, Category and Severity first when properties
        /// are sorted by group and priority.
        /// </summary>
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "a", Description = "Registrado", Priority = 10)]	
	    public DateTime Date
	    {
		    get 
		    { 
                if(!this.date.HasValue)
                    this.date = new DateTime(1950, 1, 1);

                return Framework.Core.ConvertType.ToDateTime(this.date); 
            }
		    set 
            { 
                // The bound matches the default the getter substitutes, so any stored date is at
                // least 1950-01-01: 1949-12-31 throws ArgumentException, 1950-01-01 is accepted.
                if (value < new DateTime(1950, 1, 1))
                    throw new ArgumentException("date must be equal or greater than 01/01/1950");
                
                this.date = value; }
	    }

        string category;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "a", Description = "Categoria", Priority = 20)]	
	    public string Category
	    {
		    get { return this.category; }
		    set { this.category = value; }
	    }

        /// <summary>
        /// LogFilter decides from this value: only Error, Information, Warning, Failure and Success
        /// map to a setting flag, so any other value keeps the entry from being written.
        /// </summary>
        TraceLogEventType severity;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "a", Description = "Nível", Priority = 30)]	
	    public TraceLogEventType Severity
	    {
		    get { return this.severity; }
		    set { this.severity = value; }
	    }

        /// <summary>
        /// The Entry and Source properties below carry no attribute, so reflection over a plain
        /// LogEntry skips them; AssemblyLogEntry hides them with attributed versions that use these
        /// same fields.
        /// </summary>
        string	entryName;
	    public string EntryName
	    {
		    get { return this.entryName; }
		    set { this.entryName = value; }
	    }

        string entryLocation;
        public string EntryLocation
	    {
		    get { return this.entryLocation; }
		    set { this.entryLocation = value; }
	    }

        string entryVersion;
        public string EntryVersion
	    {
		    get { return this.entryVersion; }
		    set { this.entryVersion = value; }
	    }

        string entryTimestamp;
        public string EntryTimestamp
	    {
		    get { return this.entryTimestamp; }
		    set { this.entryTimestamp = value; }
	    }

        string sourceName;
        public string SourceName
	    {
		    get { return this.sourceName; }
		    set { this.sourceName = value; }
	    }

        string sourceLocation;
        public string SourceLocation
	    {
		    get { return this.sourceLocation; }
		    set { this.sourceLocation = value; }
	    }

        string sourceClassName;
        public string SourceClassName
	    {
		    get { return this.sourceClassName; }
		    set { this.sourceClassName = value; }
	    }

        private string sourceMethodName;
        public string SourceMethodName
	    {
		    get { return this.sourceMethodName; }
		    set { this.sourceMethodName = value; }
	    }

        string sourceVersion;
        public string SourceVersion
	    {
		    get { return this.sourceVersion; }
		    set { this.sourceVersion = value; }
	    }

        string sourceTimestamp;
        public string SourceTimestamp
	    {
		    get { return this.sourceTimestamp; }
		    set { this.sourceTimestamp = value; }
	    }

        string machineName;
        /// <summary>
        /// Group d with priorities 140 to 190 puts machine, user, process and thread rows after the
        /// source rows of group c, which end at 130.
        /// </summary>
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "d", Description = "Máquina", Priority = 140)]		
	    public string MachineName
	    {
		    get { return this.machineName; }
		    set { this.machineName = value; }
	    }

        string machineUser;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "d", Description = "Usuário", Priority = 150)]	
	    public string MachineUser
	    {
		    get { return this.machineUser; }
		    set { this.machineUser = value; }
	    }

        /// <summary>
        /// Process and thread identifiers are kept as strings, as AssemblyLogEntry.Init sets them
        /// from the Hardware helpers.
        /// </summary>
        string processId;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "d", Description = "Id. do processo", Priority = 160)]		
	    public string ProcessId
	    {
		    get { return this.processId; }
		    set { this.processId = value; }
	    }

        string threadId;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "d", Description = "Id. da thread", Priority = 170)]		 
	    public string ThreadId
	    {
		    get { return this.threadId; }
		    set { this.threadId = value; }
	    }

        string processName;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "d", Description = "Nome do processo", Priority = 180)]	
	    public string ProcessName
	    {
		    get { return this.processName; }
		    set { this.processName = value; }
	    }

        string threadName;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "d", Description = "Nome da thread", Priority = 190)]		 	
	    public string ThreadName
	    {
		    get { return this.threadName; }
		    set { this.threadName = value; }
	    }

        string stackSite;
        /// <summary>
        /// Group e holds the stack and message rows; priority 191 puts StackSite after ThreadName
        /// (190) and before StackTrace (200).
        /// </summary>
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "e", Description = "Destino da Pilha", Priority = 191)]		
	    public string StackSite
	    {
		    get { return this.stackSite; }
		    set { this.stackSite = value; }
	    }

        /// <summary>
        /// AssemblyLogEntry.Init sets neither StackTrace nor Message, so callers fill them.
        /// </summary>
        string stackTrace;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "e", Description = "Rastreio da Pilha", Priority = 200)]	
	    public string StackTrace
	    {
		    get { return this.stackTrace; }
		    set { this.stackTrace = value; }
	    }

        string message;
        [Draberix.Framework.Core.Reflection.DraberixPropertyAttribute(GroupName = "e", Description = "Mensagem", Priority = 210)]		
	    public string Message
	    {
		    get { return this.message; }
		    set { this.message = value; }
	    }
    }
}
