using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Stimulsoft.Report;
using System;
using WebApplication1.Services.Interfaces;

namespace WebApplication1.Controllers
{
	/// <summary>
	/// Routed under "Teste"; the action below answers POST gera-pdf-logs-consolidado-analit-movs.
	/// </summary>
	[ApiController]
	[Route("[controller]")]
	public class TesteController : ControllerBase
	{
		private readonly ILogger<TesteController> _logger;
		private readonly ITesteService _testeService;

		public TesteController(ILogger<TesteController> logger, ITesteService testeService)
		{
			_logger = logger;
			_testeService = testeService;
		}

		/// <summary>
		/// Geração de PDF de log com consolidado e analitico
		/// </summary>
		/// <returns></returns>
		[HttpPost("gera-pdf-logs-consolidado-analit-movs")]
		public async Task<IActionResult> GerarRelatorioEmPDFLogCCConsolidadoAnaliticoMovimentacao()
		{
			try
			{
				var retorno = await _testeService.GerarRelatorioEmPDFLogCCConsolidadoAnaliticoMovimentacao();
				return Ok(retorno);
			}
			catch (Exception e)
			{
				// Any failure is logged in full and sent back as 400 with the exception message as
				// its body.
				_logger.LogError(e.ToString());
				return BadRequest(e.Message);
			}
		}
	}
}
