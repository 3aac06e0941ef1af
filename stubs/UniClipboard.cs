// Stand-in for UniClipboard (an outside plug-in reaching the device's clipboard, which no registry
// serves): the clipboard of this process.
public static class UniClipboard
{
    private static string s_text = string.Empty;

    public static void SetText(string text)
    {
        s_text = text;
    }

    public static string GetText()
    {
        return s_text;
    }
}
