namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Optional buyer of a SAT sale: CPF or CNPJ and name.
    /// </summary>
    public class SatConsumer
    {
        public string Cpf { get; set; }
        public string Cnpj { get; set; }
        public string Name { get; set; }
    }
}
