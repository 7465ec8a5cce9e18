/*
 * Receives JSON request messages from a web extension, dispatches them by reflection to methods on
 * a WorkspaceAPI object graph, and builds JSON responses and JavaScript postMessage scripts to
 * send back. HandleReceivedMessage parses each request so that all its args are strings. It then
 * either answers the expose request (CONNECT_API_CLIENT) with a map of the API surface from
 * CreateApiMap, or calls ExecuteApiFunction. That path walks the dotted Api name, picks an
 * overload in ResolveMethod by trying to convert each string arg, invokes it and awaits the
 * returned Task. Setting Api calls the derived ExposeApi, and expose requests that arrive while
 * Api is null are queued in _pendingRequests.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using Brimeto.Connect.WorkspaceApi.Exceptions;
using Brimeto.Connect.WorkspaceApi.Models;
using Brimeto.Connect.WorkspaceApi.Utils;

namespace Brimeto.Connect.WorkspaceApi
{
    public abstract class WorkspaceAPIClient
    {
        private WorkspaceAPI _api { get; set; }

        /// <summary>
        /// Root level APIs
        /// </summary>
        public WorkspaceAPI Api
        {
            get => _api;

            // Every assignment, including one of null, calls ExposeApi in the subclass.
            set
            {
                _api = value;
                ExposeApi();
            }
        }

        /// <summary>
        /// Exception handler to capture exceptions raised when handling incoming messages
        /// </summary>
        public IWorkspaceApiExceptionHandler ExceptionHandler { get; set; }

        /// <summary>
        /// Event logger that emits incoming messages from the extension client
        /// </summary>
        public event EventHandler<WorkspaceEventLog> EventLogger;

        /// <summary>
        /// camelCase naming makes outgoing JSON match the extension's names, and the same settings
        /// are used when populating typed arguments from JSON text.
        /// </summary>
        private readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings()
        {
            ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
            {
                NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
            },
            Formatting = Formatting.None
        };

        /// <summary>
        /// Expose requests that arrive before Api is set are kept here with their window id; this
        /// class only adds to the list.
        /// </summary>
        protected internal readonly List<PendingConnectRequest> _pendingRequests = new List<PendingConnectRequest>();
        /// <summary>
        /// Api name the extension sends to ask for the API map instead of calling a function.
        /// </summary>
        internal readonly string CONNECT_API_CLIENT = ".connect_api_client_v1";
        /// <summary>
        /// Marker value written into the API map at each function name, so the client knows that
        /// key is callable.
        /// </summary>
        internal readonly string API_FUNCTION = ".api_function_v1";
        internal readonly string MESSAGE_SCOPE = "Brimeto.dispatcher.v1";

        public WorkspaceAPIClient()
        {

        }

        /// <summary>
        /// Returns whether a member of the class is defined as an interface member
        /// </summary>
        /// <param name="classObject">Class</param>
        /// <param name="memberName">Member name</param>
        /// <returns>True if a member is defined in an interface of the class</returns>
        private bool IsInterfaceMember(object classObject, string memberName)
        {
            // Matches by name only, so a member counts if any interface of the runtime type
            // declares any member with that name, overloads included.
            return classObject.GetType().GetInterfaces().SelectMany(
               i => i.GetMember(memberName)).Any();
        }

        /// <summary>
        /// Collects the camelCased names of public methods whose names are declared on an
        /// interface, e.g. Highlight becomes "highlight".
        /// </summary>
        private List<string> GetMethodJsonNames(object apiClass)
        {
            MethodInfo[] methods = apiClass.GetType().GetMethods();
            List<string> methodnames = new List<string>();
            foreach (MethodInfo method in methods)
            {
                if (IsInterfaceMember(apiClass, method.Name))
                {
                    methodnames.Add(CaseConverter.PascalToCamelCase(method.Name));
                }
            }

            // Property accessors appear in GetMethods as get_X/set_X and keep their lowercase
            // prefix after conversion, so this filter leaves only callable functions.
            return methodnames.Where(m => !m.StartsWith("get_") && !m.StartsWith("set_")).ToList();
        }

        /// <summary>
        /// Interface-declared properties of any type are listed here; CreateApiMap later copies
        /// only the string and int ones as values.
        /// </summary>
        private List<string> GetPrimitiveValues(object apiClass)
        {
            PropertyInfo[] properties = apiClass.GetType().GetProperties();
            List<string> propertynames = new List<string>();
            foreach (PropertyInfo property in properties)
            {
                if (IsInterfaceMember(apiClass, property.Name))
                {
                    propertynames.Add(CaseConverter.PascalToCamelCase(property.Name));
                }
            }
            return propertynames.ToList();
        }

        /// <summary>
        /// These types are parsed with Convert.ChangeType: CLR primitives such as int, bool or
        /// double, plus decimal and string.
        /// </summary>
        private bool IsPrimitiveType(Type t)
        {
            return t.IsPrimitive || t == typeof(decimal) || t == typeof(string);
        }

        /// <summary>
        /// True for Nullable&lt;T&gt; with a primitive T, e.g. int? or bool?;
        /// ParseNullablePrimitive handles only bool? and int? among these.
        /// </summary>
        private bool IsNullablePrimitiveType(Type t)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                Type[] generics = t.GetGenericArguments();
                return generics.Any(x => x.IsValueType && x.IsPrimitive);
            }

            return false;
        }

        /// <summary>
        /// Detects JSON that filled none of the target's non-indexed properties; value-type
        /// properties box to non-null values, so any such property makes this return false.
        /// </summary>
        private bool IsEveryPropertyNull(object obj)
        {
            return obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0)
            .All(p => p.GetValue(obj) == null);
        }

        /// <summary>
        /// A null arg returns null without marking the conversion invalid, so null fits any
        /// non-primitive parameter.
        /// </summary>
        private object ParseObject(string arg, Type argType, out bool invalidConversion)
        {
            invalidConversion = false;
            if (arg == null)
            {
                return null;
            }

            object obj = null;
            try
            {
                // Enum args are compared with each member's EnumMember Value, not its C# name;
                // e.g. Red with Value "red" matches "red" but not "Red". Single() throws when a
                // member lacks the attribute, and that exception is rethrown below.
                if (argType.IsEnum)
                {
                    var names = Enum.GetNames(argType);
                    foreach (var name in names)
                    {
                        var enumJsonValue = ((EnumMemberAttribute[])argType
                            .GetField(name)
                            .GetCustomAttributes(typeof(EnumMemberAttribute), true)).Single().Value;

                        if (enumJsonValue == arg)
                        {
                            obj = Enum.Parse(argType, name);
                            break;
                        }
                    }

                    if (obj == null)
                    {
                        invalidConversion = true;
                    }
                }
                else
                {
                    // Needs a public parameterless constructor; interfaces and abstract types
                    // throw here, and since that is not a JSON error it is rethrown.
                    obj = Activator.CreateInstance(argType);
                    // For a parameter typed object, valid JSON becomes the parsed value (e.g.
                    // "{\"a\":1}" gives a JObject), while text such as "abc" fails to parse and is
                    // passed on as the raw string.
                    if (argType == typeof(object))
                    {
                        // If generic object, try first as JSON if it exists
                        // otherwise set the plain object
                        try
                        {
                            obj = JsonConvert.DeserializeObject(arg);
                        }
                        catch (JsonReaderException)
                        {
                            obj = arg;
                        }
                    }
                    else
                    {
                        // If the JSON set no property, the string is treated as not being this
                        // type, so ResolveMethod moves on to the next overload.
                        JsonConvert.PopulateObject(arg, obj, jsonSerializerSettings);
                        if (IsEveryPropertyNull(obj))
                        {
                            invalidConversion = true;
                        }
                    }
                }
                return obj;
            }
            catch (Exception e)
            {
                // Only JSON read and mapping errors mark the overload as non-matching; any other
                // exception propagates to ResolveApiFunction.
                if (e is JsonReaderException || e is JsonSerializationException)
                {
                    invalidConversion = true;
                    return null;
                }
                else
                {
                    throw e;
                }
            }
        }

        private object ParseNullablePrimitive(string arg, Type argType, out bool invalidConversion)
        {
            invalidConversion = false;

            if (arg == null)
            {
                return null;
            }

            // Boolean.TryParse accepts "true" or "False" but rejects "1".
            if (Nullable.GetUnderlyingType(argType) == typeof(bool))
            {
                bool value;
                if (Boolean.TryParse(arg, out value))
                {
                    return value;
                }
                else
                {
                    invalidConversion = true;
                    return null;
                }
            }

            if (Nullable.GetUnderlyingType(argType) == typeof(int))
            {
                int value;
                if (Int32.TryParse(arg, out value))
                {
                    return value;
                }
                else
                {
                    invalidConversion = true;
                    return null;
                }
            }

            // Other nullable primitives, such as double?, reach this throw.
            throw new Exception("Undefined nullable type");
        }

        /// <summary>
        /// Only FormatException marks a non-match; e.g. "99999999999" for int raises
        /// OverflowException, which propagates. A null arg yields null for string but throws
        /// InvalidCastException for value types.
        /// </summary>
        private object ParsePrimitive(string arg, Type argType, out bool invalidConversion)
        {
            invalidConversion = false;
            try
            {
                return Convert.ChangeType(arg, argType);
            }
            catch (FormatException)
            {
                invalidConversion = true;
                return null;
            }
        }

        /// <summary>
        /// Chooses one of the same-named overloads by converting strArgs, in order, to each
        /// candidate's parameter types. A candidate matches when no conversion is invalid. Args
        /// beyond a candidate's parameter count are ignored, and missing trailing args are padded
        /// with null after the choice is made.
        /// </summary>
        private void ResolveMethod(List<MethodInfo> methods, string[] strArgs, out MethodInfo apiMethod, out object[] typedArgs)
        {
            apiMethod = null;
            var argList = new List<dynamic>();
            var matchingMethodCount = 0;
            foreach (var method in methods)
            {
                ParameterInfo[] parameters = method.GetParameters();
                var args = new List<dynamic>();
                var invalidConversion = false;
                for (var paramIndex = 0; paramIndex < parameters.Length; ++paramIndex)
                {
                    // Only the first strArgs.Length parameters get values here; the rest are
                    // filled with null at the end.
                    if (strArgs.Length > paramIndex)
                    {
                        var paramType = parameters[paramIndex].ParameterType;
                        var param = strArgs[paramIndex];
                        dynamic arg;
                        if (!IsPrimitiveType(paramType) && !IsNullablePrimitiveType(paramType))
                        {
                            arg = ParseObject(param, paramType, out invalidConversion);
                        }
                        else if (IsNullablePrimitiveType(paramType))
                        {
                            arg = ParseNullablePrimitive(param, paramType, out invalidConversion);
                        }
                        else
                        {
                            arg = ParsePrimitive(param, paramType, out invalidConversion);
                        }

                        // Leaving with invalidConversion still true rejects this candidate below.
                        if (invalidConversion)
                        {
                            break;
                        }

                        args.Add(arg);
                    }
                }

                // Counts every candidate examined, whether or not it matched.
                ++matchingMethodCount;
                if (!invalidConversion)
                {
                    // A later match overwrites an earlier one. The search stops when every
                    // parameter received an arg or the count reaches methods.Count - 1. Example
                    // with two overloads: if the first one matches, count 1 >= 2 - 1 stops the
                    // search, even when it left parameters without args.
                    apiMethod = method;
                    argList = args;

                    // If the match fails after processing all the callback parameters,
                    // stop looking for matching methods since there was already a match
                    if (argList.Count >= parameters.Length || matchingMethodCount >= methods.Count - 1)
                    {
                        break;
                    }
                }
            }

            // No candidate converted all of its supplied args.
            if (apiMethod == null)
            {
                throw new NoFunctionSignatureFoundException();
            }

            var methodParameters = apiMethod.GetParameters();
            // Invoke needs one value per parameter; reflection passes a zero-initialized value
            // where null is given for a value-type parameter.
            while (methodParameters.Length > argList.Count)
            {
                argList.Add(null);
            }
            typedArgs = argList.ToArray();
        }

        /// <summary>
        /// Each dotted segment is PascalCased; all but the last are property lookups from Api, and
        /// the last names the method overloads. Example: "viewer.setSelection" reads Api.Viewer,
        /// then gathers its methods named SetSelection. The invoke result is cast to Task, so API
        /// methods must return Task or Task&lt;T&gt;.
        /// </summary>
        private Task ResolveApiFunction(WorkspaceApiRequestMessage requestMessage)
        {
            string api = requestMessage.Api;
            if (api == null || api == "")
            {
                throw new ApiNotDefinedException(api);
            }

            var apiParts = api.Split('.').Select(c => CaseConverter.CamelToPascalCase(c)).ToList();
            object currentObject = Api;
            List<MethodInfo> methods = null;
            foreach (var elem in apiParts)
            {
                if (elem == apiParts.Last())
                {
                    methods = currentObject.GetType().GetMethods().Where(m => m.Name == elem).ToList();
                    if (methods.Count() == 0)
                    {
                        throw new ApiNotDefinedException(api);
                    }
                }
                else
                {
                    // For an unknown segment GetProperty returns null and this line throws
                    // NullReferenceException, reported later as an unknown error; a property whose
                    // value is null gives ApiNotDefinedException instead.
                    currentObject = currentObject.GetType().GetProperty(elem).GetValue(currentObject, null);
                    if (currentObject == null)
                    {
                        throw new ApiNotDefinedException(api);
                    }
                }
            }

            // Resolution failures and synchronous exceptions from the invoked method (wrapped in
            // TargetInvocationException) become ApiExecutionFailedException; faults inside the
            // returned Task surface later at the await in ExecuteApiFunction.
            try
            {
                MethodInfo apiMethod;
                object[] typedArgs;
                ResolveMethod(methods, requestMessage.Args, out apiMethod, out typedArgs);
                return (Task)apiMethod.Invoke(currentObject, typedArgs);
            }
            catch (Exception e)
            {
                throw new ApiExecutionFailedException(api, e);
            }
        }

        /// <summary>
        /// Args are first read as arbitrary JSON values, then each one that is not a string is
        /// serialized back to JSON text, so every parameter can be parsed from a string. Example:
        /// [5, "x", {"a":1}] becomes ["5", "x", "{\"a\":1}"], and null stays null. A missing Id,
        /// Api or Type throws because those fields are marked Required.Always.
        /// </summary>
        internal WorkspaceApiRequestMessage ParseRequestMessage(string messageJson)
        {
            // Try first to parse the string to a message with generic args
            WorkspaceApiRequestMessageRaw rawRequestMessage = JsonConvert.DeserializeObject<WorkspaceApiRequestMessageRaw>(messageJson);

            // Convert args to strings for processing
            string[] args = rawRequestMessage.Args.Select(a =>
            {
                if (a == null)
                    return null;
                return a.GetType() == typeof(string) ? (string)a : JsonConvert.SerializeObject(a);

            }).ToArray();

            return new WorkspaceApiRequestMessage()
            {
                Api = rawRequestMessage.Api,
                Id = rawRequestMessage.Id,
                Args = args
            };
        }

        internal string SerializeMessage(WorkspaceApiMessage msg)
        {
            return JsonConvert.SerializeObject(msg, jsonSerializerSettings);
        }

        /// <summary>
        /// With camelCase naming this serializes as {"event": ..., "data": {"data": ...}}, so the
        /// callback data sits one level deeper than the event name.
        /// </summary>
        protected internal WorkspaceApiEventMessage ConstructEventMessage<T>(EventCallback<T> callback)
        {
            return new WorkspaceApiEventMessage()
            {
                Event = callback.EventId,
                Data = new EventPayload()
                {
                    Data = callback.Data
                }
            };
        }

        public abstract void SendEvent<T>(EventCallback<T> callback);

        protected internal string GetJavascriptPostScript(WorkspaceApiResponseMessage responseMsg, string targetOrigin)
        {
            string serializedString = SerializeMessage(responseMsg);
            return GetJavascriptFunction(serializedString, targetOrigin);
        }

        protected internal string GetJavascriptPostScript(WorkspaceApiEventMessage evtMsg, string targetOrigin)
        {
            string serializedString = SerializeMessage(evtMsg);
            return GetJavascriptFunction(serializedString, targetOrigin);
        }

        /// <summary>
        /// JsonConvert.ToString turns the JSON text and the origin into quoted, escaped JavaScript
        /// string literals. The script parses the message with JSON.parse and posts it to its own
        /// window with targetOrigin as the target origin.
        /// </summary>
        private string GetJavascriptFunction(string data, string targetOrigin)
        {
            if (targetOrigin == null)
            {
                throw new NoAddressDefinedException("Attempted to send a message to a window with no address");
            }
            return @"(function () {" +
                    @"const eventMessage = JSON.parse(" + JsonConvert.ToString(data) + ");" +
                    @"window.postMessage(eventMessage, " + JsonConvert.ToString(targetOrigin) + ");})();";
        }

        /// <summary>
        /// The concrete Task&lt;T&gt; is known only at run time, so Result is read by reflection
        /// after the await. A plain Task from an async method has runtime type
        /// Task&lt;VoidTaskResult&gt;, whose Result is skipped, so void methods answer with a null
        /// result.
        /// </summary>
        internal async Task<WorkspaceApiResponseMessage> ExecuteApiFunction(WorkspaceApiRequestMessage requestMessage)
        {
            Task resultTask = ResolveApiFunction(requestMessage);
            await resultTask;

            object returnValue = null;
            PropertyInfo resultProprty = resultTask.GetType().GetProperty("Result");
            if (resultProprty != null && 
                resultProprty.PropertyType.FullName != "System.Threading.Tasks.VoidTaskResult")
            {
                returnValue = resultProprty.GetValue(resultTask);
            }

            return new WorkspaceApiResponseMessage()
            {
                Id = requestMessage.Id,
                Type = WorkspaceApiMessageTypes.RESPONSE,
                Result = returnValue
            };
        }
        /// <summary>
        /// Mirrors the API object graph into a JObject. Non-null, non-primitive property values
        /// become child objects, built recursively; interface methods become API_FUNCTION markers;
        /// string and int interface properties are copied as values. Example: a root whose Viewer
        /// property exposes an interface method SetSelection yields
        /// {"viewer":{"setSelection":".api_function_v1"}}.
        /// </summary>
        private void CreateApiMap(object parentObject, JObject targetObject)
        {
            PropertyInfo[] properties = parentObject.GetType().GetProperties();
            List<PropertyInfo> propertyList;
            var parentType = parentObject.GetType();
            // On the root object every public property is walked, even ones not declared on an
            // interface; deeper objects expose only interface-declared properties.
            if (parentType == typeof(WorkspaceAPI) || parentType.IsSubclassOf(typeof(WorkspaceAPI)))
            {
                // If parent is a the root level API implementation, all properties
                // are implicit surface area
                propertyList = properties.ToList();
            }
            else
            {
                propertyList = properties.Where((PropertyInfo p) => IsInterfaceMember(parentObject, p.Name)).ToList();
            }

            foreach (PropertyInfo p in propertyList)
            {
                object apiObject = p.GetValue(parentObject);
                // Null values get no entry; string values are skipped here and written in the
                // primitives pass below.
                if (apiObject != null && !IsPrimitiveType(apiObject.GetType()))
                {
                    var targetPropName = CaseConverter.PascalToCamelCase(p.Name);
                    targetObject[targetPropName] = new JObject();
                    CreateApiMap(apiObject, targetObject[targetPropName] as JObject);
                }
            }

            List<string> methods = GetMethodJsonNames(parentObject);
            List<string> primitives = GetPrimitiveValues(parentObject);
            // Overloads repeat a name, so the key is simply assigned again and each name appears
            // once.
            methods.ForEach(methodName =>
            {
                targetObject[methodName] = API_FUNCTION;
            });

            // Only string and int values are written; other primitive interface properties such as
            // bool, and the object-typed ones already mapped above, are left out.
            primitives.ForEach(propName =>
            {
                var propertyName = CaseConverter.CamelToPascalCase(propName);
                var prop = parentObject.GetType().GetProperty(propertyName);
                var propType = prop.PropertyType;
                if (propType == typeof(string))
                {
                    targetObject[propName] = (string)prop.GetValue(parentObject, null);
                }
                else if (propType == typeof(int))
                {
                    targetObject[propName] = (int)prop.GetValue(parentObject, null);
                }
            });
        }

        /// <summary>
        /// Called by the Api setter each time Api is assigned.
        /// </summary>
        protected abstract void ExposeApi();

        /// <summary>
        /// Answers an expose request by returning the full API map as the result, echoing the
        /// request id.
        /// </summary>
        protected internal WorkspaceApiResponseMessage ConstructExposeMessage(int requestId)
        {
            JObject obj = new JObject();
            CreateApiMap(Api, obj);

            return new WorkspaceApiResponseMessage
            {
                Id = requestId,
                Result = obj,
                Type = "response"
            };
        }

        /// <summary>
        /// Handles one incoming message. The raw JSON is logged before anything else. A message
        /// that fails to parse goes to ExceptionHandler and returns null, meaning no response; null
        /// is also returned when an expose request is queued. Every other failure produces a
        /// response carrying the request Id and an Error text, so the extension's call is still
        /// answered.
        /// </summary>
        protected internal async Task<WorkspaceApiResponseMessage> HandleReceivedMessage(string messageJson, string senderUri, Guid windowId)
        {
            if (EventLogger != null)
            {
                EventLogger(this, new WorkspaceEventLog(messageJson, senderUri));
            }

            WorkspaceApiRequestMessage requestMsg;
            WorkspaceApiResponseMessage responseMsg;
            try
            {
                requestMsg = ParseRequestMessage(messageJson);
            }
            catch(Exception ex)
            {
                if (ExceptionHandler != null)
                {
                    ExceptionHandler.OnException(ex);
                }

                return null;
            }

            Exception exception = null;
            try
            {
                if (requestMsg.Api == CONNECT_API_CLIENT)
                {
                    if (Api == null)
                    {
                        // The window id is stored with the request so a later reply can be routed
                        // to the window that asked.
                        _pendingRequests.Add(new PendingConnectRequest()
                        {
                            Message = requestMsg,
                            WindowId = windowId
                        });

                        return null;
                    }

                    responseMsg = ConstructExposeMessage(requestMsg.Id);
                }
                else
                {
                    responseMsg = await ExecuteApiFunction(requestMsg);
                }
            }
            catch (Exception ex)
            {
                // The error response keeps the request Id so the extension can match it; Result
                // stays null.
                responseMsg = new WorkspaceApiResponseMessage()
                {
                    Id = requestMsg.Id,
                    Type = WorkspaceApiMessageTypes.RESPONSE
                };

                if (ex is ApiNotDefinedException)
                {
                    responseMsg.Error = "Api not defined: " + ex.Message;
                }
                else if (ex is ApiExecutionFailedException)
                {
                    // Only a non-async host method that throws NotImplementedException
                    // synchronously arrives nested this way; an async method's exception is stored
                    // in its Task and reaches the unknown-error branch instead.
                    if (ex.InnerException is TargetInvocationException &&
                        ex.InnerException.InnerException is NotImplementedException)
                    {
                        responseMsg.Error = "The host does not implement function " + requestMsg.Api;
                    }
                    else
                    {
                        responseMsg.Error = "Execution failed for api: " + ex.Message;
                    }
                }
                else
                {
                    // This also covers faults from the awaited Task and the NullReferenceException
                    // raised for an unknown path segment.
                    responseMsg.Error = "Unknown error occured when calling api: " + ex.Message;
                }

                exception = ex;
            }

            // Notify about the exception at this point, in order for
            // the handler to be able to decide whether to crash or not
            // based on the options
            if (ExceptionHandler != null && exception != null)
            {
                // The handler sees the exception after the error response is built and before it
                // is returned.
                ExceptionHandler.OnException(exception);
            }

            return responseMsg;
        }
    }
}
