/*
 * Generates a PDF report with Stimulsoft from a JSON file of user logs in the content root's
 * relatorios folder. It deserializes the logs and flattens them into per-user header rows plus
 * combined lists of movements, orders and order products. It serializes that to JSON, turns it
 * into a DataSet and registers each table as a report data source. The report is rendered and
 * exported to a GUID-named PDF in the content root, and that file name is returned.
 */
using QuavaTia.Api;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Base.Json.Linq;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using WebApplication1.Services.Interfaces;

namespace WebApplication1.Services
{
	public class TesteService : ITesteService
	{
		private readonly IHostEnvironment _hostingEnvironment;

		public TesteService(IHostEnvironment hostingEnvironment)
		{
			_hostingEnvironment = hostingEnvironment;
		}

		public async Task<string> GerarRelatorioEmPDFLogCCConsolidadoAnaliticoMovimentacao()
		{
			try
			{
				var path = Path.Combine(_hostingEnvironment.ContentRootPath, "relatorios");
				var nomeRelatorio = "relatorio-consolidado-mov-analit";
				var pathRelatorio = Path.Combine(path, nomeRelatorio + ".mrt");
				var pathjson = Path.Combine(path, "json_teste.json");
				string jsonString = File.ReadAllText(pathjson);
				var nomeArquivo = $"{Guid.NewGuid()}.pdf";
				StiOptions.Export.Pdf.AllowInvokeWindowsLibraries = false;
				IList<LogMovimentacoesPedidosUsuario> conteudo = JsonConvert.DeserializeObject<List<LogMovimentacoesPedidosUsuario>>(jsonString);

				using (var report = new StiReport())
				{
					report.Load(pathRelatorio);
					// Both filter dates are the current time, since no range is passed in.
					var filtros1 = new { data_inicio = DateTime.Now, data_fim = DateTime.Now };
					List<object> listaRcas = new List<object>();
					List<object> movimentacoes = new List<object>();
					List<object> pedidos = new List<object>();
					List<object> pedidos_produtos = new List<object>();

					foreach (var log in conteudo)
					{
						// Header values are copied as stored in the JSON. The Calcula methods on
						// the log are not called here, so the totals are not recomputed.
						var rca = new
						{
							cod_rca = log.CodUsuarioSelecionado,
							nome_rca = log.NomeUsuarioSelecionado,
							saldo_inicial = log.SaldoInicial,
							saldo_final = log.SaldoFinal,
							entrada = log.Entradas,
							saida = log.Saidas
						};
						listaRcas.Add(rca);
						// Movements and orders from all users go into single lists, so rows from
						// different users share one table.
						movimentacoes.AddRange(log.Movimentacoes);
						pedidos.AddRange(log.Pedidos);
						foreach (var p in log.Pedidos)
						{
							pedidos_produtos.AddRange(p.Produtos);
						}

					}

					var dados = new
					{
						relatorio = listaRcas,
						filtros = filtros1,
						relatorio_movimentacoes = movimentacoes,
						relatorio_pedidos = pedidos,
						relatorio_pedidos_produtos = pedidos_produtos
					};

					Stimulsoft.Base.StiLicense.Key = "YOUR_STIMULSOFT_LICENSE_KEY";

					// Round-tripping through JSON makes each property of dados a named table in
					// the DataSet, and RegData looks each table up by that same name.
					string listaDados = JsonConvert.SerializeObject(dados);
					report.Dictionary.DataSources.Clear();

					using (var data = StiJsonToDataSetConverterV2.GetDataSet(JToken.Parse(listaDados)))
					{
						report.RegData("filtros", data.Tables["filtros"]);
						report.RegData("relatorio", data.Tables["relatorio"]);
						report.RegData("relatorio_movimentacoes", data.Tables["relatorio_movimentacoes"]);
						report.RegData("relatorio_pedidos", data.Tables["relatorio_pedidos"]);
						report.RegData("relatorio_pedidos_produtos", data.Tables["relatorio_pedidos_produtos"]);
						report.Dictionary.Synchronize();
						report.Render(false);
						await report.ExportDocumentAsync(StiExportFormat.Pdf, Path.Combine(_hostingEnvironment.ContentRootPath, nomeArquivo));
						return nomeArquivo;
					}

				}
			}
			catch (Exception)
			{
				throw;
			}

		}


	}
}
