/*
 * Wraps one shared HttpClient for calls to a JSON API whose base address comes from the apiAddress
 * setting in userprefs.ini. DoLogin must run before the other helpers. It sets the base address
 * once, posts the credentials to authenticate, and stores the returned token as a bearer header
 * that every later request on the shared client carries. Each Post, Get, Delete and Put helper
 * sends a request on a relative address synchronously and writes the status to the debug output.
 * It then either deserializes the body into T or throws an Exception whose message carries the
 * status code and the address.
 */
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Encodings.Web;
using System.Text.Json;
using TeltaLin.Models.json;

namespace TeltaLin.DAO;

public static class HTTPUtils
{
    /// <summary>
    /// One client serves the whole process, so its base address and authorization header are state
    /// shared by all helpers; a new login replaces the token for every caller.
    /// </summary>
    static HttpClient apiClient = new HttpClient();
    /// <summary>
    /// Used for outgoing bodies and debug dumps: relaxed escaping leaves Cyrillic and other
    /// non-ASCII text unescaped, and the output is indented.
    /// </summary>
    static JsonSerializerOptions jOpt = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true
    };

    /// <summary>
    /// Installs the bearer token on success and throws on a transport error or a non-success
    /// status, leaving any earlier token in place.
    /// </summary>
    public static void DoLogin(string username, string password)
    {
        //register API address os user defined...
        if (apiClient.BaseAddress == null)
        {
            string? apiAddress = UserPrefs.ExtractSetting("apiAddress");
            //appends path separator if not exists in address...
            if (!apiAddress.EndsWith("/")) apiAddress += "/";
            apiClient.BaseAddress = new Uri(apiAddress);
        }
        //send login request to auth controler... 
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "authenticate");
        // JsonContent.Create without options uses web defaults (camelCase), which leave the
        // already lowercase username and password names unchanged.
        request.Content = JsonContent.Create(new UsrLogin(username: username, password: password));
        HttpResponseMessage response;
        try
        {
        // Send is synchronous and blocks the calling thread until the response has been read.
        response = apiClient.Send(request);
        }catch(Exception ex)
        {
            // Cancels every other in-flight request on the shared client, then rethrows the
            // failure wrapped with a Russian server-error message.
            apiClient.CancelPendingRequests();
            throw new Exception("Ошибка при выполнении запроса к серверу",ex);
        }
        //if response is successfull, replace auth header...
        if (response.IsSuccessStatusCode)
        {
            // Default options match JSON keys case-sensitively, so the reply must carry a
            // lowercase token key; otherwise token keeps its empty default.
            var token = JsonSerializer.Deserialize<TokenResponse>(response.Content.ReadAsStream());
            Debug.WriteLine("TOKEN: " + (int)response.StatusCode);
            apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.token);
        }
        else
        {
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + "authenticate");
        }
    }

    //POST запрос с ответом
    public static T PostRequest<T>(string addr, object? para)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, addr);
        // A null payload sends the request with no body at all.
        if (para != null) request.Content = JsonContent.Create(para, options: jOpt);
        Debug.WriteLine(JsonContent.Create(para).Value?.ToString());
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("PostRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (response.IsSuccessStatusCode)
        {
            // Deserializes with default options rather than jOpt, so JSON keys must match the
            // property names of T exactly; a literal null body yields default(T).
            return JsonSerializer.Deserialize<T>(response.Content.ReadAsStream());
        }
        else
        {
            // On failure the payload is dumped with the same jOpt used for the body, so the debug
            // output shows what was sent.
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }

    //POST запрос без ответа
    public static void PostRequest(string addr, object? para)
    {
        // Same flow as the generic overload, but the response body is never read and only the
        // status decides success.
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, addr);
        if (para != null) request.Content = JsonContent.Create(para, options: jOpt);
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("PostRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (!response.IsSuccessStatusCode)
        {
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }


    public static T GetRequest<T>(string addr, string para = "")
    {
        // The query is appended after ? without escaping, so para must already be encoded: id=5
        // gives addr?id=5, and the default empty para leaves a bare ? at the end.
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, addr + "?" + para);
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("GetRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (response.IsSuccessStatusCode)
        {
            return JsonSerializer.Deserialize<T>(response.Content.ReadAsStream());
        }
        else
        {
            // Serializes the query string as a JSON string value for the debug log.
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }

    /// <summary>
    /// Like the generic GET, but it ignores the response body and para has no default.
    /// </summary>
    public static void GetRequest(string addr, string para)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, addr + "?" + para);
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("GetRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (!response.IsSuccessStatusCode)
        {
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }
    /// <summary>
    /// Sends a DELETE that carries a JSON body when para is non-null, and throws on a non-success
    /// status.
    /// </summary>
    public static void DeleteRequest<T>(string addr, object? para)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, addr);
        if (para != null)
        {
            request.Content = JsonContent.Create(para, options: jOpt);
        }
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("DeleteRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (!response.IsSuccessStatusCode)
        {
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }
    /// <summary>
    /// Non-generic DELETE with the same body and error handling.
    /// </summary>
    public static void DeleteRequest(string addr, object? para)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, addr);
        if (para != null)
        {
            request.Content = JsonContent.Create(para, options: jOpt);
        }
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("DeleteRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (!response.IsSuccessStatusCode)
        {
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }
    /// <summary>
    /// Sends a PUT with an optional JSON body; success returns nothing and failure throws with the
    /// status and the address.
    /// </summary>
    public static void PutRequest(string addr, object? para)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, addr);
        if (para != null)
        {
            request.Content = JsonContent.Create(para, options: jOpt);
        }
        HttpResponseMessage response = apiClient.Send(request);
        Debug.WriteLine("PutRequest [" + addr + "] StatusCode: " + (int)response.StatusCode + " - " + response.StatusCode + ": " + response.ReasonPhrase);
        if (!response.IsSuccessStatusCode)
        {
            Debug.WriteLine(JsonSerializer.Serialize(para, jOpt));
            throw new Exception("\r\nОшибка при выполнении запроса к серверу: " +
                                                        "\r\n" + (int)response.StatusCode + " - " + response.StatusCode +
                                                        "\r\nАдрес: " + addr);
        }
    }
}
/// <summary>
/// Request body for DoLogin, serialized as an object with username and password fields.
/// </summary>
internal class UsrLogin
{
    public UsrLogin(string username, string password)
    {
        this.password = password;
        this.username = username;
    }

    public string username { get; set; }
    public string password { get; set; }
}
/// <summary>
/// Shape of the authenticate reply; the empty-string default keeps token non-null when the key is
/// missing.
/// </summary>
internal class TokenResponse
{
    public string token
    {
        get; set;
    } = string.Empty;
}
