// Stand-in for the NativeShare plug-in: the device's share sheet prints what it would show.
using UnityEngine;

public class NativeShare
{
    string file, subject, text;

    public NativeShare AddFile(string filePath) { file = filePath; return this; }
    public NativeShare SetSubject(string subject) { this.subject = subject; return this; }
    public NativeShare SetText(string text) { this.text = text; return this; }

    public void Share() { Debug.Log("[share] file " + file + " | subject " + subject + " | text " + text); }
}
