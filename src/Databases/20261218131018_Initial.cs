/*
 * Builds the initial MySQL schema of thirteen tables with the utf8mb4 character set, and Down
 * drops all thirteen. Every table has a single string primary key limited to 50 characters. No
 * foreign keys, unique constraints or secondary indexes are declared, so links such as ParentId,
 * ObjectId, ItemId and ModuleId hold only through application code. Most tables share Enabled as a
 * non-null int and CreateDate and ModifyDate as nullable timestamps. Many tables also carry
 * SortCode and DeleteMark ints and creator and modifier id and name columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Jalrano.AdminApplication.Databases
{
    /// <inheritdoc />
    public partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sets utf8mb4 as the database default. Each table and string column also repeats the
            // annotation, so the character set holds even where a server default differs.
            migrationBuilder.AlterDatabase()
                .Annotation("MySql:CharSet", "utf8mb4");

            // Stores client records with a name, AppKey and AppSecret. Each is a nullable string
            // without a length limit, which the provider maps to an unbounded text type.
            migrationBuilder.CreateTable(
                name: "Base_AppClient",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Name = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    AppKey = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    AppSecret = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only length-limited string column, because MySQL needs a bounded
                    // length to index a key column. An unbounded text column could not serve as
                    // the primary key without a prefix length.
                    table.PrimaryKey("PK_Base_AppClient", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds log entries. Logged is non-null, unlike the nullable CreateDate and ModifyDate
            // columns that most tables share.
            migrationBuilder.CreateTable(
                name: "Base_AppLog",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Application = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Logged = table.Column<DateTime>(nullable: false),
                    Logger = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Message = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the 50-character Id, as in the other tables keyed on Id.
                    table.PrimaryKey("PK_Base_AppLog", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds the permission rows read and written by PermissionApplication. Category,
            // ObjectId (a role or other object), ItemType (1 module, 2 button, 5 organization) and
            // ItemId identify each grant. Nothing in the schema stops the same grant from being
            // stored twice, and the menu queries apply Distinct for this reason.
            migrationBuilder.CreateTable(
                name: "Base_Authorize",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Category = table.Column<int>(nullable: false),
                    ObjectId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemType = table.Column<int>(nullable: false),
                    ItemId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SortCode = table.Column<int>(nullable: false),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // Only Id is keyed, so lookups by ObjectId and Category have no index of their
                    // own.
                    table.PrimaryKey("PK_Base_Authorize", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds named values with BName, BValues, BMark and BGroup. Sort is a nullable float
            // here, where other tables use a non-null int SortCode.
            migrationBuilder.CreateTable(
                name: "Base_Config",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BValues = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BMark = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BGroup = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUser = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUser = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Sort = table.Column<float>(nullable: true),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // CreateUser and ModifyUser are plain strings, unlike the separate id and name
                    // pairs used elsewhere.
                    table.PrimaryKey("PK_Base_Config", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds the header rows of a tree via ParentId. IsTree and IsNav are non-null int
            // flags, and DeleteMark is the non-null int marker that the other tables with this
            // column also use.
            migrationBuilder.CreateTable(
                name: "Base_DataItem",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ParentId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IsTree = table.Column<int>(nullable: false),
                    IsNav = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    DeleteMark = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the 50-character Id.
                    table.PrimaryKey("PK_Base_DataItem", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds detail rows. ItemId refers to a data item by value only, and ParentId allows a
            // tree within the details. IsDefault is a non-null int flag, and QuickQuery and
            // SimpleSpelling are free text.
            migrationBuilder.CreateTable(
                name: "Base_DataItemDetail",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ParentId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ItemValue = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    QuickQuery = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SimpleSpelling = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IsDefault = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    DeleteMark = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // Without a foreign key, deleting a data item leaves its detail rows in place
                    // unless application code removes them.
                    table.PrimaryKey("PK_Base_DataItemDetail", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Departments belong to an organization through OrganizeId and nest through ParentId.
            // Layer is a non-null int. Manager is stored both as ManagerId and as a name.
            migrationBuilder.CreateTable(
                name: "Base_Department",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OrganizeId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ParentId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EnCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FullName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ShortName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Nature = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ManagerId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Manager = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OuterPhone = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    InnerPhone = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Email = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Fax = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Layer = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    DeleteMark = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the 50-character Id.
                    table.PrimaryKey("PK_Base_Department", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Holds menu entries. MenuType is a non-null int, which PermissionApplication reads as
            // 0 for routes and 1 for buttons. Those queries also require Enabled = 1 and
            // DeleteMark = 0. AllowExpand, IsPublic, AllowEdit and AllowDelete are non-null int
            // flags.
            migrationBuilder.CreateTable(
                name: "Base_Module",
                columns: table => new
                {
                    ModuleId = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ParentId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EnCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FullName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Icon = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    UrlAddress = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Target = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    MenuType = table.Column<int>(nullable: false),
                    AllowExpand = table.Column<int>(nullable: false),
                    IsPublic = table.Column<int>(nullable: false),
                    AllowEdit = table.Column<int>(nullable: false),
                    AllowDelete = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    DeleteMark = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key column here is ModuleId, not Id as in most other tables.
                    table.PrimaryKey("PK_Base_Module", x => x.ModuleId);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Buttons refer to a module through ModuleId by value. ParentId allows nesting. There
            // is no DeleteMark column, so only Enabled is available for hiding a button.
            migrationBuilder.CreateTable(
                name: "Base_ModuleButton",
                columns: table => new
                {
                    ModuleButtonId = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModuleId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ParentId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Icon = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EnCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FullName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ActionAddress = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SortCode = table.Column<int>(nullable: false),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key column is ModuleButtonId.
                    table.PrimaryKey("PK_Base_ModuleButton", x => x.ModuleButtonId);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Organizations form a tree through ParentId, and the tree builders treat "0" as the
            // root parent. Category and Layer are non-null ints. Contact, region and address
            // fields are all nullable text.
            migrationBuilder.CreateTable(
                name: "Base_Organize",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Category = table.Column<int>(nullable: false),
                    ParentId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EnCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ShortName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FullName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Nature = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OuterPhone = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    InnerPhone = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Fax = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Postalcode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Email = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ManagerId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Manager = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ProvinceId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CityId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CountyId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Address = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    WebAddress = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    BusinessScope = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Layer = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    DeleteMark = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the 50-character Id.
                    table.PrimaryKey("PK_Base_Organize", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Roles belong to an organization through OrganizeId, with OrganizeName copied
            // alongside. The table has both a non-null int DeleteMark and a nullable string
            // DeleteFlag.
            migrationBuilder.CreateTable(
                name: "Base_Role",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OrganizeId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OrganizeName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Category = table.Column<int>(nullable: false),
                    EnCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FullName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IsPublic = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    DeleteMark = table.Column<int>(nullable: false),
                    DeleteFlag = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Description = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ModifyUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the 50-character Id.
                    table.PrimaryKey("PK_Base_Role", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // UserApplication keeps Password as the MD5 of the plain password joined with
            // Secretkey, so both columns must change together. Both are nullable, which lets a
            // user exist without a password. RoleId holds a single role per user.
            migrationBuilder.CreateTable(
                name: "Base_User",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    EnCode = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Account = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Password = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Secretkey = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FullName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    NickName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HeadIcon = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Gender = table.Column<int>(nullable: true),
                    Birthday = table.Column<DateTime>(nullable: true),
                    Mobile = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    RoleId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // No unique constraint is placed on Account. UserApplication checks for a
                    // duplicate account before inserting.
                    table.PrimaryKey("PK_Base_User", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // Links a user to another object by UserId, Category and ObjectId. IsDefault is a
            // non-null int flag and SortCode orders the links.
            migrationBuilder.CreateTable(
                name: "Base_UserRelation",
                columns: table => new
                {
                    Id = table.Column<string>(maxLength: 50, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    UserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Category = table.Column<int>(nullable: false),
                    ObjectId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    IsDefault = table.Column<int>(nullable: false),
                    SortCode = table.Column<int>(nullable: false),
                    CreateUserId = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CreateUserName = table.Column<string>(nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Enabled = table.Column<int>(nullable: false),
                    CreateDate = table.Column<DateTime>(nullable: true),
                    ModifyDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the 50-character Id.
                    table.PrimaryKey("PK_Base_UserRelation", x => x.Id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped in creation order. With no foreign keys between them, the order
            // does not affect success.
            migrationBuilder.DropTable(
                name: "Base_AppClient");

            migrationBuilder.DropTable(
                name: "Base_AppLog");

            // This drop removes every stored permission grant together with the table.
            migrationBuilder.DropTable(
                name: "Base_Authorize");

            migrationBuilder.DropTable(
                name: "Base_Config");

            migrationBuilder.DropTable(
                name: "Base_DataItem");

            migrationBuilder.DropTable(
                name: "Base_DataItemDetail");

            migrationBuilder.DropTable(
                name: "Base_Department");

            // Base_Module and Base_ModuleButton are dropped separately, and nothing cascades
            // between them.
            migrationBuilder.DropTable(
                name: "Base_Module");

            migrationBuilder.DropTable(
                name: "Base_ModuleButton");

            migrationBuilder.DropTable(
                name: "Base_Organize");

            migrationBuilder.DropTable(
                name: "Base_Role");

            // This drop removes the user rows, including the stored hashes and keys.
            migrationBuilder.DropTable(
                name: "Base_User");

            // Base_UserRelation is dropped last, which completes the reversal of Up.
            migrationBuilder.DropTable(
                name: "Base_UserRelation");
        }
    }
}
