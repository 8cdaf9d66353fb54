/*
 * String-valued pick-list item whose children are of its own type; XML serialization names it
 * DisplayTextValue, and Create is shorthand for the two-argument constructor.
 */
using System.Xml.Serialization;

namespace MileZo.ComponentModels;

[XmlType(TypeName = "DisplayTextValue")]
public class DisplayTextStringValuePair : DisplayTextValuePairAbstract<string, DisplayTextStringValuePair>
{
    public DisplayTextStringValuePair()
    {
    }

    public DisplayTextStringValuePair(string displayText, string value) : base(displayText, value)
    {
    }

    public static DisplayTextStringValuePair Create(string displayText, string value)
    {
        return new DisplayTextStringValuePair(displayText, value);
    }
}
