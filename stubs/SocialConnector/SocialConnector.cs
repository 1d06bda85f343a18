// Stands in for the SocialConnector plugin (the OS share sheet): prints what would be shared and whether the image file is there.
using System;
using System.IO;

public static class SocialConnector
{
    public static void Share(string text, string url, string imagePath)
    {
        Console.WriteLine("Share: " + text + " " + url + " " + imagePath + (File.Exists(imagePath) ? "" : " (image missing)"));
    }
}
