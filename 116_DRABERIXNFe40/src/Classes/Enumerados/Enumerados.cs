#region Using's


#endregion

namespace DRABERIX.NFe40.Classes.Enumerados
{
    /// <summary>
    /// Bandeiras de cartoes de Crédito e debito
    /// </summary>
    public enum BandeiraCartao
    {
        /// <summary>
        /// Explicit 1 for the first brand. The following members count up: mastercard 2,
        /// americanExpress 3 and so on through Cabal 9. Inserting a member in the middle shifts
        /// every later value.
        /// </summary>
        visa = 1,
        mastercard,
        americanExpress,
        sorocred,
        DinersClub,
        Elo,
        Hipercard,
        Aura,
        Cabal,
        /// <summary>
        /// Explicit 99 for any other brand, so it stays fixed no matter how many members come
        /// before it.
        /// </summary>
        outros = 99
    }

    /// <summary>
    /// Código correspondente ao serviço prestado de acordo com a lista de serviços anexa à Lei Complementar Federal nº 116/2003. 
    /// Serão aceitos apenas os serviços descritos na lista de serviços e somente até o segundo nível.
    /// https://www.nfe.fazenda.gov.br/portal/principal.aspx?versao=110&tipoConteudo=Q7FOi/1zgY4=&msg=
    /// </summary>
    public enum CodigoListaServicos
    {
        /// <summary>
        /// Starts at 0, not 101. The numeric value is the position in this list, not the service
        /// code in the name: codigo101 is 0, codigo102 is 1, codigo201 is 8. Gaps such as
        /// codigo109, codigo301, codigo714, codigo715, codigo1301 and codigo1707 mean the names
        /// cannot be recovered from the value by arithmetic.
        /// </summary>
        codigo101 = 0,
        /// <summary>
        /// Each member's value depends on its position. Adding, removing or reordering any member
        /// changes the value of every member after it, and stored or cast values would then point
        /// to different items.
        /// </summary>
        codigo102, //	1.02 - Análise e desenvolvimento de sistemas; - 
        codigo103, //	1.03 - Elaboração de programas de computador, inclusive de jogos eletrônicos; -p
        codigo104, //	1.04 - Elaboração de programas de computadores, inclusive de jogos eletrônicos, sob encomenda - p
        codigo105, // 	1.05 - Licenciamento ou cessão de direito de uso de programas de computação; -
        codigo106,
        codigo107,
        codigo108,
        /// <summary>
        /// From here on, values no longer follow the item numbers in the names, because codigo109
        /// is not present. codigo201 is 8 and codigo302 is 9.
        /// </summary>
        codigo201, // O ex 01 do item 2 não existe na LC 116/03
        /// <summary>
        /// The list jumps from codigo201 to codigo302, with no codigo301 member.
        /// </summary>
        codigo302,
        codigo303, // - 3.03 -Administração de fundos quaisquer, carteira de valores mobiliários ou de contrato de consórcio, inclusive daqueles realizados por entidades de previdência complementar e de capitalização; -
        codigo304, // - 3.04 - Arrendamento mercantil (leasing) de quaisquer bens, inclusive cessão de direitos e obrigações, substituição de garantia, alteração, cancelamento e registro de contrato, e demais serviços relacionados ao arrendamento mercantil (leasing);
        codigo305, // - 3.05 - Cessão de direito de uso de marcas e de sinais de propaganda
        codigo401, // - 4.01 - Medicina e biomedicina;
        codigo402, // - 4.02 - Análises clínicas, patologia, eletricidade médica, radioterapia, quimioterapia, ultra-sonografia, ressonância magnética, radiologia, tomografia e congêneres;
        codigo403, // - 4.03 - Hospitais, clínicas, laboratórios, sanatórios, manicômios, casas de saúde, prontos-socorros, ambulatórios e congêneres, inclusive apoio a exames complementares
        codigo404, // - 4.04 - Instrumentação cirúrgica;
        codigo405, //- 4.05 - Acupuntura;
        codigo406, //- 4.06 - Enfermagem, inclusive serviços auxiliares;
        codigo407, //- 4.07 - Serviços farmacêuticos;
        codigo408, //- 4.08 - Terapia ocupacional, fisioterapia e fonoaudiologia;
        codigo409, //- 4.09 - Terapias de qualquer espécie destinadas ao tratamento físico, orgânico e mental;
        codigo410, //- 4.10 - Nutrição;
        codigo411, //- 4.11 - Obstetrícia;
        codigo412, //- 4.12 - Odontologia;
        codigo413, //- 4.13 - Ortóptica;
        codigo414, //- 4.14 - Próteses sob encomenda;
        codigo415, //- 4.15 - Psicanálise;
        codigo416, //- 4.16 - Psicologia;
        codigo417,
        codigo418,
        codigo419,
        codigo420,
        codigo421,
        codigo422,
        codigo423,
        codigo501, //5.01 - Medicina veterinária e zootecnia;
        codigo502, //5.02 - Hospitais, clínicas, ambulatórios, prontos-socorros e congêneres, na area veterinária;
        codigo503, //5.03 - Laboratórios de análises na área veterinária;
        codigo504, //5.04 - Inseminação artificial, fertilização in vitro e congêneres;
        codigo505, //5.05 - Bancos de sangue, leite, pele, olhos, óvulos, sêmen e congêneres;
        codigo506, //5.06 - Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie;
        codigo507, //5.07 - Unidade de atendimento, assistência ou tratamento móvel e congêneres;
        codigo508, //5.08 - Planos de atendimento e assistência médico-veterinária;
        codigo509, //5.09 - Guarda, tratamento, amestramento, embelezamento, alojamento e congêneres;
        codigo601, //6.01 - Barbearia, cabeleireiros, manicuros, pedicuros e congêneres;
        codigo602, //6.02 - Esteticistas, tratamento de pele, depilação e congêneres;
        codigo603, //6.03 - Banhos, duchas, sauna, massagens e congêneres;
        codigo604, //6.04 - Ginástica, dança, esportes, natação, artes marciais e demais atividades físicas;
        codigo605, //6.05 - Centros de emagrecimento, spa e congêneres
        codigo701, //7.01 - Engenharia, agronomia, agrimensura, arquitetura, geologia, urbanismo, paisagismo e congêneres
        codigo702, //7.02 - Execução, por administração, empreitada ou subempreitada, de obras de construção civil, hidráulica ou elétrica e de outras obras semelhantes, inclusive sondagem, perfuração de poços, escavação, drenagem e irrigação, terraplanagem, pavimentação, concretagem e a instalação e montagem de produtos, peças e equipamentos (exceto o fornecimento de mercadorias produzidas pelo prestador de serviços fora do local da prestação dos serviços, que fica sujeito ao ICMS).
        codigo703, //7.03 - Elaboração de planos diretores, estudos de viabilidade, estudos organizacionais e outros, relacionados com obras e serviços de engenharia; elaboração de anteprojetos, projetos básicos e projetos executivos para trabalhos de engenharia.
        codigo704, //7.04 - Demolição.
        codigo705, //7.05 - Reparação, conservação e reforma de edifícios, estradas, pontes, portos e congêneres.
        codigo706, //7.06 - Colocação e instalação de tapetes, carpetes, assoalhos, cortinas, revestimentos de parede, vidros, divisórias, placas de gesso e congêneres, com material fornecido pelo tomador do serviço.
        codigo707, //7.07 - Recuperação, raspagem, polimento e lustração de pisos e congêneres.
        codigo708, //7.08 - Calafetação.
        codigo709, //7.09 - Varrição, coleta, remoção, incineração, tratamento, reciclagem, separação e destinação final de lixo, rejeitos e outros resíduos quaisquer.
        codigo710, //7.10 - Limpeza e dedetização.
        codigo711, //7.11 - Decoração e jardinagem, inclusive corte e poda de árvores.
        codigo712, //7.12 - Controle e tratamento de efluentes de qualquer natureza e de agentes físicos, químicos e biológicos.
        codigo713, //7.13 - Dragagem.
        /// <summary>
        /// codigo714 and codigo715 are not members, so codigo716 comes right after codigo713 with
        /// the next consecutive value.
        /// </summary>
        codigo716, //7.16 - Acompanhamento e fiscalização da execução de obras de engenharia, arquitetura e urbanismo.
        codigo717, //7.17 - Aerofotogrametria (inclusive interpretação), cartografia, mapeamento, levantamentos topográficos, batimétricos, geofísicos e congêneres.		
        codigo718, //7.18 - Pesquisa, perfuração, cimentação, mergulho, perfilagem, concretação, testemunhagem, pescaria, estimulação e outros serviços relacionados com a exploração e explotação de petróleo, gás natural e de outros recursos minerais.	
        codigo719, //7.19 - Nucleação e bombardeamento de nuvens e congêneres.	
        codigo720, //7.20 - 7.20 Serviços de programação, pilotagem, controle e avaliação de tráfego (aéreo, marítimo e terrestre).	
        codigo721, //7.21 - Serviços de formatação de provas de concursos públicos e exames vestibulares (Incluído pela Lei Complementar nº 157, de 29/12/2016).	
        codigo722, //7.22 - Serviços de montagem de estandes para feiras, congressos e congêneres (Incluído pela Lei Complementar nº 157, de 29/12/2016).
        codigo801, //8.01 - Ensino regular pré-escolar, fundamental, médio e superior
        codigo802, //8.02 - Instrução, treinamento, orientação pedagógica e educacional, avaliação de conhecimentos de qualquer natureza
        codigo901, //9.01 - Elaboração de ficha, carnê, guia de recolhimento, boleto de cobrança e congêneres, para clientes
        codigo902, //9.02 - Elaboração de cálculos, cálculos de tempo e serviços congêneres, para clientes
        codigo903, //9.03 - Elaboração de desenhos, cálculos e outros serviços técnicos sem a participação do profissional
        codigo1001, //10.01 - Agenciamento de notícias;
        codigo1002, //10.02 - Agenciamento de publicidade e propaganda
        codigo1003, //10.03 - Agenciamento, exceto o de mão-de-obra e o de notícias e de publicidade e propaganda
        codigo1004, //10.04 - Agenciamento de patentes
        codigo1005, //10.05 - Agenciamento de marcas e congêneres
        codigo1006, //10.06 - Representação de qualquer natureza, exceto a comercial e a de seguros
        codigo1007, //10.07 - Leilões (Incluído pela Lei Complementar nº 157, de 29/12/2016)
        codigo1008, //10.08 - Intermediação de títulos em bolsas de valores, mercadorias e futuros (Incluído pela Lei Complementar nº 157, de 29/12/2016) 
        codigo1009, //10.09 - 10.09 Agenciamento e intermediação de bilhetes em geral - por qualquer meio ou processo - que não seja serviços de transporte (Incluído pela Lei Complementar nº 157, de 29/12/2016).
        codigo1010, //10.10 - Agenciamento e intermediação de publicidade e propaganda - INTERNET (Incluído pela Lei Complementar nº 157, de 29/12/2016).
        codigo1101, //11.01 - Guarda e estacionamento de veículos terrestres automotores, de aeronaves e de embarcações.
        codigo1102, //11.02 - Vigilância, segurança ou monitoramento de bens e pessoas.
        codigo1103, //11.03 - Escolta, inclusive de veículos e cargas.
        codigo1104, //11.04 - Armazenamento, depósito, carga, descarga, arrumação e guarda de bens de qualquer espécie.
        codigo1201, //12.01 - Espetáculos teatrais. C L D
        codigo1202, //12.02 - Exibições cinematográficas.
        codigo1203, //12.03 - Espetáculos circenses.
        codigo1204, //12.04 - Programas de auditório 
        codigo1205, //12.05 — Parques de diversões, centros de lazer e congêneres.
        codigo1206, //12.06 - Boates, taxi-dancing e congêneres.
        codigo1207, //12.07 - Shows, ballet, danças, desfiles, bailes, óperas, concertos, recitais, festivais e congêneres.
        codigo1208, //12.08 - Feiras, exposições, congressos, feiras e congêneres.
        codigo1209, //12.09 - Bilhares, boliches e diversões eletrônicas ou não.
        codigo1210, //12.10 - Corridas e competições de animais.
        codigo1211, //12.11 - Competições esportivas ou de destreza física ou intelectual, com ou sem a participação do espectador.
        codigo1212, //12.12 - Execução de música.
        codigo1213, //12.13 - Produção, mediante ou sem encomenda prévia, de eventos, espetáculos, entrevistas, “shows”, ballet”, danças, desfiles, bailes, óperas, concertos, recitais, festivais e congêneres.
        codigo1214, //12.14 - Fornecimento de música para ambientes fechados ou não, mediante transmissão por qualquer processo.
        codigo1215, //12.15 - Desfiles de blocos carnavalescos ou folclóricos, trios elétricos e congêneres.
        codigo1216, //12.16 - Exibição de filmes, entrevistas, musicais, espetáculos, shows, concertos,  desfiles, óperas, competições esportivas,  de destreza intelectual ou congêneres.
        codigo1217, //12.17 - Recreação e animação, inclusive em festas e eventos de qualquer natureza.
        /// <summary>
        /// The list moves from codigo1217 straight to codigo1302, with no codigo1301 member.
        /// </summary>
        codigo1302, //13.02 - Programação.
        codigo1303, //13.03 - Processamento, armazenamento, hospedagem ou similares.
        codigo1304, //13.04 - Elaboração de programas de computadores, inclusive de jogos eletrônicos.
        codigo1305, //13.05 - Licenciamento ou cessão de direito de uso de programas de computação.
        codigo1401, //14.01 - Lubrificação, limpeza, lustração, revisão, carga e recarga, conserto, restauração, blindagem, manutenção e conservação de máquinas, veículos, aparelhos, equipamentos, motores, elevadores ou de qualquer objeto.
        codigo1402, //14.02 - Assistência técnica.
        codigo1403, //14.03 - Recondicionamento de motores (exceto peças e partes empregadas, que ficam sujeitas ao ICMS).
        codigo1404, //14.04 - Recauchutagem ou regeneração de pneus.
        codigo1405, //14.05 - Restauração, recondicionamento, acondicionamento, pintura, beneficiamento, lavagem, secagem, tingimento, galvanoplastia, anodização, corte, recorte, polimento, plastificação e congêneres, de objetos quaisquer.
        codigo1406, //14.06 - Instalação e montagem de aparelhos, máquinas e equipamentos, inclusive montagem industrial, prestados ao usuário final, exclusivamente com a aplicação ou emprego de partes e peças de sua own propriedade.
        codigo1407, //14.07 - Colocação de molduras e congêneres.
        codigo1408, //14.08 - Encadernação, gravação e douração de livros, revistas e congêneres.
        codigo1409, //14.09 - Alfaiataria e costura, quando o material for fornecido pelo usuário final, exceto aviamento.
        codigo1410, //14.10 - Tinturaria e lavanderia.
        codigo1411, //14.11 - Tapeçaria e reforma de estofamentos em geral.
        codigo1412, //14.12 - Funilaria e lanternagem.
        codigo1413, //14.13 - Carpintaria e serralheria.
        codigo1501, //15.01 - Administração de fundos quaisquer, de consórcio, de cartão de credito ou débito e congêneres, de carteira de clientes, de cheques pré-datados e congêneres.
        codigo1502, //15.02 - Abertura de contas em geral, inclusive conta-corrente, conta de investimentos e aplicação e caderneta de poupança, no País e no exterior, bem como a manutenção das referidas contas ativas e inativas.
        codigo1503, //15.03 - Locação e manutenção de cofre particular, white box (quadro de comunicação interna) e congêneres.
        codigo1504, //15.04 - Fornecimento ou emissão de atestados em geral, inclusive atestado de idoneidade, atestado de capacidade financeira e congêneres.
        codigo1505, //15.05 - Cadastro, elaboração de ficha cadastral, renovação cadastral e congêneres, inclusão ou exclusão no cadastro de emitentes de cheques sem fundos, fornecimento de posição cadastral de clientes, emissão de segunda via de informativo e congêneres.
        codigo1506, //15.06 - Emissão, reemissão e fornecimento de avisos, comprovantes e documentos em geral; abono de firmas; coleta e entrega de documentos, bens e valores; comunicação com outra agência ou com a administração central; licenciamento eletrônico de veículos; transferência de veículos; agenciamento fiduciário ou depositário; devolução de bens em custódia.
        codigo1507, //15.07 - Acesso, movimentação, atendimento e consulta a contas em geral, por qualquer meio ou processo, inclusive por telefone, fac-símile, internet e telex, acesso a terminais de atendimento, inclusive vinte e quatro horas, acesso a outro banco e a rede compartilhada; emissão, reemissão e alteração deentorpecente, licença de altera do, cadernetas, formulários, documentos, carnês, certificados, comprovantes de depósitos e de operações em geral; serviços de Caixa: recebimento, por qualquer meio ou processo, de contribuições, tributos, mensalidades e congêneres, recebimento de créditos, emissão de carnês, fornecimento de segunda via de carnês, reemissão de documento de arrecadação e fornecimento de saldo em contas mediante cartões; ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo; transferência de contas, interna ou externa, por qualquer meio ou processo, inclusive em terminal de auto-atendimento, internet, telefone e telex.
        codigo1508, //15.08 - Emissão, fornecimento e devolução de cheques, cheques administrativos, cheques de viagem e papéis de crédito em geral; fornecimento de cópia de cheque; devolução de cheques; sustação, cancelamento e oposição de cheques; ordem de pagamento, substituição, alteração ou cancelamento, e não recebimento de ordem de pagamento; e substituição, alteração ou cancelamento de cheque.
        codigo1509, //15.09 - Transferência de crédito e débito; débito em conta; emissão, concessão, renovação e manutenção de cartão magnético, cartão de crédito e débito, cartão de saque; e código confidencial, por qualquer meio ou processo.
        codigo1510, //15.10 - Compensação de cheques e títulos em geral; informações sobre devolução de títulos e outros papéis; retorno de títulos e outros papéis.
        codigo1511, //15.11 - Liquidação de títulos em geral, por qualquer meio ou processo, inclusive em terminais pontos de venda ou em terminais de auto-atendimento.
        codigo1512, //15.12 - Custódia em geral, inclusive de títulos e valores mobiliários, por qualquer meio ou processo; registro, baixa, averbação e outros serviços relacionados com títulos e outros papéis (como protesto de nota promissória, reapresentação de título, arquivamento de avalista).
        codigo1513, //15.13 - Fornecimento, emissão, reemissão de avisos de débito ou de crédito, guia de depósito, ficha de compensação, avisos de lançamento e outros, serviços de conciliação bancária, conciliação de contas-correntes, encerramento e apuração, escrituração de contas em geral, bem como o estorno dos serviços mencionados neste item, inclusive em terminal de auto-atendimento ou terminal pontos de venda.
        codigo1514, //15.14 - Devolução de bens custodiados em geral, inclusive de títulos por qualquer meio ou processo.
        codigo1515, //15.15 - Acesso e manutenção de contas em geral por meio de cartão magnético ou assemelhados, da internet, por comando eletrônico, físico ou verbal,inclusive por meio de usuários, chaves, senhas cadastradas, dados biométricos e assemelhados; administração de consórcio.
        codigo1516, //15.16 - Emissão, reemissão e liberação de laudo ou parecer técnico, sobre imóveis em geral, a pedido de outra instituição financeira.
        codigo1517, //15.17 - Fornecimento de posição de conta em geral.
        codigo1518, //15.18 - Consultoria e assessoria econômico-financeira, prestada ou não a usuários de serviços financeiros ou no mercado de capitais.
        codigo1601, //16.01 - Serviços de transporte coletivo municipal rodoviário de passageiros.
        codigo1701, //17.01 - Assessoria ou consultoria de qualquer natureza, não contida em outros itens desta lista; análise, exame, pesquisa, coleta, compilação e fornecimento de dados e informações de qualquer natureza, inclusive cadastro e similares.
        codigo1702, //17.02 - Datilografia, digitação, estenografia, expediente, secretaria em geral, resposta audível, redação, edição, interpretação, revisão, tradução, apoio e infra-estrutura administrativa e congêneres.
        codigo1703, //17.03 - Planejamento, coordenação, programação ou organização técnica, financeira ou administrativa.
        codigo1704, //17.04 - Recrutamento, agenciamento, seleção e colocação de mão-de-obra.
        codigo1705, //17.05 - Fornecimento de mão-de-obra, mesmo em caráter temporário, inclusive de empregados ou trabalhadores, avulsos ou temporários, contratados pelo prestador de serviço.
        codigo1706, //17.06 - Propaganda e publicidade, inclusive promoção de vendas, planejamento de campanhas ou sistemas de publicidade, elaboração de desenhos, textos e demais materiais publicitários.
        /// <summary>
        /// codigo1708 follows codigo1706 directly, since no codigo1707 member exists.
        /// </summary>
        codigo1708, //17.08 - Franchising.
        codigo1709, //17.09 - Perícias, laudos, exames técnicos e análises técnicas.
        codigo1710, //17.10 - Planejamento, organização e administração de feiras, exposições, congressos e congêneres.
        codigo1711, //17.11 - Organização de festas e recepções; bufê (exceto o fornecimento de alimentação e bebidas, que fica sujeito ao ICMS).
        codigo1712, //17.12 - Administração em geral, inclusive de bens e negócios de terceiros.
        codigo1713, //17.13 - Leiloeiros e congêneres.
        codigo1714, //17.14 - Advocacia.
        codigo1715, //17.15 - Arbitragem de qualquer espécie, inclusive jurídica.
        codigo1716, //17.16 - Auditoria.
        codigo1717, //17.17 - Análise de Organização e Métodos.
        codigo1718, //17.18 - Atuária e cálculos técnicos de qualquer natureza.
        codigo1719, //17.19 - Contabilidade, inclusive serviços técnicos e auxiliares
        codigo1720, //17.20 - Consultoria e assessoria econômica ou financeira.
        codigo1721, //17.21 - Estatística.
        codigo1722, //17.22 - Cobrança em geral.
        codigo1723, //17.23 - Assessoria, análise, avaliação, atendimento, consulta, cadastro, seleção, gerenciamento de informações, administração de contas a receber ou a pagar e em geral, relacionados a operações de faturização (factoring).
        codigo1724, //17.24 - Apresentação de palestras, conferências, seminários e congêneres.
        codigo1801, //18.01 - Serviços de regulação de sinistros vinculados a contratos de seguros; inspeção e avaliação de riscos para cobertura de contratos de seguros; prevenção e gerencia de riscos seguráveis e congêneres.
        codigo1901, //19.01 - Serviços de distribuição e venda de bilhetes e demais produtos de loteria, bingos, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres.
        codigo2001, //20.01 - Serviços portuários, ferroportuários, utilização de porto, movimentação de passageiros, reboque de embarcações, rebocador escoteiro, atracação, desatracação, serviços de praticagem, capatazia, armazenagem de qualquer natureza, serviços acessórios, movimentação de mercadorias, serviços de apoio marítimo, de movimentação ao largo, serviços de armadores, estiva, conferência, logística e congêneres.
        codigo2002, //20.02 - Serviços aeroportuários, utilização de aeroporto, movimentação de passageiros, atendimento a aeronaves e congêneres.
        codigo2003, //20.03 - Serviços de terminais rodoviários, ferroviários, metroviários, movimentação de passageiros, mercadorias, inclusive suas operações, logística e congêneres
        codigo2101, //21.01 - Serviços de registros públicos, cartorários e notariais.
        codigo2201, //22.01 - Serviços de exploração de rodovia mediante cobrança de preço ou pedágio dos usuários, envolvendo execução de serviços de conservação, manutenção, melhoramentos para adequação de capacidade e segurança de trânsito, operação, monitoração, assistência aos usuários e outros serviços definidos em contratos, atos de concessão ou de permissão ou em normas oficiais.
        codigo2301, //23.01 - Serviços de programação e comunicação visual, desenho industrial e congêneres.
        codigo2401, //24.01 - Serviços de chaveiros, confecção de carimbos, placas, sinalização visual, banners, adesivos e congêneres.
        codigo2501, //25.01 - Funerais, inclusive fornecimento de caixão, urna ou esquifes; aluguel de capela; transporte do corpo cadavérico; fornecimento de flores, coroas e outros paramentos; desembaraço de certidão de óbito; fornecimento de véu, essa e outros adornos; embalsamento, embandeiramento, arrumação e demais serviços relacionados com funerais.
        codigo2502, //25.02 - Cremação de corpos e partes de corpos cadavéricos
        codigo2503, //25.03 - Planos ou convênio funerários
        codigo2504, //25.04 - Manutenção e conservação de jazigos e cemitérios	
        codigo2601, //26.01 - Serviços de coleta, remessa ou entrega de correspondências, documentos, objetos, bens ou valores, inclusive pelos correios e seus agentes franqueados; courrier e congêneres.
        codigo2701, //27.01 - Serviços de assistência social.
        codigo2801, //28.01 - Serviços de avaliação de bens e serviços de qualquer natureza.
        codigo2901, //29.01 - Serviços de biblioteconomia.
        codigo3001, //30.01 - Serviços de biologia, biotecnologia e química.
        codigo3101, //31.01 - Serviços técnicos em edificações, eletromecânica, eletrônica, eletrotécnica, engenharia civil, estradas, pontes, portos e ferrovias, geodésia, geodinâmica, geofísica, geologia, geomecânica, geoprocessamento, georreferenciamento, sensoriamento remoto, tecnologia mineral e congêneres.
        codigo3201, //32.01 - Serviços de desenhos técnicos.
        codigo3301, //33.01 - Serviços de desembaraço aduaneiro, comissários, despachantes e congêneres.
        codigo3401, //34.01 - Serviços de investigações particulares, detetives e congêneres.
        codigo3501, //35.01 - Serviços de reportagem, assessoria de imprensa, jornalismo e relações públicas.
        codigo3601, //36.01 - Serviços de meteorologia.
        codigo3701, //37.01 - Serviços de artistas, atletas, modelos e manequins.
        codigo3801, //38.01 - Serviços de museologia.
        codigo3901, //39.01 - Serviços de ourivesaria e lapidação (quando o material for fornecido pelo tomador do serviço, o valor da mão-de-obra está sujeito ao ISS. O valor das mercadorias fornecidas pelo prestador dos serviços fica sujeito ao ICMS).
        /// <summary>
        /// Last member. Its value is the count of members minus one, not 4001.
        /// </summary>
        codigo4001, //40.01 - Obras de arte sob encomenda.
    };

    /// <summary>
    /// Código da Situação Tributária do COFINS
    /// </summary>
    public enum CodigoSituacaoTributariaCofins
    {
        /// <summary>
        /// Zero placeholder with no tax situation. A default or unset
        /// CodigoSituacaoTributariaCofins reads as this member.
        /// </summary>
        nulo = 0,
        /// <summary>
        /// 01 – Operação Tributável com Alíquota Básica;
        /// </summary>
        operacaoTributavelAliquotaNormal,
        /// <summary>
        /// 02 – Operação Tributável com Alíquota Diferenciada;
        /// </summary>
        operacaoTributavelAliquotaDiferenciada,
        /// <summary>
        /// 03 – Operação Tributável com Alíquota por Unidade de Medida de Produto
        /// </summary>
        operacaoTributavel,
        /// <summary>
        /// 04 – Operação Tributável Monofásica –Revenda a Alíquota Zero
        /// </summary>
        operacaoTributavelMonofasica,

        /// <summary>
        /// 06 – Operação Tributável a Alíquota Zero
        /// </summary>
        operacaoTributavelAliqZero = 06,
        /// <summary>
        /// 07 – Operação Isenta da Contribuição
        /// </summary>
        operacaoIsentaContribuicao,
        /// <summary>
        /// 08 – Operação sem Incidência da Contribuição
        /// </summary>
        operacaoSemIncidenciaContribuicao,
        /// <summary>
        /// 09 – Operação com Suspensão da Contribuição
        /// </summary>
        operacaoComSuspensaoContribuicao,
        /// <summary>
        /// 99 – Outras Operações
        /// </summary>
        outrasOperacoes = 99
    }

    /// <summary>
    /// Código de Situação Tributária do IPI
    /// </summary>
    public enum CodigoSituacaoTributariaIpi
    {
        /// <summary>
        /// 00 - Entrada com Recuperação de Crédito
        /// </summary>
        entradaComRecuperacaoDeCredito = 0,

        /// <summary>
        /// 01 – Entrada Tributada com Alíquota Zero 
        /// </summary>
        entradaTributadaComAliquotaZero,

        /// <summary>
        /// 02 – Entrada Isenta
        /// </summary>
        entradaIsenta,

        /// <summary>
        /// 03 – Entrada Não Tributada
        /// </summary>
        entradaNaoTributada,

        /// <summary>
        /// 04 – Entrada Imune
        /// </summary>
        entradaImune,

        /// <summary>
        /// 05 – Entrada com Suspensão
        /// </summary>
        entradaComSuspensao,

        /// <summary>
        /// 49 – Outras Entradas
        /// </summary>
        outrasEntradas = 49,

        /// <summary>
        /// 50 – Saída Tributada
        /// </summary>
        saidaTributada,

        /// <summary>
        /// 51 – Saída Tributada com Alíquota Zero
        /// </summary>
        saidaTributadaComAliquotaZero,

        /// <summary>
        /// 52 – Saída Isenta
        /// </summary>
        saidaIsenta,

        /// <summary>
        /// 53 – Saída Não Tributada
        /// </summary>
        saidaNaoTributada,

        /// <summary>
        /// 54 – Saída Imune
        /// </summary>
        saidaImune,

        /// <summary>
        /// 55 – Saída com Suspensão
        /// </summary>
        saidaComSuspensao,

        /// <summary>
        /// 99 – Outras saídas
        /// </summary>
        outrasSaidas = 99
    }
}
