/*
 * Client for a storage HTTP API that reads, uploads, replaces and deletes files by key, returning
 * CSharpFunctionalExtensions Result values instead of throwing for HTTP failures. Create checks
 * the API key and builds an instance with its own HttpClient, configured with the base address and
 * an X-Api-Key default header so that every request carries the key. Each operation sends its
 * request, blocks until the response and its body are read, and returns an already completed Task.
 * A non-success status becomes a BUSINESS_RULE error whose message is the response body. An
 * HttpRequestException becomes an INTERNAL_SERVER_ERROR error.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using Sky.NetCore.Aws;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;

namespace Sky.NetCore.Providers
{
    public class Storage : Model.ValueObject
    {
        private const string API_BASE_URL = "https://api.storage.example";

        /// <summary>
        /// The environment variable Storage__BaseAddress (configuration key Storage:BaseAddress)
        /// points the client elsewhere; API_BASE_URL is the default.
        /// </summary>
        private static string BaseAddress => Environment.GetEnvironmentVariable("Storage__BaseAddress") ?? API_BASE_URL;
        
        private string APIKey { get; set; }
        private HttpClient httpClient { get; set; }
        
        /// <summary>
        /// Private, so instances come only from Create, which rejects blank keys first.
        /// </summary>
        private Storage(string apiKey)
        {
            this.APIKey = apiKey;
            // BaseAddress is read once at this point, so a later change to the environment
            // variable affects only instances created afterwards.
            httpClient = new HttpClient() { BaseAddress = new Uri(BaseAddress) };
            SetAuthorizationHeaderParameter(apiKey);
        }


        
     

        public static Result<Storage, Error> Create(string apiKey)
        {
            // Null, empty or whitespace keys return the error. Both returns rely on Result's
            // implicit conversions, one from Error and one from Storage.
            if (string.IsNullOrWhiteSpace(apiKey))
                return Error.ValueRequired("AWSAccessToken");

            return new Storage(apiKey);
        }

        private void SetAuthorizationHeaderParameter(string apiKey)
        {
            // The Contains check keeps the header from being added twice, and the blank check
            // never fires when this is reached through Create.
            if (!httpClient.DefaultRequestHeaders.Contains("X-Api-Key") && !string.IsNullOrWhiteSpace(apiKey))
            {
                httpClient.DefaultRequestHeaders.Add("X-Api-Key", apiKey);
            }
        }


        public Task<Result<AWSResponse, Error>> GetAsync(string key)
        {
            // Only Data or Error of this object is filled in; the returned Result carries either
            // that Error or the whole response.
            var response = new AWSResponse();

            try
            {

                var result = httpClient.GetAsync($"/Core/Storage/{key}").GetAwaiter().GetResult();
                var resultAsString = result.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                // The body is read before the status check so that a failure body can become the
                // error message.
                if (!result.IsSuccessStatusCode)
                {
                    response.Error = new Error(ErrorType.BUSINESS_RULE, "Logo", resultAsString);
                    return Task.FromResult<Result<AWSResponse, Error>>(response.Error);
                }

                response.Data = new AWSResponseData(resultAsString);
                // ContentType stays null when the response carries no Content-Type header.
                response.Data.ContentType = result.Content.Headers.ContentType?.MediaType;

                return Task.FromResult<Result<AWSResponse, Error>>(response);

            }
            catch (HttpRequestException exc)
            {
                // Only HttpRequestException is caught here. A timeout's TaskCanceledException, or
                // any other exception, propagates to the caller.
                response.Error = new Error(ErrorType.INTERNAL_SERVER_ERROR, "Logo", exc.Message);
                return Task.FromResult<Result<AWSResponse, Error>>(response.Error);
            }


        }

        public Task<Result<string, Error>> PostAsync(string folder, byte[] fileBytes, string contentType)
        {
            var response = new AWSResponse();
            try
            {
                // The MemoryStream wraps fileBytes without copying them and stays open until the
                // request has been sent and the reply read.
                using (var stream = new MemoryStream(fileBytes))
                {

                    var fileContent = new StreamContent(stream);
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(contentType);

                    // Every upload sends the form field names Folder and File, with the fixed file
                    // name FileName.
                    var formContent = new MultipartFormDataContent {
                        { new StringContent(folder), "Folder" },
                        { fileContent, "File", "FileName" }
                    };

                    var result = httpClient.PostAsync($"/Core/Storage", formContent).GetAwaiter().GetResult();
                    var resultContent = result.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                    if (!result.IsSuccessStatusCode)
                    {
                        response.Error = new Error(ErrorType.BUSINESS_RULE, "Logo", resultContent);
                        return Task.FromResult<Result<string, Error>>(response.Error);
                    }

                    response.Data = new AWSResponseData(resultContent);

                    // Takes the first slash that is followed by 36 hex digits or hyphens, the
                    // length of a hyphenated GUID. If nothing matches, Groups[1].Value is an empty
                    // string, and that string is still returned as a success.
                    string ID = Regex.Match(response.Data.TextData, @"/([0-9a-fA-F\-]{36})").Groups[1].Value;

                    return Task.FromResult<Result<string, Error>>(ID);
                }
            }
            catch (HttpRequestException exc)
            {
                response.Error = new Error(ErrorType.INTERNAL_SERVER_ERROR, "Logo", exc.Message);
                return Task.FromResult<Result<string, Error>>(response.Error);
            }



        }

        /// <summary>
        /// Sends the same multipart form as PostAsync, but with PUT to the key's path, and extracts
        /// the id from the reply in the same way.
        /// </summary>
        public Task<Result<string, Error>> PutAsync(string folder, string key, byte[] fileBytes, string contentType)
        {
            var response = new AWSResponse();
            try
            {
                using (var stream = new MemoryStream(fileBytes))
                {

                    var fileContent = new StreamContent(stream);
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(contentType);

                    var formContent = new MultipartFormDataContent {
                        { new StringContent(folder), "Folder" },
                        { fileContent, "File", "FileName" }
                    };

                    var result = httpClient.PutAsync($"/Core/Storage/{key}", formContent).GetAwaiter().GetResult();
                    var resultContent = result.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                    if (!result.IsSuccessStatusCode)
                    {
                        response.Error = new Error(ErrorType.BUSINESS_RULE, "Logo", resultContent);
                        return Task.FromResult<Result<string, Error>>(response.Error);

                    }

                    response.Data = new AWSResponseData(resultContent);

                    string ID = Regex.Match(response.Data.TextData, @"/([0-9a-fA-F\-]{36})").Groups[1].Value;

                    return Task.FromResult<Result<string, Error>>(ID);
                }
            }
            catch (HttpRequestException exc)
            {
                response.Error = new Error(ErrorType.INTERNAL_SERVER_ERROR, "Logo", exc.Message);
                return Task.FromResult<Result<string, Error>>(response.Error);
            }



        }

        public Task<Result<bool, Error>> DeleteAsync(string key)
        {
            var response = new AWSResponse();
            try
            {

                // On success the body is read but not used, and the result is simply true.
                var result = httpClient.DeleteAsync($"/Core/Storage/{key}").GetAwaiter().GetResult();
                var resultAsString = result.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                if (!result.IsSuccessStatusCode)
                {
                    response.Error = new Error(ErrorType.BUSINESS_RULE, "Logo", resultAsString);
                    return Task.FromResult<Result<bool, Error>>(response.Error);

                }

                return Task.FromResult<Result<bool, Error>>(true);

            }
            catch (HttpRequestException exc)
            {
                response.Error = new Error(ErrorType.INTERNAL_SERVER_ERROR, "Logo", exc.Message);
                return Task.FromResult<Result<bool, Error>>(response.Error);
            }



        }

        /// <summary>
        /// APIKey is the only value yielded as an equality component.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return APIKey;
        }
    }
}
