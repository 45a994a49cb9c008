/*
 * Wraps a list of cart lines with a success flag. The constructor creates the list empty, so it is
 * null only if someone assigns null to it.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CartFillModel
    {
        public bool ResultOk { get; set; }
        public List<CartModel> ListCartModel { get; set; }
        public CartFillModel()
        {
            ListCartModel = new List<CartModel>();
        }
    }
}
