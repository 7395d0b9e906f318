/*
 * Returns the signed seconds from now until a date, negative once it has passed.
 */
namespace RTSSV_Main_Control
{
    public static class ExtentionMethods
    {
        public static double SecondsFromNow( this System.DateTime date )
        {
            return ( date - System.DateTime.Now ).TotalSeconds;
        }
    }
}
