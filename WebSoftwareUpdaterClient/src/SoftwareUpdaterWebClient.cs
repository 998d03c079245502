/*
 * Hands a software name and version to LVSoftwareUpdater.UpdateSoftware and returns its response
 * as a JSON string for web callers.
 */
using System.Web.Script.Serialization;
using RaltaLia.SoftwareUpdaterClient;
using RaltaLia.SoftwareUpdaterUtility;

namespace WebSoftwareUpdaterClient {
    public static class SoftwareUpdaterWebClient {
        public static string CheckForUpdate(string softwareName, string softwareVersion) {
            var serializer = new JavaScriptSerializer();

            var serverResponse = LVSoftwareUpdater.UpdateSoftware(softwareName, softwareVersion);
            // The response object's public properties become the JSON fields.
            var result = serializer.Serialize(serverResponse);
            return result;
        }
    }

}
