/*
 * Serializable model holding a list of Script entries; each entry pairs an Estado and an Ambiente
 * number with a Url and a UrlQrCode.
 */
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe31
{
    [Serializable]
    public class ArqWebServicesConsultaNFCe
	{
		public ArqWebServicesConsultaNFCe()
		{
		}

		public List<Script> Scripts { get; set; }
	}

    [Serializable]
    public class Script
	{
        public string Estado { get; set; }
        public int Ambiente { get; set; }
        public string Url { get; set; }
        public string UrlQrCode { get; set; }
        public Script()
		{
		}
	}


}
