/*
 * Declares empty XML-serializable partial types for the web service's tax data, all in one XML
 * namespace, so their members can come from other partial declarations. It also declares one
 * completed-event argument class for each asynchronous conversion call. Each argument class keeps
 * the object array that a finished call produced and hands out its first element through Result.
 * Result first calls RaiseExceptionIfNecessary from AsyncCompletedEventArgs, so reading it after a
 * failed or cancelled call throws instead of giving a value. A handler can test Error and
 * Cancelled beforehand to avoid that throw.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

// Types the web service reference names that its other pieces do not declare.
namespace PDV.BL.wsNFce
{
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosPis
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosPisST
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosCofins
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosCofinsST
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosIpi
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosIcms
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosISSQN
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class DadosImpostoImportacao
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class Impostos
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class Tributacao
    {
    }

    public partial class ConverteDadosNFeCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Raw return values of the finished call; only element zero is ever read.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly creates these arguments; exception and cancelled
        /// go to the base class, which exposes them as Error and Cancelled.
        /// </summary>
        internal ConverteDadosNFeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // Throws when Error is set or Cancelled is true, so a caller who reads Result
                // without checking them gets an exception rather than a meaningless value.
                RaiseExceptionIfNecessary();
                // Typed as object, so the handler must cast it to the type the call returned; a
                // null or empty array would throw here.
                return results[0];
            }
        }
    }

    public partial class ConverteEventoCancelamento2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteEventoCancelamento2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // Same guard as ConverteDadosNFeCompletedEventArgs: a failure or a cancellation
                // throws before the array is read.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteEventoCancelamentoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteEventoCancelamentoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // The check comes before the indexing, so a cancelled call never reaches
                // results[0].
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteEventoCartaCorrecao2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteEventoCartaCorrecao2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // A failure surfaces here, when Result is read, not when the event fires.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteEventoCartaCorrecaoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteEventoCartaCorrecaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // A handler that tests Error first avoids this throw.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteInutilizacaoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteInutilizacaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // Result can be read more than once, and each read repeats the check.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteNotasInutilizadasCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteNotasInutilizadasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // Throws for a cancelled call even when Error is null.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteStructDadosNFeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteStructDadosNFeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // Same check-then-index order as the other argument classes.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }

    public partial class ConverteStructInutilizacaoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ConverteStructInutilizacaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                // Returns the array element itself, so every later read gives the same object.
                RaiseExceptionIfNecessary();
                return results[0];
            }
        }
    }
}
