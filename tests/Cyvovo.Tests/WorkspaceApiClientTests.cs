using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi;
using Brimeto.Connect.WorkspaceApi.APIs;
using Brimeto.Connect.WorkspaceApi.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Connect workspace API bridge: a page asks for the host's API, calls it by its dotted
    /// camel-case path, and gets each answer back as a message. (The embedded browser's client
    /// marshals through WPF, which Mono lacks, so the messages go to the client here directly.)
    /// </summary>
    public class WorkspaceApiClientTests
    {
        /// <summary>
        /// The window side: keeps what the client sends, as the browser's client posts it.
        /// </summary>
        private class Window : WorkspaceAPIClient
        {
            public readonly List<string> Posted = new List<string>();

            public override void SendEvent<T>(EventCallback<T> callback)
            {
                Posted.Add(GetJavascriptPostScript(ConstructEventMessage(callback), "https://extension.example"));
            }

            protected override void ExposeApi()
            {
                _pendingRequests.ForEach(r => Posted.Add(GetJavascriptPostScript(ConstructExposeMessage(r.Message.Id), "https://extension.example")));
                _pendingRequests.Clear();
            }

            public JObject Post(int id, string api, params object[] args)
            {
                var request = JsonConvert.SerializeObject(new { type = "request", id, api, args });
                var response = HandleReceivedMessage(request, "https://extension.example", Guid.NewGuid()).Result;
                return response == null ? null : Message(GetJavascriptPostScript(response, "https://extension.example"));
            }

            /// <summary>
            /// The message a posted script hands to the window.
            /// </summary>
            public static JObject Message(string script)
            {
                var start = script.IndexOf("JSON.parse(") + "JSON.parse(".Length;
                var literal = script.Substring(start, script.IndexOf(");window.postMessage") - start);
                return JObject.Parse(JsonConvert.DeserializeObject<string>(literal));
            }
        }

        private class UserApi : IUserApi
        {
            public Task<UserSettings> GetSettings() => Task.FromResult(new UserSettings { Language = "nb-NO" });
            public Task<ConnectUser> GetUser() => Task.FromResult(new ConnectUser { Id = "u1", Email = "some.user@example.com" });
            public Task<ConnectUser> GetUserSettings() => GetUser();
        }

        [Fact]
        public void APageConnectsThenCallsTheHostApiAndGetsTheAnswer()
        {
            var window = new Window();

            // Asked before the host set its API: answered once it is set.
            Assert.Null(window.Post(1, ".connect_api_client_v1"));
            Assert.Empty(window.Posted);
            window.Api = new WorkspaceAPI { User = new UserApi() };

            var map = Window.Message(window.Posted[0]);
            Assert.Equal(1, (int)map["id"]);
            Assert.Equal(".api_function_v1", (string)map["result"]["user"]["getUser"]);

            var answer = window.Post(2, "user.getUser");
            Assert.Equal(2, (int)answer["id"]);
            Assert.Equal("some.user@example.com", (string)answer["result"]["email"]);
        }

        [Fact]
        public void AnUnknownApiIsAnsweredWithAnError()
        {
            var window = new Window { Api = new WorkspaceAPI { User = new UserApi() } };

            var answer = window.Post(3, "user.getNothing");

            Assert.Equal(3, (int)answer["id"]);
            Assert.StartsWith("Api not defined", (string)answer["error"]);
        }
    }
}
