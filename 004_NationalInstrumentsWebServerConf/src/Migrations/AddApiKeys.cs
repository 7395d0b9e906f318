/*
 * An Entity Framework Core migration for ServerDataContext that creates the apikey table and drops
 * it again on Down. BuildTargetModel records the ApiKey entity as the model stands after this
 * migration. It maps each property to its lowercase column, with Key as the primary key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using NationalInstruments.Web.ServerConfiguration.Models.Database;

namespace NationalInstruments.Web.ServerConfiguration.Migrations
{
    /// <summary>
    /// Creates the access-key table that AddRoles extends. Its id sorts before AddRoles.
    /// </summary>
    [DbContext(typeof(ServerDataContext))]
    [Migration("AddApiKeys")]
    public class AddApiKeys : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "apikey",
                columns: table => new
                {
                    key = table.Column<string>(nullable: false),
                    user = table.Column<string>(nullable: true),
                    displayName = table.Column<string>(nullable: true),
                    isDevice = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // The key string itself is the primary key, so the same key cannot be stored
                    // twice.
                    table.PrimaryKey("PK_apikey", x => x.key);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored key with it.
            migrationBuilder.DropTable(name: "apikey");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

            // The entity is named by its full type name as a string, so the recorded model does
            // not depend on the class as it is later changed.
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

                    // Key is the model's key here as well, matching PK_apikey created in Up.
                    b.HasKey("Key");

                    b.ToTable("apikey");
                });
        }
    }
}
