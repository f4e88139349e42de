// Stand-in for the sharing plug-in (NativeShare): the system's share sheet is not there; the chained
// calls keep their values and Share prints what would be shared.
using UnityEngine;

public class NativeShare
{
    string file, subject, text;

    public NativeShare AddFile(string filePath) { file = filePath; return this; }
    public NativeShare SetSubject(string value) { subject = value; return this; }
    public NativeShare SetText(string value) { text = value; return this; }

    public void Share() { Debug.Log("Shared \"" + subject + "\": " + text + " [" + file + "]"); }
}
