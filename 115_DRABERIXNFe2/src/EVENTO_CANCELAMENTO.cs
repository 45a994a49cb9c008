using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Cancellation event.
    /// </summary>
    [Serializable]
    public class EVENTO_CANCELAMENTO : EVENTO
    {
        public string JUSTIFICATIVA { get; set; }
    }
}
