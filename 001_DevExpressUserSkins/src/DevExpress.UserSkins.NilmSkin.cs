/*
 * Returns a new two-string array naming the skin on each read.
 */
namespace DevExpress.UserSkins
{
    public class NilmSkin
    {
        public string[] SkinInfo1
        {
            get
            {
                string[] retVal = new string[2];
                retVal[0] = "NilmSkin";
                // Lowercase name ending in a dot.
                retVal[1] = "nilmskin.";

                return retVal;
            }
        }
    }
}
