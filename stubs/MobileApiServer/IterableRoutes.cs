// Part of the backend stand-in: the messaging service's API (Iterable: push devices, events,
// in-app messages) under /iterable/api/, and Facebook's app events under /facebook/, which the
// app's IterableApiUrl and FacebookGraphUrl settings point at in runs and tests.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private void AddIterableRoutes()
        {
            Post("iterable/api/users/registerDeviceToken", call => IterableCall(call, body =>
            {
                var token = (string)body["device"]?["token"];
                Data.IterableDevices.RemoveAll(d => (string)d["device"]?["token"] == token);
                Data.IterableDevices.Add(body);
            }));

            Post("iterable/api/users/disableDevice", call => IterableCall(call, body =>
                Data.IterableDevices.RemoveAll(d => (string)d["device"]?["token"] == (string)body["token"])));

            foreach (var route in new[] { "events/track", "events/trackPushOpen", "users/update", "users/updateEmail" })
                Post("iterable/api/" + route, call => IterableCall(call, body => { }));

            Get("iterable/api/inApp/getMessages", call =>
            {
                int.TryParse(call.Query("count"), out var count);
                var messages = Data.InAppMessages.Where(m => m.UserId == call.Query("userId") && !m.Consumed).Take(count).Select(m => new
                {
                    messageId = m.MessageId,
                    content = new { html = Data.WithBase(m.Html), inAppDisplaySettings = new { } },
                    customPayload = new { pageName = m.PageName },
                    read = m.Read
                });
                return ServiceJson(new { inAppMessages = messages });
            });

            Post("iterable/api/events/trackInAppOpen", call => InAppMessage(call, message => message.Read = true));
            Post("iterable/api/events/trackInAppClick", call => InAppMessage(call, message => { }));
            Post("iterable/api/events/trackInAppClose", call => InAppMessage(call, message => { }));
            Post("iterable/api/events/inAppConsume", call => InAppMessage(call, message => message.Consumed = true));

            Post("facebook/{appId}/activities", call =>
            {
                Data.FacebookEvents.Add(JObject.Parse(call.Body));
                return ServiceJson(new { success = true });
            });
        }

        /// <summary>
        /// Keeps the call and makes its change; the messaging service answers "Success".
        /// </summary>
        private Reply IterableCall(Call call, System.Action<JObject> change)
        {
            var body = JObject.Parse(call.Body);
            Data.IterableCalls.Add((call.Resource.Split('?')[0], body));
            change(body);
            return ServiceJson(new { msg = "", code = "Success", @params = (object)null });
        }

        /// <summary>
        /// An in-app event for a message the user has; any other message is refused.
        /// </summary>
        private Reply InAppMessage(Call call, System.Action<SeedInAppMessage> change)
        {
            var body = JObject.Parse(call.Body);
            var message = Data.InAppMessages.FirstOrDefault(m => m.MessageId == (string)body["messageId"] && m.UserId == (string)body["userId"]);
            if (message == null)
                return Reply.Raw(JsonConvert.SerializeObject(new { msg = "Message not found", code = "BadParams", @params = (object)null }), 400);
            return IterableCall(call, b => change(message));
        }

        private static Reply ServiceJson(object data) => Reply.Raw(JsonConvert.SerializeObject(data));
    }
}
