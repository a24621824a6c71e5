using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Web.Http;

namespace webbox_api.Areas.HelpPage
{
    public static class HelpPageConfigurationExtensions
    {
        private const string SamplesKey = "HelpPage.SamplesForMediaType";

        /// <summary>
        /// Keeps the sample that the help pages show for every API under the given media type.
        /// </summary>
        public static void SetSampleForMediaType(this HttpConfiguration config, object sample, MediaTypeHeaderValue mediaType)
        {
            config.GetSamples()[mediaType] = sample;
        }

        public static IDictionary<MediaTypeHeaderValue, object> GetSamples(this HttpConfiguration config)
        {
            return (IDictionary<MediaTypeHeaderValue, object>)config.Properties.GetOrAdd(SamplesKey, k => new Dictionary<MediaTypeHeaderValue, object>());
        }
    }
}
