/*
 * Holds one string per supported language in a fixed order, and shorter constructors fill the
 * missing languages from the ones given.
 */
using UnityEngine;

public class LocalizedText
{
    public LocalizedText(string english, string german, string french, string spanish, string italian, string russian, string chinese, string korean, string japanese, string chinese_2)
    {
        this.values = new string[]
        {
            english,
            german,
            french,
            spanish,
            italian,
            russian,
            chinese,
            korean,
            japanese,
            chinese_2
        };
    }

    /// <summary>
    /// The nine-language form copies the chinese argument into the chinese_2 slot.
    /// </summary>
    public LocalizedText(string english, string german, string french, string spanish, string italian, string russian, string chinese, string korean, string japanese) : this(english, german, french, spanish, italian, russian, chinese, korean, japanese, chinese)
    {
    }

    /// <summary>
    /// With six languages, the Chinese, Korean and Japanese slots take the English text.
    /// </summary>
    public LocalizedText(string english, string german, string french, string spanish, string italian, string russian) : this(english, german, french, spanish, italian, russian, english, english, english)
    {
    }

    /// <summary>
    /// One value fills all ten slots.
    /// </summary>
    public LocalizedText(string value) : this(value, value, value, value, value, value)
    {
    }

    /// <summary>
    /// With no arguments, every slot holds the same fixed placeholder string.
    /// </summary>
    public LocalizedText() : this("ЗаполниТекст")
    {
    }

    public string[] values;
}
