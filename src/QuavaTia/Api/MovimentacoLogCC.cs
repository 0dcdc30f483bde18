/*
 * Describes one account movement in a user's log, with balances before and after it and a kind
 * code. Tipo maps the kind to a display label and falls back to "N/D" for any value the enum does
 * not list, such as 3 or 4.
 */
namespace QuavaTia.Api
{
public enum TipoMovimentacaoEnum
{
    LIMITE = 1,
    MOVIMENTACAO_GERAL = 2,
    MOVIMENTACAO_AUTORIZ_PEDIDO = 5,
    MOVIMENTACAO_PEDIDO = 6
}

public class MovimentacoLogCC
{
    #region Propriedades / Atributos

    /// <summary>
    /// Computed from TipoMovimentacao with no setter. Newtonsoft.Json still writes it when the
    /// object is serialized, so the label reaches the report data.
    /// </summary>
    public string Tipo
    {
        get
        {
            switch (this.TipoMovimentacao)
            {
                case TipoMovimentacaoEnum.LIMITE:
                    return "Limite";
                case TipoMovimentacaoEnum.MOVIMENTACAO_GERAL:
                    return "Movimentação-Gestor";
                case TipoMovimentacaoEnum.MOVIMENTACAO_AUTORIZ_PEDIDO:
                    return "Movimentação - Autorização";
                case TipoMovimentacaoEnum.MOVIMENTACAO_PEDIDO:
                    return "Movimentação - Pedido";
            }
            return "N/D";
        }
    }
    public string Data { get; set; }
    public string Gestor { get; set; }
    public string ContaOrigem { get; set; }
    public double ValorMovimentado { get; set; }
    public string Motivo { get; set; }
    public double SaldoCC { get; set; }
    public TipoMovimentacaoEnum TipoMovimentacao { get; set; }
    public double SaldoAnteriorCC { get; set; }

    #endregion
}
}
