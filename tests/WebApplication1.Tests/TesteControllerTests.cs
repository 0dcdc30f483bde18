using Microsoft.AspNetCore.Mvc.Testing;
using WebApplication1.Controllers;
using Xunit;

namespace WebApplication1.Tests
{
	public class TesteControllerTests : IClassFixture<WebApplicationFactory<TesteController>>
	{
		private readonly WebApplicationFactory<TesteController> _factory;

		public TesteControllerTests(WebApplicationFactory<TesteController> factory)
		{
			_factory = factory;
		}

		[Fact]
		public async Task Swagger_ListaOEndpoint()
		{
			var json = await _factory.CreateClient().GetStringAsync("/swagger/v1/swagger.json");
			Assert.Contains("/Teste/gera-pdf-logs-consolidado-analit-movs", json);
		}
	}
}
