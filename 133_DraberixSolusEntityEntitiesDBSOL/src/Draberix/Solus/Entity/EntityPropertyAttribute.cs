using System;

namespace Draberix.Solus.Entity
{

  /// <summary>
  /// Classe EntityProperty
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class EntityPropertyAttribute : System.Attribute
	{
	  /// <summary>
		/// Constructor da Classe
		/// </summary>
		public EntityPropertyAttribute()
		{
		}
	}
}
