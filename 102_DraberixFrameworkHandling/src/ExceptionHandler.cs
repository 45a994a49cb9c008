/*
 * Sends an exception to every handler registered under a named policy, in ascending Priority
 * order, and reports whether all of them succeeded. AddHandlerPolicy replaces a policy's existing
 * entries and gives each new handler this object's Settings, so the handlers under one dispatcher
 * share one settings instance. All Handle overloads end in the overload taking a policy, a message
 * and an out exception; those taking a plain Exception first wrap it in a UIException, and those
 * without a policy use Settings.POLICY. Failures during dispatch are not rethrown; they give a
 * false result and an UnhandledException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Core;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log.Properties;
using Draberix.Framework.Data;

namespace Draberix.Framework.Handling
{
    public class ExceptionHandler : IExceptionHandler
    {
        #region Properties
        
        /// <summary>
        /// Replaced on every dispatch: it is empty at the start, then holds the entries matching
        /// the requested policy, before priority ordering.
        /// </summary>
        private IEnumerable<KeyPair<string, IHandler>> lastExecutedHandlerPolicy;
        public IEnumerable<KeyPair<string, IHandler>> LastExecutedHandlerPolicy
        {
            get { return lastExecutedHandlerPolicy; }
        }

        /// <summary>
        /// Pairs of policy name and handler; a name appears once for each handler registered under
        /// it.
        /// </summary>
        private IList<KeyPair<string, IHandler>> handlerPolicies;
        public IList<KeyPair<string, IHandler>> HandlerPolicies
        {
            get { return handlerPolicies; }
            set { this.handlerPolicies = value; }
        }

        public ExceptionSetting Settings { get; set; }
        
        #endregion Properties

        #region Constructor

        public ExceptionHandler()
        {
            Settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(Settings);
            // ENTRY_ASSEMBLY is assigned explicitly from Globals after the CopyInstance call.
            Settings.ENTRY_ASSEMBLY = Globals.Settings.ENTRY_ASSEMBLY;
            this.handlerPolicies = new List<KeyPair<string, IHandler>>();
        }

        #endregion Constructor

        #region Général Methods

        public void Handle(UIException exception)
        {
            // ExceptionSetting.Load sets POLICY to "Secure", which is the name
            // AddDraberixHandlerPolicies gives its SecureHandler.
            Handle(exception, Settings.POLICY);
        }

        public void Handle(UIException exception, string policy)
        {
            Exception newException = null;
            Handle(exception, policy, out newException);
        }

        public void Handle(UIException exception, string policy, string message)
        {
            Exception newException = null;
            Handle(exception, policy, message, out newException);
        }

        public bool Handle(UIException exception, out Exception newException)
        {
            return Handle(exception, Settings.POLICY, out newException);
        }

        public bool Handle(UIException exception, string policy, out Exception newException)
        {
            return Handle(exception, policy, null, out newException);
        }

        public bool Handle(UIException exception, string policy, string message, out Exception newException)
        {
            bool handled = true;
            newException = null;

            this.lastExecutedHandlerPolicy = new List<KeyPair<string, IHandler>>();
            try
            {
                // With no registered policies the call fails. A policy name that matches no entry
                // is a different case: the loop runs zero times, handled stays true and
                // newException stays null.
                if (handlerPolicies != null && handlerPolicies.Count > 0)
                {
                    //Get only throught policies (example: if policy = Expressive, return only exception with Expressive policy)
                    this.lastExecutedHandlerPolicy = handlerPolicies.Where(p => p.Key.Equals(policy, StringComparison.OrdinalIgnoreCase)).ToList();
                    
                    //Order by priority. The lessest execute before
                    var orderedHandlerPolicy = this.lastExecutedHandlerPolicy.OrderBy(hp => hp.Value.Priority);
                    
                    // handle exception following all handlers of policy
                    if (orderedHandlerPolicy != null)
                    {
                        
                        // OrderBy is stable, so handlers with equal Priority (0 unless set) run in
                        // the order they were added.
                        foreach (var handlerPolicy in orderedHandlerPolicy)
                        {
                            if (handlerPolicy.Value != null)
                            {
                                IHandlerMethod handler = handlerPolicy.Value;
                                // Each handler overwrites newException, so the caller gets the
                                // result of the last handler in priority order. A handler that
                                // returns false leaves handled false.
                                if (!handler.Handle(exception, message, out newException))
                                    handled = false;
                            }
                        }
                    }
                }
                else
                {
                    handled = false;
                    // UnhandledException's Message returns its own default text, not the text
                    // passed to this base constructor.
                    newException = new UnhandledException();
                }
            }
            catch
            {
                // Any exception from a handler or from the filtering discards the results so far
                // and gives a fresh UnhandledException with no inner exception.
                handled = false;
                newException = new UnhandledException();
            }

            return handled;
        }

        /// <summary>
        /// Replaces a policy's registration with a single handler. The loop keeps the index found
        /// for the last matching pair, so only one existing entry is removed; if the params
        /// overload registered several handlers under this name, the others stay.
        /// </summary>
        public void AddHandlerPolicy(string policy, IHandler ihandler)
        {
            if (handlerPolicies == null)
                handlerPolicies = new List<KeyPair<string, IHandler>>();

            //removing if already exists
            int index = -1;
            foreach (KeyPair<string, IHandler> pair in handlerPolicies)
            {
                if (pair.Key.Equals(policy, StringComparison.OrdinalIgnoreCase))
                    index = handlerPolicies.IndexOf(pair);
            }
            if (index >= 0)
                handlerPolicies.RemoveAt(index);

            KeyPair<string, IHandler> handler = new KeyPair<string, IHandler>(policy, ihandler);
            // Assigns the same ExceptionSetting object, not a copy. BaseHandler also passes it on
            // to its logger, while SecureHandler and ExpressiveHandler only store it.
            ihandler.Settings = this.Settings; //Used to share the same config in all handlers of this class and same policy
            handlerPolicies.Add(handler);
        }
        /// <summary>
        /// Replaces every entry for the policy with the given handlers, which then run together on
        /// dispatch in Priority order. A call with exactly one handler binds to the overload above
        /// instead.
        /// </summary>
        public void AddHandlerPolicy(string policy, params IHandler[] ihandlers)
        {
            if (handlerPolicies == null)
                handlerPolicies = new List<KeyPair<string, IHandler>>();

            //removing if already exists
            foreach (KeyPair<string, IHandler> pair in handlerPolicies.ToList())
            {
                // The loop walks a ToList snapshot, so removing entries from handlerPolicies does
                // not break the enumeration.
                if (pair.Key.Equals(policy, StringComparison.OrdinalIgnoreCase))
                    handlerPolicies.Remove(pair);
            }

            foreach (var ihandler in ihandlers)
            {
                KeyPair<string, IHandler> handler = new KeyPair<string, IHandler>(policy, ihandler);
                ihandler.Settings = this.Settings; //Used to share the same config in all handlers of this class and same policy
                handlerPolicies.Add(handler);
            } 
        }
        
        /// <summary>
        /// Registers one handler under each of "Base", "Secure" and "Expressive", replacing any
        /// earlier entry with that name; each handler builds its own logger from conn and outputs.
        /// </summary>
        public void AddDraberixHandlerPolicies(HandlerOutput outputs, IBaseConnection conn)
        {
            AddHandlerPolicy("Base", new BaseHandler(conn, outputs));
            AddHandlerPolicy("Secure", new SecureHandler(conn, outputs));
            AddHandlerPolicy("Expressive", new ExpressiveHandler(conn, outputs));
        }

        #endregion Général Private Methods

        #region Overload Handle Methods

        /// <summary>
        /// These overloads wrap the argument with UIException(exception), which reads
        /// exception.Message, so a null argument throws NullReferenceException here, outside the
        /// dispatch's try block.
        /// </summary>
        public void Handle(Exception exception)
        {
            UIException unknowException = new UIException(exception);
            Handle(unknowException);
        }

        public void Handle(Exception exception, string policy)
        {
            UIException unknowException = new UIException(exception);
            Handle(unknowException, policy);
        }

        public void Handle(Exception exception, string policy, string message)
        {
            UIException unknowException = new UIException(exception);
            Handle(unknowException, policy, message);
        }

        public bool Handle(Exception exception, out Exception newException)
        {
            UIException unknowException = new UIException(exception);
            return Handle(unknowException, out newException);
        }

        public bool Handle(Exception exception, string policy, out Exception newException)
        {
            UIException unknowException = new UIException(exception);
            return Handle(unknowException, policy, out newException);
        }

        public bool Handle(Exception exception, string policy, string message, out Exception newException)
        {
            UIException unknowException = new UIException(exception);
            return Handle(unknowException, policy, message, out newException);
        }
        
        #endregion Overload Handle Methods
    }
}
