/*
 * Computes indicator values for the current movement day from dtINDICADORES queries. These include
 * open command count, paid group count, totals, average ticket per person, average value per paid
 * group, and total and average stay time. Several methods build on others: ValorTicketCliente
 * combines the people count with the paid total, while the two averages divide by
 * MesasPagasDataAtual. Every call queries the database again, since nothing is cached. Each
 * division replaces a zero divisor with 1.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.MapaMesa
{
    public class bsINDICADORES
    {
        private dtINDICADORES dtI;
        public bsINDICADORES(DatabaseConnection db)
        {
            this.dtI = new dtINDICADORES(db);
        }
        /// <summary>
        /// Returns, as text, the count of distinct codes that have a STATUS 1 sale row.
        /// </summary>
        public string MesasAtivas()
        {
            string mesasAtivas = dtI.SelecionaMesasAtivas();
            return mesasAtivas;
        }
        /// <summary>
        /// Divides the paid total by the summed people count, so 600.00 over 12 people gives 50.00.
        /// With 0 people the divisor becomes 1 and the result equals the total.
        /// </summary>
        public decimal ValorTicketCliente()
        {
            decimal valorTicketCliente = new decimal();
            decimal valorTotalMesasPagasDataAtual = new decimal();
            int totalPessasMesasPagas = 0;

            totalPessasMesasPagas = this.NumeroTotalPessoasMesasPagas();
            valorTotalMesasPagasDataAtual = this.ValorTotalMesasPagasDataAtual();

            valorTicketCliente = valorTotalMesasPagasDataAtual / (totalPessasMesasPagas == 0 ? 1 : totalPessasMesasPagas);
            return valorTicketCliente;
        }

        /// <summary>
        /// Counts rows, not the MESASPAGAS values. Each row is one CODCOMANDA/IDPDV group of STATUS
        /// 2 sales, so one code paid under two IDPDV values counts twice. The result equals
        /// Rows.Count.
        /// </summary>
        public int MesasPagasDataAtual()
        {
            int MesasPagasDataAtual = 0;
            DataSet DSMesasPagasDataAtual = this.dtI.SelecionaMesasPagasDataAtual();
            if (DSMesasPagasDataAtual.Tables.Count > 0 && DSMesasPagasDataAtual.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < DSMesasPagasDataAtual.Tables[0].Rows.Count; i++)
                {
                    MesasPagasDataAtual++;
                }
            }
            return MesasPagasDataAtual;
        }
        public decimal ValorTotalMesasPagasDataAtual()
        {
            decimal ValorTotalDataAtual = new decimal();
            ValorTotalDataAtual = this.dtI.SelecionaValorTotalMesasPagasDataAtual();
            return ValorTotalDataAtual;

        }
        public decimal ValorTotalMesasDataAtual()
        {
            decimal ValorTotalDataAtual = new decimal();
            ValorTotalDataAtual = this.dtI.SelecionaValorTotalMesasDataAtual();
            return ValorTotalDataAtual;
        }
        public decimal ValorTotalMesasUltimaHora()
        {
            decimal ValorUltimaHora = this.dtI.SelecionaValorTotalMesasUltimaHora();
            return ValorUltimaHora;
        }

        /// <summary>
        /// Averages the paid total per paid group and returns 0 when either the count or the total
        /// is not positive. Output has a literal "R$ " prefix with culture-dependent separators;
        /// 1234.50 over 2 groups gives 617.25, e.g. "R$ 617,25" under pt-BR.
        /// </summary>
        public string ValorMedioMesasPagas()
        {
            
            int totalMesasPagasDataAtual = this.MesasPagasDataAtual();
            decimal valorTotalMesasPagasDataAtual = this.ValorTotalMesasPagasDataAtual();
            decimal ValorMedioMesas = new decimal();
            if (totalMesasPagasDataAtual > 0 && valorTotalMesasPagasDataAtual > 0)
            {
                ValorMedioMesas = valorTotalMesasPagasDataAtual / (totalMesasPagasDataAtual == 0 ? 1 : totalMesasPagasDataAtual);
            }
            return ValorMedioMesas.ToString("R$ #,##0.00");
        }
        /// <summary>
        /// Sums NRPESSOAS over rows grouped by CODCOMANDA, NRPESSOAS and IDPDV, so identical rows
        /// inside one group count only once.
        /// </summary>
        public int NumeroTotalPessoasMesasPagas()
        {
            int totalPessoasMesasPagass = 0;
            DataSet DSValorMedioMesas = this.dtI.SelecionaNumeroPessoasTotalMesasPagas();
            if (DSValorMedioMesas.Tables.Count > 0 && DSValorMedioMesas.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < DSValorMedioMesas.Tables[0].Rows.Count; i++)
                {
                    totalPessoasMesasPagass += ConvertValue.ToInt("NRPESSOAS", i, DSValorMedioMesas);
                }
            }
            return totalPessoasMesasPagass;
        }
        /// <summary>
        /// Reads each HRPERMANENCIA as a DateTime and uses only its hour, minute and second,
        /// ignoring the date part. It adds these up, so 01:20:00 plus 00:50:00 gives 02:10:00.
        /// </summary>
        public TimeSpan TempoTotalMesasPagasDataAtual()
        {
            TimeSpan tempoTotal= new TimeSpan();
            tempoTotal=new TimeSpan();
            TimeSpan converteMesasPagasDataAtual;
            DateTime baseTime = new DateTime(0L);
            DataSet DSMesasPagasDataAtual = this.dtI.SelecionaTempoMesasPagasDataAtual();
            if (DSMesasPagasDataAtual.Tables.Count > 0 && DSMesasPagasDataAtual.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < DSMesasPagasDataAtual.Tables[0].Rows.Count; i++)
                {
                    DateTime tempoMesasPagasDataAtual = ConvertValue.ToDateTime("HRPERMANENCIA", i, DSMesasPagasDataAtual);
                    converteMesasPagasDataAtual = new TimeSpan(tempoMesasPagasDataAtual.Hour, tempoMesasPagasDataAtual.Minute, tempoMesasPagasDataAtual.Second);
                    TimeSpan tempoTotalMesasPaga = tempoTotal.Add(converteMesasPagasDataAtual);
                    tempoTotal=tempoTotalMesasPaga;
                }
            }
            return tempoTotal;
        }

        public string TempoMedioMesasPagasDataAtual()
        {
            TimeSpan timeIntervalMedio = new TimeSpan();
            TimeSpan timeTotalMedio = this.TempoTotalMesasPagasDataAtual();
            int totalMesasPagasDataAtual = this.MesasPagasDataAtual();
            // Average in ticks over the paid group count; with no paid groups the divisor is 1, so
            // the total itself is used.
            timeIntervalMedio = TimeSpan.FromTicks(timeTotalMedio.Ticks / (totalMesasPagasDataAtual==0 ? 1 : totalMesasPagasDataAtual));
            // The fixed date only hosts the time for formatting. Only the Hours, Minutes and
            // Seconds components are copied, so an average of 1h05m30s prints 01:05:30.
            DateTime dtMedio = new DateTime(1991, 01, 01, timeIntervalMedio.Hours, timeIntervalMedio.Minutes, timeIntervalMedio.Seconds);

            return dtMedio.ToString("HH:mm:ss");

        }
    }
}
