/*
 * Runs the example pipeline against faked HTTP responses and checks the WeChat calls it makes.
 * HttpTest intercepts every Flurl request in its scope and answers from a queue, so no server is
 * contacted. The input is the example's JSON file. A second publish, after WechatAppId is removed
 * from the template, must add no calls.
 */
using System.Text.Json;
using Flurl.Http.Testing;
using Xunit;

namespace IxvoLio.Abp.Message.Publish.WechatTemplate.Tests;

public class WechatTemplateMessagePublishProviderTests
{
    [Fact]
    public async Task Publishes_to_each_open_id_under_the_app_with_one_token_and_nothing_without_WechatAppId()
    {
        using var http = new HttpTest();
        // Answers are dequeued in call order: the token first, then one success for each of the
        // two expected sends.
        http.RespondWithJson(new { access_token = "TOKEN" }).RespondWithJson(new { errcode = 0 }).RespondWithJson(new { errcode = 0 });
        var input = JsonSerializer.Deserialize<ExampleInput>(File.ReadAllText("../../../../example/input.json"));

        await Program.PublishAsync(input);

        http.ShouldHaveCalled("http://127.0.0.1:5080/cgi-bin/token?*")
            .WithQueryParams(new { grant_type = "client_credential", appid = "wx5e1f", secret = "s3cret" }).Times(1);
        http.ShouldHaveCalled("http://127.0.0.1:5080/cgi-bin/message/template/send?*")
            .WithVerb(HttpMethod.Post).WithQueryParam("access_token", "TOKEN").Times(2);
        // client_msg_id is expected to be the message id, a dash and the receiver name, so
        // receiver alice gives "33333333-3333-3333-3333-333333333333-alice".
        string Body(string openId, string receiver) =>
            $"{{\"touser\":\"{openId}\",\"template_id\":\"tpl1\",\"data\":{{\"order\":{{\"value\":\"A-1001\"}}}},\"client_msg_id\":\"33333333-3333-3333-3333-333333333333-{receiver}\"}}";
        // Skip(1) drops the token call, leaving the two sends in order.
        Assert.Equal(new[] { Body("oAlice", "alice"), Body("oBob", "bob") }, http.CallLog.Skip(1).Select(x => x.RequestBody));

        input.Message.Channel.Template.ExtraProperties.Remove("WechatAppId");
        await Program.PublishAsync(input);

        // Still three calls, so the second run made neither a token request nor a send.
        Assert.Equal(3, http.CallLog.Count);
    }
}
