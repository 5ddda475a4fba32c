/*
 * Provides a logger variant that holds a URL and query string through plain properties, while its
 * error and log-file overrides keep no output.
 */
using Espir_Data;

namespace Rentetix
{
	public class WebsiteLogger : LoggerImplementation
	{
		private string url;
		private string queryString;
		
		public override void LogError(string error)
		{
		}
		
		public override string getLogFile()
		{
			return "";
		}
		
		public string Url {
			get { return url; }
			set { url = value; }
		}
		
		public string QueryString {
			get { return queryString; }
			set { queryString = value; }
		}
	}
}
