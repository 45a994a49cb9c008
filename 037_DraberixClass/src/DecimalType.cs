/*
 * Keeps a percentage and the amount it stands for against a final value, and derives either one
 * from the other. The derived amount is rounded or truncated to Digits places through ConvertValue
 * when Digits is nonzero; the parameterless constructor chooses rounding to 2 places.
 */
using System;

namespace Draberix.Class {
	[Serializable]
	public class DecimalType {
		#region Attributes.
		enmCalcType CalcType = enmCalcType.Round;
		int Digits = 0;
		decimal _Percent = 0;
		decimal _Value = 0;
		#endregion

		#region Construtor aCalcType e aDigits.
		public DecimalType() {
			CalcType = enmCalcType.Round;
			Digits = 2;
		}
		public DecimalType(enmCalcType aCalcType, int aDigits) {
			CalcType = aCalcType;
			Digits = aDigits;
		}
		#endregion

		#region Methods.
		public void Assign(DecimalType aDec) {
			// Copies all four fields; a null aDec throws.
			CalcType = aDec.CalcType;
			Digits = aDec.Digits;
			_Percent = aDec._Percent;
			_Value = aDec._Value;
		}
		public void CalcValue(decimal aPercent, decimal aFinalValue) {
			_Percent = aPercent;
			// For example, 15 percent of 200 gives 30, then rounding or truncating to Digits
			// places.
			_Value = aFinalValue * aPercent / 100;
			if (Digits != 0)
				_Value = ConvertValue.ToDecimal(_Value, CalcType, Digits);
		}
		public void CalcValue(decimal aFinalValue) {
			CalcValue(_Percent, aFinalValue);
		}
		public void CalcPercent(decimal aValue, decimal aFinalValue) {
			_Value = aValue;
			if (Digits != 0)
				_Value = ConvertValue.ToDecimal(_Value, CalcType, Digits);
			if (aFinalValue != 0)
				_Percent = aValue / aFinalValue * 100;
			else
				_Percent = 0;
		}
		public void CalcPercent(decimal aFinalValue) {
			CalcPercent(_Value, aFinalValue);
		}
		#endregion

		#region Properties.
		public decimal Percent {
			get { return _Percent; }
			set{ _Percent = value; }
		}
		public decimal Value {
			get { return _Value; }
			set { _Value = value; }
		}
		#endregion
	}
}
