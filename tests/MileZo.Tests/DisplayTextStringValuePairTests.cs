/*
 * Serializes a two-level `DisplayTextStringValuePair` tree with `XmlSerializer` and then reads it
 * back. The test checks the element names and that the key, the child's text and value, and the
 * child's `IsChecked` survive the round trip.
 */
using System.Xml.Linq;
using System.Xml.Serialization;
using MileZo.ComponentModels;

namespace MileZo.Tests;

public class DisplayTextStringValuePairTests
{
    [Fact]
    public void TreeIsWrittenAsDisplayTextValueAndReadBack()
    {
        var node = DisplayTextStringValuePair.Create("Fruit", "fruit");
        node.Key = "1";
        node.Children = new List<DisplayTextStringValuePair> { DisplayTextStringValuePair.Create("Apple", "apple") };
        node.Children[0].IsChecked = 1;

        var serializer = new XmlSerializer(typeof(DisplayTextStringValuePair));
        var writer = new StringWriter();
        serializer.Serialize(writer, node);

        var xml = XDocument.Parse(writer.ToString());
        // The root element and each child inside `Children` must be named `DisplayTextValue`, not
        // after the class.
        Assert.Equal("DisplayTextValue", xml.Root.Name.LocalName);
        Assert.Equal("DisplayTextValue", xml.Root.Element("Children").Elements().Single().Name.LocalName);

        var read = (DisplayTextStringValuePair)serializer.Deserialize(new StringReader(writer.ToString()));
        Assert.Equal("1", read.Key);
        Assert.Equal(("Apple", "apple", 1),
            (read.Children[0].DisplayText, read.Children[0].Value, read.Children[0].IsChecked));
    }
}
