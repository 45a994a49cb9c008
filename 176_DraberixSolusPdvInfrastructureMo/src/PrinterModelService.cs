/*
 * Loads a company's printer list from the Akavache user-account cache and refreshes it from the
 * API. `GetPrinters` uses `GetAndFetchLatest` under the key "printers" plus the company id, with
 * `GetRemotePrintersAsync` as the fetch. `GetRemotePrintersAsync` first reads the cached list. It
 * returns that list when offline; otherwise it calls the API under a Polly retry policy, publishes
 * a `LoadingMessage` and maps the results to new `PrinterModel` objects.
 */
namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    using Akavache;
    using MvvmCross.Plugin.Messenger;
    using Polly;
    using System;
    using System.Linq;
    using System.Net;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    using Draberix.Solus.Pdv.Application.Messages;
    using Draberix.Solus.Pdv.Application.Services;
    using Draberix.Solus.Pdv.Application.ViewModels.Models;
    using Fusillade;
    using System.Collections.Generic;

    public class PrinterModelService : IPrinterModelService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMvxMessenger _messenger;

        public PrinterModelService(IApiService apiService, IConnectivityService connectivityService, IMvxMessenger messenger)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        /// <summary>
        /// Primeiro busca as impressoras pelo cache, depois caso exista algo de novo chama novamente a API para buscar os registros
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<PrinterModel>> GetPrinters(int companyId, IObserver<IEnumerable<PrinterModel>> observer)
        {
            // Stays null on the observer path, so callers passing an observer get null back and
            // receive data only through the observer.
            IEnumerable<PrinterModel> getPrintersTask = null;

            var userAccount = BlobCache.UserAccount;

            // The predicate receives the cached entry's creation time and asks for a fetch once it
            // is more than one second old. For example, an entry saved 3 seconds ago is refetched,
            // and the fetched list is written back under the same key.
            var getAndFetchLatest = userAccount.GetAndFetchLatest<IEnumerable<PrinterModel>>("printers" + companyId.ToString(), () => GetRemotePrintersAsync(Priority.UserInitiated, companyId),
                offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));

            if (observer != null)
            {
                // The subscription is not awaited and its disposable is dropped. The observer
                // receives the cached value and then any fetched one after this method has already
                // returned.
                getAndFetchLatest.Subscribe(observer);
            }
            else
            {
                // `LastOrDefaultAsync` waits for the sequence to complete, so it yields the
                // fetched list when a fetch ran. If that is null, a second subscription takes the
                // first element instead.
                getPrintersTask = await getAndFetchLatest.LastOrDefaultAsync() ?? await getAndFetchLatest.FirstOrDefaultAsync();
            }

            return getPrintersTask;
        }

        public async Task<IEnumerable<PrinterModel>> GetRemotePrintersAsync(Priority priority, int companyId)
        {
            Func<Task<IEnumerable<PrinterModel>>> getPrintersTask;
            IEnumerable<PrinterModel> printers = null;

            var userAccount = BlobCache.UserAccount;

            // The key list is checked first so that a company with no cache entry leaves
            // `printers` null instead of requesting an absent key.
            var keys = await userAccount.GetAllKeys().FirstOrDefaultAsync();
            if (keys != null && keys.Contains("printers" + companyId.ToString()))
            {
                // This cached list is what the method returns when there is no connection.
                printers = await userAccount.GetObject<List<PrinterModel>>("printers" + companyId.ToString()).FirstOrDefaultAsync();
            }

            // Picks the API client by priority; an unlisted priority uses the `UserInitiated`
            // client.
            switch (priority)
            {
                case Priority.Background:
                    // The request is chosen here and sent only after the connectivity check.
                    getPrintersTask = () => _apiService.Background.GetPrinters(companyId);
                    break;

                case Priority.UserInitiated:
                    getPrintersTask = () => _apiService.UserInitiated.GetPrinters(companyId);
                    break;

                case Priority.Speculative:
                    getPrintersTask = () => _apiService.Speculative.GetPrinters(companyId);
                    break;

                default:
                    getPrintersTask = () => _apiService.UserInitiated.GetPrinters(companyId);
                    break;
            }

            // When offline, the API is not called and the result is the cached list, or null if
            // nothing was cached.
            if (!await _connectivityService.IsConnected())
            {
                return printers;
            }

            // Up to 5 retries on WebException with waits of 2, 4, 8, 16 and 32 seconds. Each
            // attempt sends a new request.
            var remotePrinters = await Policy
              .Handle<WebException>()
              .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
              .ExecuteAsync(async () => await getPrintersTask());

            // Reached only when the call returned without throwing. It is sent before the results
            // are mapped, and the message carries `Entity.Printer` with `MessageType.Error`.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.Printer,
                MessageType = MessageType.Error
            });

            // `Select` is deferred, so the copy of the ten fields runs each time the result is
            // enumerated, producing new objects every time. A null `remotePrinters` makes `Select`
            // throw `ArgumentNullException`.
            printers = remotePrinters.Select(n => new PrinterModel
            {
                Id = n.Id,
                Name = n.Name,
                Port = n.Port,
                IpAddress = n.IpAddress,
                PrinterModelName = n.PrinterModelName,
                PrinterTypeName = n.PrinterTypeName,
                MonitorCode = n.MonitorCode,
                WindowsPrinterName = n.WindowsPrinterName,
                PrinterModelIsPanel = n.PrinterModelIsPanel,
                PrintIndividual = n.PrintIndividual
            });

            // On the online path this is the mapped API result; the cached list read earlier is
            // discarded.
            return printers;
        }
    }
}
