// Stand-in for the configuration-explorer host: the analysis categories that the pages' [SuppressMessage]s name.
namespace tags
{
    public static class AABI
    {
        public static class Help
        {
            public const string GENERAL = "AABI.Help";
            public const string CLASS_COMMENT_MISSING = "AABI.Help.ClassCommentMissing";
        }

        public static class Performance
        {
            public const string GENERAL = "AABI.Performance";
            public const string PROPERTY_SET_COMPLEXITY = "AABI.Performance.PropertySetComplexity";
        }

        public static class Correctness
        {
            public const string GENERAL = "AABI.Correctness";
            public const string SWITCH_DEFAULT = "AABI.Correctness.SwitchDefault";
        }

        public static class Design
        {
            public const string GENERAL = "AABI.Design";
            public const string SWITCH_STATEMENT = "AABI.Design.SwitchStatement";
        }
    }
}
