/*
 * Contract for producing the report PDF; the result is the generated file's name.
 */
using System.Threading.Tasks;
using QuavaTia.Api;

namespace WebApplication1.Services.Interfaces
{
    public interface ITesteService
    {

	    Task<string> GerarRelatorioEmPDFLogCCConsolidadoAnaliticoMovimentacao();
	}
}
