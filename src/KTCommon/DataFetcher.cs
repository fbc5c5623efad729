using System;
using System.Configuration;
using System.Net;
using System.Text;
using KTCommon.v2;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace KTCommon
{
	/// <summary>
	/// Calls the server (API v2): POST {ServerAddress}{method} with a JSON object of arguments,
	/// the answer is {Success, Message, Data}. The address is the program's App.config setting ServerAddress.
	/// </summary>
	public class DataFetcher
	{
		public delegate void OnProcessingHandler(bool loading);
		public event OnProcessingHandler OnProcessing;

		private readonly string address = ConfigurationManager.AppSettings["ServerAddress"];

		public ResultInfo Fetch<T>(string method, object args, out T data)
		{
			data = default(T);
			Processing(true);

			try
			{
				using (WebClient client = new WebClient())
				{
					client.Encoding = Encoding.UTF8;
					client.Headers[HttpRequestHeader.ContentType] = "application/json";
					JObject answer = JObject.Parse(client.UploadString(address + method, JsonConvert.SerializeObject(args)));
					ResultInfo resultInfo = answer.ToObject<ResultInfo>();
					JToken token = answer["Data"];

					if (resultInfo.Success && token != null && token.Type != JTokenType.Null)
						data = token.ToObject<T>();

					return resultInfo;
				}
			}
			catch (Exception ex) when (ex is WebException || ex is JsonException)
			{
				return new ResultInfo(false, "Сервер недоступен: " + ex.Message);
			}
			finally
			{
				Processing(false);
			}
		}

		private void Processing(bool loading)
		{
			if (OnProcessing != null)
				OnProcessing(loading);
		}
	}
}
