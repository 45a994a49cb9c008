using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Core;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Data;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Acts like a delegator to IExceptionHandler operations, i.e., front-end operations.
    /// </summary>
    public class ExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// Each entry pairs a policy name with one handler. A name can appear in several entries
        /// when it is added through the params overload.
        /// </summary>
        private IList<KeyPair<string, IHandler>> handlerPolicies;
        private IEnumerable<KeyPair<string, IHandler>> lastExecutedHandlerPolicy;
        
        /// <summary>
        /// Gets or sets the ExceptionSetting object instance.
        /// </summary>
        public ExceptionSetting Settings { get; set; }

         /// <summary>
        /// Gets the last executed handler policy.
        /// </summary>
        public IEnumerable<KeyPair<string, IHandler>> LastExecutedHandlerPolicy
        {
            get
            {
                return lastExecutedHandlerPolicy;
            }
        }

        /// <summary>
        /// Gets or sets the list of handler policies.
        /// </summary>
        public IList<KeyPair<string, IHandler>> HandlerPolicies
        {
            get
            {
                return handlerPolicies;
            }
            set
            {
                this.handlerPolicies = value;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the ExceptionHandler class.
        /// </summary>
        public ExceptionHandler()
        {
            // Starts from a new settings object filled from the global settings. The entry
            // assembly is then set explicitly from the global value.
            Settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(Settings);
            Settings.ENTRY_ASSEMBLY = Globals.Settings.ENTRY_ASSEMBLY;
            handlerPolicies = new List<KeyPair<string, IHandler>>();
        }

        /// <summary>
        /// Default handle method.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        public void Handle(Exception exception)
        {
            // Utilizing the base policy (default one).
            Handle(exception, Settings.POLICY);
        }
        
        /// <summary>
        /// Handle method, where it utilizes policy.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        /// <param name="policy">Parameter to indicate the policy to be used.</param>
        public void Handle(Exception exception, string policy)
        {
            Exception newException = null;

            Handle(exception, policy, out newException);
        }
        
        public void Handle(Exception exception, string policy, string message)
        {
            Exception newException = null;

            Handle(exception, policy, message, out newException);
        }

        /// <summary>
        /// Handle method, that picks the result up.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        /// <param name="newException">Param which will contain the new handled exception.</param>
        /// <returns>Returns a value assigined in true case of a successfull handling or false by a fail.</returns>
        public bool Handle(Exception exception, out Exception newException)
        {
            // Utilizing the default policy (base for example).
            return Handle(exception, Settings.POLICY, out newException);
        }
        
        /// <summary>
        /// Handle method, where it utilizes policy and picks the result up.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        /// <param name="policy">Parameter to indicate the policy to be used.</param>
        /// <param name="newException">Param which will contain the new handled exception.</param>
        /// <returns>Returns a value assigined in true case of a successfull handling or false by a fail.</returns>
        public bool Handle(Exception exception, string policy, out Exception newException)
        {
            return Handle(exception, policy, null, out newException);
        }
        
        /// <summary>
        /// Handle method, where it utilizes policy and picks the result up.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        /// <param name="policy">Parameter to indicate the policy to be used.</param>
        /// <param name="newException">Param which will contain the new handled exception.</param>
        /// <returns>Returns a value assigined in true case of a successfull handling or false by a fail.</returns>
        public bool Handle(Exception exception, string policy, string message, out Exception newException)
        {
            var returnValue = true;
            newException = null;

            // Reset before the lookup so LastExecutedHandlerPolicy never shows handlers from an
            // earlier call, even when this call fails.
            lastExecutedHandlerPolicy = new List<KeyPair<string, IHandler>>();
            try
            {
                if (handlerPolicies != null && handlerPolicies.Count > 0)
                {
                    // Policy names match ignoring case, so "secure" selects handlers registered as
                    // "Secure". An unknown name matches nothing: no handler runs, true is returned
                    // and newException stays null.
                    lastExecutedHandlerPolicy = handlerPolicies.FindAll(p => p.Key.Equals(policy, StringComparison.OrdinalIgnoreCase));

                    // Handlers run in ascending Priority. Each one overwrites newException, so the
                    // caller receives the result of the last handler in that order.
                    var lastOperation = lastExecutedHandlerPolicy.OrderBy(hp => hp.Value.Priority);
                    if (lastOperation != null)
                    {
                        // Every stored handler must implement IHandlerMethod. If one does not, the
                        // cast throws, and the catch below turns that into a false result.
                        foreach (KeyPair<string, IHandler> keyValue in lastOperation)
                            if (keyValue.Value != null)
                                if (!keyValue.Value.Handle(exception, message, out newException))
                                    returnValue = false;
                    }
                }
                else
                {
                    // Having no policies registered at all counts as a failed handling.
                    returnValue = false;
                    newException = new UnhandledException();
                }
            }
            catch
            {
                // Any failure while selecting or running handlers is swallowed. The caller gets
                // false and a new UnhandledException with no inner exception.
                returnValue = false;
                newException = new UnhandledException();
            }

            return returnValue;
        }

        /// <summary>
        /// Method AddHandlerPolicy, that adds a policy to be executed.
        /// </summary>
        /// <param name="policy">Parameter to indicate the policy to be used.</param>
        /// <param name="ihandler">IHandler instance.</param>
        public void AddHandlerPolicy(string policy, IHandler ihandler)
        {
            if (null == handlerPolicies)
                handlerPolicies = new List<KeyPair<string, IHandler>>();

            // Only the last matching index is removed. If duplicates were added through the params
            // overload, the earlier ones remain.
            int existingPolicyIndex = -1;
            foreach (KeyPair<string, IHandler> kpHandler in handlerPolicies)
                if (kpHandler.Key.Equals(policy, StringComparison.OrdinalIgnoreCase))
                        existingPolicyIndex = handlerPolicies.IndexOf(kpHandler);

            if (existingPolicyIndex >= 0)
                handlerPolicies.RemoveAt(existingPolicyIndex);

            KeyPair<string, IHandler> kp = new KeyPair<string,IHandler>(policy, ihandler);
            // The handler is given this object's own settings instance, so all handlers added here
            // share it.
            ihandler.Settings = this.Settings;
            handlerPolicies.Add(kp);
        }
        
        /// <summary>
        /// Method AddHandlerPolicy, that adds a policy to be executed, with many IHandler instances.
        /// </summary>
        /// <param name="policy">Parameter to indicate the policy to be used.</param>
        /// <param name="ihandlers">IHandler instances array.</param>
        public void AddHandlerPolicy(string policy, params IHandler[] ihandlers)
        {
            if (null == handlerPolicies)
                handlerPolicies = new List<KeyPair<string, IHandler>>();

            // ToList takes a snapshot, so entries can be removed from the list while iterating.
            foreach (KeyPair<string, IHandler> kpHandler in handlerPolicies.ToList())
                if (kpHandler.Key.Equals(policy, StringComparison.OrdinalIgnoreCase))
                    handlerPolicies.Remove(kpHandler);

            KeyPair<string, IHandler> kp;
            // An empty array leaves the policy with no handlers once any old ones are removed.
            foreach (IHandler ihandler in ihandlers)
            {
                kp = new KeyPair<string, IHandler>(policy, ihandler);
                ihandler.Settings = this.Settings;
                handlerPolicies.Add(kp);
            }
        }

        /// <summary>
        /// Method to create Draberix handler policies.
        /// </summary>
        /// <param name="outputs">HandlerOutput parameter it self.</param>
        /// <param name="conn">IBaseConnection object instance.</param>
        public void AddDraberixHandlerPolicies(HandlerOutput outputs, IBaseConnection conn)
        {
            // Adding a name again replaces the earlier registration, so calling this twice still
            // keeps one handler per policy.
            AddHandlerPolicy("Base", new BaseHandler(conn, outputs));
            AddHandlerPolicy("Secure", new SecureHandler(conn, outputs));
            AddHandlerPolicy("Expressive", new ExpressiveHandler(conn, outputs));
        }
	}
}
