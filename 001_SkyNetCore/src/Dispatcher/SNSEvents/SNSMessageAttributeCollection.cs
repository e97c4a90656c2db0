/*
 * Builds Amazon SNS message attributes by name, each Add overload choosing the SNS data type and
 * turning the value into its string form. Text uses String, numbers use Number written in
 * invariant culture, and lists use String.Array written as a JSON-style array. Every overload
 * assigns through the indexer, so adding a name twice replaces the earlier attribute instead of
 * throwing.
 */
using System.Globalization;
using Amazon.SimpleNotificationService.Model;

namespace Sky.NetCore.Dispatcher.SNSEvents;
public class SNSMessageAttributeCollection : Dictionary<string, MessageAttributeValue>
{
    /// <summary>
    /// These overloads sit beside the inherited Dictionary.Add taking a MessageAttributeValue,
    /// which still throws on a duplicate name.
    /// </summary>
    public void Add(string attributeName, string attributeValue)
    {
        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "String",
            StringValue = attributeValue
        };
    }

    /// <summary>
    /// Invariant culture keeps a decimal point whatever the thread culture: 2.5f is sent as 2.5,
    /// never as 2,5.
    /// </summary>
    public void Add(string attributeName, float attributeValue)
    {
        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "Number",
            StringValue = attributeValue.ToString(CultureInfo.InvariantCulture)
        };
    }

    public void Add(string attributeName, double attributeValue)
    {
        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "Number",
            StringValue = attributeValue.ToString(CultureInfo.InvariantCulture)
        };
    }

    public void Add(string attributeName, int attributeValue)
    {
        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "Number",
            StringValue = attributeValue.ToString(CultureInfo.InvariantCulture)
        };
    }

    public void Add(string attributeName, List<string> attributeValue)
    {
        // Strings are quoted and comma-joined, so a and b give ["a", "b"]; an empty list gives []
        // directly.
        var attributeValues = attributeValue.Count == 0 ? "[]" : "[\"" + string.Join("\", \"", attributeValue.ToArray()) + "\"]";

        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "String.Array",
            StringValue = attributeValues
        };
    }

    public void Add(string attributeName, List<float> attributeValue)
    {
        // Numbers stay unquoted, so 1.5 and 2 give [1.5, 2]; an empty list joins to an empty
        // string and gives [].
        var attributeValues = "[" + string.Join(", ", attributeValue.ConvertAll(v => v.ToString(CultureInfo.InvariantCulture))) + "]";

        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "String.Array",
            StringValue = attributeValues
        };
    }

    public void Add(string attributeName, List<int> attributeValue)
    {
        var attributeValues = "[" + string.Join(", ", attributeValue.ConvertAll(v => v.ToString(CultureInfo.InvariantCulture))) + "]";

        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "String.Array",
            StringValue = attributeValues
        };
    }

    public void Add(string attributeName, List<bool> attributeValue)
    {
        // Booleans are written in lower case, e.g. [true, false], matching JSON.
        var attributeValues = "[" + string.Join(", ", attributeValue.ConvertAll(v => v ? "true" : "false")) + "]";

        this[attributeName] = new MessageAttributeValue()
        {
            DataType = "String.Array",
            StringValue = attributeValues
        };
    }
}
