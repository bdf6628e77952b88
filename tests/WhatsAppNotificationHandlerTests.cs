/*
 * Checks that the WhatsApp sending helper delivers each message to the provider picked by the
 * setting and client passed. Each test calls SendWhatsAppMessage, checks its answer, then reads
 * back over HTTP the list of messages the provider endpoint has recorded. Recorded messages pile
 * up across tests, so most checks look for one matching entry rather than counting.
 */
using System;
using System.Configuration;
using System.Net;
using System.Threading.Tasks;
using Models.Base;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElleRel.Helper.Tests
{
    /// <summary>
    /// Runs against the providers' stand-in (stubs/WhatsAppProviders), started on the port that
    /// App.config points the providers' settings at.
    /// </summary>
    public class WhatsAppNotificationHandlerTests
    {
        private static JArray Received()
        {
            using (WebClient client = new WebClient())
            {
                Uri provider = new Uri(ConfigurationManager.AppSettings["WhatsAppDefaultUrl"]);
                return JArray.Parse(client.DownloadString(provider.GetLeftPart(UriPartial.Authority) + "/messages"));
            }
        }

        private static void AssertReceived(string provider, string phonNumber, string whatsAppMessage)
        {
            // Passes if any recorded entry matches all three fields; a missing field casts to null
            // and simply fails to match.
            Assert.Contains(Received(), m => (string)m["provider"] == provider && (string)m["to"] == phonNumber && (string)m["text"] == whatsAppMessage);
        }

        [Fact]
        public async Task SendWhatsAppMessageDefaultPostsTheFormToTheProvider()
        {
            string answer = await WhatsAppNotificationHandler.SendWhatsAppMessage((int)WhatsAppNotificationSettings.Default, "966500000001", "Your leave is approved", 12);

            Assert.Contains("\"sent\": \"true\"", answer);
            AssertReceived("Default", "966500000001", "Your leave is approved");
        }

        [Fact]
        public async Task SendWhatsAppMessageValrezaSendsTheWholeMessage()
        {
            string answer = await WhatsAppNotificationHandler.SendWhatsAppMessage((int)WhatsAppNotificationSettings.Valreza, "+966500000002", "Salary & bonus #5 paid", 46);

            // Only the suffix is pinned, so any text before the two joined parts is accepted.
            Assert.EndsWith("-{OK}-{OK}", answer);
            AssertReceived("Valreza", "+966500000002", "Salary & bonus #5 paid");
        }

        [Fact]
        public async Task SendWhatsAppMessageValrezaSendsNothingForOtherClients()
        {
            // The count is taken first because messages from earlier tests stay recorded; an equal
            // count afterwards shows nothing was posted.
            int before = Received().Count;

            // The same Valreza setting with client 12 instead of 46 must return an empty string.
            Assert.Equal(string.Empty, await WhatsAppNotificationHandler.SendWhatsAppMessage((int)WhatsAppNotificationSettings.Valreza, "966500000003", "Not sent", 12));
            Assert.Equal(before, Received().Count);
        }

        [Fact]
        public async Task SendWhatsAppMessageWithAnUnknownSettingUsesTheDefaultProvider()
        {
            // Setting 9 is not a named value, yet the message must still arrive under Default.
            await WhatsAppNotificationHandler.SendWhatsAppMessage(9, "966500000004", "Sent by the default provider", 46);

            AssertReceived("Default", "966500000004", "Sent by the default provider");
        }
    }
}
