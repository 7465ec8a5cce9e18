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
    

        /// <summary>
        /// A topic's saved camera (target, distance, pitch, yaw) opens as a viewer camera: the eye
        /// is the target pushed back along the view direction, in metres, looking at the target.
        /// </summary>
        [Fact]
        public void ATopicsCameraOpensAsAViewerCameraLookingAtItsTarget()
        {
            var helper = typeof(Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars.AvatarTextObjectItem).Assembly
                .GetType("Cyvovo.Novapoint.Extensions.ConnectApplications.Helpers.TopicsHelper");
            var camera = new Brimeto.Connect.Client.Models.Camera
            {
                TargetX = 5000, TargetY = 2000, TargetZ = 0, Distance = 1000, Pitch = Math.PI / 2, Yaw = 0, ViewAngle = 0.8
            };

            object quadri = helper.GetMethod("ToQuadriCamera", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { camera });

            var position = (Cyvovo.Core.Math.Point3D)quadri.GetType().GetProperty("Position").GetValue(quadri);
            var direction = (Cyvovo.Core.Math.Vec3D)quadri.GetType().GetProperty("Direction").GetValue(quadri);
            Assert.Equal(5, position.X, 9);
            Assert.Equal(1, position.Y, 9);
            Assert.Equal(0, position.Z, 9);
            Assert.Equal(0, direction.X, 9);
            Assert.Equal(1, direction.Y, 9);
            Assert.Equal(0.8, (double)quadri.GetType().GetProperty("FieldOfView").GetValue(quadri));
        }
    }
}
