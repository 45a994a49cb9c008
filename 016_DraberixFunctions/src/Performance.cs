/*
 * A shared static stopwatch for timing steps. inicia resets the start mark and the list. Each
 * registra stores a dadosPerf covering the time from the last mark to now, then moves the mark to
 * now, so consecutive calls measure consecutive intervals. inicia must run before registra,
 * because info is null until it does.
 */
using Draberix.Log_Events;
using System;
using System.Collections.Generic;


namespace Draberix.Functions
{
   public static class Performance
   {
       private static LogEvents logEv = new LogEvents();
       private static DateTime inicio;
       private static DateTime total;
       private static List<dadosPerf> info;
       public static void inicia()
       {
           inicio = DateTime.Now;
           total = new DateTime();
           info = new List<dadosPerf>();
       }
       public static void registra(string etapa, bool gravaLog)
       {
           armazena(new dadosPerf(etapa,inicio));
           
       }
       private static void armazena(dadosPerf dados)
       {
           info.Add(dados);
           total.Add(dados.timeSpan);
           inicio = DateTime.Now;
       }
       class dadosPerf
       {
           public string etapa;
           public string duracao;
           public DateTime inicio;
           public DateTime fim;
           public TimeSpan timeSpan;
           public dadosPerf(string etapa, DateTime inicio)
           {
               this.etapa = etapa;
               this.inicio = inicio;
               this.fim = DateTime.Now;
               timeSpan = this.fim.Subtract(inicio);
               // For a 75.4-second step, TotalMinutes is about 1.26, giving "01min 15seg 400mseg
               // ".
               duracao = timeSpan.TotalMinutes.ToString("00") + "min " + timeSpan.Seconds.ToString("00") + "seg " + timeSpan.Milliseconds.ToString("000") + "mseg "; 
           }
       }
   }

}
