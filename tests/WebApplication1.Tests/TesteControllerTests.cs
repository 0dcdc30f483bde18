/*
 * Integration tests that host the whole web application in memory through WebApplicationFactory
 * and call the PDF endpoint over HTTP. They check that the endpoint appears in the Swagger
 * document and that a successful call writes a PDF under the content root with the expected text.
 * They also check that a content root without the report's files gets a 400 carrying only the
 * message.
 */
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using UglyToad.PdfPig;
using WebApplication1.Controllers;
using Xunit;

namespace WebApplication1.Tests
{
	public class TesteControllerTests : IClassFixture<WebApplicationFactory<TesteController>>
	{
		private const string Endpoint = "/Teste/gera-pdf-logs-consolidado-analit-movs";
		private readonly WebApplicationFactory<TesteController> _factory;

		public TesteControllerTests(WebApplicationFactory<TesteController> factory)
		{
			_factory = factory;
		}

		[Fact]
		public async Task Swagger_ListaOEndpoint()
		{
			var json = await _factory.CreateClient().GetStringAsync("/swagger/v1/swagger.json");
			Assert.Contains(Endpoint, json);
		}

		[Fact]
		public async Task GeraPdf_EscreveOArquivoComOsDadosEDevolveSeuNome()
		{
			var resposta = await _factory.CreateClient().PostAsync(Endpoint, null);
			var nomeArquivo = await resposta.Content.ReadAsStringAsync();
			Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
			Assert.EndsWith(".pdf", nomeArquivo);

			// The response body holds only the file name, so the path is rebuilt from the host's
			// content root.
			var caminho = Path.Combine(_factory.Services.GetRequiredService<IWebHostEnvironment>().ContentRootPath, nomeArquivo);
			try
			{
				using var pdf = PdfDocument.Open(caminho);
				var texto = string.Join("\n", pdf.GetPages().Select(p => p.Text));
				Assert.Contains("João da Silva", texto);
				Assert.Contains("Movimentação - Pedido", texto);
				Assert.Contains("5002", texto);
				Assert.Contains("Açúcar cristal", texto);
			}
			finally
			{
				// Deleting in finally removes the generated file even when an assertion fails.
				File.Delete(caminho);
			}
		}

		[Fact]
		public async Task GeraPdf_SemOsArquivosDoRelatorioResponde400ComAMensagem()
		{
			var raiz = Directory.CreateTempSubdirectory().FullName;
			// An empty temporary directory as content root leaves the endpoint without
			// json_teste.json, the file the error message must name.
			var cliente = _factory.WithWebHostBuilder(b => b.UseContentRoot(raiz)).CreateClient();

			var resposta = await cliente.PostAsync(Endpoint, null);

			Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
			var mensagem = await resposta.Content.ReadAsStringAsync();
			Assert.Contains("json_teste.json", mensagem);
			Assert.DoesNotContain("StackTrace", mensagem);
			// Directory.Delete without recursion throws on a non-empty directory, so this line
			// also fails the test if the request wrote anything there.
			Directory.Delete(raiz);
		}
	}
}
