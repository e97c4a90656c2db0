/*
 * Holds the AWS region and the SNS topic ARN as optional settings.
 */
namespace Sky.NetCore.Dispatcher.SNSEvents;
public class SNSSettings
{
    public string? AWSRegion { get; set; }

    public string? TopicArn { get; set; }
}
