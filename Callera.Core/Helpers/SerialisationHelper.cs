/*
 * Wraps Newtonsoft.Json so that each serialise and deserialise call uses the one settings object
 * given at construction.
 */
using Newtonsoft.Json;

namespace Callera.Core.Helpers
{
	public class SerialisationHelper
	{
		private readonly JsonSerializerSettings _settings;

		public SerialisationHelper(JsonSerializerSettings settings)
		{
			_settings = settings;
		}

		public string Serialise(object value)
		{
			return JsonConvert.SerializeObject(value, _settings);
		}

		public T Deserialise<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, _settings);
		}
	}
}
