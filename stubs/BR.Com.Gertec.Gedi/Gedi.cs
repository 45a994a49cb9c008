// Stands in for the Gertec GEDI API (BR.Com.Gertec.Gedi): only the members the code calls.
using Android.Content;
using Android.Graphics;
using BR.Com.Gertec.Gedi.Enums;
using BR.Com.Gertec.Gedi.Interfaces;
using BR.Com.Gertec.Gedi.Structs;

namespace BR.Com.Gertec.Gedi
{
    /// <summary>Entry point of the GEDI library of a Gertec terminal.</summary>
    public static class GEDI
    {
        public static void Init(Context context)
        {
        }

        public static IGEDI GetInstance(Context context)
        {
            return new IdleGedi();
        }

        /// <summary>The terminal with its built-in printer idle: it takes every job and prints no paper here.</summary>
        private class IdleGedi : IGEDI, IPRNTR
        {
            public IPRNTR PRNTR => this;

            public void Init()
            {
            }

            public void DrawStringExt(GEDI_PRNTR_st_StringConfig config, string text)
            {
            }

            public void DrawBarCode(GEDI_PRNTR_st_BarCodeConfig config, string code)
            {
            }

            public void DrawBlankLine(int height)
            {
            }

            public void Output()
            {
            }
        }
    }
}

namespace BR.Com.Gertec.Gedi.Interfaces
{
    public interface IGEDI
    {
        IPRNTR PRNTR { get; }
    }

    public interface IPRNTR
    {
        void Init();
        void DrawStringExt(GEDI_PRNTR_st_StringConfig config, string text);
        void DrawBarCode(GEDI_PRNTR_st_BarCodeConfig config, string code);
        void DrawBlankLine(int height);
        void Output();
    }
}

namespace BR.Com.Gertec.Gedi.Enums
{
    public enum GEDI_PRNTR_e_BarCodeType
    {
        Code128,
        QrCode
    }
}

namespace BR.Com.Gertec.Gedi.Structs
{
    public class GEDI_PRNTR_st_StringConfig
    {
        public GEDI_PRNTR_st_StringConfig(Paint paint)
        {
            Paint = paint;
        }

        public Paint Paint { get; set; }
        public int LineSpace { get; set; }
    }

    public class GEDI_PRNTR_st_BarCodeConfig
    {
        public GEDI_PRNTR_e_BarCodeType BarCodeType { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }
}
