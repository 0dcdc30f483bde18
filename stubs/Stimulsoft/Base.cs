// Stand-in for the reporting library's base namespaces, written from TesteService's calls; not the
// library itself.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
	/// <summary>
	/// Holds the key that callers set; the stand-in accepts no key, so its output is always marked "Trial".
	/// </summary>
	public static class StiLicense
	{
		public static string Key { get; set; }
	}

	public static class StiJsonToDataSetConverterV2
	{
		/// <summary>
		/// One table per property of the top-level object, named after it: an array gives a row per
		/// element, an object one row; the columns are the scalar members, nested arrays and objects
		/// are left out.
		/// </summary>
		public static DataSet GetDataSet(JToken token)
		{
			var dataSet = new DataSet();
			foreach (var propriedade in ((JObject)token).Properties())
			{
				var tabela = dataSet.Tables.Add(propriedade.Name);
				var linhas = propriedade.Value as JArray ?? new JArray(propriedade.Value);
				foreach (var objeto in linhas.OfType<JObject>())
				{
					var linha = tabela.NewRow();
					foreach (var campo in objeto.Properties().Where(p => p.Value is JValue))
					{
						if (!tabela.Columns.Contains(campo.Name))
							tabela.Columns.Add(campo.Name, typeof(string));
						linha[campo.Name] = Convert.ToString(((JValue)campo.Value).Value, CultureInfo.InvariantCulture);
					}
					tabela.Rows.Add(linha);
				}
			}
			return dataSet;
		}
	}
}

namespace Stimulsoft.Base.Json.Linq
{
	public static class JToken
	{
		/// <summary>
		/// Parses with Newtonsoft.Json, keeping date strings as the JSON has them.
		/// </summary>
		public static Newtonsoft.Json.Linq.JToken Parse(string json)
		{
			using var leitor = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
			return Newtonsoft.Json.Linq.JToken.Load(leitor);
		}
	}
}
