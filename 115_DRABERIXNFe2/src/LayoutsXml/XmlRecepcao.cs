/*
 * Maps an NFe submission object tree onto the base XML builder element by element, then signs the
 * result. AddNota registers each section under its tag name in document order, parent before
 * children. It picks optional or alternative groups by Id fields above zero or by non-empty text.
 * assinaturaXml then renders the base document, signs its infNFe element with the named
 * certificate, and loads the signed text into the inherited docXml. Replies are read from the
 * retEnviNFe table.
 */
using DRABERIX.NFe2.CLASSES;
using clsAssinaturaDigital;
using System.Security.Cryptography.X509Certificates;

namespace DRABERIX.NFe2.LayoutsXml
{
  class XmlRecepcao : XmlBase
  {
    public XmlRecepcao(ConfigXml cfg)
      : base(cfg, EnmTipoArquivo.Recepcao)
    {
      this.ReturnTable = "retEnviNFe";
    }


    #region ------------- Adiciona os objetos de acordo com as configurações ------------------
    /// <summary>
    /// Only the det list and the dup list are checked for null. Every other section object must
    /// exist even when unused, as must the reboque list and, when a DI number is set, the adi list.
    /// </summary>
    public void AddNota(ralmefenDadosEnviaNFe enviNFe)
    {
      Add("NFe", enviNFe.ralmefen_NFe);

      //PRECISO SEPARAR OS ELEMENTOS PARA "Direcionar" O XML PARA DENTRO DA TAG ORIGINAL, SE NÃO FICA FORA DA TAG "infNFE"
      //EX: SEM ISSO FICAVA ASSIM: <emit><CNPJ></CNPJ></emit><enderEmit><xLgr></xLgr></enderEmit>
      // COM O CODIGO ABAIXO: <emit><CNPJ></CNPJ><enderEmit><xLgr></xLgr></enderEmit></emit>
      Add("infNFe", enviNFe.ralmefen_NFe.ralmefen_infNfe);
      Add("ide", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_ide);
      Add("emit", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_emit);
      Add("enderEmit", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_emit.ralmefen_enderemit);

      Add("dest", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_dest);
      Add("enderDest", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_dest.ralmefen_enderdest);


      // A null or empty det list emits no item elements, so dest is followed directly by total.
      if (enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_det != null && enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_det.Count > 0)
      {
        foreach (ralmefenDadosDet ralmefen_det in enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_det)
        {
          Add("det", ralmefen_det);
          Add("prod", ralmefen_det.ralmefen_prod);

          // The DI group and its adi items are emitted only when an import document number is set.
          if (!string.IsNullOrEmpty(ralmefen_det.ralmefen_prod.Detalhes_importacao.NumeroDocumentoImportacao))
          {
            Add("DI", ralmefen_det.ralmefen_prod.Detalhes_importacao);

            foreach (var adicao in ralmefen_det.ralmefen_prod.Detalhes_importacao.ralmefen_adi)
            {
              Add("adi", adicao);
            }
          }

          Add("imposto", ralmefen_det.ralmefen_imposto);
          Add("ICMS", ralmefen_det.ralmefen_imposto.ralmefen_icms);

          /////////////////////////// ICMS ///////////////////////////
          if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms00.ICMS_Id > 0)
          {
            Add("ICMS00", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms00);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms10.ICMS_Id > 0)
          {
            Add("ICMS10", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms10);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms20.ICMS_Id > 0)
          {
            Add("ICMS20", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms20);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms30.ICMS_Id > 0)
          {
            Add("ICMS30", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms30);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms40_41_50.ICMS_Id > 0)
          {
            // One object covers codes 40, 41 and 50, and it is always emitted under the ICMS40
            // name.
            Add("ICMS40", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms40_41_50);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms51.ICMS_Id > 0)
          {
            Add("ICMS51", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms51);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms60.ICMS_Id > 0)
          {
            Add("ICMS60", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms60);
          }                
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms70.ICMS_Id > 0)
          {
            Add("ICMS70", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms70);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms90.ICMS_Id > 0)
          {
            Add("ICMS90", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms90);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms101.ICMS_Id > 0)
          {
            // The SN groups come after all the others in the chain; the shared object for 102,
            // 103, 300 and 400 is emitted as ICMSSN102.
            Add("ICMSSN101", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms101);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms102_103_300_400.ICMS_Id > 0)
          {
            Add("ICMSSN102", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icms102_103_300_400);
          }          
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn201.ICMS_Id > 0)
          {
            Add("ICMSSN201", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn201);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn202_203.ICMS_Id > 0)
          {
            Add("ICMSSN202", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn202_203);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn500.ICMS_Id > 0)
          {
            Add("ICMSSN500", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn500);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn900.ICMS_Id > 0)
          {
            Add("ICMSSN900", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmssn900);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmspart.ICMS_Id > 0)
          {
            Add("ICMSPart", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmspart);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmsst.ICMS_Id > 0)
          {
            Add("ICMSST", ralmefen_det.ralmefen_imposto.ralmefen_icms.ralmefen_icmsst);
          }

          /////////////////////////// IPI ///////////////////////////
          if (ralmefen_det.ralmefen_imposto.ralmefen_ipi.IPI_Id > 0)
          {
            Add("IPI", ralmefen_det.ralmefen_imposto.ralmefen_ipi);
          }

          // IPINT wins over IPITrib when both ids are above zero.
          if (ralmefen_det.ralmefen_imposto.ralmefen_ipi.ralmefen_ipint.IPI_Id > 0)
          {
            Add("IPINT", ralmefen_det.ralmefen_imposto.ralmefen_ipi.ralmefen_ipint);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_ipi.ralmefen_ipitrib.IPI_Id > 0)
          {
            Add("IPITrib", ralmefen_det.ralmefen_imposto.ralmefen_ipi.ralmefen_ipitrib);
          }

          //////////////////////////// Imposto de importação ////////////////////////
          if (ralmefen_det.ralmefen_imposto.ralmefen_impostoimportacao.imposto_Id > 0)
          {
            Add("II", ralmefen_det.ralmefen_imposto.ralmefen_impostoimportacao);
          }

          //////////////////////////// PIS ////////////////////////
          Add("PIS", ralmefen_det.ralmefen_imposto.ralmefen_pis);
          // PIS itself is always added, with at most one variant, tried in the order Aliq, Qtde,
          // NT, Outr.
          if (ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisaliq.PIS_Id > 0)
          {
            Add("PISAliq", ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisaliq);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisqtde.PIS_Id > 0)
          {
            Add("PISQtde", ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisqtde);
          }          
          else if (ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisnt.PIS_Id > 0)
          {
            Add("PISNT", ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisnt);
          }
          else if (ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisoutr.PIS_Id > 0)
          {
            Add("PISOutr", ralmefen_det.ralmefen_imposto.ralmefen_pis.ralmefen_pisoutr);

            /////////////////////////// PISST ///////////////////////////
            if (ralmefen_det.ralmefen_imposto.ralmefen_pisst.imposto_Id > 0)
            {
              Add("PISST", ralmefen_det.ralmefen_imposto.ralmefen_pisst);
            }            
          }

           //////////////////////////// COFINS ////////////////////////
          Add("COFINS", ralmefen_det.ralmefen_imposto.ralmefen_cofins);
          // COFINS is always added, but each variant is tested on its own. Unlike PIS, two
          // variants that both have ids above zero are both emitted.
          if (ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsaliq.COFINS_Id > 0)
          {
            Add("COFINSAliq", ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsaliq);
          }

          if (ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsqtde.COFINS_Id > 0)
          {
            Add("COFINSQtde", ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsqtde);
          }

          if (ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsnt.COFINS_Id > 0)
          {
            Add("COFINSNT", ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsnt);
          }

          if (ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsoutr.COFINS_Id > 0)
          {
            Add("COFINSOutr", ralmefen_det.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsoutr);
          }
        } //FOREACH PRODUTOS
      } // IF PRODUTOS

      // The total with ICMSTot, and transp with transporta, are emitted for every note.
      Add("total", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_total);
      Add("ICMSTot", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_total.ralmefen_icmstotal);

      Add("transp", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp);
      Add("transporta", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_transportadora);      

      // veicTransp is included only when a plate is set.
      if(!string.IsNullOrEmpty( enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_veictransp.Placa))
        Add("veicTransp", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_veictransp);

      // No null check is made here, so ralmefen_reboque must be a list, even if it is empty.
      foreach (ralmefenDadosReboque stcreboque in enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_reboque)
      {
        Add("reboque", stcreboque);
      }

      // Billing is emitted only when cobr_Id is above zero. fat always goes with it, and dup items
      // only when the list is non-null.
      if (enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_cobr.cobr_Id > 0)
      {
        Add("cobr", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_cobr);
        Add("fat", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_cobr.ralmefen_fat);

        if (enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_cobr.ralmefen_dup != null)
        {
          foreach (ralmefenDadosDuplicatas dup in enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_cobr.ralmefen_dup)
          {
            Add("dup", dup);
          }
        }
      }
      
      // infAdic appears when either of its two texts is non-empty; when both are empty it is
      // omitted.
      if (!string.IsNullOrEmpty(enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic.InformacoesAdicionaisInteresseFisico) ||
        !string.IsNullOrEmpty(enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic.InformacoesComplementares))
      {
        Add("infAdic", enviNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic);
      }

    }
    #endregion


    /// <summary>
    /// Executa a assinatura do XML
    /// </summary>
    public bool assinaturaXml(string nome)
    {
      // Any exception while rendering, finding the certificate, signing or loading yields false,
      // with no detail passed on.
      try
      {
        System.Xml.XmlDocument xmlIn = new System.Xml.XmlDocument();
        xmlIn = base.getXml();

        // Assinar keeps its output in Assinatura; the signed string is read from XMLStringAssinado
        // afterwards and loaded into the inherited docXml.
        Assinatura.Assinar(xmlIn.InnerXml, EnmNomesTabelas.infNFe.ToString(), Certificado.BuscaCertificado(nome));

        docXml.LoadXml(Assinatura.XMLStringAssinado);

        return true;
      }catch
      {
        return false;
      }
    }
  }
}
