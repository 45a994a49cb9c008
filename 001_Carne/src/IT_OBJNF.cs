namespace IT_OBJNF
{
    /// <summary>The non-fiscal printer the booklet prints on: the project's one DLL_NF driver (018 IT_PRTNF).</summary>
    public class IT_OBJNF
    {
        public ZENNETOR.DLL_NF IT_NF = new IT_PRTNF.IT_PRTNF();
    }
}
