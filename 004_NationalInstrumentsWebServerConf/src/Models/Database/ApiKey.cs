/*
 * Entity mapped by Entity Framework Core to the apikey table, one row per key. Key is the primary
 * key, so a key string appears at most once, and Roles holds space-separated role names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace NationalInstruments.Web.ServerConfiguration.Models.Database
{
    [Table("apikey")]
    public class ApiKey
    {
        [Key]
        [Column("key")]
        public string Key { get; set; }

        [Column("user")]
        public string User { get; set; }

        [Column("displayName")]
        public string DisplayName { get; set; }

        [Column("isDevice")]
        public bool IsDevice { get; set; }

        [Column("roles")]
        public string Roles { get; set; }
    }
}
