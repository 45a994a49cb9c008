/*
 * Holds a result flag with the group-check flag and a non-nullable couvert value that reads 0 when
 * unset.
 */
namespace Draberix.OrderCheck.Application.Model
{
    public class OrderCheckExistsModel
    {
        public bool IsGroupCheck { get; set; }
        public bool ResultOk { get;  set; }
        public double CouvertValue { get; set; }
    }
}
