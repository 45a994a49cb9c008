/*
 * Holds one row of values in memory as plain settable properties, with no validation, computation
 * or change notification. It has an int key, a string code, and forty-eight nullable decimals in
 * twelve groups of four numbered 01 to 12. Two further series of twelve nullable decimals carry
 * the BONIF names. Date, time, month, year and integer identifiers, plus a string flag, complete
 * the row. Every property reads and writes its own backing field directly, so nothing links the
 * values to one another. Clone gives a field-by-field copy that can be edited without touching the
 * source instance.
 */
using System;
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Implements ICloneable, so Clone returns object and callers must cast the result back to
	/// APURA_COMPRAS before using its properties.
	/// </summary>
	public class APURA_COMPRAS : ICloneable
	{
		#region Declaracoes de Variaveis

    /// <summary>
    /// Non-nullable, so a new instance starts at 0 and there is no way to tell an unset key from a
    /// key of 0.
    /// </summary>
    private int _PK_APURACAO;
    /// <summary>
    /// Starts as null on a new instance, and the setter stores any string, including empty or
    /// untrimmed text, unchanged.
    /// </summary>
    private string _CODBARRA;
    /// <summary>
    /// This field starts the block of forty-eight nullable decimals, grouped by suffix 01 through
    /// 12 with the same four names in each group. Null stays distinct from zero, so an unset value
    /// never reads back as 0.
    /// </summary>
    private decimal? _QTD_CMP01;
    private decimal? _QTD_VDA01;
    private decimal? _VLR_CMP01;
    private decimal? _VLR_VDA01;
    private decimal? _QTD_CMP02;
    private decimal? _QTD_VDA02;
    private decimal? _VLR_CMP02;
    private decimal? _VLR_VDA02;
    private decimal? _QTD_CMP03;
    private decimal? _QTD_VDA03;
    private decimal? _VLR_CMP03;
    private decimal? _VLR_VDA03;
    private decimal? _QTD_CMP04;
    private decimal? _QTD_VDA04;
    private decimal? _VLR_CMP04;
    private decimal? _VLR_VDA04;
    private decimal? _QTD_CMP05;
    private decimal? _QTD_VDA05;
    private decimal? _VLR_CMP05;
    private decimal? _VLR_VDA05;
    private decimal? _QTD_CMP06;
    private decimal? _QTD_VDA06;
    private decimal? _VLR_CMP06;
    private decimal? _VLR_VDA06;
    private decimal? _QTD_CMP07;
    private decimal? _QTD_VDA07;
    private decimal? _VLR_CMP07;
    private decimal? _VLR_VDA07;
    private decimal? _QTD_CMP08;
    private decimal? _QTD_VDA08;
    private decimal? _VLR_CMP08;
    private decimal? _VLR_VDA08;
    private decimal? _QTD_CMP09;
    private decimal? _QTD_VDA09;
    private decimal? _VLR_CMP09;
    private decimal? _VLR_VDA09;
    private decimal? _QTD_CMP10;
    private decimal? _QTD_VDA10;
    private decimal? _VLR_CMP10;
    private decimal? _VLR_VDA10;
    private decimal? _QTD_CMP11;
    private decimal? _QTD_VDA11;
    private decimal? _VLR_CMP11;
    private decimal? _VLR_VDA11;
    private decimal? _QTD_CMP12;
    private decimal? _QTD_VDA12;
    private decimal? _VLR_CMP12;
    private decimal? _VLR_VDA12;
    /// <summary>
    /// The date and the time are kept in two separate nullable fields. Neither is set when the
    /// other is assigned, so a row can hold a date with a null time, or the reverse.
    /// </summary>
    private DateTime? _DTALTER;
    private TimeSpan? _HRALTER;
    /// <summary>
    /// Plain nullable ints with no range check. Values such as 13 or -1 are stored and returned
    /// exactly as given.
    /// </summary>
    private int? _MES_TRABALHO;
    private int? _ANO_TRABALHO;
    /// <summary>
    /// Both default to null. Nothing here ties them to any other field or checks them against a
    /// list of valid values.
    /// </summary>
    private int? _CODLOJA;
    private int? _IDSERVER;
    /// <summary>
    /// Any string is accepted, including null or empty. Callers that test it must compare against
    /// whatever values the rest of the program writes.
    /// </summary>
    private string _ENVIADO;
    /// <summary>
    /// Twelve nullable decimals suffixed 01 to 12, matching the suffixes of the earlier groups.
    /// Each one is independent of the group with the same suffix.
    /// </summary>
    private decimal? _QTD_BONIF01;
    private decimal? _QTD_BONIF02;
    private decimal? _QTD_BONIF03;
    private decimal? _QTD_BONIF04;
    private decimal? _QTD_BONIF05;
    private decimal? _QTD_BONIF06;
    private decimal? _QTD_BONIF07;
    private decimal? _QTD_BONIF08;
    private decimal? _QTD_BONIF09;
    private decimal? _QTD_BONIF10;
    private decimal? _QTD_BONIF11;
    private decimal? _QTD_BONIF12;
    /// <summary>
    /// A second set of twelve nullable decimals with the same 01 to 12 suffixes. Each is set
    /// separately from its QTD_BONIF counterpart, so one can be null while the other holds a value.
    /// </summary>
    private decimal? _VLR_BONIF01;
    private decimal? _VLR_BONIF02;
    private decimal? _VLR_BONIF03;
    private decimal? _VLR_BONIF04;
    private decimal? _VLR_BONIF05;
    private decimal? _VLR_BONIF06;
    private decimal? _VLR_BONIF07;
    private decimal? _VLR_BONIF08;
    private decimal? _VLR_BONIF09;
    private decimal? _VLR_BONIF10;
    private decimal? _VLR_BONIF11;
    private decimal? _VLR_BONIF12;

		#endregion

		#region Declaracoes de Propriedades

    /// <summary>
    /// Getter and setter pass the int straight through. Assigning a negative or duplicate key is
    /// not rejected here.
    /// </summary>
    public int PK_APURACAO
    {
        get
        {
            return _PK_APURACAO;
        }
        set
        {
            _PK_APURACAO = value;
        }
    }
    /// <summary>
    /// Returns exactly what was last assigned, or null if nothing was.
    /// </summary>
    public string CODBARRA
    {
        get
        {
            return _CODBARRA;
        }
        set
        {
            _CODBARRA = value;
        }
    }
    /// <summary>
    /// Nullable decimal arithmetic is lifted in C#, so any null operand makes the whole result
    /// null. For example, QTD_CMP01 = 5 and QTD_CMP02 = null give QTD_CMP01 + QTD_CMP02 == null.
    /// Writing (QTD_CMP01 ?? 0) + (QTD_CMP02 ?? 0) gives 5 instead.
    /// </summary>
    public decimal? QTD_CMP01
    {
        get
        {
            return _QTD_CMP01;
        }
        set
        {
            _QTD_CMP01 = value;
        }
    }
    public decimal? QTD_VDA01
    {
        get
        {
            return _QTD_VDA01;
        }
        set
        {
            _QTD_VDA01 = value;
        }
    }
    /// <summary>
    /// Comparisons with a null operand are false. With VLR_CMP01 null, both VLR_CMP01 &gt; 0 and
    /// VLR_CMP01 &lt;= 0 evaluate to false, so a filter written either way leaves the row out.
    /// </summary>
    public decimal? VLR_CMP01
    {
        get
        {
            return _VLR_CMP01;
        }
        set
        {
            _VLR_CMP01 = value;
        }
    }
    public decimal? VLR_VDA01
    {
        get
        {
            return _VLR_VDA01;
        }
        set
        {
            _VLR_VDA01 = value;
        }
    }
    /// <summary>
    /// The 02 group repeats the pattern of the 01 group: four independent nullable decimals with
    /// pass-through accessors.
    /// </summary>
    public decimal? QTD_CMP02
    {
        get
        {
            return _QTD_CMP02;
        }
        set
        {
            _QTD_CMP02 = value;
        }
    }
    public decimal? QTD_VDA02
    {
        get
        {
            return _QTD_VDA02;
        }
        set
        {
            _QTD_VDA02 = value;
        }
    }
    public decimal? VLR_CMP02
    {
        get
        {
            return _VLR_CMP02;
        }
        set
        {
            _VLR_CMP02 = value;
        }
    }
    public decimal? VLR_VDA02
    {
        get
        {
            return _VLR_VDA02;
        }
        set
        {
            _VLR_VDA02 = value;
        }
    }
    public decimal? QTD_CMP03
    {
        get
        {
            return _QTD_CMP03;
        }
        set
        {
            _QTD_CMP03 = value;
        }
    }
    public decimal? QTD_VDA03
    {
        get
        {
            return _QTD_VDA03;
        }
        set
        {
            _QTD_VDA03 = value;
        }
    }
    public decimal? VLR_CMP03
    {
        get
        {
            return _VLR_CMP03;
        }
        set
        {
            _VLR_CMP03 = value;
        }
    }
    public decimal? VLR_VDA03
    {
        get
        {
            return _VLR_VDA03;
        }
        set
        {
            _VLR_VDA03 = value;
        }
    }
    public decimal? QTD_CMP04
    {
        get
        {
            return _QTD_CMP04;
        }
        set
        {
            _QTD_CMP04 = value;
        }
    }
    public decimal? QTD_VDA04
    {
        get
        {
            return _QTD_VDA04;
        }
        set
        {
            _QTD_VDA04 = value;
        }
    }
    public decimal? VLR_CMP04
    {
        get
        {
            return _VLR_CMP04;
        }
        set
        {
            _VLR_CMP04 = value;
        }
    }
    public decimal? VLR_VDA04
    {
        get
        {
            return _VLR_VDA04;
        }
        set
        {
            _VLR_VDA04 = value;
        }
    }
    public decimal? QTD_CMP05
    {
        get
        {
            return _QTD_CMP05;
        }
        set
        {
            _QTD_CMP05 = value;
        }
    }
    public decimal? QTD_VDA05
    {
        get
        {
            return _QTD_VDA05;
        }
        set
        {
            _QTD_VDA05 = value;
        }
    }
    public decimal? VLR_CMP05
    {
        get
        {
            return _VLR_CMP05;
        }
        set
        {
            _VLR_CMP05 = value;
        }
    }
    public decimal? VLR_VDA05
    {
        get
        {
            return _VLR_VDA05;
        }
        set
        {
            _VLR_VDA05 = value;
        }
    }
    public decimal? QTD_CMP06
    {
        get
        {
            return _QTD_CMP06;
        }
        set
        {
            _QTD_CMP06 = value;
        }
    }
    public decimal? QTD_VDA06
    {
        get
        {
            return _QTD_VDA06;
        }
        set
        {
            _QTD_VDA06 = value;
        }
    }
    public decimal? VLR_CMP06
    {
        get
        {
            return _VLR_CMP06;
        }
        set
        {
            _VLR_CMP06 = value;
        }
    }
    public decimal? VLR_VDA06
    {
        get
        {
            return _VLR_VDA06;
        }
        set
        {
            _VLR_VDA06 = value;
        }
    }
    public decimal? QTD_CMP07
    {
        get
        {
            return _QTD_CMP07;
        }
        set
        {
            _QTD_CMP07 = value;
        }
    }
    public decimal? QTD_VDA07
    {
        get
        {
            return _QTD_VDA07;
        }
        set
        {
            _QTD_VDA07 = value;
        }
    }
    public decimal? VLR_CMP07
    {
        get
        {
            return _VLR_CMP07;
        }
        set
        {
            _VLR_CMP07 = value;
        }
    }
    public decimal? VLR_VDA07
    {
        get
        {
            return _VLR_VDA07;
        }
        set
        {
            _VLR_VDA07 = value;
        }
    }
    public decimal? QTD_CMP08
    {
        get
        {
            return _QTD_CMP08;
        }
        set
        {
            _QTD_CMP08 = value;
        }
    }
    public decimal? QTD_VDA08
    {
        get
        {
            return _QTD_VDA08;
        }
        set
        {
            _QTD_VDA08 = value;
        }
    }
    public decimal? VLR_CMP08
    {
        get
        {
            return _VLR_CMP08;
        }
        set
        {
            _VLR_CMP08 = value;
        }
    }
    public decimal? VLR_VDA08
    {
        get
        {
            return _VLR_VDA08;
        }
        set
        {
            _VLR_VDA08 = value;
        }
    }
    public decimal? QTD_CMP09
    {
        get
        {
            return _QTD_CMP09;
        }
        set
        {
            _QTD_CMP09 = value;
        }
    }
    public decimal? QTD_VDA09
    {
        get
        {
            return _QTD_VDA09;
        }
        set
        {
            _QTD_VDA09 = value;
        }
    }
    public decimal? VLR_CMP09
    {
        get
        {
            return _VLR_CMP09;
        }
        set
        {
            _VLR_CMP09 = value;
        }
    }
    public decimal? VLR_VDA09
    {
        get
        {
            return _VLR_VDA09;
        }
        set
        {
            _VLR_VDA09 = value;
        }
    }
    public decimal? QTD_CMP10
    {
        get
        {
            return _QTD_CMP10;
        }
        set
        {
            _QTD_CMP10 = value;
        }
    }
    public decimal? QTD_VDA10
    {
        get
        {
            return _QTD_VDA10;
        }
        set
        {
            _QTD_VDA10 = value;
        }
    }
    public decimal? VLR_CMP10
    {
        get
        {
            return _VLR_CMP10;
        }
        set
        {
            _VLR_CMP10 = value;
        }
    }
    public decimal? VLR_VDA10
    {
        get
        {
            return _VLR_VDA10;
        }
        set
        {
            _VLR_VDA10 = value;
        }
    }
    public decimal? QTD_CMP11
    {
        get
        {
            return _QTD_CMP11;
        }
        set
        {
            _QTD_CMP11 = value;
        }
    }
    public decimal? QTD_VDA11
    {
        get
        {
            return _QTD_VDA11;
        }
        set
        {
            _QTD_VDA11 = value;
        }
    }
    public decimal? VLR_CMP11
    {
        get
        {
            return _VLR_CMP11;
        }
        set
        {
            _VLR_CMP11 = value;
        }
    }
    public decimal? VLR_VDA11
    {
        get
        {
            return _VLR_VDA11;
        }
        set
        {
            _VLR_VDA11 = value;
        }
    }
    /// <summary>
    /// The 12 group is the last of the twelve numbered groups. No property combines or totals
    /// values across the groups.
    /// </summary>
    public decimal? QTD_CMP12
    {
        get
        {
            return _QTD_CMP12;
        }
        set
        {
            _QTD_CMP12 = value;
        }
    }
    public decimal? QTD_VDA12
    {
        get
        {
            return _QTD_VDA12;
        }
        set
        {
            _QTD_VDA12 = value;
        }
    }
    public decimal? VLR_CMP12
    {
        get
        {
            return _VLR_CMP12;
        }
        set
        {
            _VLR_CMP12 = value;
        }
    }
    public decimal? VLR_VDA12
    {
        get
        {
            return _VLR_VDA12;
        }
        set
        {
            _VLR_VDA12 = value;
        }
    }
    /// <summary>
    /// Returns a DateTime? that may be null. Read .Value only after checking HasValue, otherwise
    /// InvalidOperationException is thrown.
    /// </summary>
    public DateTime? DTALTER
    {
        get
        {
            return _DTALTER;
        }
        set
        {
            _DTALTER = value;
        }
    }
    /// <summary>
    /// A TimeSpan? held apart from DTALTER. When both have values, DTALTER.Value.Date +
    /// HRALTER.Value yields a single DateTime, for example the 10th at 00:00 plus 14:30:00 gives
    /// the 10th at 14:30.
    /// </summary>
    public TimeSpan? HRALTER
    {
        get
        {
            return _HRALTER;
        }
        set
        {
            _HRALTER = value;
        }
    }
    /// <summary>
    /// Stored unchecked, so code that builds a date from this value and ANO_TRABALHO must handle
    /// null and out-of-range numbers itself.
    /// </summary>
    public int? MES_TRABALHO
    {
        get
        {
            return _MES_TRABALHO;
        }
        set
        {
            _MES_TRABALHO = value;
        }
    }
    /// <summary>
    /// Nullable with no bounds. A value of 0 or a two-digit number is kept as entered.
    /// </summary>
    public int? ANO_TRABALHO
    {
        get
        {
            return _ANO_TRABALHO;
        }
        set
        {
            _ANO_TRABALHO = value;
        }
    }
    /// <summary>
    /// Defaults to null. Nothing here checks it against a list of valid values.
    /// </summary>
    public int? CODLOJA
    {
        get
        {
            return _CODLOJA;
        }
        set
        {
            _CODLOJA = value;
        }
    }
    /// <summary>
    /// Nullable int with a pass-through setter. Null stays distinct from 0.
    /// </summary>
    public int? IDSERVER
    {
        get
        {
            return _IDSERVER;
        }
        set
        {
            _IDSERVER = value;
        }
    }
    /// <summary>
    /// The string is returned as stored. The class does not change it after Clone or any other
    /// call.
    /// </summary>
    public string ENVIADO
    {
        get
        {
            return _ENVIADO;
        }
        set
        {
            _ENVIADO = value;
        }
    }
    /// <summary>
    /// The first of the twelve QTD_BONIF properties. Its getter returns null until a value is set.
    /// </summary>
    public decimal? QTD_BONIF01
    {
        get
        {
            return _QTD_BONIF01;
        }
        set
        {
            _QTD_BONIF01 = value;
        }
    }
    public decimal? QTD_BONIF02
    {
        get
        {
            return _QTD_BONIF02;
        }
        set
        {
            _QTD_BONIF02 = value;
        }
    }
    public decimal? QTD_BONIF03
    {
        get
        {
            return _QTD_BONIF03;
        }
        set
        {
            _QTD_BONIF03 = value;
        }
    }
    public decimal? QTD_BONIF04
    {
        get
        {
            return _QTD_BONIF04;
        }
        set
        {
            _QTD_BONIF04 = value;
        }
    }
    public decimal? QTD_BONIF05
    {
        get
        {
            return _QTD_BONIF05;
        }
        set
        {
            _QTD_BONIF05 = value;
        }
    }
    public decimal? QTD_BONIF06
    {
        get
        {
            return _QTD_BONIF06;
        }
        set
        {
            _QTD_BONIF06 = value;
        }
    }
    public decimal? QTD_BONIF07
    {
        get
        {
            return _QTD_BONIF07;
        }
        set
        {
            _QTD_BONIF07 = value;
        }
    }
    public decimal? QTD_BONIF08
    {
        get
        {
            return _QTD_BONIF08;
        }
        set
        {
            _QTD_BONIF08 = value;
        }
    }
    public decimal? QTD_BONIF09
    {
        get
        {
            return _QTD_BONIF09;
        }
        set
        {
            _QTD_BONIF09 = value;
        }
    }
    public decimal? QTD_BONIF10
    {
        get
        {
            return _QTD_BONIF10;
        }
        set
        {
            _QTD_BONIF10 = value;
        }
    }
    public decimal? QTD_BONIF11
    {
        get
        {
            return _QTD_BONIF11;
        }
        set
        {
            _QTD_BONIF11 = value;
        }
    }
    public decimal? QTD_BONIF12
    {
        get
        {
            return _QTD_BONIF12;
        }
        set
        {
            _QTD_BONIF12 = value;
        }
    }
    /// <summary>
    /// The first of the twelve VLR_BONIF properties. The same lifted-null rules apply, so summing
    /// it with a null gives null unless ?? 0 is used.
    /// </summary>
    public decimal? VLR_BONIF01
    {
        get
        {
            return _VLR_BONIF01;
        }
        set
        {
            _VLR_BONIF01 = value;
        }
    }
    public decimal? VLR_BONIF02
    {
        get
        {
            return _VLR_BONIF02;
        }
        set
        {
            _VLR_BONIF02 = value;
        }
    }
    public decimal? VLR_BONIF03
    {
        get
        {
            return _VLR_BONIF03;
        }
        set
        {
            _VLR_BONIF03 = value;
        }
    }
    public decimal? VLR_BONIF04
    {
        get
        {
            return _VLR_BONIF04;
        }
        set
        {
            _VLR_BONIF04 = value;
        }
    }
    public decimal? VLR_BONIF05
    {
        get
        {
            return _VLR_BONIF05;
        }
        set
        {
            _VLR_BONIF05 = value;
        }
    }
    public decimal? VLR_BONIF06
    {
        get
        {
            return _VLR_BONIF06;
        }
        set
        {
            _VLR_BONIF06 = value;
        }
    }
    public decimal? VLR_BONIF07
    {
        get
        {
            return _VLR_BONIF07;
        }
        set
        {
            _VLR_BONIF07 = value;
        }
    }
    public decimal? VLR_BONIF08
    {
        get
        {
            return _VLR_BONIF08;
        }
        set
        {
            _VLR_BONIF08 = value;
        }
    }
    public decimal? VLR_BONIF09
    {
        get
        {
            return _VLR_BONIF09;
        }
        set
        {
            _VLR_BONIF09 = value;
        }
    }
    public decimal? VLR_BONIF10
    {
        get
        {
            return _VLR_BONIF10;
        }
        set
        {
            _VLR_BONIF10 = value;
        }
    }
    public decimal? VLR_BONIF11
    {
        get
        {
            return _VLR_BONIF11;
        }
        set
        {
            _VLR_BONIF11 = value;
        }
    }
    /// <summary>
    /// The last VLR_BONIF property. There is no aggregate property over the BONIF series.
    /// </summary>
    public decimal? VLR_BONIF12
    {
        get
        {
            return _VLR_BONIF12;
        }
        set
        {
            _VLR_BONIF12 = value;
        }
    }

		#endregion

		#region Metodos Auxiliares

    /// <summary>
    /// Every field is a value type, a nullable value type or an immutable string. The shallow copy
    /// therefore shares no mutable state, and setting any property on the clone leaves the original
    /// unchanged.
    /// </summary>
    public object Clone()
    {
	    // MemberwiseClone copies every field as-is without running a constructor, so the clone has
	    // the same PK_APURACAO as the source.
	    return this.MemberwiseClone();
    }

		#endregion
	}
}
