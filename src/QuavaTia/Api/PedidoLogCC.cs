/*
 * Describes one order in a user's account log and the products in it. The constructor starts
 * Produtos as an empty list, so summing TotalFlex over an order built without products gives zero.
 * LogMovimentacoesPedidosUsuario uses that sum to set the order's ValorFlex.
 */
using System.Collections.Generic;

namespace QuavaTia.Api
{
public class PedidoLogCC
{
    #region Propriedades / Atributos.
        public uint Id { get; set; }
    public ulong NumPedido { get; set; }
    public string Data { get; set; }
    public string Cliente { get; set; }
    public double ValorPedido { get; set; }
    public double ValorFlex { get; set; }
    public double ValorTotalFlex { get; set; }
    public string TipoPedido { get; set; }
    public List<ProdutoPedido> Produtos { get; set; }
    #endregion

    public PedidoLogCC()
    {
        Produtos = new List<ProdutoPedido>();
    }
}

public class ProdutoPedido
{
    #region Propriedades / Atributos.
    public ulong NumPedido { get; set; }
    public string CodProduto { get; set; }
    public string Descricao { get; set; }
    public double Quantidade { get; set; }
    public double ValorProduto { get; set; }
    public double ValorFlex { get; set; }
    public double TotalProduto { get; set; }
    public double TotalFlex { get; set; }
    public double ValorLiquido { get; set; }
    #endregion
}
}
