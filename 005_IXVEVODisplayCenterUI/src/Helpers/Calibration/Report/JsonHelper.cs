/*
 * Static Newtonsoft.Json wrappers that log errors and swallow them instead of throwing. Serialize
 * returns an empty string for null data or on failure, and Deserialize returns default(T).
 * ReadJsonFromEmbeddedResource reads a manifest resource from this assembly and passes its text to
 * Deserialize. A missing resource is therefore its only failure that reaches the caller.
 */
using Newtonsoft.Json;
using IXVEVO.Displays.Log;
using System;
using System.IO;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report
{
    public class JsonHelper
    {
        /// <summary>
        /// Shared by all calls and fetched again from App.ServiceProvider at the start of each
        /// Serialize and Deserialize call.
        /// </summary>
        private static ILogger _logger;

        /// <summary>
        /// Serializes a collection of objects into a JSON string
        /// </summary>
        /// <typeparam name="T"> object </typeparam>
        /// <param name="data"> object instance  </param>
        /// <returns> Data in the form of JSON string </returns>
        public static string Serialize<T>(T data) 
        {
            _logger=App.ServiceProvider.GetService<ILogger>();
            string jsonData = string.Empty;
            try
            {
                // Null data gives an empty string rather than the JSON text "null".
                if (data != null)
                {
                    jsonData = JsonConvert.SerializeObject(data);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException("JSON serializer", ex);
            }
            return jsonData;
        }

        /// <summary>
        /// Deserializes a collection of objects from a JSON string
        /// </summary>
        /// <typeparam name="T"> object </typeparam>
        /// <param name="data"> object instance  </param>
        /// <param name="jsonSerializerSettings"></param>
        /// <returns> Objects </returns>
        public static T Deserialize<T>(string data,JsonSerializerSettings jsonSerializerSettings =null)
        {
            _logger = App.ServiceProvider.GetService<ILogger>();
            try
            {
                // With null settings Json.NET uses its default settings. Null or malformed input
                // throws inside this call, so it is logged and the method returns default(T),
                // which is null for reference types.
                return JsonConvert.DeserializeObject<T>(data,jsonSerializerSettings);
            }
            catch (Exception ex)
            {
                _logger.LogException("JSON Deserializer", ex);
                return default;
            }
        }

        /// <summary>
        /// Read the data from the embedded .json file to be parsed
        /// </summary>
        /// <param name="resourceName"> File name along with namespace </param>
        /// <param name="jsonSerializerSettings"></param>
        /// <returns></returns>
        public static T ReadJsonFromEmbeddedResource<T>(string resourceName, JsonSerializerSettings jsonSerializerSettings=null)
        {
            // GetExecutingAssembly is the assembly that contains JsonHelper, so resourceName must
            // be a full manifest name in it, in the form namespace.folders.file, as in
            // ReportDataHelper's PreviewJsonNamespace.
            var assembly = Assembly.GetExecutingAssembly();
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    // Unlike the deserialization errors, this exception is not caught here and
                    // goes to the caller.
                    throw new FileNotFoundException($"Resource '{resourceName}' not found.");
                }

                using (StreamReader reader = new StreamReader(stream))
                {
                    string json = reader.ReadToEnd();
                    return Deserialize<T>(json,jsonSerializerSettings);
                }
            }
        }
    }
}
