/*
 * Defines the pick-list item contract and a base class that implements it with plain
 * auto-properties. The two-argument constructor sets only DisplayText and Value, so Key and
 * Children stay null and IsChecked stays zero.
 */
using System.Collections.Generic;

namespace MileZo.ComponentModels;

/// <summary>
/// Shape of a pick-list or tree node; TConcreteType lets Children hold the implementing type itself.
/// </summary>
public interface IDisplayTextValue<TValueType, TConcreteType>
{
    string Key { get; set; }
    string DisplayText { get; set; }

    TValueType Value { get; set; }

    int IsChecked { get; set; }

    List<TConcreteType> Children { get; set; }
}

public abstract class DisplayTextValuePairAbstract<TValueType, TConcreteType> :
    IDisplayTextValue<TValueType, TConcreteType>
{
    protected DisplayTextValuePairAbstract()
    {
    }

    protected DisplayTextValuePairAbstract(string displayText, TValueType value)
    {
        DisplayText = displayText;
        Value = value;
    }

    public string Key { get; set; }

    public string DisplayText { get; set; }

    public TValueType Value { get; set; }

    public int IsChecked { get; set; }

    /// <summary>
    /// Null until assigned, so code that walks the children must handle a missing list.
    /// </summary>
    public List<TConcreteType> Children { get; set; }
}
