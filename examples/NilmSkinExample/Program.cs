using System;
using DevExpress.UserSkins;

// Does what a skinning host does with the skin: reads its display name and resource-name prefix.
internal static class Program
{
    private static void Main()
    {
        var info = new NilmSkin().SkinInfo1;
        Console.WriteLine("skin " + info[0] + ", resources " + info[1] + "*");
    }
}
