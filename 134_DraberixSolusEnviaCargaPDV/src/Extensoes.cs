using Draberix.Framework.Core;

namespace System
{
    /// <summary>The framework conversions of a column value (object), as the loads call them.</summary>
    public static class SystemObjectExtensions
    {
        public static bool ToBool(this object value) { return ConvertType.ToBool(value); }
        public static int ToInt32(this object value) { return ConvertType.ToInt32(value); }
        public static DateTime ToDateTime(this object value) { return ConvertType.ToDateTime(value); }
    }
}

namespace Draberix.Solus.EnviaCargaPDV
{
    /// <summary>Module of a PDV (PARAM_PDV.modulo): 0 = PDV, 1 = self-service.</summary>
    public enum EXT_TipoAtendimento { Pdv = 0, AutoAtendimento = 1 }
}
