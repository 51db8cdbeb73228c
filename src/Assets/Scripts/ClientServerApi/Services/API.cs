/*
 * Static gateway from the client to the game server, sending JSON requests over HTTPS through one
 * shared HttpClient and opening a socket connection over WSS. createObj must run before any other
 * member, since every call uses the client and webSocket it creates. Each public call method posts
 * to a fixed endpoint name. The request is serialized and sent by getResponse, and the reply is
 * deserialized and passed to the caller's callback. If anything in the HTTP path fails, the
 * callback gets default(output) instead, so callers treat null as failure. The methods are async
 * void, so callers continue at once and see results only through callbacks.
 */
using Assets.common.API;
using Kernel;
using Kernel.ServerCommunication;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
 
internal static class API {

    // webSocket Uri
    private static string webSocketProtocol = "wss";
    private static string baseProtocol = "https";

    /// <summary>
    /// Host and port are read from the GAME_SERVER environment variable, with a built-in fallback.
    /// getUpdateRequestUri joins this value to a protocol.
    /// </summary>
    private static string baseUri = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "game.example:2412";

    const string webSocketControllerName = "game";

    const string autorizationEndpointActionName = "authorization";
    const string registrationEndpointActionName = "registration";
    const string updateUserSettingsEndpointActionName = "updateUserSettings";
    // mediaType для POST запросов
    private static string mediaType = "application/json";
    private static Encoding encoding = Encoding.UTF8;

    // httpPlayerClient
    private static HttpClient client;

    // класс подключения к WebSocket
    private static WebSocket webSocket = null;

    // создание объекта
	public static void createObj() {

        // создадим базовый uri и корректный http client
        client = new HttpClient();

        client.BaseAddress = new Uri(baseUri);
        // Replies are requested as JSON through the Accept header, matching the mediaType used for
        // request bodies.
        client.DefaultRequestHeaders.Accept.Clear();
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));

        webSocket = new WebSocket();
    }

    /// <summary>
    /// Replaces the socket's callbacks, which requires createObj to have created webSocket first.
    /// </summary>
    public static void SetWebSocketCallBack(WebSocketCallBacks webSocketCallBacks) {
        webSocket.SetCallbacks(webSocketCallBacks);
    }

    // запрос на подключения веб-сокета
    public static async void connectWebSocket(
            FUNC_VOID_BOOLEAN onConnectCallback
        ) {

        // сформируем uri запроса
        string requestUri = getUpdateRequestUri(webSocketControllerName, true);

        // Completion is reported through onConnectCallback, because callers cannot await this
        // async void method.
        await webSocket.Connent(
            requestUri,
            onConnectCallback
        );
    }

    // запрос на отправку веб-сокета
    public static async void SendWebSocket(
        string message 
    ) {
        await webSocket.Send(message);
    }

    public static async void CloseWebSocket() {
        await webSocket.Close();
    }

    public static void callAutorisation<ClassNameInput, ClassNameOutput>(
        ClassNameInput content, // класс ввода
        FUNC_VOID_GENERIC<ClassNameOutput> callback // функция call back
    ) {
        
        // All three endpoint calls use POST with a JSON body and differ only in the endpoint name.
        APIRequesType APIRequesTypeName = APIRequesType.POST; // тип запроса
        callController(autorizationEndpointActionName, APIRequesTypeName, content, callback);
    }

    public static void callRegistration<ClassNameInput, ClassNameOutput>(
        ClassNameInput content, // класс ввода
        FUNC_VOID_GENERIC<ClassNameOutput> callback // функция call back
    ) {

        APIRequesType APIRequesTypeName = APIRequesType.POST; // тип запроса
        callController(registrationEndpointActionName, APIRequesTypeName, content, callback);
    }

    public static void callUpdateUserSettings<ClassNameInput, ClassNameOutput>(
        ClassNameInput content, // класс ввода
        FUNC_VOID_GENERIC<ClassNameOutput> callback // функция call back
    ) {

        APIRequesType APIRequesTypeName = APIRequesType.POST; // тип запроса
        callController(updateUserSettingsEndpointActionName, APIRequesTypeName, content, callback);
    }

    private static async void callController<ClassNameInput, ClassNameOutput>(
        string requestUri, // имя контроллера запроса (для UPDATE запросов - effects)
        APIRequesType type, 
        FUNC_VOID_GENERIC<ClassNameOutput> callback
    ) {

        await getAPIResponseMessage<ClassNameInput, ClassNameOutput>(requestUri, type, default(ClassNameInput), callback);
    }

    private static async void callController<ClassNameInput, ClassNameOutput>(
        string requestUri, // имя контроллера запроса (для UPDATE запросов - effects)
        APIRequesType type,
        ClassNameInput content,
        FUNC_VOID_GENERIC<ClassNameOutput> callback

    ) {
        
        await getAPIResponseMessage<ClassNameInput, ClassNameOutput>(requestUri, type, content, callback);
    }

    private static string getUpdateRequestUri(string requestUri, bool isWebSockedUri) {

        string protocol = isWebSockedUri ? webSocketProtocol : baseProtocol;

        return string.Format($"{protocol}://{baseUri}/{requestUri}");
    }

    private static async Task getAPIResponseMessage<ClassNameInput, ClassNameOutput> (
        string requestUri, // имя контроллера
        APIRequesType type, // тип запроса
        ClassNameInput content, // класс ввода
        FUNC_VOID_GENERIC<ClassNameOutput> callback // функция call back
    ) {

        string requestUrl = getUpdateRequestUri(requestUri, false);

        // The body is serialized before sending, and getResponse sends no body at all when this
        // string is null or empty.
        string contentString = JSON.serialize(content);
        // ответ сервера
        HttpResponseMessage response = await getResponse(requestUrl, type, contentString);

        try {
            // getResponse turns failures into a 503 response instead of throwing, so this check is
            // what routes those failures to the catch below.
            response.EnsureSuccessStatusCode();

            // A missing body is treated the same as a failed request.
            if (response.Content == null) {
                throw new HttpRequestException();
            }

            // если все хорошо, сл-но можем вызвать функцию обработки 
            ClassNameOutput outputClass =
                JSON.deserialize<ClassNameOutput>(response.Content.ReadAsStringAsync().Result);

            callback.Invoke(outputClass);
        }
        catch (HttpRequestException e) {
            // Only HttpRequestException is caught here. The callback then receives
            // default(ClassNameOutput), which is null for class types and is what the callers
            // check for.
            UnityEngine.Debug.Log(e);

            callback.Invoke(default(ClassNameOutput));
        }
    }



    // получение объекта HttpResponseMessage
    private static async Task<HttpResponseMessage> getResponse(
        string requestUri,
        APIRequesType type, // тип запроса
        string content // содержимое запроса
    
    ) {

        // содержимое запроса
        HttpContent stringContent =
            string.IsNullOrEmpty(content) ? null : new StringContent(content, encoding, mediaType);

        // A null or empty body string has already become a null HttpContent. Any
        // HttpRequestException from sending, from a non-success status or from a non-200 success
        // is logged and replaced by a synthetic 503 response, so this method returns a response
        // instead of throwing.
        try {

            HttpResponseMessage response; // ответ сервера


            switch (type) {

                case APIRequesType.GET:

                    response = await GET(requestUri);

                    break;

                case APIRequesType.POST:

                    response = await POST(requestUri, stringContent);

                    break;


                case APIRequesType.PUT:

                    response = await PUT(requestUri, stringContent);

                    break;

                case APIRequesType.DELETE:

                    response = await DELETE(requestUri);


                    break;

                default: response = null;  break;
            }

            // Success codes other than 200, such as 204, are also rejected through the else branch
            // below.
            response.EnsureSuccessStatusCode();

            if (response.StatusCode == HttpStatusCode.OK) {
                return response;

            } else {
                throw new HttpRequestException();
            }

        }
        catch (HttpRequestException e) {

            UnityEngine.Debug.Log(e);
            return new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
        }
    }



    // get запрос
    private static async Task<HttpResponseMessage> GET(string requestUri) {
        // Each helper awaits the shared client, which resolves relative paths against BaseAddress
        // and uses absolute URLs from getUpdateRequestUri as given.
        return await client.GetAsync(requestUri);
    }

    // post запрос
    private static async Task<HttpResponseMessage> POST(
        string requestUri,
        HttpContent stringContent
    ) {
        return await client.PostAsync(requestUri, stringContent);
    }

    // put запрос
    private static async Task<HttpResponseMessage> PUT(
        string requestUri,
        HttpContent stringContent
    ) {
        return await client.PutAsync(requestUri, stringContent);
    }

    // delete запрос
    private static async Task<HttpResponseMessage> DELETE(string requestUri) {
        return await client.DeleteAsync(requestUri);
    }

}
