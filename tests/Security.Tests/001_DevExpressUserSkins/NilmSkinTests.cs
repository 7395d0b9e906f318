/*
 * Checks that NilmSkin.SkinInfo1 gives "NilmSkin" and "nilmskin." and that every read returns a
 * new array, not a shared one.
 */
using DevExpress.UserSkins;
using Xunit;

namespace Security.Tests.UserSkins
{
    public class NilmSkinTests
    {
        [Fact]
        public void SkinInfo1_GivesNameAndPrefix_AsANewArrayOnEveryRead()
        {
            var skin = new NilmSkin();
            var first = skin.SkinInfo1;
            Assert.Equal(new[] { "NilmSkin", "nilmskin." }, first);
            Assert.NotSame(first, skin.SkinInfo1);
        }
    }
}
