// Stand-in for the EasyMobile plugin's native share sheet: prints what would be shared.
using System;
using UnityEngine;

namespace EasyMobile
{
    public static class MobileNativeShare
    {
        public static void ShareTexture2D(Texture2D texture, string filename, string message, string subject)
        {
            Console.WriteLine("[share] " + message);
        }
    }
}
