/*
 * Unit tests for the log model's computed values: the header totals taken from the list of
 * movements, the flex total per order in both report modes, and the label shown for each movement
 * type.
 */
using QuavaTia.Api;
using Xunit;

namespace WebApplication1.Tests
{
	public class ApiTests
	{
		[Fact]
		public void CalculaDadosCabecalhoRca_SomaEntradasESaidasESaldoInicialEmModulo()
		{
			var log = new LogMovimentacoesPedidosUsuario();
			log.Movimentacoes.Add(new MovimentacoLogCC { ValorMovimentado = 50, SaldoCC = -120 });
			log.Movimentacoes.Add(new MovimentacoLogCC { ValorMovimentado = 30, SaldoCC = -70 });
			log.Movimentacoes.Add(new MovimentacoLogCC { ValorMovimentado = -20, SaldoCC = -90 });
			log.Movimentacoes.Add(new MovimentacoLogCC { ValorMovimentado = -5, SaldoCC = -95 });

			// Expected results: Entradas is 50+30=80 and Saidas is the outflows without their
			// sign, 20+5=25. SaldoInicial is 120, the first movement's SaldoCC of -120 without its
			// sign.
			log.CalculaDadosCabecalhoRca();

			Assert.Equal(80, log.Entradas);
			Assert.Equal(25, log.Saidas);
			Assert.Equal(120, log.SaldoInicial);
			// An empty list of movements is expected to throw ArgumentOutOfRangeException rather
			// than yield zeros.
			Assert.Throws<ArgumentOutOfRangeException>(() => new LogMovimentacoesPedidosUsuario().CalculaDadosCabecalhoRca());
		}

		[Fact]
		public void CalculaTotalFlexPedidos_SinteticoAgrupaEAnaliticoSomaProdutos()
		{
			var sintetico = new LogMovimentacoesPedidosUsuario();
			sintetico.Pedidos.Add(new PedidoLogCC { NumPedido = 1, ValorFlex = 10 });
			sintetico.Pedidos.Add(new PedidoLogCC { NumPedido = 1, ValorFlex = 5 });
			sintetico.Pedidos.Add(new PedidoLogCC { NumPedido = 2, ValorFlex = 7 });
			sintetico.CalculaTotalFlexPedidos(true);
			// Synthetic mode merges rows with the same NumPedido by summing their flex (10+5=15)
			// and keeps the order in which the numbers first appear.
			Assert.Equal(new[] { (1UL, 15.0), (2UL, 7.0) }, sintetico.Pedidos.Select(p => (p.NumPedido, p.ValorFlex)));

			var analitico = new LogMovimentacoesPedidosUsuario();
			var pedido = new PedidoLogCC { NumPedido = 3, ValorFlex = 99 };
			pedido.Produtos.Add(new ProdutoPedido { TotalFlex = 2.5 });
			pedido.Produtos.Add(new ProdutoPedido { TotalFlex = 4 });
			analitico.Pedidos.Add(pedido);
			// Analytic mode replaces the order's own ValorFlex of 99 with the sum of its products'
			// TotalFlex, 2.5+4=6.5.
			analitico.CalculaTotalFlexPedidos(false);
			Assert.Equal(6.5, pedido.ValorFlex);
		}

		[Theory]
		[InlineData(TipoMovimentacaoEnum.LIMITE, "Limite")]
		[InlineData(TipoMovimentacaoEnum.MOVIMENTACAO_GERAL, "Movimentação-Gestor")]
		[InlineData(TipoMovimentacaoEnum.MOVIMENTACAO_AUTORIZ_PEDIDO, "Movimentação - Autorização")]
		[InlineData(TipoMovimentacaoEnum.MOVIMENTACAO_PEDIDO, "Movimentação - Pedido")]
		[InlineData((TipoMovimentacaoEnum)3, "N/D")]
		public void Tipo_DaORotuloDeCadaTipo(TipoMovimentacaoEnum tipo, string rotulo)
		{
			// The cast value 3 is expected to get the fallback label N/D.
			Assert.Equal(rotulo, new MovimentacoLogCC { TipoMovimentacao = tipo }.Tipo);
		}
	}
}
