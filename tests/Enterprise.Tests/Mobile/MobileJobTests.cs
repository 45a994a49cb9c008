using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Mobile
{
    [CollectionDefinition("Mobile", DisableParallelization = true)]
    public class MobileCollection
    {
    }

    /// <summary>
    /// The jobs of the Pdv Nano app, through its view models as the pages bind them, on the host
    /// example (NanoHost) and the loopback /PosService stand-in.
    /// </summary>
    [Collection("Mobile")]
    public class MobileJobTests
    {
        private static readonly Guid CompanyId = Guid.Parse("11111111-1111-1111-1111-111111111111");
        private static readonly Guid PosId = Guid.Parse("22222222-2222-2222-2222-222222222222");

        /// <summary>The ERP's data for one store with two companies and one POS.</summary>
        private static NanoHost Store()
        {
            var host = new NanoHost();
            host.Server.AddUser("admin@loja.example", "Senha123");
            var company = new CompanyModel
            {
                Id = CompanyId, SimplifiedId = 7, Name = "Loja Centro", TradingName = "Loja Centro", DocumentNumber = "11222333000181",
                TaxRegimeName = "SIMPLES NACIONAL", IsActive = true, Parameterization = new ParameterizationModel(),
                MainAddress = new Draberix.OrderCheck.Application.Model.CompanyAddressesModel { AddressLine1 = "Rua A", AddressNumber = "10", CityName = "Cidade", StateAcronym = "SP", ZipCode = "01000-000" },
                OrderCenterConfig = new PosCompanyOrderCenterConfig()
            };
            host.Server.Set("PosService/Company", new[]
            {
                new CompanyModelView { Id = CompanyId, SimplifiedId = 7, Name = "Loja Centro", TradingName = "Loja Centro", IsActive = true },
                new CompanyModelView { Id = Guid.NewGuid(), SimplifiedId = 8, Name = "Loja Norte", TradingName = "Loja Norte", IsActive = true }
            });
            host.Server.Set("PosService/Company/" + CompanyId, company);
            host.Server.Set("PosService/PointOfSale/7/Available", new[] { new PosModel { Id = PosId, Code = "3", Name = "Caixa 3" } });
            return host;
        }

        [Fact]
        public async Task AdministratorLogsIn_ChoosesCompany_AndBindsThePos()
        {
            using (var host = Store())
            {
                await host.Start();
                var login = host.WaitFor<AdministratorLoginViewModel>();
                login.Email = "admin@loja.example";
                login.Password = "Senha123";
                await login.DoLoginCommand.ExecuteAsync();

                var choose = host.WaitFor<ChooseCompanyViewModel>();
                Assert.Equal(2, choose.Companies.Count);
                await choose.ConfirmCompanyCommand.ExecuteAsync(choose.Companies.First(n => n.SimplifiedId == 7));
                // The company has one POS: it is bound at once, the cache is loaded and the operator login opens.
                host.WaitFor<OperatorLoginViewModel>();
                Assert.Contains(host.Server.Received, n => n.Path == "PosService/Collaborator/7" && n.Device != null);
                var bind = JObject.Parse(host.Server.Posted("PosService/PointOfSale/Bind").Single().Body);
                Assert.Equal(PosId, (Guid)bind["PointOfSaleId"]);
                Assert.False(string.IsNullOrEmpty((string)bind["BindedPosId"]));
            }
        }
    }
}
