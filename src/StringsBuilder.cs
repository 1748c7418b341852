/// <summary>
/// Serializable title and text pair that can be built from two strings, copied field by field from
/// another instance, or built with both fields set to empty strings.
/// </summary>
[System.Serializable]
public class StringsBuilder
{
    public string Title;
    public string Text;

    //two strings
    public StringsBuilder(string Titler, string Tester)
    {
        Title = Titler;
        Text = Tester;
    }

    public StringsBuilder(StringsBuilder Builder)
    {
        Title = Builder.Title;
        Text = Builder.Text;
    }

    public StringsBuilder()
    {
        Title = "";
        Text= "";
    }
}
