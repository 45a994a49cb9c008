/*
 * Chooses rounding or truncation when decimals are cut to Digits places.
 */
namespace Draberix.Class {
	public enum enmCalcType { Round, Truncate };
}
