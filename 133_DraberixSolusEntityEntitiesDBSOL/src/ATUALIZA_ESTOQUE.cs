/*
 * Holds one row of four values (an int ID, a string code, a decimal quantity and a string flag)
 * behind pass-through properties, with Clone returning an independent shallow copy.
 */
using System;
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class ATUALIZA_ESTOQUE : ICloneable
	{
		#region Declaracoes de Variaveis

    private int _ID;
    private string _CODBARRA;
    /// <summary>
    /// Unlike most of the decimals in APURA_COMPRAS, this one is not nullable. It starts at 0, so
    /// an unset quantity cannot be told apart from zero.
    /// </summary>
    private decimal _QTDE;
    private string _BAIXADO;

		#endregion

		#region Declaracoes de Propriedades

    public int ID
    {
        get
        {
            return _ID;
        }
        set
        {
            _ID = value;
        }
    }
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
    public decimal QTDE
    {
        get
        {
            return _QTDE;
        }
        set
        {
            _QTDE = value;
        }
    }
    public string BAIXADO
    {
        get
        {
            return _BAIXADO;
        }
        set
        {
            _BAIXADO = value;
        }
    }

		#endregion

		#region Metodos Auxiliares

    /// <summary>
    /// All fields are value types or strings, so the shallow copy from MemberwiseClone shares
    /// nothing mutable. Callers must cast the returned object.
    /// </summary>
    public object Clone()
    {
	    return this.MemberwiseClone();
    }

		#endregion
	}
}
