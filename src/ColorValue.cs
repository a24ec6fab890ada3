/*
 * Pairs a Color with an int value, both stored as given by the constructor.
 */
using UnityEngine;

public class ColorValue
{
    public Color color_;
    public int value_;

    public ColorValue(Color _color, int _value)
    {
        color_ = _color;
        value_ = _value;
    }
}
