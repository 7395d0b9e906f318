/*
 * Schema migration that adds a nullable text column roles to the apikey table and drops it again
 * on rollback. Entity Framework Core runs Up when applying and Down when reverting, while
 * BuildTargetModel describes the ApiKey model as it stands after Up.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using NationalInstruments.Web.ServerConfiguration.Models.Database;

namespace NationalInstruments.Web.ServerConfiguration.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ServerDataContext, and the Migration
    /// attribute gives its id, which Entity Framework Core sorts on to order migrations.
    /// </summary>
    [DbContext(typeof(ServerDataContext))]
    [Migration("AddRoles")]
    public class AddRoles : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to a table that already has rows; those rows
            // get null roles.
            migrationBuilder.AddColumn<string>(
                name: "roles",
                table: "apikey",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored roles value.
            migrationBuilder.DropColumn(
                name: "roles",
                table: "apikey");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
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

                    // Maps to the column that Up adds, so this model matches the schema only after
                    // Up has run.
                    b.Property<string>("Roles")
                        .HasColumnName("roles");

                    b.Property<string>("User")
                        .HasColumnName("user");

                    b.HasKey("Key");

                    b.ToTable("apikey");
                });
        }
    }
}
