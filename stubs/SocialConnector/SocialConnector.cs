// Stand-in for the share plug-in (SocialConnector): the phone's share sheet is not here, so a
// share prints its text, URL and image path.
using System;

namespace SocialConnector
{
    public class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl)
        {
            Console.WriteLine("Share: " + text + " | " + url + " | " + textureUrl);
        }
    }
}
