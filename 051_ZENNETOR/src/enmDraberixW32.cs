namespace ZENNETOR
{
	/// <summary>
	/// Enumeração do Modelo do IT_W32
	/// </summary>
	public enum enmDraberixW32
	{
		/// <summary>
		/// Values are explicit, 0 to 4.
		/// </summary>
		DraberixW32 = 0,			/// <param name="0">IT_W32 Draberix</param>
		DraberixW32_Epson = 1,		/// <param name="1">IT_W32 Epson</param>		
		DraberixW32_ElginI9 = 2,    /// <param name="2">IT_W32 ElginI9</param>
		DraberixW32_Bematech = 3,   /// <param name="3">IT_W32 I9 Bematech</param>
		Customizado = 4             /// <param name="4">IT_W32 com códigos de guilhotina/gaveta próprios (vai pelo DraberixW32)</param>
	}
}
