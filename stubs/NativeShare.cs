// Stand-in for the platform's share sheet (the NativeShare plug-in): it prints what would be shared.
public class NativeShare
{
    private string text;

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        System.Console.WriteLine("share: " + text);
    }
}
