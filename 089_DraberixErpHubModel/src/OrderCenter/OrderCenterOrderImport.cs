/*
 * Extends OrderCenterOrder with an IsOrder flag and fills itself from an existing order by
 * copying, through reflection, each public property of the source's runtime type onto the property
 * of the same name here; IsOrder stays false unless the source is itself an
 * OrderCenterOrderImport.
 */
using System.Reflection;

namespace Draberix.Erp.Hub.Model.OrderCenter
{
    public class OrderCenterOrderImport : OrderCenterOrder
    {
        protected OrderCenterOrderImport() : base()
        {
        }

        public OrderCenterOrderImport(OrderCenterOrder orderCenterOrder) : this()
        {
            foreach (var sourcePropertyInfo in orderCenterOrder.GetType().GetProperties())
            {
                var destPropertyInfo = this.GetType().GetProperty(sourcePropertyInfo.Name);
                if (destPropertyInfo != null)
                {
                    // Copies references, so Items, PaymentForms and the nested objects end up
                    // shared with the source rather than cloned.
                    destPropertyInfo.SetValue(this, sourcePropertyInfo.GetValue(orderCenterOrder));
                }
            }
        }

        public bool IsOrder { get; set; }
    }
}
