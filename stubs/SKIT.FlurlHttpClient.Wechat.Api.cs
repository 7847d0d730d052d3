// Stand-in for SKIT.FlurlHttpClient.Wechat.Api (not served here): the two WeChat API calls that the
// project makes, sent with Flurl.Http.
using System.Text.Json.Serialization;
using Flurl;
using Flurl.Http;
using SKIT.FlurlHttpClient.Wechat.Api.Models;

namespace SKIT.FlurlHttpClient.Wechat.Api
{
    public class WechatApiClient
    {
        public string Endpoint { get; set; }

        public string AppId { get; set; }

        public string AppSecret { get; set; }
    }

    public static class WechatApiClientExtensions
    {
        /// <summary>
        /// This stub takes no request argument and reads the app id and secret from the client
        /// itself. The library's token call takes a CgibinTokenRequest.
        /// </summary>
        public static Task<CgibinTokenResponse> ExecuteCgibinTokenAsync(this WechatApiClient client)
        {
            return $"{client.Endpoint}/cgi-bin/token"
                .SetQueryParams(new { grant_type = "client_credential", appid = client.AppId, secret = client.AppSecret })
                .GetJsonAsync<CgibinTokenResponse>();
        }

        public static Task<CgibinMessageTemplateSendResponse> ExecuteCgibinMessageTemplateSendAsync(this WechatApiClient client, CgibinMessageTemplateSendRequest request)
        {
            return $"{client.Endpoint}/cgi-bin/message/template/send"
                .SetQueryParam("access_token", request.AccessToken)
                .PostJsonAsync(request)
                .ReceiveJson<CgibinMessageTemplateSendResponse>();
        }
    }
}

namespace SKIT.FlurlHttpClient.Wechat.Api.Models
{
    public class CgibinTokenResponse
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }
    }

    public class CgibinMessageTemplateSendResponse
    {
        [JsonPropertyName("errcode")]
        public int ErrorCode { get; set; }
    }

    public class CgibinMessageTemplateSendRequest
    {
        public static class Types
        {
            public class DataItem
            {
                [JsonPropertyName("value")]
                public string Value { get; set; }
            }
        }

        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonPropertyName("touser")]
        public string ToUserOpenId { get; set; }

        [JsonPropertyName("template_id")]
        public string TemplateId { get; set; }

        [JsonPropertyName("data")]
        public Dictionary<string, Types.DataItem> Data { get; set; }

        [JsonPropertyName("client_msg_id")]
        public string ClientMessageId { get; set; }
    }
}
