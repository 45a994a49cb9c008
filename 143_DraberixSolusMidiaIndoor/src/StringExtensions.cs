namespace Draberix.Solus.MidiaIndoor
{
    public static class StringExtensions
    {
        /// <summary>The text as an integer (0 when it is not one), as ConvertValue.ToInt does.</summary>
        public static int ToInt(this string value)
        {
            return Draberix.Class.ConvertValue.ToInt(value);
        }
    }
}
