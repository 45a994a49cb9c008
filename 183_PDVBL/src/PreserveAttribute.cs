/*
 * Empty marker attribute, applied as [Preserve]; it carries no data.
 */
using System;

namespace PDV.BL {

	public class PreserveAttribute : System.Attribute
	{
		public PreserveAttribute ()
		{
		}
	}
}
