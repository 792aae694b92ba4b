/*
 * Wraps one shared HttpClient whose base address comes from the apiAddress entry of userprefs.ini,
 * which UserPrefs.ExtractSetting reads when the static constructor runs before first use of the
 * class. DoLogin posts the credentials as a UsrLogin JSON body, reads a TokenResponse and installs
 * its token as a default Bearer header, so later calls through GetRequest, PostRequest,
 * DeleteRequest and PutRequest carry it. Each request is sent synchronously and its status is
 * written to the debug output. Any non-success status becomes an Exception holding the numeric
 * code, the status name and the address, and successful JSON bodies are deserialized with default,
 * case-sensitive options.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Net.Http.Json;
using System.Text.Json;
using System.Net.Http.Headers;

namespace GarbeTec.DAO
{
    public static class HTTPUtils
    {
        /// <summary>
        /// Shared by every method here, so the base address and any header set by DoLogin persist
        /// for all later requests in the process.
        /// </summary>
        private static HttpClient apiClient;
        /// <summary>
        /// Becomes true only after a successful DoLogin, since a failed login throws before
        /// reaching the assignment.
        /// </summary>
        public static bool booLoggedIn;

        static HTTPUtils()
        {
            apiClient = new HttpClient();
            booLoggedIn = false;

            // The apiAddress entry must exist: a missing entry returns null and the EndsWith call
            // below throws, so the class cannot initialize without it.
            string apiPath = UserPrefs.ExtractSetting("apiAddress");
            if(!apiPath.EndsWith("/"))
                apiPath = apiPath + "/";
            apiClient.BaseAddress = new Uri(apiPath);
        }

        /// <summary>   
        /// Logs in to the server
        /// </summary>
        public static void DoLogin(string username, string password)
        {
            // Relative to the base address; Send blocks the calling thread until the response
            // arrives.
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, "authenticate");
            // JsonContent uses web defaults, so the body is an object with the keys username and
            // password.
            requestMessage.Content = JsonContent.Create(new UsrLogin(username, password));
            HttpResponseMessage response = apiClient.Send(requestMessage);
            if (response.IsSuccessStatusCode)
            {
                // Default options match names case-sensitively, so the response must carry a key
                // spelled exactly token for it to be read.
                TokenResponse? tr = JsonSerializer.Deserialize<TokenResponse>(response.Content.ReadAsStream());
                Debug.WriteLine("TOKEN: " + ((int)response.StatusCode).ToString() + " - received");
                // Replacing the default header affects every later request sent through apiClient,
                // including those from the other methods here; requests sent before this point
                // carry no Authorization header.
                apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tr.token);
                booLoggedIn = true;
            }
            else
            {
                throw new Exception("\r\nОшибка при выполнении запроса к серверу: \r\n"
                        + ((int)response.StatusCode).ToString() + " - " + response.StatusCode.ToString()
                        + "\r\nАдрес: authenticate");
            }
        }

        /// <summary>   
        /// Handles the server GET requests
        /// </summary>
        public static T GetRequest<T>(string addr, string para = "")
        {
            // The query string is appended as given, without encoding: GetRequest<T>("messages",
            // "page=2") requests messages?page=2, and the default empty para still leaves a
            // trailing question mark.
            var requestMessage = new HttpRequestMessage(HttpMethod.Get, addr + "?" + para);
            HttpResponseMessage response = apiClient.Send(requestMessage);
            // Debug.WriteLine is conditional on DEBUG, so release builds omit this log line.
            Debug.WriteLine("GetRequest [" + addr + "] StatusCode: " + ((int)response.StatusCode).ToString()
                + " - " + response.StatusCode.ToString() + ": "+response.ReasonPhrase);
            if (response.IsSuccessStatusCode)
            {
                // Default options apply: JSON keys must match the JsonPropertyName attributes or
                // the property names of T exactly.
                return JsonSerializer.Deserialize<T>(response.Content.ReadAsStream());
            }
            else
            {
                // For a 404 the message holds 404 - NotFound and then the address, each on its own
                // line.
                throw new Exception("\r\nОшибка при выполнении запроса к серверу: \r\n"
                        + ((int)response.StatusCode).ToString() + " - " + response.StatusCode.ToString()
                        + "\r\nАдрес: " + addr);
            }
        }

        public static T PostRequest<T>(string addr, object para)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, addr);
            // With null para the request goes out with no body.
            if(para != null)
                requestMessage.Content = JsonContent.Create(para);
            HttpResponseMessage response = apiClient.Send(requestMessage);
            Debug.WriteLine("PostRequest [" + addr + "] StatusCode: " + ((int)response.StatusCode).ToString()
                + " - " + response.StatusCode.ToString() + ": " + response.ReasonPhrase);
            if (response.IsSuccessStatusCode)
            {
                return JsonSerializer.Deserialize<T>(response.Content.ReadAsStream());
            }
            else
            {
                throw new Exception("\r\nОшибка при выполнении запроса к серверу: \r\n"
                        + ((int)response.StatusCode).ToString() + " - " + response.StatusCode.ToString()
                        + "\r\nАдрес: " + addr);
            }
        }

        /// <summary>
        /// Same flow as PostRequest&lt;T&gt;, but the response body is not read; only the status is
        /// checked.
        /// </summary>
        public static void PostRequest(string addr, object para)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, addr);
            if (para != null)
                requestMessage.Content = JsonContent.Create(para);
            HttpResponseMessage response = apiClient.Send(requestMessage);
            Debug.WriteLine("PostRequest [" + addr + "] StatusCode: " + ((int)response.StatusCode).ToString()
                + " - " + response.StatusCode.ToString() + ": " + response.ReasonPhrase);
            // Success needs no further work, so the method just returns.
            if (response.IsSuccessStatusCode)
            {
            }
            else
            {
                throw new Exception("\r\nОшибка при выполнении запроса к серверу: \r\n"
                        + ((int)response.StatusCode).ToString() + " - " + response.StatusCode.ToString()
                        + "\r\nАдрес: " + addr);
            }
        }

        /// <summary>
        /// Sends DELETE with an optional JSON body and checks only the status, throwing on failure
        /// like the other methods.
        /// </summary>
        public static void DeleteRequest<T>(string addr, object para)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Delete, addr);
            if (para != null)
            {
                requestMessage.Content = JsonContent.Create(para);
            }
            HttpResponseMessage response = apiClient.Send(requestMessage);
            Debug.WriteLine("DeleteRequest [" + addr + "] StatusCode: " + ((int)response.StatusCode).ToString()
                + " - " + response.StatusCode.ToString() + ": "+response.ReasonPhrase);
            if (response.IsSuccessStatusCode)
            {
            }
            else
            {
                throw new Exception("\r\nОшибка при выполнении запроса к серверу: \r\n"
                        + ((int)response.StatusCode).ToString() + " - " + response.StatusCode.ToString()
                        + "\r\nАдрес: " + addr);
            }
        }

        /// <summary>
        /// PUT counterpart of the void PostRequest: optional JSON body, status check, no result.
        /// </summary>
        public static void PutRequest(string addr, object para)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Put, addr);
            if (para != null)
            {
                requestMessage.Content = JsonContent.Create(para);
            }
            HttpResponseMessage response = apiClient.Send(requestMessage);
            Debug.WriteLine("PutRequest [" + addr + "] StatusCode: " + ((int)response.StatusCode).ToString()
                + " - " + response.StatusCode.ToString() + ": " + response.ReasonPhrase);
            if (response.IsSuccessStatusCode)
            {
            }
            else
            {
                throw new Exception("\r\nОшибка при выполнении запроса к серверу: \r\n"
                        + ((int)response.StatusCode).ToString() + " - " + response.StatusCode.ToString()
                        + "\r\nАдрес: " + addr);
            }
        }
    }

    /// <summary>
    /// Login payload; JsonContent serializes these two properties under their own lowercase names.
    /// </summary>
    class UsrLogin
    {
        public string username { get; set; }
        public string password { get; set; }

        public UsrLogin(string username, string password)
        {
            this.password = password;
            this.username = username;
        }
    }

    class TokenResponse
    {
        /// <summary>
        /// Stays empty when the response omits token, because the initializer runs before
        /// deserialization fills properties.
        /// </summary>
        public string token { get; set; } = string.Empty;
    }

    /// <summary>   
    ///Provides access to the INI file with configuration options.
    ///</summary>
    static class UserPrefs
    {
        /// <summary>   
        ///Extract a configuration option setting by its name
        ///</summary>
        public static string ExtractSetting(string settingName)
        {
            try
            {
                string[] iniLines = File.ReadAllLines(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/userprefs.ini");
                foreach (string x in iniLines)
                {
                    // Prefix match, first hit wins: an earlier line such as apiAddressOld=>x would
                    // also match apiAddress.
                    if (x.StartsWith(settingName))
                    {
                        // Only the text between the first and second => is returned, so a=>b=>c
                        // gives b; a matching line without => throws IndexOutOfRangeException.
                        return x.Split("=>")[1];
                    }
                }
                // No matching line gives null rather than an exception; a missing file throws from
                // ReadAllLines.
                return null;
            }
            catch
            {
                throw;
            }
        }
    }
}
