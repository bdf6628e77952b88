/*
 * Sends a WhatsApp text through one of two HTTP endpoints chosen by an integer setting and returns
 * the endpoint's reply as a string. SendWhatsAppMessage casts the setting to
 * WhatsAppNotificationSettings and sends the Default case, and any unrecognised value, to the
 * form-post sender. The remaining named setting goes to a GET-based sender that only acts for one
 * client code. Endpoint addresses and keys are read from appSettings.
 */
using Models.Base;
using RestSharp;
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ElleRel.Helper
{
    public class WhatsAppNotificationHandler
    {
        public static async Task<string> SendWhatsAppMessage(int whatsAppSetting, string phonNumber, string whatsAppMessage, int clientCode)
        {
            switch ((WhatsAppNotificationSettings)whatsAppSetting)
            {
                case WhatsAppNotificationSettings.Default:
                    return await SendWhatsAppMessageDefault(phonNumber, whatsAppMessage);
                case WhatsAppNotificationSettings.Valreza:
                    return await SendWhatsAppMessageValreza(phonNumber, whatsAppMessage, clientCode);
                default:
                    return await SendWhatsAppMessageDefault(phonNumber, whatsAppMessage);
            }
        }
        public static async Task<string> SendWhatsAppMessageDefault(string phonNumber, string whatsAppMessage)
        {
            // The chat endpoint address, with its instance path segment, and the token are read
            // from appSettings.
            var uri = ConfigurationManager.AppSettings["WhatsAppDefaultUrl"];
            var client = new RestClient(uri);
            // The token, recipient and body are posted as form fields, and response.Content is
            // returned as-is without checking the status code.
            var request = new RestRequest(uri, Method.POST);
            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddParameter("token", ConfigurationManager.AppSettings["WhatsAppDefaultToken"]);
            request.AddParameter("to", phonNumber);
            request.AddParameter("body", whatsAppMessage);
            var response = await client.ExecuteAsync(request);
            return response.Content;
        }

        public static async Task<string> SendWhatsAppMessageValreza(string phonNumber, string whatsAppMessage, int clientCode)
        {
            try
            {
                // Any client code other than 46 returns an empty string without calling the
                // endpoint, so an empty result does not mean a message was sent.
                if (clientCode != 46)
                {
                    return string.Empty;
                }
                // The phone number and message are escaped with Uri.EscapeDataString so spaces,
                // plus signs and Arabic text survive in the query string. The base URL and api_key
                // are inserted from appSettings without escaping.
                var url = $"{ConfigurationManager.AppSettings["WhatsAppValrezaUrl"]}?action=send-sms&api_key={ConfigurationManager.AppSettings["WhatsAppValrezaApiKey"]}&to={Uri.EscapeDataString(phonNumber)}&sms={Uri.EscapeDataString(whatsAppMessage)}";
                using (var client = new HttpClient())
                {
                    // These ServicePointManager settings apply to the whole process, so they
                    // affect every later HTTP connection in the application and not only this
                    // call.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    using (var res = await client.GetAsync(url))
                    {
                        // The result is the provider's reply plus the status and reason, for example
                        // "{...}-{OK}-{OK}". Exceptions come back as their message instead of being
                        // thrown, so callers must read the string to know whether sending failed.
                        return $"{await res.Content.ReadAsStringAsync()}-{{{res.StatusCode.ToString()}}}-{{{res.ReasonPhrase}}}";
                    }
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }
    }
}
