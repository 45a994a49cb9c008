using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using Akavache;
using Draberix.Fiscal.Application.Enums;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Core.Validators;
using Draberix.Fiscal.Infrastructure.Services;
using Draberix.Fiscal.NFCe.Infrastructure.Services;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using Draberix.Fiscal.Sat.Infrastructure.Services;
using FiscalService;
using Xunit;

namespace Enterprise.Tests.Fiscal
{
    /// <summary>
    /// The fiscal stack works in the PDV's folder, current directory and LocalApplicationData,
    /// under the pt-BR culture it is written for: its tests run one at a time, after the others.
    /// </summary>
    [CollectionDefinition("Fiscal", DisableParallelization = true)]
    public class FiscalCollection : ICollectionFixture<FiscalFixture>
    {
    }

    public class FiscalFixture : IDisposable
    {
        private readonly CultureInfo _culture = CultureInfo.DefaultThreadCurrentCulture;
        private readonly string _dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string _currentDirectory = Directory.GetCurrentDirectory();

        public FiscalFixture()
        {
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("pt-BR");
            DataHome = Path.Combine(Path.GetTempPath(), "fiscal-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            BlobCache.ApplicationName = "FiscalTests";
            var port = 20000 + new Random().Next(0, 20000);
            Service = new FiscalServiceStandIn(port);
            Service.Start();
            NfceService.ServiceAddress = Service.Address;
        }

        public string DataHome { get; }
        public FiscalServiceStandIn Service { get; }

        public void Dispose()
        {
            Service.Dispose();
            CultureInfo.DefaultThreadCurrentCulture = _culture;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            Directory.SetCurrentDirectory(_currentDirectory);
            Directory.Delete(DataHome, true);
        }
    }

    [Collection("Fiscal")]
    public class FiscalTests
    {
        private static int _receiptNumber = new Random().Next(1000, 900000);
        private readonly FiscalFixture _fixture;

        public FiscalTests(FiscalFixture fixture)
        {
            _fixture = fixture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        private FiscalConfiguration Configuration(FiscalType fiscalType) => new FiscalConfiguration
        {
            CompanyId = Guid.NewGuid(),
            SimplifiedId = 7,
            FiscalType = fiscalType,
            SatManufactory = "InMemory",
            SatActivationCode = "12345678",
            SatSignatureAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT",
            PdvNumber = "1",
            NetworkServiceAddress = _fixture.Service.Address,
            NfceReceiptNumber = Interlocked.Increment(ref _receiptNumber),
            NfceReceiptSeries = "1"
        };

        private static FiscalSaleItem Item(string barCode, string name, double quantity, double price, string unit = "UN") => new FiscalSaleItem
        {
            ProductBarCode = barCode,
            Name = name,
            Quantity = quantity,
            SellValue = price,
            TotalValue = quantity * price,
            ProductUnitAcronym = unit,
            NcmCode = "10063021",
            FiscalRule = new FiscalRuleItem
            {
                CfopCode = "5102", CstIcmsCode = "00", IcmsAliquot = 18, FiscalScenarioCstOriginCode = "0",
                CstPisCode = "01", PisAliquot = 1.65, CstCofinsCode = "01", CofinsAliquot = 7.6
            }
        };

        private static FiscalSale Sale(params FiscalSaleItem[] items) => new FiscalSale
        {
            Company = new FiscalCompany
            {
                Cnpj = "11.222.333/0001-81", Name = "EMPRESA TESTE LTDA", TradingName = "EMPRESA TESTE",
                StateRegistration = "111.111.111.111", MunicipalRegistration = "12345", TaxRegimeName = "Regime Normal",
                Address = "Rua A, 10",
                CompanyAddress = new FiscalCompanyAddress
                {
                    AddressLine1 = "Rua A", AddressNumber = 10, Neighborhood = "Centro", CityCode = "3550308", CityName = "Sao Paulo",
                    StateAcronym = "SP", ZipCode = "01001000", CountryCode = "1058", CountryName = "Brasil"
                }
            },
            Consumer = new FiscalConsumer { CpfCnpj = "123.456.789-09", Name = "CLIENTE TESTE" },
            SaleItems = items.Length > 0 ? items.ToList() : new List<FiscalSaleItem> { Item("7891000315507", "ARROZ 5KG", 2, 10), Item("123", "FEIJAO", 1, 7.5) },
            Payments = new List<FiscalPayments> { new FiscalPayments { Description = "DINHEIRO", Value = 30 } },
            FiscalTotal = new FiscalTotal { DiscountValue = 1, AdditionValue = 0 }
        };

        private static string CfeFolder() => Path.Combine(Path.GetDirectoryName(typeof(SatApplication).Assembly.Location), "CFe",
            DateTime.Now.Year.ToString(), CultureInfo.CurrentCulture.TextInfo.ToTitleCase(DateTimeFormatInfo.CurrentInfo.GetMonthName(DateTime.Now.Month)), "POS1");

        [Fact]
        public async Task None_CompletesWithoutDocument()
        {
            var result = await new FiscalBaseService().CompleteSale(Configuration(FiscalType.None), Sale());

            Assert.True(result.Completed);
            Assert.Equal(1, result.Code);
            Assert.Null(result.Coupon);
            Assert.Null(result.NfceReturn);
        }

        [Fact]
        public async Task Sat_SaleIsArchivedWithItsItemsAndTotalThenCancelled()
        {
            var configuration = Configuration(FiscalType.Sat);
            var sale = Sale();

            var result = await new FiscalBaseService().CompleteSale(configuration, sale);

            Assert.True(result.Completed, result.ErrorMessage);
            Assert.Equal(44, result.Coupon.QueryKey.Length);
            Assert.Equal(26.50m, result.Coupon.CfeTotalValue);
            Assert.Equal(new[] { 20.0, 7.5 }, result.Sale.SaleItems.Select(n => n.TotalValue));
            Assert.True(result.Coupon.PisValue > 0 && result.Coupon.CofinsValue > 0);
            var file = Path.Combine(CfeFolder(), DateTime.Now.ToString("dd_MM_yyyy_") + "AD" + result.Coupon.QueryKey + ".xml");
            var xml = File.ReadAllText(file);
            Assert.Contains("<xProd>ARROZ 5KG</xProd>", xml);
            Assert.Contains("<xProd>FEIJAO</xProd>", xml);
            Assert.Contains("<vCFe>26.50</vCFe>", xml);

            var cancel = await new FiscalBaseService().CancelSale(sale.Company, configuration, result.Coupon.QueryKey, sale.Consumer.CpfCnpj);

            Assert.Equal(1, cancel.Code);
            var cancelFile = Path.Combine(CfeFolder(), DateTime.Now.ToString("dd_MM_yyyy_") + "ADC" + cancel.Coupon.QueryKey + ".xml");
            Assert.Contains("chCanc=\"CFe" + result.Coupon.QueryKey + "\"", File.ReadAllText(cancelFile));
        }

        [Fact]
        public async Task Sat_RejectsAnItemWithoutUnitWithTheSatMessage()
        {
            var result = await new FiscalBaseService().CompleteSale(Configuration(FiscalType.Sat), Sale(Item("123", "FEIJAO", 1, 7.5, unit: null)));

            Assert.False(result.Completed);
            Assert.Equal(6010, result.Code);
            Assert.Contains("Unidade comercial não informada (item 1)", result.ErrorMessage);
        }

        [Fact]
        public async Task Sat_AnItemWithoutNameFailsWithTheErrorCodeInsteadOfAnEmptyResult()
        {
            var result = await new FiscalBaseService().CompleteSale(Configuration(FiscalType.Sat), Sale(Item("123", null, 1, 7.5)));

            Assert.False(result.Completed);
            Assert.Equal(2, result.Code);
        }

        [Fact]
        public async Task Sat_OnlyTheLastSaleCanBeCancelled()
        {
            var configuration = Configuration(FiscalType.Sat);
            var sale = Sale();
            var first = await new FiscalBaseService().CompleteSale(configuration, sale);
            var second = await new FiscalBaseService().CompleteSale(configuration, sale);

            var cancel = await new FiscalBaseService().CancelSale(sale.Company, configuration, first.Coupon.QueryKey, null);

            Assert.True(second.Completed);
            Assert.Equal(7002, cancel.Code);
        }

        [Fact]
        public async Task Nfce_SaleIsAuthorizedSavedAndCancelled()
        {
            var configuration = Configuration(FiscalType.Nfce);
            var sale = Sale();

            var result = await new FiscalBaseService().CompleteSale(configuration, sale);

            Assert.True(result.Completed, result.Message);
            Assert.StartsWith("<nfeProc", result.NfceReturn.xmlRetorno);
            Assert.Contains("<protNFe", result.NfceReturn.xmlRetorno);
            Assert.Equal(4.95m, result.NfceReturn.IcmsValue);
            Assert.Equal(configuration.NfceReceiptNumber, result.NfceReturn.NfceReceiptNumber);

            var cancel = await new FiscalBaseService().CancelSale(sale.Company, configuration, result.NfceReturn.ChaveAcesso, null);

            Assert.Equal(1, cancel.Code);
            Assert.NotNull(cancel.NfceReturn.CancelledAuthorizationProtocol);
            var again = await new FiscalBaseService().CancelSale(sale.Company, configuration, result.NfceReturn.ChaveAcesso, null);
            Assert.Equal(0, again.Code);
        }

        [Fact]
        public async Task Nfce_SameReceiptNumberTwiceIsADuplicate()
        {
            var configuration = Configuration(FiscalType.Nfce);
            await new FiscalBaseService().CompleteSale(configuration, Sale());

            var result = await new FiscalBaseService().CompleteSale(configuration, Sale());

            Assert.False(result.Completed);
            Assert.Equal("Duplicidade de NFCe", result.Message);
        }

        [Fact]
        public async Task NetworkService_SaleAndCancelGoThroughTheOtherPdv()
        {
            var configuration = Configuration(FiscalType.NetworkService);
            var sale = Sale();

            var result = await new FiscalBaseService().CompleteSale(configuration, sale);

            Assert.True(result.Completed, result.ErrorMessage);
            Assert.Equal(26.50m, result.Coupon.CfeTotalValue);
            var cancel = await new FiscalBaseService().CancelSale(sale.Company, configuration, result.Coupon.QueryKey, null);
            Assert.Equal(1, cancel.Code);
        }

        [Fact]
        public async Task NetworkService_UnreachableAddressFails()
        {
            var configuration = Configuration(FiscalType.NetworkService);
            configuration.NetworkServiceAddress = "http://127.0.0.1:1";

            var result = await new FiscalBaseService().CompleteSale(configuration, Sale());

            Assert.False(result.Completed);
            Assert.Equal(-1, result.Code);
        }

        [Fact]
        public void DiscountAndAdditionSplitAddUpToTheNetAmount()
        {
            var items = new List<FiscalSaleItem> { Item("1", "A", 1, 33.33), Item("2", "B", 1, 33.33), Item("3", "C", 1, 33.34) };

            new DiscountAdditionSplitResource().DiscountAdditionSplit(12.5, 2.5, ref items);

            Assert.Equal(10.0, Math.Round(items.Sum(n => n.DiscountValue), 2));
            Assert.All(items, n => Assert.True(n.DiscountValue > 3.3 && n.DiscountValue < 3.4));
        }

        [Fact]
        public void Gtin_AValidFourteenDigitCodeIsKept()
        {
            Assert.Equal("78910003155076", GtinValidator.GtinValidation("78910003155076"));
        }

        [Fact]
        public async Task FilesJob_KeepsTheLastEmissionDateOfTheArchivedCFes()
        {
            var folder = Path.Combine(_fixture.DataHome, "DRABERIX_FILES", "CFe", "2026", "Dezembro", "POS3");
            Directory.CreateDirectory(folder);
            var emission = DateTime.Today.AddDays(-10);
            File.WriteAllText(Path.Combine(folder, "cfe.xml"),
                "<CFe><infCFe><ide><dEmi>" + emission.ToString("yyyyMMdd") + "</dEmi><numeroCaixa>003</numeroCaixa></ide></infCFe>" +
                "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><Reference URI=\"#CFe35261211222333000181599000039970000011234561\" /></SignedInfo></Signature></CFe>");
            await BlobCache.UserAccount.Invalidate("CfeLastDate");
            var job = new FilesJobService(7);

            await job.CheckSatFiscalFiles(false);

            Assert.Equal(emission, await job.GetLastDate());
        }

        // A SAT reply with a blank warning code and a warning text: the software update is still a success, with its warning.
        [Fact]
        public void Sat_UpdateReplyWithOnlyAWarningTextIsASuccess()
        {
            var sat = new SatApplication((ISatService)new SatReply("123456|12000|Software atualizado||Aviso da SEFAZ").GetTransparentProxy(), null);
            Assert.Equal(1, sat.ConfigureSat("12345678", "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT", "1", SatRoundingRule.Round, 2).ResultMessage.Code);

            var result = sat.UpgradeSoftware();

            Assert.Equal(1, result.ResultMessage.Code);
            Assert.Equal("Aviso da SEFAZ", result.WarningMessage.Message);
        }

        /// <summary>A SAT unit whose library answers the given reply (other members give their type's default).</summary>
        private class SatReply : RealProxy
        {
            private readonly string _reply;

            public SatReply(string reply) : base(typeof(ISatService)) { _reply = reply; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                var value = type == typeof(IntPtr) ? Marshal.StringToHGlobalAnsi(_reply) : type.IsValueType ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
