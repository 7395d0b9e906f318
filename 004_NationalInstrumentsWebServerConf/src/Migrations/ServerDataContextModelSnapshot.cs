/*
 * Records the current shape of the ServerDataContext model, which Entity Framework Core compares
 * against when it scaffolds the next migration. It maps ApiKey to the apikey table with a string
 * key and four further columns, including roles. It must stay in step with the latest migration's
 * target model, or the next scaffolded migration will carry changes that were already applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using NationalInstruments.Web.ServerConfiguration.Models.Database;

namespace NationalInstruments.Web.ServerConfiguration.Migrations
{
    [DbContext(typeof(ServerDataContext))]
    class ServerDataContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

            modelBuilder.Entity("NationalInstruments.Web.ServerConfiguration.Models.Database.ApiKey", b =>
                {
                    b.Property<string>("Key")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("key");

                    b.Property<string>("DisplayName")
                        .HasColumnName("displayName");

                    b.Property<bool>("IsDevice")
                        .HasColumnName("isDevice");

                    b.Property<string>("User")
                        .HasColumnName("user");

                    b.Property<string>("Roles")
                        .HasColumnName("roles");

                    // Key is the primary key, and ValueGeneratedOnAdd marks it as filled in on
                    // insert.
                    b.HasKey("Key");

                    b.ToTable("apikey");
                });
#pragma warning restore 612, 618
        }
    }
}
