/*
 * Holds one user's account movements and orders, and derives header totals from them.
 * CalculaDadosCabecalhoRca fills Entradas, Saidas and SaldoInicial from Movimentacoes.
 * CalculaTotalFlexPedidos either collapses Pedidos to one entry per order number or fills each
 * order's flex value from its products. SaldoFinal is only stored here and is never computed.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using System.Collections.Generic;
using System.Linq;

namespace QuavaTia.Api
{
public class LogMovimentacoesPedidosUsuario
{
    public string CodUsuarioSelecionado { get; set; }
    public string NomeUsuarioSelecionado { get; set; }
    public List<MovimentacoLogCC> Movimentacoes { get; set; }
    public List<PedidoLogCC> Pedidos { get; set; }
    public double SaldoInicial { get; set; }
    public double Entradas { get; set; }
    public double SaldoFinal { get; set; }
    public double Saidas { get; set; }

    public LogMovimentacoesPedidosUsuario()
    {
            Movimentacoes = new List<MovimentacoLogCC>();
            Pedidos = new List<PedidoLogCC>();
    }

    private void CalculaEntradas()
    {
            // Sums only positive movements; for example, +100 and +50 give 150.
            Entradas = Math.Abs(Movimentacoes.Where(x => x.ValorMovimentado > 0).Sum(x => x.ValorMovimentado));
    }

    private void CalculaSaidas()
    {
            var listaMovs = Movimentacoes.Where(x => x.ValorMovimentado < 0).ToList();
            double ValorMovimentado = 0;
            listaMovs.ForEach(x =>
            {
                ValorMovimentado += x.ValorMovimentado;
            });
            // Negative movements are summed and then made positive; for example, -30 and -20 give
            // 50.
            Saidas = Math.Abs(ValorMovimentado);
    }

    public void CalculaDadosCabecalhoRca()
    {
            CalculaEntradas();
            CalculaSaidas();
            // Throws if Movimentacoes is empty. The first movement's balance becomes the starting
            // balance, kept as its absolute value.
            SaldoInicial = Movimentacoes[0].SaldoCC;
            SaldoInicial = SaldoInicial > 0 ? SaldoInicial : SaldoInicial * -1;
            // Both totals are already non-negative from Math.Abs, so these two lines leave them
            // unchanged.
            Entradas = Entradas > 0 ? Entradas : Entradas * -1;
            Saidas = Saidas > 0 ? Saidas : Saidas * -1;
    }

    public void CalculaTotalFlexPedidos(bool relatorioSintetico)
    {
            if (relatorioSintetico)
            {
                // Keeps the first entry for each NumPedido and overwrites its ValorFlex with the
                // sum over all entries sharing that number. For example, two rows of order 7 with
                // flex 3 and 4 leave one row with flex 7. The kept objects are changed in place.
                var pedidosAgrupados = Pedidos.GroupBy(x => x.NumPedido).Select(c => c.First()).ToList();
                pedidosAgrupados.ForEach(x =>
                {
                    var pedidosNFAgrupados = Pedidos.Where(c => c.NumPedido == x.NumPedido);
                    if (pedidosNFAgrupados != null)
                        x.ValorFlex = pedidosNFAgrupados.Sum(c => c.ValorFlex);
                });
                Pedidos = pedidosAgrupados;
            }
            else
                Pedidos.ForEach(x => x.ValorFlex = x.Produtos.Sum(c => c.TotalFlex));
    }
}
}
