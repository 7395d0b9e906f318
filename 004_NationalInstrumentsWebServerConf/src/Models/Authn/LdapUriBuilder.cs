/*
 * Extends UriBuilder to read and write the attributes, scope and filter parts of an LDAP URL's
 * query, which are separated by '?', and to check the scheme and scope. Each property splits Query
 * afresh on every access, so the properties stay in step with direct changes to Query.
 */
using System;
using System.Linq;
using Resources = NationalInstruments.Web.ServerConfiguration.Properties.Resources;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    internal class LdapUriBuilder : UriBuilder
    {
        /// <summary>
        /// Element 0 of the split is the text before the first '?', which is empty when Query
        /// starts with '?'. The named parts follow from index 1.
        /// </summary>
        private const int AttributePosition = 1;
        private const int ScopePosition = 2;
        private const int FilterPosition = 3;
        private const int NumQuerySegments = 4;

        public LdapUriBuilder()
        { }

        public LdapUriBuilder(string uri) : base(uri)
        { }

        public string[] Attributes
        {
            get
            {
                var attrSegment = GetQuerySegment(AttributePosition);
                // An empty segment gives an empty array rather than an array holding one empty
                // name.
                if (attrSegment.Length > 0)
                {
                    return attrSegment.Split(',');
                }

                return Array.Empty<string>();
            }
            set
            {
                var valueStr = value == null ? string.Empty : string.Join(",", value);
                SetQuerySegment(AttributePosition, valueStr);
            }
        }

        public string Filter
        {
            get => GetQuerySegment(FilterPosition);
            set => SetQuerySegment(FilterPosition, value);
        }

        public string Scope
        {
            get => GetQuerySegment(ScopePosition);
            set => SetQuerySegment(ScopePosition, value);
        }

        public string ValidateLdapUrl()
        {
            if (Scheme != "ldap" && Scheme != "ldaps")
            {
                return string.Format(Resources.LdapSchemeInvalidError_Scheme1_Scheme2, "ldap", "ldaps");
            }

            // An empty scope passes; any other scope must be exactly one, sub or base.
            if (Scope.Length > 0 && Scope != "one" && Scope != "sub" && Scope != "base")
            {
                return string.Format(Resources.LdapScopeInvalidError_Scope1_Scope2_Scope3, "one", "sub", "base");
            }

            return null;
        }

        private string GetQuerySegment(int position)
        {
            // Splitting into at most four pieces leaves any further '?' text inside the last
            // piece. A piece that is missing reads as empty.
            var querySegments = Query.Split(new[] { '?' }, NumQuerySegments);
            if (querySegments.Length <= position)
            {
                return string.Empty;
            }

            return querySegments[position];
        }

        private void SetQuerySegment(int position, string value)
        {
            var querySegments = Query.Split(new[] { '?' }, NumQuerySegments);

            var lastSegment = querySegments.Length - 1;
            // The array grows only for a non-empty value, so clearing a part that isn't there adds
            // no segment. Slots added in between are null and join as empty text.
            if (lastSegment < position && !string.IsNullOrEmpty(value))
            {
                var newSegments = new string[position + 1];
                querySegments.CopyTo(newSegments, 0);
                querySegments = newSegments;
                lastSegment = position;
            }

            if (lastSegment >= position)
            {
                querySegments[position] = value;
            }

            // trim trailing empty values to minimize the uri length
            for (; lastSegment > 0 && string.IsNullOrEmpty(querySegments[lastSegment]); --lastSegment) {}

            // Joins pieces 1 through lastSegment. For example, starting from an empty Query,
            // setting Attributes to cn and mail gives pieces ["", "cn,mail"], which join to
            // "cn,mail".
            Query = string.Join("?", querySegments, 1, lastSegment);
        }
    }
}
