// Stand-in for the reporting library's report engine, written from TesteService's calls; not the
// library itself. It lays a template out as plain lines of text and writes them as a PDF.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace Stimulsoft.Report
{
	public enum StiExportFormat
	{
		Pdf
	}

	public static class StiOptions
	{
		public static class Export
		{
			public static class Pdf
			{
				public static bool AllowInvokeWindowsLibraries { get; set; }
			}
		}
	}

	public class StiDictionary
	{
		internal Dictionary<string, DataTable> Registrados { get; } = new Dictionary<string, DataTable>();

		public Dictionary<string, DataTable> DataSources { get; } = new Dictionary<string, DataTable>();

		/// <summary>
		/// Makes the tables registered with RegData the dictionary's data sources.
		/// </summary>
		public void Synchronize()
		{
			foreach (var registrado in Registrados)
				DataSources[registrado.Key] = registrado.Value;
		}
	}

	public class StiReport : IDisposable
	{
		private XDocument _template;
		private readonly List<string> _linhas = new List<string>();

		public StiDictionary Dictionary { get; } = new StiDictionary();

		/// <summary>
		/// Reads an XML .mrt template; a missing or malformed file throws.
		/// </summary>
		public void Load(string path)
		{
			var template = XDocument.Load(path);
			if (template.Root.Name != "StiSerializer")
				throw new InvalidDataException($"'{path}' is not a report template.");
			_template = template;
		}

		public void RegData(string name, DataTable table)
		{
			Dictionary.Registrados[name] = table;
		}

		/// <summary>
		/// Lays the template out in its order: a Text outside any DataBand once, each DataBand once per
		/// row of the data source that it names.
		/// </summary>
		public void Render(bool showProgress)
		{
			_linhas.Clear();
			Percorre(_template.Root, new Dictionary<string, DataRow>());
		}

		private void Percorre(XElement elemento, Dictionary<string, DataRow> atuais)
		{
			foreach (var componente in elemento.Elements())
			{
				switch ((string)componente.Attribute("type"))
				{
					case "Text":
						_linhas.Add(Substitui((string)componente.Element("Text") ?? "", atuais));
						break;
					case "DataBand":
						var fonte = (string)componente.Element("DataSourceName");
						if (!Dictionary.DataSources.TryGetValue(fonte ?? "", out var tabela))
							break;
						foreach (DataRow linha in tabela.Rows)
							Percorre(componente, new Dictionary<string, DataRow>(atuais) { [fonte] = linha });
						break;
					default:
						Percorre(componente, atuais);
						break;
				}
			}
		}

		/// <summary>
		/// Replaces each {source.column} by the current row of that source, or its first row outside a
		/// band; a name that is not there stays as written.
		/// </summary>
		private string Substitui(string texto, Dictionary<string, DataRow> atuais)
		{
			return Regex.Replace(texto, @"\{(\w+)\.(\w+)\}", m =>
			{
				if (!atuais.TryGetValue(m.Groups[1].Value, out var linha)
					&& Dictionary.DataSources.TryGetValue(m.Groups[1].Value, out var tabela) && tabela.Rows.Count > 0)
					linha = tabela.Rows[0];
				return linha != null && linha.Table.Columns.Contains(m.Groups[2].Value)
					? Convert.ToString(linha[m.Groups[2].Value]) : m.Value;
			});
		}

		/// <summary>
		/// Writes the rendered lines as an A4 PDF, a new page when one is full; every page is marked
		/// "Trial", as no key is valid here.
		/// </summary>
		public Task ExportDocumentAsync(StiExportFormat format, string path)
		{
			const double margem = 40, altura = 14;
			var builder = new PdfDocumentBuilder();
			var fonte = builder.AddTrueTypeFont(File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"));
			PdfPageBuilder pagina = null;
			double y = 0;
			void NovaPagina()
			{
				pagina = builder.AddPage(PageSize.A4);
				y = pagina.PageSize.Height - margem;
				pagina.AddText("Trial", 10, new PdfPoint(margem, y), fonte);
				y -= altura;
			}
			NovaPagina();
			foreach (var linha in _linhas)
			{
				if (y < margem)
					NovaPagina();
				pagina.AddText(linha, 10, new PdfPoint(margem, y), fonte);
				y -= altura;
			}
			return File.WriteAllBytesAsync(path, builder.Build());
		}

		public void Dispose()
		{
		}
	}
}
