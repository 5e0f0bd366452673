/*
 * Opens the SQLite file at the given path with Entity Framework Core, one short-lived context per
 * use, exposing the four sets the app reads.
 */
using Microsoft.EntityFrameworkCore;
using Models.Collections;

namespace Models.DBRealization
{
    /// <summary>
    /// The client's database: a SQLite file. Navigations load lazily through proxies.
    /// </summary>
    public class DBModel : DbContext
    {
        private readonly string _path;

        public DBModel(string path)
        {
            _path = path;
        }

        public DbSet<Repair> Repairs => Set<Repair>();
        public DbSet<Forms1> Forms1s => Set<Forms1>();
        public DbSet<Forms1p> Forms1ps => Set<Forms1p>();
        public DbSet<Report> Reports => Set<Report>();

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
            optionsBuilder.UseLazyLoadingProxies().UseSqlite($"Data Source={_path}");

        /// <summary>
        /// WithMany() with no argument: acts hold no list of their reports, so queries reach acts
        /// from Reports.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder) =>
            modelBuilder.Entity<Report>().HasMany(x => x.Repairs).WithMany();
    }
}
