/*
 * Payment method codes with explicit numbers, where codes 6 to 9 are skipped. Each English name
 * aliases a coded name, so Cash and DINHEIRO are both 1 and ToString may return either.
 */
namespace Draberix.Fiscal.Sat.Application.Enums
{
    public enum SatPaymentMethod
    {
        DINHEIRO = 1,
        CHEQUE = 2,
        CARTAO_DE_CREDITO = 3,
        CARTAO_DE_DEBITO = 4,
        CREDITO_LOJA = 5,
        VALE_ALIMENTACAO = 10,
        VALE_REFEICAO = 11,
        VALE_PRESENTE = 12,
        VALE_COMBUSTIVEL = 13,
        OUTROS = 99,
        Cash = DINHEIRO,
        Check = CHEQUE,
        CreditCard = CARTAO_DE_CREDITO,
        DebitCard = CARTAO_DE_DEBITO,
        StoreCredit = CREDITO_LOJA,
        FoodVoucher = VALE_ALIMENTACAO,
        MealVoucher = VALE_REFEICAO,
        GiftVoucher = VALE_PRESENTE,
        FuelVoucher = VALE_COMBUSTIVEL,
        Other = OUTROS
    }
}
